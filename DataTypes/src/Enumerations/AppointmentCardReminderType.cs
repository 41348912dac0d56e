/*
 * Serializable reminder selections numbered 0 to 3. Without a Flags attribute, Both (3) is its own
 * value, not a bitwise union.
 */
using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations
{
    [Serializable]
    public enum AppointmentCardReminderType
    {
        [Description("Appointment Reminder")]
        AppointmentReminder,
        [Description("Procedure Reminder")]
        ProcedureReminder,
        [Description("Selected Reminder")]
        SelectedReminder,
        [Description("Appointment and Procedure Reminder")]
        Both
    }
}
