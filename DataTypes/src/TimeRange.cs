using System;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// A span of the day, from StartTime to EndTime.
    /// </summary>
    public class TimeRange
    {
        public TimeSpan StartTime { get; set; }

        public TimeSpan EndTime { get; set; }
    }
}
