/*
 * Holds a date and two float goals, production and collections, on top of the doctor/office
 * settings. The date starts at construction time, and each setter notifies only on a change.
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
public class SuperReportSettings3144 : DoctorOfficeSettings
{
    [DataMember]
	protected DateTime _date;
    [DataMember]
	protected float _productionGoal;
    [DataMember]
	protected float _collectionsGoal;
	
	public SuperReportSettings3144():base()
	{
		_date = System.DateTime.Now;
	}

	public DateTime Date
	{
		get
		{
               return _date;
		}
		set
		{
               if (_date != value)
               {
                    _date = value;
                    NotifyPropertyChanged("Date");
               }
		}
	}

	public float ProductionGoal
	{
		get
		{
               return _productionGoal;
		}
		set
		{
            // Uses plain float comparison, so assigning NaN always counts as a change because NaN
            // never equals itself.
            if (value != _productionGoal)
			{
                _productionGoal = value;
				NotifyPropertyChanged("ProductionGoal");
			}
		}
	}
	public float CollectionsGoal
	{
		get
		{
               return _collectionsGoal;
		}
		set
		{
            if (value != _collectionsGoal)
			{
                _collectionsGoal = value;
                NotifyPropertyChanged("CollectionsGoal");
	        }
		}
	}
}
}
