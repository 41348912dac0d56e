namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Specifies the values of the "alternative day of week" options, i.e. first, last, etc. for the
    /// Monthly recurrence type selection.
    /// </summary>
    public enum HrRelativeDayInMonth
    {
        /// <summary>
        /// First through Fourth equal their ordinal; Last is 5, and None, 0, means no relative day
        /// is set.
        /// </summary>
        None = 0,
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4,
        Last = 5
    }
}
