/*
 * Day-of-week flags with one bit per day, from Monday (0x1) to Sunday (0x40). They combine with
 * bitwise OR into the WeekDays, WeekendDays and All masks.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations
{
    [Flags]
    public enum HrDayOfWeekRecurrence
    {
        None = 0,
        Monday = 0x1,
        Tuesday = 0x2,
        Wednesday = 0x4,
        Thursday = 0x8,
        Friday = 0x10, // 16
        Saturday = 0x20, // 32
        Sunday = 0x40, // 64
        /// <summary>
        /// 0x60 is Saturday | Sunday (32 + 64), 0x1f is Monday through Friday (1 + 2 + 4 + 8 + 16),
        /// and 0x7f is every day.
        /// </summary>
        WeekendDays = 0x60, // 96
        WeekDays = 0x1f, // 31
        All = 0x7f, // 127
    }
}
