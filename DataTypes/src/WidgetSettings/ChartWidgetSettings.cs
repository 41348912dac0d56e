/*
 * Holds a chart widget's configuration in [DataMember]-marked fields and exposes each through a
 * property that stores the value and calls NotifyPropertyChanged only when it differs. Two setters
 * add rules: choosing a Weekly or Monthly TimeFrame resets PreviousYearsIncluded to zero, and
 * PreviousYearsIncluded is clamped to 0–10. The widgetId constructor seeds a daily bar chart,
 * while the parameterless one leaves every field at its type default.
 */
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.WidgetSettings
{
    public class ChartWidgetSettings : WidgetSettings
    {
        #region Serialized Fields

        [DataMember]
        protected int _chartId;

        [DataMember]
        protected string _chartName;

        [DataMember]
        protected ChartType _chartType;

        [DataMember]
        protected TimeFrame _timeFrame;

        [DataMember]
        protected int _officeId;

        [DataMember]
        protected int _orthodontistId;

        [DataMember]
        protected int _previousYearsIncluded;

        #endregion

        public ChartWidgetSettings()
        {
        }

        /// <summary>
        /// Defaults are chart 1 as a daily bar chart for office 0 with no previous years;
        /// _orthodontistId is not set here and stays 0.
        /// </summary>
        public ChartWidgetSettings(string widgetId)
            : base(widgetId)
        {
            _chartId = 1;
            _chartName = "Net Charges vs. Total Receipts";
            _chartType = ChartType.Bar;
            _timeFrame = TimeFrame.Daily;
            _officeId = 0;
            _previousYearsIncluded = 0;
        }

        public int ChartId
        {
            get { return _chartId; }
            set
            {
                if (value != _chartId)
                {
                    _chartId = value;
                    NotifyPropertyChanged("ChartId");
                }
            }
        }

        public string ChartName
        {
            get { return _chartName; }
            set
            {
                if (value != _chartName)
                {
                    _chartName = value;
                    NotifyPropertyChanged("ChartName");
                }
            }
        }

        public ChartType ChartType
        {
            get { return _chartType; }
            set
            {
                if (value != _chartType)
                {
                    _chartType = value;
                    NotifyPropertyChanged("ChartType");
                }
            }
        }

        public TimeFrame TimeFrame
        {
            get { return _timeFrame; }
            set
            {
                if (value != _timeFrame)
                {
                    _timeFrame = value;

                    // This goes through the PreviousYearsIncluded property, so a nonzero count
                    // raises its own notification before TimeFrame's. Example: with years at 3,
                    // switching Daily to Monthly sets years to 0 and fires PreviousYearsIncluded,
                    // then TimeFrame. The reset happens only when TimeFrame changes, so a later
                    // nonzero count under Weekly or Monthly is still accepted.
                    if (_timeFrame == TimeFrame.Weekly || _timeFrame == TimeFrame.Monthly)
                    {
                        PreviousYearsIncluded = 0;
                    }

                    NotifyPropertyChanged("TimeFrame");
                }
            }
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

        public int PreviousYearsIncluded
        {
            get { return _previousYearsIncluded; }
            set
            {
                // The equality test runs on the raw value before clamping. With the field at 10,
                // setting 15 passes the test, stores 10 again and still notifies.
                if (value != _previousYearsIncluded)
                {
                    // Example: 12 is stored as 10, -1 as 0, and 7 as 7.
                    if (value < 0)
                    {
                        _previousYearsIncluded = 0;
                    }
                    else if (value > 10)
                    {
                        _previousYearsIncluded = 10;
                    }
                    else
                    {
                        _previousYearsIncluded = value;
                    }

                    NotifyPropertyChanged("PreviousYearsIncluded");
                }
            }
        }
    }
}
