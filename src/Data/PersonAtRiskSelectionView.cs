namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Row of fnGetAttractionRisk(inspectorate, year); IsChecked is set by the paging query that marks selected rows.
    /// </summary>
    public class PersonAtRiskSelectionView
    {
        public long Id { get; set; }

        public long Attraction_Id { get; set; }

        public int Year { get; set; }

        public bool IsChecked { get; set; }
    }
}
