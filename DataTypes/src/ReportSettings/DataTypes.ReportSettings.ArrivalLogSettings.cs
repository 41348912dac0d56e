/*
 * Holds the grouping choice and date range for an arrival report, and builds the report subtitle
 * from that range. Each setter calls the base class's NotifyPropertyChanged only when the value
 * really changes. The fields carry DataMember attributes, so they are what gets serialized rather
 * than the properties.
 */
using System;

namespace Dorvolor.DataTypes.ReportSettings
{
    /// <summary>
    /// Arrival Report Settings
    /// </summary>
    [Serializable()]
    [System.Runtime.Serialization.DataContract()]
    public class ArrivalLogSettings : ReportSettings
    {
        [System.Runtime.Serialization.DataMember()]
        protected string _groupBy;

        [System.Runtime.Serialization.DataMember()]
        protected System.DateTime _date;

        [System.Runtime.Serialization.DataMember()]
        protected System.DateTime _enddate;

        public ArrivalLogSettings()
        {
            // Parsing with the en-US culture makes "1/1/2009" read as January 1 on any machine;
            // the default range runs from then to the moment of construction.
            _date = Convert.ToDateTime("1/1/2009", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
            _enddate = DateTime.Now;
        }

        public string GroupBy
        {
            get
            {
                return _groupBy;
            }
            set
            {
                // This equality check skips the notification when the same value is assigned
                // again, so listeners see only real changes.
                if ((value != _groupBy))
                {
                    _groupBy = value;
                    this.NotifyPropertyChanged("GroupBy");
                }
            }
        }

        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                if ((value != _date))
                {
                    _date = value;
                    this.NotifyPropertyChanged("Date");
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
                if ((value != _enddate))
                {
                    _enddate = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }

        public override void UpdateSubtitle()
        {
            // "D" is the current culture's long date pattern and drops the time; under en-US a
            // range of 1 Jan 2009 to 5 Mar 2009 gives "Thursday, January 1, 2009 to Thursday,
            // March 5, 2009".
            Subtitle = Date.ToString("D") + " to " + EndDate.ToString("D");
        }
    }
}
