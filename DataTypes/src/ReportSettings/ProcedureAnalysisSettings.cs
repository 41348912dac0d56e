/*
 * Holds the options of the procedure analysis report: a main date range, a second comparison
 * range, the report type and a detail flag. Four presets (month to date, year to date, last month,
 * last year) fill the main range from the current clock. Four prior presets fill the comparison
 * range with the matching earlier period. Within each set only one preset stays on, and each
 * preset is tied to its prior partner, so turning one on or off does the same to the other. The
 * report type picks a single-range or dual-range layout file.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings;

[Serializable]
[DataContract]
public class ProcedureAnalysisSettings : DoctorOfficeSettings
{
	[DataMember]
	protected DateTime _startDate;

	[DataMember]
	protected DateTime _endDate;

	[DataMember]
	protected DateTime _startDate2;

	[DataMember]
	protected DateTime _endDate2;

	[DataMember]
	protected ProcedureAnalysisReportType _paReportType;

	[DataMember]
	protected bool _isMTD;

	[DataMember]
	protected bool _isYTD;

	[DataMember]
	protected bool _isLastMonth;

	[DataMember]
	protected bool _isLastYear;

	[DataMember]
	protected bool _isPriorMTD;

	[DataMember]
	protected bool _isPriorYTD;

	[DataMember]
	protected bool _isPriorMonth;

	[DataMember]
	protected bool _isPriorYear;

	[DataMember]
	protected bool _includeDetail;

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

	public DateTime StartDate2
	{
		get
		{
			return _startDate2;
		}
		set
		{
			if (value != _startDate2)
			{
				_startDate2 = value;
				NotifyPropertyChanged("StartDate2");
			}
		}
	}

	public DateTime EndDate2
	{
		get
		{
			return _endDate2;
		}
		set
		{
			if (value != _endDate2)
			{
				_endDate2 = value;
				NotifyPropertyChanged("EndDate2");
			}
		}
	}

	public ProcedureAnalysisReportType PAReportType
	{
		get
		{
			return _paReportType;
		}
		set
		{
			if (value != _paReportType)
			{
				_paReportType = value;
				NotifyPropertyChanged("PAReportType");
				// The layout depends on the report type, so the file name is recomputed on each
				// change.
				SetReportFileName(null);
			}
		}
	}

	/// <summary>
	/// This value has no backing field, so the four current-range setters raise its notification
	/// themselves.
	/// </summary>
	public bool IsSmartValue => IsMTD || IsYTD || IsLastMonth || IsLastYear;

	public bool IsMTD
	{
		get
		{
			return _isMTD;
		}
		set
		{
			if (value != _isMTD)
			{
				_isMTD = value;
				// Turning the preset on switches the other three off and sets the range. On 17
				// March it gives 1 March to 17 March, both at midnight. Turning it off leaves the
				// dates as they are.
				if (_isMTD)
				{
					IsLastMonth = false;
					IsYTD = false;
					IsLastYear = false;
					StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
					EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
				}
				// This mirrors the partner preset. The partner's setter assigns IsMTD back, but
				// that value already matches, so the equality check ends the recursion.
				IsPriorMTD = _isMTD;
				NotifyPropertyChanged("IsMTD");
				NotifyPropertyChanged("IsSmartValue");
			}
		}
	}

	public bool IsYTD
	{
		get
		{
			return _isYTD;
		}
		set
		{
			if (value != _isYTD)
			{
				_isYTD = value;
				if (_isYTD)
				{
					IsMTD = false;
					IsLastMonth = false;
					IsLastYear = false;
					// Year to date: on 17 March this is 1 January to 17 March of the current year.
					StartDate = new DateTime(DateTime.Now.Year, 1, 1);
					EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
				}
				IsPriorYTD = value;
				NotifyPropertyChanged("IsYTD");
				NotifyPropertyChanged("IsSmartValue");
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
				if (_isLastMonth)
				{
					IsMTD = false;
					IsYTD = false;
					IsLastYear = false;
					// Last month: on 17 March the start is 1 February, and the end is the day
					// before 1 March, which is the last day of February.
					StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1);
					EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1.0);
				}
				IsPriorMonth = value;
				NotifyPropertyChanged("IsLastMonth");
				NotifyPropertyChanged("IsSmartValue");
			}
		}
	}

	public bool IsLastYear
	{
		get
		{
			return _isLastYear;
		}
		set
		{
			if (value != _isLastYear)
			{
				_isLastYear = value;
				if (_isLastYear)
				{
					IsMTD = false;
					IsYTD = false;
					IsLastMonth = false;
					// Last year: 1 January to 31 December of the previous year.
					StartDate = new DateTime(DateTime.Now.Year, 1, 1).AddYears(-1);
					EndDate = new DateTime(DateTime.Now.Year, 1, 1).AddDays(-1.0);
				}
				IsPriorYear = value;
				NotifyPropertyChanged("IsLastYear");
				NotifyPropertyChanged("IsSmartValue");
			}
		}
	}

	/// <summary>
	/// True when any comparison preset is on; the four prior setters raise its notification.
	/// </summary>
	public bool IsSmartValue2 => IsPriorMTD || IsPriorYTD || IsPriorMonth || IsPriorYear;

	public bool IsPriorMTD
	{
		get
		{
			return _isPriorMTD;
		}
		set
		{
			if (value != _isPriorMTD)
			{
				_isPriorMTD = value;
				if (_isPriorMTD)
				{
					IsPriorMonth = false;
					IsPriorYTD = false;
					IsPriorYear = false;
					// This is the same span one month earlier: on 17 March it gives 1 February to
					// 17 February. On 31 March, AddMonths clamps the end to the last day of
					// February.
					StartDate2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1);
					EndDate2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddMonths(-1);
				}
				IsMTD = value;
				NotifyPropertyChanged("IsPriorMTD");
				NotifyPropertyChanged("IsSmartValue2");
			}
		}
	}

	public bool IsPriorYTD
	{
		get
		{
			return _isPriorYTD;
		}
		set
		{
			if (value != _isPriorYTD)
			{
				_isPriorYTD = value;
				if (_isPriorYTD)
				{
					IsPriorMTD = false;
					IsPriorMonth = false;
					IsPriorYear = false;
					// This is the same span one year back: on 17 March it gives 1 January to 17
					// March of last year. On 29 February, the end clamps to 28 February.
					StartDate2 = new DateTime(DateTime.Now.Year, 1, 1).AddYears(-1);
					EndDate2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddYears(-1);
				}
				IsYTD = value;
				NotifyPropertyChanged("IsPriorYTD");
				NotifyPropertyChanged("IsSmartValue2");
			}
		}
	}

	public bool IsPriorMonth
	{
		get
		{
			return _isPriorMonth;
		}
		set
		{
			if (value != _isPriorMonth)
			{
				_isPriorMonth = value;
				if (_isPriorMonth)
				{
					IsPriorMTD = false;
					IsPriorYTD = false;
					IsPriorYear = false;
					StartDate2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-2);
					// This range is the month before last. Example: on 17 March it is 1 January to
					// 31 January, ending on the last day of that month.
					EndDate2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1).AddDays(-1.0);
				}
				IsLastMonth = value;
				NotifyPropertyChanged("IsPriorMonth");
				NotifyPropertyChanged("IsSmartValue2");
			}
		}
	}

	public bool IsPriorYear
	{
		get
		{
			return _isPriorYear;
		}
		set
		{
			if (value != _isPriorYear)
			{
				_isPriorYear = value;
				if (_isPriorYear)
				{
					IsPriorMTD = false;
					IsPriorYTD = false;
					IsPriorMonth = false;
					// Two years back: the start is 1 January two years ago. The end is 31 December
					// of last year moved back one year, which is 31 December two years ago.
					StartDate2 = new DateTime(DateTime.Now.Year, 1, 1).AddYears(-2);
					EndDate2 = new DateTime(DateTime.Now.Year, 1, 1).AddDays(-1.0).AddYears(-1);
				}
				IsLastYear = value;
				NotifyPropertyChanged("IsPriorYear");
				NotifyPropertyChanged("IsSmartValue2");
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

	public ProcedureAnalysisSettings()
	{
		_includeDetail = false;
		// These go through the setters rather than the fields, so setting IsMTD also turns on
		// IsPriorMTD and fills both ranges from the current clock.
		PAReportType = ProcedureAnalysisReportType.Single;
		IsMTD = true;
	}

	public override void SetReportFileName(string reportFileName)
	{
		// The argument is not used, and a report type other than the two listed leaves
		// ReportFileName unchanged.
		switch (PAReportType)
		{
		case ProcedureAnalysisReportType.Single:
			ReportFileName = "ProcedureAnalysis.rdlx";
			break;
		case ProcedureAnalysisReportType.Dual:
			ReportFileName = "ProcedureAnalysis-DualDates.rdlx";
			break;
		}
	}
}
