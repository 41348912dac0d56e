/*
 * Serializable reminder outcomes with explicit sequential codes 1 to 20 and no zero. They are not
 * bit flags, so All (12) is just another code and cannot be tested bitwise.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations {
    [Serializable]
    public enum AppointmentReminderStatus {
        Answered =             1,
        AnsweredMachine =      2,
        AnsweredHuman =        3,
        Busy =                 4,
        NoAnswer =             5,
        Failed =               6,
        Sent =                 7,
        ConfirmedAppt =        8,
        CancelAppt =           9,
        LeaveMessage =        10,
        /// <summary>
        /// None and All sit mid-range, at 11 and 12, among the outcome codes.
        /// </summary>
        None =                11,
        All =                 12,
        VoiceSent =           13,
        TextSent =            14,
        EmailSent =           15,
        PhoneCall =           16,
        BookGP =              17,
        Executed =            18,
        BookMammo =           19,
        BookNote =            20
    }
}
