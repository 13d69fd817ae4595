using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Efficiency estimation of an inspectorate, one row per dotted index: "1" heads section 1,
    /// "1.1" is an estimate of that section. Headers are generated, never stored.
    /// </summary>
    public class RevisionEfficiencyEstimation
    {
        /// <summary>
        /// Indexes of the section headers.
        /// </summary>
        public static readonly string[] HeadersIndexes = { "1", "2" };

        /// <summary>
        /// The catalog of estimates: where the figures of each index come from.
        /// </summary>
        private static readonly Dictionary<string, string> EstimateSources = new Dictionary<string, string>
        {
            { "1.1", "Ведомственная статистика" },
            { "1.2", "Ведомственная статистика" },
            { "2.1", "Данные информационной системы" },
        };

        public long Id { get; set; }

        public string Index { get; set; }

        public long? Inspectorate_Id { get; set; }

        public virtual Inspectorate Inspectorate { get; set; }

        [NotMapped]
        public bool IsHeader { get; set; }

        [NotMapped]
        public string Source { get; set; }

        public static RevisionEfficiencyEstimation CreateHeadingByIndex(string index)
        {
            return new RevisionEfficiencyEstimation { Index = index, IsHeader = true };
        }

        public static RevisionEfficiencyEstimation CreateEstimateByIndex(string index)
        {
            return new RevisionEfficiencyEstimation { Index = index };
        }

        /// <summary>
        /// Fills the fields that come from the catalog; an index outside it (a header) gets none.
        /// </summary>
        public static RevisionEfficiencyEstimation LoadEstimateFields(RevisionEfficiencyEstimation estimation)
        {
            string source;
            estimation.Source = EstimateSources.TryGetValue(estimation.Index, out source) ? source : null;
            return estimation;
        }
    }
}
