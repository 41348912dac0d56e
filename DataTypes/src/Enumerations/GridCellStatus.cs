using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Represents the status of a cell, which can determine whether or not it is available for appointment scheduling.
    /// </summary>
    [Serializable]
    public enum GridCellStatus
    {
        /// <summary>
        /// The cell has no special status assigned.
        /// </summary>
        [Description( "None" )]
        None = 0,
        /// <summary>
        /// The cell should marked " Open Start " by the end user.
        /// </summary>
        [Description( "Open Start" )]
        OpenStart = -1,
        /// <summary>
        /// The cell is classified as Restricted.  It is available for appointment scheduling but will 
        /// require special handling from the end user.
        /// </summary>
        [Description( "Restricted" )]
        Restricted = 1,
        /// <summary>
        /// The cell cannot be used for appointment scheduling.  It should be marked yellow.
        /// </summary>
        [Description( "Prohibited" )]
        Prohibited = 2,
        /// <summary>
        /// Phantom has no Description, unlike the other statuses, and its value 99 is set apart
        /// from the rest, which run from -1 to 2.
        /// </summary>
        Phantom = 99
    }
}
