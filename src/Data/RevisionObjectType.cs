/*
 * Key-only entity, registered explicitly; table RevisionObjectTypeSet by convention.
 */
namespace IS.DaldeNia.Core.Data
{
    public class RevisionObjectType
    {
        public long Id { get; set; }
    }
}
