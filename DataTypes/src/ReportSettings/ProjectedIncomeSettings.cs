/*
 * Declares three settings classes. The first holds projected-income options with a summary flag
 * and a start and end date, and builds its second subtitle from both dates. The second adds a
 * transaction-date flag to it. The third is a receipt variant pinned to one layout, whose clone
 * copies two ids and keeps the source's layout name.
 */
using System;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using System.Data.Entity;
using System.Data.Objects;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
[Serializable]
[DataContract]
public class ProjectedIncomeSettings : DoctorOfficeSettings
{
    [DataMember]
    protected bool _isSummaryOnly;
    [DataMember]
    protected DateTime _date;
    [DataMember]
    protected DateTime _enddate;

	public ProjectedIncomeSettings():base()
	{
		_date = System.DateTime.Now;
		_enddate = System.DateTime.Now;
	}

	public bool IsSummaryOnly
	{
		get
		{
            return _isSummaryOnly;
		}
		set
		{
            // Unlike the other setters here, this one notifies even when the value is unchanged.
            _isSummaryOnly = value;
			NotifyPropertyChanged("IsSummaryOnly");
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
            if (value != _date)
            {
                _date = value;
                NotifyPropertyChanged("Date");
            }
        }
    }
	
    public DateTime endDate
    {
        get
        {
            return _enddate;
        }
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
		base.UpdateSubtitle();
		// Replaces Subtitle2 with both dates in the current culture's long date pattern, joined by
		// " - ". Nothing checks that Date comes before endDate.
		Subtitle2 = Date.ToString("D") + " - " + endDate.ToString("D");
	}
	
}
[Serializable]
[DataContract]
public class ProjectedIncomeSettings3208 : ProjectedIncomeSettings
{
    [DataMember]
    private bool _isUseTransactionDate;

	public ProjectedIncomeSettings3208():base()
	{
		// Repeats what the base constructor already did, so both dates again hold the construction
		// time.
		_date = System.DateTime.Now;
		_enddate = System.DateTime.Now;
	}

	public bool IsUseTransactionDate
    {
        get
        {
            return _isUseTransactionDate;
        }
        set
        {
            if( value != _isUseTransactionDate )
            {
                _isUseTransactionDate = value;
                NotifyPropertyChanged( "IsUseTransactionDate");
            }
        }
    }
}
[Serializable]
[DataContract]
public class ReceiptSettings3131 : ReceiptSettings
{
	public ReceiptSettings3131()
		: base()
	{
		
	}

	public override ReportSettings Clone()
	{
		// Read before cloning and written onto the copy afterward, so the copy ends with this
		// instance's layout name whatever base.Clone assigned.
		string reportName = ReportFileName;
		ReceiptSettings3131 settings = base.Clone() as ReceiptSettings3131;
		settings._transactionId = _transactionId;
		settings._patientId = _patientId;

		settings.ReportFileName = reportName;
		return settings;
	}

	public override void SetReportFileName(string reportFileName)
	{
		// Ignores the argument and always selects the same receipt layout.
		ReportFileName = "Receipt3131.rdlx";
	}

	public override void SetReportFileName(ReceiptType formType)
	{
		// FormType takes no part either.
		SetReportFileName(string.Empty);
	}
}
}
