/*
 * Holds timeclock report options: a date range that starts one month back, and a list of operator
 * ids. Each setter notifies only on a change, and the Operator getter never returns null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [DataContract, Serializable]
    public class TimeclockDailySettings : ReportSettings
    {
        #region Vars

        [DataMember] protected DateTime _date;
        [DataMember] protected DateTime _enddate;
        [DataMember] protected List<int> _operator;

        #endregion
        #region Properties

        public TimeclockDailySettings()
        {
            // Both defaults come from the clock at construction time, and the start keeps the time
            // of day.
            _date = DateTime.Now.AddMonths(-1);
            _enddate = DateTime.Now;
            _operator = new List<int>();
        }

        public DateTime Date
        {
            get
            {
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

        public DateTime EndDate
        {
            get
            {
                return _enddate;
            }
            set
            {
                // There is no check against Date, so the range can be set backwards.
                if (value != _enddate)
                {
                    _enddate = value;
                    NotifyPropertyChanged("endDate");
                }
            }

        }

        #endregion Properties
        #region Overriden Methods

        public override void UpdateSubtitle()
        {
            // Uses the short date pattern of the current culture, so both dates appear without a
            // time part.
            Subtitle = Date.ToShortDateString() + " - " + EndDate.ToShortDateString();
        }

        public List<int> Operator
        {
            get
            {
                // Handles a null field, as left by deserialization that skips the constructor.
                if (_operator == null)
                {
                    _operator = new List<int>();
                }
                return _operator;
            }
            set
            {
                // The comparison is by reference, so changing the list in place raises no
                // notification.
                if (value != _operator)
                {
                    _operator = value;
                    NotifyPropertyChanged("Operator");
                }
            }
        }
        #endregion
    }
}
