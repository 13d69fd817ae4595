/*
 * Plan entity that revisions point to through RevisionPlan_Id. Its own Inspector link has no key
 * property, so EF stores it in a convention-named Inspector_Id column.
 */
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Inspection plan (table RevisionPlanSet).
    /// </summary>
    public class RevisionPlan
    {
        public long Id { get; set; }

        public virtual Inspector Inspector { get; set; }

        public string Number { get; set; }

        public string MessageId { get; set; }

        public bool IsExecuted { get; set; }

        public bool IsApproved { get; set; }

        public bool? IsSended { get; set; }

        public int? Status { get; set; }

        public bool? ERPChanged { get; set; }
    }
}
