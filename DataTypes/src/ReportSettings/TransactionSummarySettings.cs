/*
 * Holds transaction-summary options: a report-number range that starts at 91 to 92, office and
 * doctor ids with their abbreviations, and five period flags. Setting any period flag true turns
 * the other four off through their setters. Setting one false touches nothing else, so after a
 * call that turns one flag on, only that flag is on. UpdateSubtitle rebuilds the subtitle from the
 * range and the two abbreviations without calling the base.
 */
using System;
using System.Data.Objects;
using System.Data.Entity;
using Dorvolor.DataTypes.DataModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
[Serializable]
[DataContract]
public class TransactionSummarySettings : ReportSettings
	{
		[DataMember]
		protected int _reportNumber;
		[DataMember]
		protected int _endReportNumber;
		[DataMember]
		protected string _officeAbbr;
		[DataMember]
		protected int _officeId;
		[DataMember]
		protected string _orthodontistAbbr;
		[DataMember]
		protected bool _isLastMonth;
		[DataMember]
		protected bool _isLastMonthLastYear;
		[DataMember]
		protected bool _isMonthToDate;
		[DataMember]
		protected bool _isMonthToDateLastYear;
		[DataMember]
		protected bool _isYearToDate;
		[DataMember]
		protected int _orthodontistId;

		public TransactionSummarySettings()
			: base()
		{
			// Defaults the range to 91 through 92. Nothing here keeps ReportNumber at or below
			// EndReportNumber.
			_endReportNumber = 92;
			_reportNumber = 91;
		}

		public int ReportNumber
		{
			get
			{
                return _reportNumber;
			}
			set
			{
                if (value != _reportNumber)
				{
                    _reportNumber = value;
					NotifyPropertyChanged("ReportNumber");
				}
			}
		}
		public int EndReportNumber
		{
			get
			{
                return _endReportNumber;
			}
			set
			{
                if (value != _endReportNumber)
				{
                    _endReportNumber = value;
					NotifyPropertyChanged("EndReportNumber");
				}
			}
		}
		/// <summary>
		/// Set independently of OfficeId; nothing here derives one from the other, and the same
		/// holds for the doctor abbreviation and id.
		/// </summary>
		public string OfficeAbbr
		{
			get
			{
                return _officeAbbr;
			}
			set
			{
                if (value != _officeAbbr)
				{
                    _officeAbbr = value;
					NotifyPropertyChanged("OfficeAbbr");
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
		public string OrthodontistAbbr
		{
			get
			{
                return _orthodontistAbbr;
			}
			set
			{
                if (value != _orthodontistAbbr)
				{
                    _orthodontistAbbr = value;
					NotifyPropertyChanged("OrthodontistAbbr");
				}
			}
		}
        /// <summary>
        /// These flags carry no dates here. Only their mutual exclusion is kept, and turning a flag
        /// off leaves the others unchanged.
        /// </summary>
        public bool IsLastMonth
		{
			get
			{
                return _isLastMonth;
			}
			set
			{
                if (value != _isLastMonth)
				{
                    _isLastMonth = value;
                    if (_isLastMonth)
                    {
                        // Each cleared sibling acts only if it was true, and clearing never sets
                        // anything true, so this chain cannot cycle.
                        IsMonthToDate = false;
                        IsYearToDate = false;
                        IsLastMonthLastYear = false;
						IsMonthToDateLastYear = false;
                    }
					NotifyPropertyChanged("IsLastMonth");
				}
			}
		}
		public bool IsLastMonthLastYear
		{
			get
			{
                return _isLastMonthLastYear;
			}
			set
			{
                if (value != _isLastMonthLastYear)
				{
                    _isLastMonthLastYear = value;
                    if (_isLastMonthLastYear)
                    {
                        IsMonthToDate = false;
                        IsYearToDate = false;
                        IsLastMonth = false;
						IsMonthToDateLastYear = false;
                    }
					NotifyPropertyChanged("IsLastMonthLastYear");
				}
			}
		}
        public bool IsMonthToDate
		{
			get
			{
                return _isMonthToDate;
			}
			set
			{
                if (value != _isMonthToDate)
				{
                    _isMonthToDate = value;
                    if (_isMonthToDate)
                    {
                        IsLastMonth = false;
                        IsYearToDate = false;
                        IsLastMonthLastYear = false;
						IsMonthToDateLastYear = false;
                    }
					NotifyPropertyChanged("IsMonthToDate");
				}
			}
		}
		public bool IsMonthToDateLastYear
		{
			get
			{
				return _isMonthToDateLastYear;
			}
			set
			{
				if (value != _isMonthToDateLastYear)
				{
					_isMonthToDateLastYear = value;
					if (_isMonthToDateLastYear)
					{
                        IsLastMonth = false;
                        IsYearToDate = false;
                        IsLastMonthLastYear = false;
						IsMonthToDate = false;
					}
					NotifyPropertyChanged("IsMonthToDateLastYear");
				}
			}
		}
        public bool IsYearToDate
		{
			get
			{
                return _isYearToDate;
			}
			set
			{
                if (value != _isYearToDate)
				{
                    _isYearToDate = value;
                    if (_isYearToDate)
                    {
                        IsLastMonth = false;
                        IsMonthToDate = false;
                        IsLastMonthLastYear = false;
						IsMonthToDateLastYear = false;
                    }
					NotifyPropertyChanged("IsYearToDate");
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

		public override void UpdateSubtitle()
		{
			// Overwrites Subtitle rather than appending to the base's text. With range 91 to 92,
			// office OF and doctor DR it reads "Reports : 91  to 92  Office: OF,  Doctor: DR".
			// Null abbreviations concatenate as empty, and the period flags and ids are left out.
			Subtitle = "Reports : " + _reportNumber + "  to " + _endReportNumber;
			Subtitle +="  Office: ";
			Subtitle += _officeAbbr;
			Subtitle +=",  Doctor: ";
			Subtitle += _orthodontistAbbr;
		}
	}
}
