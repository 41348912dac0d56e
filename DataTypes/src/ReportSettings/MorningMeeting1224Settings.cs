/*
 * Narrows the morning meeting settings to one office and one doctor by storing their ids and
 * abbreviations next to the inherited date and goals. Each setter raises a change notification
 * only on a real change. UpdateSubtitle adds an office and doctor line under the date subtitle
 * that the base class writes.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "MorningMeeting1224Settings")]
    public class MorningMeeting1224Settings : MorningMeetingSettings
    {
        [DataMember]
        protected int _officeId;

        [DataMember]
        protected int _orthodontistId;

        [DataMember]
        protected string _officeAbbr;

        [DataMember]
        protected string _orthodontistAbbr;

        public MorningMeeting1224Settings()
            : base()
        {
            // Zero ids are the starting state. The abbreviations stay null until they are set, and
            // UpdateSubtitle then renders them as empty text.
            _officeId = 0;
            _orthodontistId = 0;
        }

        public int OfficeId
        {
            get { return _officeId; }
            set
            {
                if (value != _officeId)
                {
                    _officeId = value;
                    NotifyPropertyChanged("OfficeId");
                }
            }
        }
        public int OrthodontistId
        {
            get { return _orthodontistId; }
            set
            {
                if (value != _orthodontistId)
                {
                    _orthodontistId = value;
                    NotifyPropertyChanged("OrthodontistId");
                }
            }
        }
        public string OfficeAbbr
        {
            get { return _officeAbbr; }
            set
            {
                // Ordinal string comparison, so a change from null to empty, or back, counts as a
                // change and notifies.
                if (value!=_officeAbbr)
                {
                    _officeAbbr = value;
                    NotifyPropertyChanged("OfficeAbbr");
                }
            }
        }
        public string OrthodontistAbbr
        {
            get { return _orthodontistAbbr; }
            set
            {
                if (value != _orthodontistAbbr)
                {
                    _orthodontistAbbr = value;
                    NotifyPropertyChanged("OrthodontistAbbr");
                }
            }
        }
        public override void UpdateSubtitle()
        {
            // The base call runs first, and Subtitle2 is then assigned afresh, replacing anything
            // the base wrote to it. For example, abbreviations X and Y give "Office: X,  Doctor:
            // Y".
            base.UpdateSubtitle(); // The date
            Subtitle2 = "Office: ";
            Subtitle2 += _officeAbbr;
            Subtitle2 += ",  Doctor: ";
            Subtitle2 += _orthodontistAbbr;
        }
    }
}
