using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Row of the view vwRevisionUnscheduled, read through raw SQL.
    /// </summary>
    public class RevisionUnscheduledView
    {
        public long Id { get; set; }

        public bool IsScheduled { get; set; }

        public long? PersonNumber { get; set; }

        public long? Inspectorate_Id { get; set; }

        public DateTime? StartDate { get; set; }

        public long? RevisionPlan_Id { get; set; }
    }
}
