/*
 * Settings for a charge and receipt report filtered by office, doctor and a date range, with a
 * switch that snaps the range to the previous calendar month. Each setter stores and notifies only
 * on a real change, and the subtitle is built from the office and doctor abbreviations.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
	[Serializable]
	[DataContract]
	public class ChargeAndReceiptSettings
	: ReportSettings
	{
		[DataMemberAttribute]
		protected int _officeId;
		[DataMemberAttribute]
		protected string _officeAbbr;
		[DataMemberAttribute]
		protected int _orthodontistId;
		[DataMemberAttribute]
		protected string _orthodontistAbbr;

		[DataMemberAttribute]
		protected DateTime _startDate;
		[DataMemberAttribute]
		protected DateTime _endDate;
		[DataMemberAttribute]
		protected bool _isLastMonth;

		public ChargeAndReceiptSettings()
		{
			// Parsed with en-US culture so the month/day/year text reads the same under any
			// machine regional setting; the defaults span one fixed calendar year.
			_startDate = Convert.ToDateTime(
				"01/01/2010",
				System.Globalization.CultureInfo.GetCultureInfo(
					"en-US"));
			_endDate = Convert.ToDateTime(
				"12/31/2010",
				System.Globalization.CultureInfo.GetCultureInfo(
					"en-US"));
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
					NotifyPropertyChanged("IsLastMonth");
					// Only switching on moves the dates, and switching off leaves them as they
					// are; the StartDate and EndDate setters raise their own notifications after
					// the IsLastMonth one.
					if (_isLastMonth)
					{
						//compute the dates based on today's date.
						StartDate =
							new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1);
						// Day 1 of the current month minus one day gives the last day of the
						// previous month; in January both dates roll back into December of the
						// prior year.
						EndDate =
							new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);
					}
				}
			}
		}

		public override void UpdateSubtitle()
		{
			// For ReportId 271 the subtitle is left untouched; otherwise null abbreviations format
			// as empty text.
			if (this.ReportId == 271)
				return;
			else
				this.Subtitle =
					String.Format("Office: {0} Doctor: {1}",
						this._officeAbbr, this._orthodontistAbbr);
		}
	}
}
