namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Prescription issued for a violation (table OperationSet_AdministrativePrescription).
    /// </summary>
    public class AdministrativePrescription
    {
        public long Id { get; set; }

        public long? RevisionViolation_Id { get; set; }

        public string PrescriptionSerie { get; set; }

        public string PrescriptionNumber { get; set; }
    }
}
