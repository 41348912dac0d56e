/*
 * Powers of two from 1 to 64; All equals 127, their bitwise union.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations {
    [Serializable]
    public enum AppointmentStatus {
        Made = 1,
        Changed = 2,
        Cancelled = 4,
        Missed = 8,
        Kept = 16,
        Deleted = 32,
        GridBar = 64,
        All = 127
    }
}
