/*
 * Named lookup reached from Revision.RevisionType; table RevisionTypeSet.
 */
namespace IS.DaldeNia.Core.Data
{
    public class RevisionType
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
