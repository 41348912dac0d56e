using System;
using System.Threading;

namespace Dorvolor.DataTypes.ExtensionMethods
{
    public static class DateTimeExtensionMethods
    {
        private static DateTime _lastDateTime = DateTime.MinValue;
        private const int UpdateIntervalMilliseconds = 1000;
        private static int _lastTicks = -UpdateIntervalMilliseconds;

        /// <summary>
        /// Returns the current date and time, same as DateTime.Now
        /// Because DateTime.Now is an expensive operation, it is cached for up to a second to save time.
        /// The resolution of DateTime.Now is so poor that this would not normally be noticeable, but under
        /// heavy loading, it could be a factor.
        ///
        /// Concurrent access is safe but there is a small risk that both threads will update the clock
        /// </summary>
        public static DateTime NowFast
        {
            // May return a value up to 1000 ms old.
            get
            {
                int ticks = Environment.TickCount;
                // Int subtraction stays correct across the wrap of TickCount from int.MaxValue to
                // int.MinValue.
                if (_lastDateTime != DateTime.MinValue && ticks - _lastTicks < UpdateIntervalMilliseconds)
                    return _lastDateTime;

                DateTime now = DateTime.Now;

                _lastTicks = ticks;
                _lastDateTime = now;

                return now;
            }
        }

        #region Arithmetic operations

        public static TimeSpan AddHours(this TimeSpan timeSpan, int numberOfHours)
        {
            return timeSpan.Add(TimeSpan.FromHours(numberOfHours));
        }

        public static TimeSpan AddHoursAndMinutes(this TimeSpan timeSpan, int numberOfHours, int numberOfMinutes)
        {
            // For example, 2 hours and 15 minutes adds 135 minutes. Negative inputs subtract.
            return timeSpan.Add(TimeSpan.FromMinutes(numberOfHours * 60 + numberOfMinutes));
        }

        public static TimeSpan AddMinutes(this TimeSpan timeSpan, int numberOfMinutes)
        {
            return timeSpan.Add(TimeSpan.FromMinutes(numberOfMinutes));
        }

        /// <summary>
        /// Determines the point in time that is the given timespan *before* the current time.
        /// 
        /// Usage:
        /// 
        /// myMentalImage = 500.Milliseconds().Ago();
        /// yourAttentionSpan = 30.Seconds().Ago();
        /// </summary>
        public static DateTime Ago(this TimeSpan timeSpan)
        {
            return DateTime.Now - timeSpan;
        }

        public static DateTime AppendTime(this DateTime date, TimeSpan time)
        {
            // Drops the Days part and milliseconds of the TimeSpan, and the result Kind is
            // Unspecified. A negative TimeSpan gives negative components and throws.
            return new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
        }

        /// <summary>
        /// Allows changing the year, month, day of a date while retaining the time.
        /// </summary>
        public static DateTime ChangeDate(this DateTime dateTime, int year, int month, int day)
        {
            // Keeps Kind. An impossible date such as Feb 30 throws ArgumentOutOfRangeException.
            return new DateTime(year, month, day, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond, dateTime.Kind);
        }

        public static DateTime ChangeTime(this DateTime dateTime, int hours, int minutes, int seconds, int milliseconds)
        {
            return new DateTime( dateTime.Year, dateTime.Month, dateTime.Day, hours, minutes, seconds, milliseconds, dateTime.Kind );
        }

        public static DateTime FirstDateInMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        public static DateTime FirstDateInQuarter(this DateTime date)
        {
            // For example, month 8 gives (7 / 3) * 3 + 1 = 7, so July 1.
            var firstMonthInQuarter = (((date.Month - 1) / 3) * 3) + 1;
            return new DateTime(date.Year, firstMonthInQuarter, 1);
        }

        public static DateTime FirstDateInWeek(this DateTime date)
        {
            // Weeks start on Sunday because DayOfWeek.Sunday is 0, whatever the culture. AddDays
            // keeps the time of day.
            return date.AddDays(-1 * (int)date.DayOfWeek);
        }
        
        public static DateTime FirstDateInYear(this DateTime date)
        {
            return new DateTime(date.Year, 1, 1);
        }

        public static DateTime LastDateInMonth(this DateTime date)
        {
            var year = date.Year;
            var month = date.Month;
            return new DateTime(year, month, DateTime.DaysInMonth(year, month));
        }

        public static DateTime LastDateInQuarter(this DateTime date)
        {
            var firstDate = date.FirstDateInQuarter();
            // AddMonths from the 1st never clamps, so the day before is the quarter's last day.
            return firstDate.AddMonths(3).AddDays(-1);
        }

        public static DateTime LastDateInWeek(this DateTime date)
        {
            // Saturday, with the time of day kept.
            return date.AddDays(6 - (int)date.DayOfWeek);
        }

        public static DateTime LastDateInYear(this DateTime date)
        {
            return new DateTime(date.Year, 12, 31);
        }

        public static DateTime LastDayOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        }

        public static DateTime RoundToNextHalfHour(this DateTime date)
        {
            // Minutes 0 to 30 move to :30 and 31 to 59 move to the next hour. For example, 10:10
            // becomes 10:30, 10:45 becomes 11:00, and 10:30 stays. Seconds are kept.
            var minutes = (date.Minute <= 30 ? 30 - date.Minute : 60 - date.Minute);
            return date.AddMinutes(minutes);
        }

        #endregion // Arithmetic operations

        #region Age

        public static String ToAgeString(this DateTime birthdate)
        {
            return ToAgeString(birthdate, DateTime.Today);
        }

        /// <summary>
        /// Counts whole months and takes one off when the reference day is before the birth day.
        /// For example, born 2010-05-20 with reference 2024-05-10 gives 167, which is "13y 11m".
        /// </summary>
        public static String ToAgeString(this DateTime birthdate, DateTime referenceDate)
        {
            var refMonths = TotalMonths(referenceDate);
            var babyMonths = TotalMonths(birthdate);
            
            if (babyMonths > refMonths)
                return String.Empty;

            int Age = refMonths - babyMonths;

            if (referenceDate.Day < birthdate.Day)
                Age--;

            return String.Format("{0}y {1}m", Age / 12, Age % 12);
        }

        /// <summary>
        /// Month is 1-based, so only differences between two results are meaningful.
        /// </summary>
        public static Int32 TotalMonths(this DateTime baseDate)
        {
            return (baseDate.Year * 12) + baseDate.Month;
        }

        #endregion //Age

        #region Conversions

        public static DateTime ToDateTime(this TimeSpan timeSpan)
        {
            // The date is fixed at 2000-01-01, so only the time of day matters. Days are dropped.
            return timeSpan.ToDateTime(2000, 1, 1);
        }

        public static DateTime ToDateTime(this TimeSpan timeSpan, DateTime baseDate)
        {
            return timeSpan.ToDateTime(baseDate.Year, baseDate.Month, baseDate.Day);
        }

        public static DateTime ToDateTime(this TimeSpan timeSpan, int year, int month, int day)
        {
            return new DateTime(year, month, day, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }

        public static string ToShortDatePlusDayAbbrString(this DateTime date)
        {
            // Both the day name and the date follow the current thread culture.
            return String.Format( "{0} {1}", Thread.CurrentThread.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName( date.DayOfWeek ), date.ToShortDateString() );
        }

        public static string ToShortDateTimePlusDayAbbrString(this DateTime date)
        {
            return String.Format( "{0} {1} {2}", Thread.CurrentThread.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName( date.DayOfWeek ), date.ToShortDateString(), date.ToShortTimeString() );
        }

        /// <summary>
        /// Returns the string form of a timezone offset suitable for insertion into SQL Server.
        /// Example return values: "-08:00" "+02:00" Use SQL Server's datetimeoffset type to work with time zones
        /// more easily, rather than a straight equivalent NET DateTime type.
        /// The TimeSpan passed in should be the value from:
        /// TimeZoneInfo.ConvertTime(...).Offset
        /// </summary>
        public static string ToSqlOffsetString(this TimeSpan span)
        {
            // The sign comes from the whole span because Hours can be 0. For example, -00:30 gives
            // "-00:30" and -3:30 gives "-03:30". Days are ignored.
            return string.Format("{0}{1:00}:{2:00}", span < TimeSpan.Zero ? "-" : "+", Math.Abs(span.Hours), Math.Abs(span.Minutes));
        }

        #endregion //Conversions

        #region Time Spans

        public static DateTime Until(this TimeSpan timeSpan, DateTime target)
        {
            // For example, 30 minutes until 10:00 gives 09:30.
            return target - timeSpan;
        }

        #endregion
    }
}
