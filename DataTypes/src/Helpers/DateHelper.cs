/*
 * Static date arithmetic: month differences, the previous weekday, ages in years and months
 * rendered in three text formats, week starts and birthday proximity. The age formatters all
 * combine GetAgeInYears and GetAgeInMonths, and the birthday check relies on GetBirthDateForYear
 * to place a birthday in a given year.
 */
using System;

namespace Dorvolor.DataTypes.Helpers
{
    public class DateHelper
    {
        public static int GetMonthDifference(DateTime dateTime1, DateTime dateTime2, bool isPositiveOnly)
        {
            // With isPositiveOnly set, a dateTime1 earlier than dateTime2 yields 0 instead of a
            // negative count.
            if (isPositiveOnly && dateTime1 < dateTime2)
            {
                return 0;
            }
            else
            {
                // Counts whole calendar months, reduced by one unless dateTime1's day of month is
                // past dateTime2's: 15 Mar against 10 Jan gives 2, and 10 Mar against 10 Jan gives
                // 1.
                return 12 * (dateTime1.Year - dateTime2.Year) + dateTime1.Month - dateTime2.Month + (dateTime1.Day > dateTime2.Day ? 0 : -1);
            }
        }

        /// <summary>
        /// Always steps back at least one day and then skips Saturdays and Sundays, so a Monday or
        /// a Sunday both yield the preceding Friday; the time of day is kept.
        /// </summary>
        public static DateTime GetLastWorkingDate(DateTime date)
        {
            DateTime previousWorkingDay = date.Subtract(new TimeSpan(1, 0, 0, 0));
            while (previousWorkingDay.DayOfWeek == DayOfWeek.Sunday || previousWorkingDay.DayOfWeek == DayOfWeek.Saturday)
                previousWorkingDay = previousWorkingDay.Subtract(new TimeSpan(1, 0, 0, 0));

            return previousWorkingDay;
        }

        /// <summary>
        /// A null birthdate yields an empty string; otherwise 13 years 9 months renders as "13y
        /// 9m".
        /// </summary>
        public static String GetAgeString(DateTime? birthdate, DateTime currentdate)
        {
            if (birthdate == null)
            {
                return "";
            }

            int vAgeInYears, vAgeInMonths;
            vAgeInYears = GetAgeInYears(birthdate, currentdate);
            vAgeInMonths = GetAgeInMonths(birthdate, currentdate);
            return vAgeInYears + "y " + vAgeInMonths + "m";

        }

        /// <summary>
        /// Same values as GetAgeString, rendered as "13-9".
        /// </summary>
        public static String GetAgeStringShort(DateTime? birthdate, DateTime currentdate)
        {
            if (birthdate == null)
            {
                return "";
            }

            int vAgeInYears, vAgeInMonths;
            vAgeInYears = GetAgeInYears(birthdate, currentdate);
            vAgeInMonths = GetAgeInMonths(birthdate, currentdate);
            return vAgeInYears + "-" + vAgeInMonths;
        }

        /// <summary>
        /// Same values as GetAgeString, rendered as "13 yrs 9 mon".
        /// </summary>
        public static String GetAgeStringLong(DateTime? birthdate, DateTime currentdate)
        {
            if (birthdate == null)
            {
                return "";
            }

            int vAgeInYears, vAgeInMonths;
            vAgeInYears = GetAgeInYears(birthdate, currentdate);
            vAgeInMonths = GetAgeInMonths(birthdate, currentdate);
            return vAgeInYears + " yrs " + vAgeInMonths + " mon";
        }

        public static int GetAgeInMonths(DateTime? birthdate, DateTime currentdate)
        {
            if (birthdate == null)
            {
                return 0;
            }

            int vAgeInMonths;
            // Months since the last month-day anniversary: born 20 May, on 10 Mar this is 3-5 =
            // -2, minus 1 because 10 < 20, giving -3, then +12 gives 9, so the result stays within
            // 0..11.
            vAgeInMonths = currentdate.Month - birthdate.Value.Month;

            if (currentdate.Day < birthdate.Value.Day)
                vAgeInMonths = vAgeInMonths - 1;

            if (vAgeInMonths >= 0)
                return vAgeInMonths;
            else
                return vAgeInMonths + 12;


        }

        public static int GetAgeInYears(DateTime? birthdate, DateTime currentdate)
        {
            if (birthdate == null)
            {
                return 0;
            }

            int vAgeInMonths, vAgeInDays, vAgeInYears;
            vAgeInMonths = currentdate.Month - birthdate.Value.Month;
            vAgeInDays = currentdate.Day - birthdate.Value.Day;
            vAgeInYears = currentdate.Year - birthdate.Value.Year;

            // A year is taken off while this year's month-day anniversary has not arrived: born 20
            // May 2010, on 10 Mar 2024 this gives 2024-2010-1 = 13.
            if (vAgeInMonths < 0 || (vAgeInMonths == 0 && vAgeInDays < 0))
                --vAgeInYears;

            return vAgeInYears;
        }

        public static DateTime GetBeginningOfWeek(DateTime date)
        {
            // DayOfWeek counts Sunday as 0, so this moves back to the same or preceding Sunday,
            // and the next line drops the time of day: Wednesday 14:30 becomes Sunday 00:00.
            date = date.AddDays(-(int)date.DayOfWeek);
            date = new DateTime(date.Year, date.Month, date.Day);
            return date;
        }

        public static bool IsBirthdayNearby(DateTime birthDate, int daysPlusMinus = 14)
        {
            // The window is now plus or minus daysPlusMinus. The birthday is placed in the year of
            // both window ends, so windows crossing New Year are covered, such as a 2 Jan birthday
            // checked on 28 Dec.
            var d1 = DateTime.Now.AddDays(-daysPlusMinus);
            var d2 = DateTime.Now.AddDays(daysPlusMinus);

            var b1 = GetBirthDateForYear(birthDate, d1.Year);
            var b2 = GetBirthDateForYear(birthDate, d2.Year);

            return (b1 >= d1 && b1 <= d2) || (b2 >= d1 && b2 <= d2);
        }

        public static DateTime GetBirthDateForYear(DateTime birthDate, int year)
        {
            DateTime birthDateForYear;
            // A 29 February birthday moves to 28 February in every year, so no invalid date is
            // built for non-leap years; the result is at midnight.
            if (birthDate.Month == 2 && birthDate.Day == 29)
            {
                birthDateForYear = new DateTime(year, birthDate.Month, 28);
            }
            else
            {
                birthDateForYear = new DateTime(year, birthDate.Month, birthDate.Day);
            }

            return birthDateForYear;
        }
    }
}
