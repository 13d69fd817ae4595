/*
 * Key-only entity, registered explicitly; table RevisionAddressTypeSet by convention.
 */
namespace IS.DaldeNia.Core.Data
{
    public class RevisionAddressType
    {
        public long Id { get; set; }
    }
}
