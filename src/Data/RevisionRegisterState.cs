/*
 * Named lookup reached from Revision.RevisionRegisterState; table RevisionRegisterStateSet.
 */
namespace IS.DaldeNia.Core.Data
{
    public class RevisionRegisterState
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
