namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Row of the view vwRevisionPlan, read through raw SQL.
    /// </summary>
    public class RevisionPlanView
    {
        public long Id { get; set; }

        public long? Inspectorate_Id { get; set; }

        public int? Year { get; set; }
    }
}
