/*
 * Holds the serializable patient id for the patient information report, with a notification only
 * on change; the constructor writes the field directly, so no notification fires there.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings;

[Serializable]
[DataContract]
public class PatientInfoSettings : ReportSettings
{
	[DataMember]
	protected int _patientId;

	public int PatientId
	{
		get
		{
			return _patientId;
		}
		set
		{
			if (value != _patientId)
			{
				_patientId = value;
				NotifyPropertyChanged("PatientId");
			}
		}
	}

	public PatientInfoSettings()
	{
		_patientId = 70;
	}
}
