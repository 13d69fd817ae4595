/*
 * Named lookup with an active flag, reached from Revision.RevisionNotificationType.
 */
namespace IS.DaldeNia.Core.Data
{
    public class RevisionNotificationType
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public bool IsActive { get; set; }
    }
}
