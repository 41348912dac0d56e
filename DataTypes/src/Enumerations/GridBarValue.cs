using System;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Defines all of the general "known" values that can appear in the "bar" of the grid.
    /// </summary>
    [Serializable]
    public enum GridBarValue
    {
        /// <summary>
        /// There is a specific text value that does not fall into any of the "special" groups await being displayed.
        /// </summary>
        Custom,
        /// <summary>
        /// The appointment is clipboarded waiting to be placed on the grid.
        /// </summary>
        Clipboard,

        /// <summary>
        /// The appointment has been flagged as Sooner if possible.
        /// </summary>
        SoonerIfPossible,
        /// <summary>
        /// The appointment has been flagged as requiring an appointment.
        /// </summary>
        NeedsAppointment,
        /// <summary>
        /// The appointment is actually for a past date and is being flagged as old.
        /// </summary>
        OldAppointment,
    }
}
