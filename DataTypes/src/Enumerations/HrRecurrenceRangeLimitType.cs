namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Specifies the types of recurrence range limits available for setting a recurring pattern of an human resources event.
    /// </summary>
    public enum HrRecurrenceRangeLimitType
    {
        /// <summary>
        /// Implicit values from 0, so NoEndDate is the default.
        /// </summary>
        NoEndDate,
        RangeEndDate,
        RangeNumberOfOccurrences
    }
}
