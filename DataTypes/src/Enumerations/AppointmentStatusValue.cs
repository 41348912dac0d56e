/*
 * Same member names as AppointmentStatus but numbered 0 to 7 rather than as bits, so a cast
 * between the two mismatches them: Kept is 4 here and 16 there.
 */
using System;
using Dorvolor.DataTypes.Attributes;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.Enumerations {
    [Serializable]
    [DataContract]
    public enum AppointmentStatusValue {
        [EnumMember, StringValue("Made")]
        Made = 0,

        [EnumMember, StringValue("Changed")]
        Changed = 1,

        [EnumMember, StringValue("Cancelled")]
        Cancelled = 2,

        [EnumMember, StringValue("Missed")]
        Missed = 3,

        [EnumMember, StringValue("Kept")]
        Kept = 4,

        [EnumMember, StringValue("Deleted")]
        Deleted = 5,

        /// <summary>
        /// GridBar's StringValue is "Scheduler Bar", not its member name.
        /// </summary>
        [EnumMember, StringValue("Scheduler Bar")]
        GridBar = 6,

        [EnumMember, StringValue("All")]
        All = 7
    }
}
