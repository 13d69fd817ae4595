namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// The signed-in user's inspectorate and region, set by the host application.
    /// </summary>
    public static class Current
    {
        public static long? Inspectorate_Id { get; set; }

        public static string RegionCode { get; set; }

        public static int InspectorateCode { get; set; }
    }
}
