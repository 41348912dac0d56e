using System;
#if REPORTS
#else
#endif
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Globalization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract]
    public class TimeclockSettings : ReportSettings
    {
        #region Variables

        [DataMember]
        protected DateTime _date;

        [DataMember]
        protected DateTime _enddate;

        [DataMember]
        protected List<int> _operator;

        [DataMember]
        public bool _includePageBreak;

        [DataMember]
        private bool _showAuditTime;
        #endregion

        #region Conceptualizers

        public TimeclockSettings()
        {
            _date = Convert.ToDateTime("1/1/2008", CultureInfo.GetCultureInfo("en-US"));
            _enddate = DateTime.Now;
            _operator = new List<int>();
        }
        #endregion

        #region Accessors/Mutators

        public DateTime Date
        {
            get { return _date; }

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
            get { return _enddate; }

            set
            {
                if (value != _enddate)
                {
                    _enddate = value;
                    NotifyPropertyChanged("endDate");
                }
            }
        }

        public override void UpdateSubtitle()
        {
            Subtitle = Date.ToShortDateString() + " - " + EndDate.ToShortDateString();
        }

        public List<Int32> Operator
        {
            get
            {
                if (_operator == null)
                {
                    _operator = new List<Int32>();
                }
                return _operator;
            }

            set
            {
                if (value != (_operator))
                {
                    _operator = value;
                    NotifyPropertyChanged("Operator");
                }
            }
        }

        public bool IncludePageBreak
        {
            get { return _includePageBreak; }
            set
            {
                if (value != _includePageBreak)
                {
                    _includePageBreak = value;
                    NotifyPropertyChanged("IncludePageBreak");
                    SetReportFileName(null);
                }
            }
        }

        public bool ShowAuditTime
        {
            get { return _showAuditTime; }
            set
            {
                if (value != _showAuditTime)
                {
                    _showAuditTime = value;
                    NotifyPropertyChanged("ShowAuditTime");
                }
            }
        }

        #endregion

        #region Methods

        public override void SetReportFileName(string reportFileName)
        {
            if (_includePageBreak)
                ReportFileName = "Timesheets-Pagebreak.rdlx";
            else
                ReportFileName = "Timesheets.rdlx";
        }

        #endregion
    }
}
