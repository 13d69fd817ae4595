/*
 * Holds the display title of the scheduled inspections register.
 */
namespace IS.DaldeNia.Platform.Core.Data.Consts
{
    public static class LogReportConsts
    {
        public const string RegisterRevisionScheduled = "Реестр плановых проверок";
    }
}
