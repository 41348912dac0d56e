/*
 * Holds one reminder detail row, with patient and appointment ids as strings, contact info, last
 * call date, URL, status texts and an XmlDataProvider. It derives an AppointmentReminderStatus
 * from two integer codes. RtId is checked first, so any recognised RtId value hides CsId entirely.
 * CsId is mapped only when RtId gives no match.
 */
using System;
using System.Windows.Data;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    public class PatientReminderMessageSetDetail
    {
        public int MdId { get; set; }
        public string PatientIds { get; set; }
        public string AppointmentIds { get; set; }
        public string ContactInfo { get; set; }
        public DateTime? LastCallDate { get; set; }
        public string MessageURL { get; set; }
        public string CallStatus { get; set; }
        public string ResponseType { get; set; }
        public string Type { get; set; }
        public int CsId { get; set; }
        public int RtId { get; set; }
        public XmlDataProvider DataXml { get; set; }

        public AppointmentReminderStatus AppointmentReminderStatus
        {
            get
            {
                // A zero or negative RtId skips this switch, and an RtId above 3 also falls
                // through to the CsId check.
                if (RtId > 0)
                {
                    switch (RtId)
                    {
                        case 1:
                            return AppointmentReminderStatus.VoiceSent;
                        case 2:
                            return AppointmentReminderStatus.TextSent;
                        case 3:
                            return AppointmentReminderStatus.EmailSent;
                    }
                }
                // Example: RtId 0 with CsId 2 gives CancelAppt, while RtId 2 with CsId 2 gives
                // TextSent.
                if (CsId > 0)
                {
                    switch (CsId)
                    {
                        case 1:
                            return AppointmentReminderStatus.ConfirmedAppt;
                        case 2:
                            return AppointmentReminderStatus.CancelAppt;
                        case 3:
                            return AppointmentReminderStatus.PhoneCall;
                        case 4:
                            return AppointmentReminderStatus.BookGP;
                        case 5:
                            return AppointmentReminderStatus.Executed;
                        case 6:
                            return AppointmentReminderStatus.BookMammo;
                        case 7:
                            return AppointmentReminderStatus.BookNote;
                    }
                }
                // Reached when neither code is positive and recognised, for example RtId 4 with
                // CsId 0, or CsId 8.
                return AppointmentReminderStatus.None;
            }
        }
    }
}
