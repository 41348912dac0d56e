using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Specifies possible confirmation modes that are exposed for manual changes to the appointment status that result in
    /// the confirmation workflow happening.
    /// </summary>
    public enum ManualAppointmentConfirmationMode
    {
        /// <summary>
        /// Implicit values from 0, so AssignPoints is the default.
        /// </summary>
        [Description("Assign Points")] AssignPoints,
        [Description("Do Not Assign Points")] DoNotAssignPoints,
        [Description("Prompt")] Prompt
    }
}
