/*
 * Holds recall report filters: a date range, a sort order, office and orthodontist ids, alert
 * switches and a list of procedure ids. Three smart flags (today, this month, next month) are kept
 * mutually exclusive by their setters. While one is on, reading Date or EndDate recomputes it from
 * the current clock through the setters, so saved settings follow the calendar. Setting Date later
 * than EndDate pulls EndDate up to match.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [DataContract, Serializable]
    public class RecallSettings : ReportSettings
    {
        #region Vars

        [DataMember] protected DateTime _date;
        /// <summary>
        /// When these three are changed only through their properties, at most one of them is true.
        /// </summary>
        [DataMember] protected bool _isToday;
        [DataMember] protected bool _isThisMonth;
        [DataMember] protected bool _isNextMonth;
        [DataMember] protected DateTime _endDate;
        [DataMember] protected string _sortOrder;
        [DataMember] protected int _officeId;
        [DataMember] protected int _orthodontistId;
        [DataMember] protected bool _isShowMedicalAlerts;
        [DataMember] protected bool _isShowOtherAlerts;
        /// <summary>
        /// The Procedures getter replaces a null value with an empty list, which covers
        /// deserialization that skips the constructor.
        /// </summary>
        [DataMember] protected List<int> _procedures;

        #endregion Vars
        #region Properties

        public RecallSettings()
        {
            _date = DateTime.Now;
            _endDate = DateTime.Now;
            _sortOrder = "";
            _isShowMedicalAlerts = true;
            _isShowOtherAlerts = true;
            _procedures = new List<int>();
        }

        public DateTime Date
        {
            // This assigns through the setter, so reading the value while a flag is on can raise a
            // Date notification whenever the computed value differs from the stored one. Example:
            // with IsNextMonth on, the start is day 1 of the month after the current one.
            get
            {
                // Calculating Smart Date
                if (_isToday)
                    Date = DateTime.Now;
                else if (_isThisMonth)
                    Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                else if (_isNextMonth)
                    Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1);

                return _date;
            }
            set
            {
                if (value != _date)
                {
                    _date = value;

                    //  Fix invalid dates, so report doesn't produce an error
                    if (_date > EndDate)
                        EndDate = _date;

                    NotifyPropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// This value is derived only and has no field or setter; each flag setter raises its
        /// notification itself.
        /// </summary>
        public bool IsSmartValue
        {
            get
            {
                return IsToday || IsThisMonth || IsNextMonth;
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
                    // Turning the flag off leaves both dates where they are.
                    _isToday = value;

                    if (_isToday)
                    {
                        // Only the true branch clears the other flags, and clearing a flag to
                        // false never touches the dates, so the setters call each other just one
                        // level deep.
                        IsNextMonth = false;
                        IsThisMonth = false;
                        
                        Date = DateTime.Now;
                        // EndDate copies Date as read through its getter, which recomputes it from
                        // the clock again.
                        EndDate = Date;
                    }

                    NotifyPropertyChanged("IsToday");
                    NotifyPropertyChanged("IsSmartValue");
                }
            }
        }

        public bool IsThisMonth
        {
            get
            {
                return _isThisMonth;
            }
            set
            {
                if (value != _isThisMonth)
                {
                    _isThisMonth = value;

                    if (_isThisMonth)
                    {
                        IsToday = false;
                        IsNextMonth = false;

                        Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        // Day 1 of next month minus one day is the last day of this month; in a
                        // 30-day month the range runs from day 1 to day 30.
                        EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
                    }

                    NotifyPropertyChanged("IsThisMonth");
                    NotifyPropertyChanged("IsSmartValue");
                }
            }
        }

        public bool IsNextMonth
        {
            get
            {
                return _isNextMonth;
            }
            set
            {
                if (value != _isNextMonth)
                {
                    _isNextMonth = value;

                    if (_isNextMonth)
                    {
                        IsToday = false;
                        IsThisMonth = false;

                        Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1);
                        // Follows the same rule one month later; AddMonths rolls the year forward,
                        // so the result is also correct across a year end.
                        EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(2).AddDays(-1);
                    }

                    NotifyPropertyChanged("IsNextMonth");
                    NotifyPropertyChanged("IsSmartValue");
                }
            }
        }

        public DateTime EndDate
        {
            get
            {
                // Calculating Smart Date
                if (_isToday)
                    EndDate = DateTime.Now;
                else if (_isThisMonth)
                    EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
                else if (_isNextMonth)
                    EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(2).AddDays(-1);

                return _endDate;
            }
            set
            {
                if (value != _endDate)
                {
                    _endDate = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }

        public string SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                if (value != _sortOrder)
                {
                    _sortOrder = value;
                    NotifyPropertyChanged("SortOrder");
                }
            }
        }

        public int OfficeId
        {
            get
            {
                return _officeId;
            }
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
            get
            {
                return _orthodontistId;
            }
            set
            {
                if (value != _orthodontistId)
                {
                    _orthodontistId = value;
                    NotifyPropertyChanged("OrthodontistId");
                }
            }
        }

        public bool IsShowMedicalAlerts
        {
            get
            {
                return _isShowMedicalAlerts;
            }
            set
            {
                if (value != _isShowMedicalAlerts)
                {
                    _isShowMedicalAlerts = value;
                    NotifyPropertyChanged("IsShowMedicalAlerts");
                }
            }
        }

        public bool IsShowOtherAlerts
        {
            get
            {
                return _isShowOtherAlerts;
            }
            set
            {
                if (value != _isShowOtherAlerts)
                {
                    _isShowOtherAlerts = value;
                    NotifyPropertyChanged("IsShowOtherAlerts");
                }
            }
        }

        public List<int> Procedures
        {
            get
            {
                // On the first read with a null field, this creates an empty list and stores it.
                return _procedures ?? (_procedures = new List<int>() );
            }
            set
            {
                if ( value != _procedures )
                {
                    _procedures = value;
                    NotifyPropertyChanged("Procedures");
                }

            }
        }

        #endregion Properties

        #region Overriden Methods

        public override void  UpdateSubtitle()
        {
            // EndDate is read before Date. With IsToday on, both come from the clock with EndDate
            // read first, so EndDate is never later and only one date is shown. Otherwise a range
            // is shown only when EndDate is strictly after Date.
            Subtitle = EndDate > Date ?
                Date.ToString("D") + " - " + EndDate.ToString("D") :
                Date.ToString("D");
        }

        #endregion
    }
}
