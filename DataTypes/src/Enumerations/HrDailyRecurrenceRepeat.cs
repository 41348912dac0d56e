namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Specifies the days of a week to repeat on for the recurring pattern of a human resources daily event
    /// if it is repeating on weekdays.
    /// </summary>
    public enum HrDailyRecurrenceRepeat
    {
        /// <summary>
        /// Same bit values as the matching members of HrDayOfWeekRecurrence, Monday 1 through
        /// Sunday 64.
        /// </summary>
        All = 0x7f, // 127
        WeekDays = 0x1f, // 31
        WeekendDays = 0x60 // 96
    }
}
