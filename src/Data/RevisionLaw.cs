/*
 * Key-only lookup reached from Revision.RevisionLaw; table RevisionLawSet.
 */
namespace IS.DaldeNia.Core.Data
{
    public class RevisionLaw
    {
        public long Id { get; set; }
    }
}
