namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Row of the view vwRevisionExport; UpdateTimestamp grows with every change of the row.
    /// </summary>
    public class RevisionExportView
    {
        public long Id { get; set; }

        public long UpdateTimestamp { get; set; }
    }
}
