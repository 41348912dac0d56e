/*
 * Holds the serializable options of the financial history report: a start and end date, a contract
 * filter and several display flags. Each setter stores the value and raises a notification only
 * when the value differs from the current one. The contract filter and the inherited subgroup
 * filter exclude each other, and each clears the other when it becomes positive. The letterhead
 * flag and the all-contracts flag together choose one of four report layout files through
 * SetReportFileName.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings;

[Serializable]
[DataContract]
public class FinancialHistorySettings : ReportSettings
{
	[DataMember]
	protected bool _usePatientOfficeAddress;

	[DataMember]
	protected DateTime _date;

	[DataMember]
	protected DateTime _enddate;

	[DataMember]
	protected bool _showFutureTransactions;

	[DataMember]
	protected bool _useDateRange;

	[DataMember]
	protected int _contractId;

	[DataMember]
	protected string _contractDescr;

	[DataMember]
	protected bool _isLetterHead;

	[DataMember]
	protected bool _isShowNotes;

	[DataMember]
	protected bool _isShowAllContracts;

	public bool UsePatientOfficeAddress
	{
		get
		{
			return _usePatientOfficeAddress;
		}
		set
		{
			if (value != _usePatientOfficeAddress)
			{
				_usePatientOfficeAddress = value;
				NotifyPropertyChanged("UsePatientOfficeAddress");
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

	public bool ShowFutureTransactions
	{
		get
		{
			return _showFutureTransactions;
		}
		set
		{
			if (value != _showFutureTransactions)
			{
				_showFutureTransactions = value;
				NotifyPropertyChanged("ShowFutureTransactions");
			}
		}
	}

	public bool UseDateRange
	{
		get
		{
			return _useDateRange;
		}
		set
		{
			if (value != _useDateRange)
			{
				_useDateRange = value;
				NotifyPropertyChanged("UseDateRange");
			}
		}
	}

	public int ContractId
	{
		get
		{
			return _contractId;
		}
		set
		{
			if (value != _contractId)
			{
				_contractId = value;
				// Only a positive id selects a contract, so only then is the subgroup selection
				// reset. Because SubgroupId becomes zero, the NotifyPropertyChanged override does
				// not clear the contract in return.
				if (_contractId > 0)
				{
					SubgroupId = 0;
					SubgroupName = "";
					SubgroupResponses = new Dictionary<int, string>();
				}
				NotifyPropertyChanged("ContractId");
			}
		}
	}

	public string ContractDescr
	{
		get
		{
			return _contractDescr;
		}
		set
		{
			if (value != _contractDescr)
			{
				_contractDescr = value;
				NotifyPropertyChanged("ContractDescr");
			}
		}
	}

	public bool IsLetterHead
	{
		get
		{
			return _isLetterHead;
		}
		set
		{
			if (value != _isLetterHead)
			{
				_isLetterHead = value;
				NotifyPropertyChanged("IsLetterHead");
				// The layout file depends on this flag, so it is chosen again here; the override
				// below ignores the argument.
				SetReportFileName(null);
			}
		}
	}

	public bool IsShowNotes
	{
		get
		{
			return _isShowNotes;
		}
		set
		{
			if (value != _isShowNotes)
			{
				_isShowNotes = value;
				NotifyPropertyChanged("IsShowNotes");
			}
		}
	}

	public bool IsShowAllContracts
	{
		get
		{
			return _isShowAllContracts;
		}
		set
		{
			if (value != _isShowAllContracts)
			{
				_isShowAllContracts = value;
				NotifyPropertyChanged("IsShowAllContracts");
				SetReportFileName(null);
			}
		}
	}

	/// <summary>
	/// The default range runs from one month ago to now, and both ends keep the current time of
	/// day. Created on 15 May at 10:00, it covers 15 April 10:00 to 15 May 10:00.
	/// </summary>
	public FinancialHistorySettings()
	{
		_date = DateTime.Now.AddMonths(-1);
		_enddate = DateTime.Now;
	}

	protected override void NotifyPropertyChanged(string propertyName)
	{
		// When a positive subgroup is selected, the contract filter is cleared before the
		// notification goes out. Setting ContractId to zero does not touch the subgroup, so the
		// two filters do not keep resetting each other.
		if (propertyName == "SubgroupId" && SubgroupId > 0)
		{
			ContractId = 0;
			ContractDescr = "";
		}
		base.NotifyPropertyChanged(propertyName);
	}

	public override bool IsUnfiltered()
	{
		// A report counts as unfiltered only when neither a contract nor a subgroup is selected.
		return ContractId == 0 && SubgroupId == 0;
	}

	/// <summary>
	/// The argument is not used; the name comes only from the two flags. For example, letterhead
	/// off with all contracts on gives FinancialHistory-Comp.rdlx, and both on gives
	/// FinancialHistory-Comp-LetterHead.rdlx.
	/// </summary>
	public override void SetReportFileName(string reportFileName)
	{
		if (!_isLetterHead)
		{
			if (!_isShowAllContracts)
			{
				ReportFileName = "FinancialHistory.rdlx";
			}
			else
			{
				ReportFileName = "FinancialHistory-Comp.rdlx";
			}
		}
		else if (!_isShowAllContracts)
		{
			ReportFileName = "FinancialHistory-LetterHead.rdlx";
		}
		else
		{
			ReportFileName = "FinancialHistory-Comp-LetterHead.rdlx";
		}
	}
}
