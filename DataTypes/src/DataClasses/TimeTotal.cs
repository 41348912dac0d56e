using System;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The clocked time of one time category in a time sheet.
    /// </summary>
    public class TimeTotal
    {
        public TimeCategory Category { get; set; }

        public TimeSpan Time { get; set; }
    }
}
