/*
 * Key-only lookup reached from Revision.RevisionFoundation; table RevisionFoundationSet.
 */
namespace IS.DaldeNia.Core.Data
{
    public class RevisionFoundation
    {
        public long Id { get; set; }
    }
}
