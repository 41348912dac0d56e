using System;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Specifies the "mode" of the scheduler.
    /// </summary>
    [Serializable]
    public enum GridSchedulerMode
    {
        /// <summary>
        /// Displays a day of appointments.
        /// </summary>
        Day,
        /// <summary>
        /// Displays a week of appointments.
        /// </summary>
        Week,
        /// <summary>
        /// Displays a month of appointments.
        /// </summary>
        Month,
        /// <summary>
        /// Displays the editing window for an appointment.
        /// </summary>
        Edit,
        /// <summary>
        /// Displays a MRU (most recently used) list of appointments.
        /// </summary>
        List,
    }
}
