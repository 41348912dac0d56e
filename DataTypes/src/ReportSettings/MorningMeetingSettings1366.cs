/*
 * Extends the morning-meeting settings with monthly record, start, production and exam goals. Each
 * goal is a notifying property that stays silent when set to its current value. Two float views
 * read the production goals' Amount on demand, and these settings always report themselves as
 * filtered.
 */
using System;
using System.Data.Entity;
using System.Data.Objects;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes.ReportSettings
{
[Serializable]
[DataContract]
public class MorningMeetingSettings1366 : MorningMeetingSettings
{
	[DataMember]
	protected int _recordsMonthlyVelraLinGoal;
	[DataMember]
	protected int _startsMonthlyVelraLinGoal;
	[DataMember]
	protected Money _productionMonthlyGoal;
	[DataMember]
	protected Money _productionMonthlyVelraLinGoal;
	[DataMember]
	private int _examsGoal;
	[DataMember]
	private int _examsVelraLinGoal;

	/// <summary>
	/// Stamps the inherited _date with the current time, so a new instance targets the moment it
	/// was made.
	/// </summary>
	public MorningMeetingSettings1366():base()
	{
		_date = System.DateTime.Now;
	}

	public int RecordsMonthlyVelraLinGoal
	{
		get
		{
			return _recordsMonthlyVelraLinGoal;
		}
		set
		{
			if( value != _recordsMonthlyVelraLinGoal )
			{
				_recordsMonthlyVelraLinGoal = value;
				NotifyPropertyChanged("RecordsMonthlyVelraLinGoal");
			}
		}
	}
	
	public int StartsMonthlyVelraLinGoal
	{
		get
		{
			return _startsMonthlyVelraLinGoal;
		}
		set
		{
			if( value != _startsMonthlyVelraLinGoal )
			{
				_startsMonthlyVelraLinGoal = value;
				NotifyPropertyChanged("StartsMonthlyVelraLinGoal");
			}
		}
	}
	
	public Money ProductionMonthlyGoal
	{
		get
		{
			return _productionMonthlyGoal;
		}
		set
		{
			if( value != _productionMonthlyGoal )
			{
				_productionMonthlyGoal = value;
				NotifyPropertyChanged("ProductionMonthlyGoal");
			}
		}
	}

	/// <summary>
	/// Computed on each read and never notified on its own, so listeners that need it must react to
	/// the ProductionMonthlyGoal notice instead.
	/// </summary>
	public float ProductionMonthlyGoalFloat
	{
		get
		{
			return (float)ProductionMonthlyGoal.Amount;
		}
	}
	
	public Money ProductionMonthlyVelraLinGoal
	{
		get
		{
			return _productionMonthlyVelraLinGoal;
		}
		set
		{
			if( value != _productionMonthlyVelraLinGoal )
			{
				_productionMonthlyVelraLinGoal = value;
				NotifyPropertyChanged("ProductionMonthlyVelraLinGoal");
			}
		}
	}

	/// <summary>
	/// Despite its name, this reads ProductionMonthlyVelraLinGoal.
	/// </summary>
	public float ProductionMonthlyFoloridaOrthoGoalFloat
	{
		get
		{
			return (float)ProductionMonthlyVelraLinGoal.Amount;
		}
	}
	
	public int ExamsGoal
	{
		get
		{
			return _examsGoal;
		}
		set
		{
			if( value != _examsGoal )
			{
				_examsGoal = value;
				NotifyPropertyChanged("ExamsGoal");
			}
		}
	}
	
	public int ExamsVelraLinGoal
	{
		get
		{
			return _examsVelraLinGoal;
		}
		set
		{
			if( value != _examsVelraLinGoal )
			{
				_examsVelraLinGoal = value;
				NotifyPropertyChanged("ExamsVelraLinGoal");
			}
		}
	}

	/// <summary>
	/// Returns false whatever goals are set, so these settings never count as unfiltered.
	/// </summary>
	public override bool IsUnfiltered()
	{
		return false;
	}
}
}
