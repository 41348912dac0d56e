// Stand-in for the vendor's day arithmetic (absent from this commit), written from the calls in
// DevComponents.WpfSchedule.
using System;

namespace DevComponents.WpfSchedule.Model
{
    public static class DateTimeHelper
    {
        public static bool IsSameDay(DateTime date1, DateTime date2)
        {
            return date1.Date == date2.Date;
        }

        /// <summary>Same calendar day, compared by year, month and day.</summary>
        public static bool IsExactSameDay(DateTime date1, DateTime date2)
        {
            return date1.Year == date2.Year && date1.Month == date2.Month && date1.Day == date2.Day;
        }

        public static DateTime BeginningOfDay(DateTime date)
        {
            return date.Date;
        }

        /// <summary>The last second of the date's day.</summary>
        public static DateTime EndOfDay(DateTime date)
        {
            return date.Date.AddDays(1).AddSeconds(-1);
        }

        public static bool IsBeginningOfDay(DateTime date)
        {
            return date.TimeOfDay == TimeSpan.Zero;
        }
    }
}
