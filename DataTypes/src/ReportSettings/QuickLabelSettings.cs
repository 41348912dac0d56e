/*
 * Holds the record selection for a quick label report. A positive record id and a positive
 * inherited subgroup id exclude each other, and each clears the other's selection. PatientId reads
 * and writes the same field as RecordId, and setting it also empties the description.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings;

[Serializable]
[DataContract]
public class QuickLabelSettings : ReportSettings
{
	[DataMember]
	protected int _recordId;

	[DataMember]
	protected string _recordDescription;

	public int RecordId
	{
		get
		{
			return _recordId;
		}
		set
		{
			if (value != _recordId)
			{
				_recordId = value;
				if (_recordId > 0)
				{
					SubgroupId = 0;
					SubgroupName = "";
					SubgroupResponses = new Dictionary<int, string>();
				}
				NotifyPropertyChanged("RecordId");
			}
		}
	}

	public string RecordDescription
	{
		get
		{
			return _recordDescription;
		}
		set
		{
			if (value != _recordDescription)
			{
				_recordDescription = value;
				NotifyPropertyChanged("RecordDescription");
			}
		}
	}

	public int PatientId
	{
		get
		{
			return _recordId;
		}
		set
		{
			if (value != _recordId)
			{
				RecordId = value;
				RecordDescription = string.Empty;
			}
		}
	}

	/// <summary>
	/// A positive subgroup clears the record selection before notifying. Setting RecordId to zero
	/// leaves the subgroup alone, so the two do not keep resetting each other.
	/// </summary>
	protected override void NotifyPropertyChanged(string propertyName)
	{
		if (propertyName == "SubgroupId" && SubgroupId > 0)
		{
			RecordId = 0;
			RecordDescription = "";
		}
		base.NotifyPropertyChanged(propertyName);
	}
}
