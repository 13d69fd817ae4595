namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Territorial inspectorate; Code 0 is the one that sees every plan.
    /// </summary>
    public class Inspectorate
    {
        public long Id { get; set; }

        public int Code { get; set; }

        public string Name { get; set; }
    }
}
