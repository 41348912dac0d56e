using Dorvolor.DataTypes.Attributes;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Represents an interval series.
    /// This enumeration is mapped to the static data table called IntervalSchedule.
    /// </summary>
    [StaticData( "intId", "intName" )]
    public enum Interval
    {
        /// <summary>
        /// Interval series is Daily.
        /// </summary>
        Daily = 1,
        /// <summary>
        /// Interval series is Weekly.
        /// </summary>
        Weekly = 2,
        /// <summary>
        /// Interval series is Bi-Weekly.
        /// </summary>
        [Description( "Bi-Weekly" )]
        BiWeekly = 3,
        /// <summary>
        /// Interval series is Monthly.
        /// </summary>
        Monthly = 4,
        /// <summary>
        /// Interval series is Bi-Monthly.
        /// </summary>
        [Description( "Bi-Monthly" )]
        BiMonthly = 5,
        /// <summary>
        /// Interval series is Quarterly.
        /// </summary>
        Quarterly = 6,
        /// <summary>
        /// Interval series is Semi-Annually.
        /// </summary>
        [Description( "Semi-Annually" )]
        SemiAnnually = 7,
        /// <summary>
        /// Interval series is Annually.
        /// </summary>
        Annually = 8,
        [StaticData(ExcludeFromStaticData = true)]
        None = 0
    }
}
