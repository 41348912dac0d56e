namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Specifies the types of available recurrence patterns for a human resources event.
    /// </summary>
    public enum HrRecurrencePatternType
    {
        /// <summary>
        /// Implicit values from 0, so Daily is the default.
        /// </summary>
        Daily,
        Weekly,
        Monthly,
        Yearly
    }
}
