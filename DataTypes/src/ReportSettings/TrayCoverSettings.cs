/*
 * Holds tray cover report options: a date, a flag that ties the date to today, and a switch for
 * financial details. While the flag is on, each read of Date resets it to the current time.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [DataContract,Serializable]
    public class TrayCoverSettings : ReportSettings
    {
        #region Vars

        [DataMember] protected DateTime _date;
        [DataMember] protected bool _isToday;
        [DataMember] protected bool _showFinancial;

        #endregion
        #region Properties

        public TrayCoverSettings()
        {
            // Only the date is set here; both flags start false.
            _date = DateTime.Now;
        }

        public DateTime Date
        {
            get
            {
                // Calculating Smart Date
                if (_isToday)
                    Date = DateTime.Now;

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
            get
            {
                return _isToday;
            }
            set
            {
                if (value != _isToday)
                {
                    _isToday = value;
                    // Turning the flag off keeps the last date that was set.
                    if (_isToday)
                        Date = DateTime.Now;
                    NotifyPropertyChanged("IsToday");
                }
            }
        }

        public bool ShowFinancial
        {
            get
            {
                return _showFinancial;
            }
            set
            {
                if (value != _showFinancial)
                {
                    _showFinancial = value;
                    NotifyPropertyChanged("ShowFinancial");
                }
            }
        }

        #endregion Properties
    }
}
