// Stand-in for the vendor's calendar date arithmetic (absent from this commit), written from the
// calls in DevComponents.WpfSchedule. Weeks follow the active schedule culture's first day of the
// week. ValidateLicenseKey is the vendor's licence check: the stand-in accepts no key, so
// KeyValidated stays false and the views keep drawing their "License not found" notice.
using System;

namespace DevComponents.WpfSchedule
{
    public static class DateHelper
    {
        /// <summary>Whether a licence key was accepted. No key is accepted here.</summary>
        public static bool KeyValidated { get; private set; }

        /// <summary>Checks a licence key; this stand-in refuses every key.</summary>
        public static bool ValidateLicenseKey(string key)
        {
            KeyValidated = false;
            return false;
        }

        public static DayOfWeek GetFirstDayOfWeek()
        {
            return ScheduleSettings.GetActiveCulture().DateTimeFormat.FirstDayOfWeek;
        }

        public static DayOfWeek GetLastDayOfWeek()
        {
            return (DayOfWeek)(((int)GetFirstDayOfWeek() + 6) % 7);
        }

        public static DayOfWeek GetNextDay(DayOfWeek day)
        {
            return (DayOfWeek)(((int)day + 1) % 7);
        }

        /// <summary>The date of the given day of the week on or before the date (midnight).</summary>
        public static DateTime GetDateForDayOfWeek(DateTime date, DayOfWeek dayOfWeek)
        {
            int back = ((int)date.DayOfWeek - (int)dayOfWeek + 7) % 7;
            return date.Date.AddDays(-back);
        }

        /// <summary>The date of the given last day of the week on or after the date (midnight).</summary>
        public static DateTime GetEndOfWeek(DateTime date, DayOfWeek lastDayOfWeek)
        {
            int ahead = ((int)lastDayOfWeek - (int)date.DayOfWeek + 7) % 7;
            return date.Date.AddDays(ahead);
        }

        public static bool IsSameMonth(DateTime date1, DateTime date2)
        {
            return date1.Year == date2.Year && date1.Month == date2.Month;
        }

        /// <summary>
        /// Whether the period start2..end2 overlaps start1..end1; both ends are exclusive, and a
        /// period of no length overlaps when it starts inside the other.
        /// </summary>
        public static bool TimePeriodsOverlap(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
        {
            return start2 < end1 && (start2 >= start1 || end2 > start1);
        }

        /// <summary>
        /// The next time slot boundary after (forward) or before the time: 9:10 with 30 minute slots
        /// gives 9:30 or 9:00, 9:00 gives 9:30 or 8:30.
        /// </summary>
        public static DateTime GetNextPeriod(DateTime time, int slotMinutes, bool forward)
        {
            TimeSpan slot = TimeSpan.FromMinutes(slotMinutes);
            DateTime boundary = time.Date.AddTicks(time.TimeOfDay.Ticks / slot.Ticks * slot.Ticks);
            if (forward)
                return boundary.Add(slot);
            return boundary == time ? boundary.Subtract(slot) : boundary;
        }
    }
}
