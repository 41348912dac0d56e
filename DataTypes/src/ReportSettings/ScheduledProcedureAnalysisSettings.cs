/*
 * Holds a scheduled-procedure report's date range, a detail flag and four preset periods: this
 * month, this year, next month and next year. Turning a preset on turns the other three off
 * through their setters and writes StartDate and EndDate from the clock. Turning a preset off
 * leaves the dates as they were. IsSmartValue reports whether any preset is on, and every preset
 * setter notifies it. The constructor turns on this month, so a new instance starts with today
 * through month end.
 */
using System;
using Dorvolor.DataTypes.DataModel;
using System.Data.Entity;
using System.Data.Objects;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
[Serializable]
[DataContract]
public class ScheduledProcedureAnalysisSettings : DoctorOfficeSettings
	{
		[DataMember]
		protected DateTime _startDate;
		[DataMember]
		protected DateTime _endDate;
        [DataMember]
		protected bool _isThisMonth;
		[DataMember]
		protected bool _isThisYear;
		[DataMember]
		protected bool _isNextMonth;
		[DataMember]
		protected bool _isNextYear;
		[DataMember]
		protected bool _includeDetail;

		public ScheduledProcedureAnalysisSettings()
			: base()
		{
			_includeDetail = false;
			// Goes through the setter rather than the field, so the dates are filled in and the
			// notices raised during construction.
			IsThisMonth = true;
		}

		public DateTime StartDate
		{
			get
			{
                return _startDate;
			}
			set
			{
                if (value != _startDate)
				{
                    _startDate = value;
					NotifyPropertyChanged("StartDate");
				}
			}
		}
        
		public DateTime EndDate
		{
			get
			{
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

        public bool IsSmartValue
        {
            get
            {
                // Has no backing field and is recomputed on each read. It becomes false only when
                // the last preset is turned off directly.
                return IsThisMonth || IsThisYear || IsNextMonth || IsNextYear;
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
                        // Clearing the siblings cannot recurse back here. Their setters do work
                        // only when the value changes, and they reset dates only when set to true.
                        IsNextMonth = false;
                        IsThisYear = false;
                        IsNextYear = false;
                        // StartDate is today at midnight and EndDate the last day of this month.
                        // On the 10th of a 30-day month that gives the 10th to the 30th.
                        StartDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
                        EndDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
                    }
                    NotifyPropertyChanged("IsThisMonth");
                    NotifyPropertyChanged("IsSmartValue");
                }
            }
        }
        public bool IsThisYear
        {
            get
            {
                return _isThisYear;
            }
            set
            {
                if (value != _isThisYear)
                {
                    _isThisYear = value;
                    if (_isThisYear)
                    {
                        IsThisMonth = false;
                        IsNextMonth = false;
                        IsNextYear = false;
                        // Runs from today to 31 December of the current year, where the end is
                        // taken as 1 January plus one year minus one day.
                        EndDate = new DateTime(System.DateTime.Now.Year, 1, 1).AddYears(1).AddDays(-1);
                        StartDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
                    }
                    NotifyPropertyChanged("IsThisYear");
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
                        IsThisMonth = false;
                        IsThisYear = false;
                        IsNextYear = false;
                        // Covers the first to the last day of next month. AddMonths handles the
                        // year rollover, so from any December day the range is 1 to 31 January of
                        // the next year.
                        StartDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1).AddMonths(1);
                        EndDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1).AddMonths(2).AddDays(-1);
                    }
                    NotifyPropertyChanged("IsNextMonth");
                    NotifyPropertyChanged("IsSmartValue");
                }
            }
        }
        public bool IsNextYear
        {
            get
            {
                return _isNextYear;
            }
            set
            {
                if (value != _isNextYear)
                {
                    _isNextYear = value;
                    if (_isNextYear)
                    {
                        IsThisMonth = false;
                        IsThisYear = false;
                        IsNextMonth = false;
                        // Covers the whole next calendar year. In year Y, 1 January Y plus one
                        // year gives the start. For the end, 1 January Y minus one day gives 31
                        // December of Y-1, and adding two years gives 31 December of Y+1.
                        StartDate = new DateTime(System.DateTime.Now.Year, 1, 1).AddYears(1);
                        EndDate = new DateTime(System.DateTime.Now.Year, 1, 1).AddDays(-1).AddYears(2);
                    }
                    NotifyPropertyChanged("IsNextYear");
                    NotifyPropertyChanged("IsSmartValue");
                }
            }
        }
        public bool IncludeDetail
		{
			get 
			{
                return _includeDetail;
			}
			set
			{
                if (value != _includeDetail)
				{
                    _includeDetail = value;
					NotifyPropertyChanged("IncludeDetail");
				}
			}
		}
        
	}
}
