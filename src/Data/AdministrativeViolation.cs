namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Administrative case opened for a violation (table OperationSet_AdministrativeViolation).
    /// </summary>
    public class AdministrativeViolation
    {
        public long Id { get; set; }

        public long? RevisionViolation_Id { get; set; }

        public string ProtocolSerie { get; set; }

        public string ProtocolNumber { get; set; }
    }
}
