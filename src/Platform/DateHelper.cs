using System;

namespace IS.DaldeNia.Platform.Common
{
    public static class DateHelper
    {
        /// <summary>
        /// Midnight at the start of the date's day; null stays null.
        /// </summary>
        public static DateTime? StartOfDay(this DateTime? date)
        {
            return date?.Date;
        }

        /// <summary>
        /// The last millisecond of the date's day; null stays null.
        /// </summary>
        public static DateTime? EndOfDay(this DateTime? date)
        {
            return date?.Date.AddDays(1).AddMilliseconds(-1);
        }
    }
}
