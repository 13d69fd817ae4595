/*
 * Row keyed to an inspection by a plain Revision_Id column, with no navigation.
 */
namespace IS.DaldeNia.Core.Data
{
    public class RevisionReason
    {
        public long Id { get; set; }

        public long Revision_Id { get; set; }
    }
}
