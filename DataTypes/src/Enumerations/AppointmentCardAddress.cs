/*
 * Serializable address choices numbered 0 to 2. The Patient member's display text is "Patient
 * Office".
 */
using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
    [Serializable]
    public enum AppointmentCardAddress {
        [Description("Practice")]
        Practice,
        [Description("Patient Office")]
        Patient,
        [Description("Appointment Office")]
        Appointment
    }
}
