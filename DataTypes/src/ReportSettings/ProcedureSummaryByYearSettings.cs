/*
 * Date-range settings for a report that compares a range with the same range in earlier years.
 * Three mutually exclusive presets (month to date, year to date, last month) fill Date and EndDate
 * when switched on, and switch the other two off. PastYears holds how many earlier years to
 * compare and starts at 3. IsUnfiltered flags a range whose ends fall in different years, and the
 * matching warning text explains why.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "ProcedureSummaryByYearSettings")]
    public class ProcedureSummaryByYearSettings : DoctorOfficeTwoDatesSettings
    {
        [DataMember]
        private bool _isMonthToDate;
        [DataMember]
        private bool _isYearToDate;
        [DataMember]
        private bool _isLastMonth;
        [DataMember]
        private int _pastYears = 3;

        public ProcedureSummaryByYearSettings() : base() { }

        public int PastYears
        {
            get { return _pastYears; }
            set
            {
                if (_pastYears != value)
                {
                    _pastYears = value;
                    NotifyPropertyChanged("PastYears");
                }
            }
        }
        public bool IsMonthToDate
        {
            get { return _isMonthToDate; }
            set
            {
                if (_isMonthToDate != value)
                {
                    _isMonthToDate = value;
                    // Turning a preset off leaves Date and EndDate unchanged. The other flags are
                    // cleared through their setters; setting them to false assigns no dates and
                    // does not recurse, so those calls only notify.
                    if (_isMonthToDate)
                    {
                        Date = DateTime.Now.FirstDateInMonth();
                        // EndDate takes the current moment including time of day, while Date comes
                        // from FirstDateInMonth.
                        EndDate = DateTime.Now;
                        IsYearToDate = false;
                        IsLastMonth = false;
                    }
                    NotifyPropertyChanged("IsMonthToDate");
                }
            }
        }
        public bool IsYearToDate
        {
            get { return _isYearToDate; }
            set
            {
                if (_isYearToDate != value)
                {
                    _isYearToDate = value;
                    if (_isYearToDate)
                    {
                        Date = DateTime.Now.FirstDateInYear();
                        EndDate = DateTime.Now;
                        IsMonthToDate = false;
                        IsLastMonth = false;
                    }
                    NotifyPropertyChanged("IsYearToDate");
                }
            }
        }
        public bool IsLastMonth
        {
            get { return _isLastMonth; }
            set
            {
                if (_isLastMonth != value)
                {
                    _isLastMonth = value;
                    if (_isLastMonth)
                    {
                        // The range runs from one month before FirstDateInMonth of now up to the
                        // day before FirstDateInMonth of now.
                        Date = DateTime.Now.FirstDateInMonth().AddMonths(-1);
                        EndDate = DateTime.Now.FirstDateInMonth().AddDays(-1);
                        IsMonthToDate = false;
                        IsYearToDate = false;
                    }
                    NotifyPropertyChanged("IsLastMonth");
                }
            }
        }
        public override bool IsUnfiltered()
        {
            // Only the years are compared. A range from December into January counts as crossing,
            // while any range inside one calendar year does not, even if it spans eleven months.
            return Date.Year != EndDate.Year;
        }
        public override string GetUnfilteredWarningMessage()
        {
            return "Warning:  This report compares totals from the date range provided with totals from the same range in previous years.  Having a range that crosses a year threshold will produce inconsistent results.\nDo you wish to continue?";
        }
    }
}
