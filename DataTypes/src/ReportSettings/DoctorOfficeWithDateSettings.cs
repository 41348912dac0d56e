/*
 * Adds one report date to the office and doctor selection inherited from DoctorOfficeSettings,
 * with an option to pin that date to the current day. UpdateSubtitle turns the date and the
 * selection into display text.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "DoctorOfficeWithDateSettings")]
    public class DoctorOfficeWithDateSettings : DoctorOfficeSettings
    {
        [DataMember]
        protected DateTime _date;

        [DataMember]
        protected bool _isToday;

        public DoctorOfficeWithDateSettings() : base()
        {
            // The date starts at the current moment, time of day included. Only the IsToday paths
            // cut it back to midnight.
            _date = DateTime.Now;
        }

        public DateTime Date
        {
            get
            {
                // While IsToday is set, each read rewrites Date to today at midnight through the
                // setter. A read can therefore raise a Date change notification, for example once
                // midnight has passed.
                if (_isToday)
                    Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                return _date;
            }
            set
            {
                if (value != _date)
                {
                    _date = value;
                    NotifyPropertyChanged("Date");
                }
            }
        }
        public bool IsToday
        {
            get { return _isToday; }
            set
            {
                if (value != _isToday)
                {
                    _isToday = value;
                    if (_isToday)
                        Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    NotifyPropertyChanged("IsToday");
                }
            }
        }
        public override void UpdateSubtitle()
        {
            // Uses the current culture's long date pattern. _officeAbbr and _orthodontistAbbr are
            // inherited fields, and a null one appends nothing.
            Subtitle = Date.ToString("D");
            Subtitle2 = "Office: ";
            Subtitle2 += _officeAbbr;
            Subtitle2 += ",  Doctor: ";
            Subtitle2 += _orthodontistAbbr;
        }
    }
}
