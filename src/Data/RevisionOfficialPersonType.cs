/*
 * Key-only entity, registered explicitly; table RevisionOfficialPersonTypeSet by convention.
 */
namespace IS.DaldeNia.Core.Data
{
    public class RevisionOfficialPersonType
    {
        public long Id { get; set; }
    }
}
