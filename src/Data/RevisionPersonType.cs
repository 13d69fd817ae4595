/*
 * Key-only lookup reached from Revision.RevisionPersonType; table RevisionPersonTypeSet.
 */
namespace IS.DaldeNia.Core.Data
{
    public class RevisionPersonType
    {
        public long Id { get; set; }
    }
}
