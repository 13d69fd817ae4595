namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Violation found by an inspection result (table RevisionViolationSet).
    /// </summary>
    public class RevisionViolation
    {
        public long Id { get; set; }

        public long RevisionResult_Id { get; set; }

        public virtual RevisionResult RevisionResult { get; set; }

        public long? Number { get; set; }

        public bool? ERPChanged { get; set; }
    }
}
