/*
 * Holds a patient-finding report's choice of either one patient or one subgroup, plus a list of
 * heading ids. Picking a positive patient id clears the subgroup fields. A positive SubgroupId
 * notice clears the patient, so the two selections push each other out.
 */
using System;
using Dorvolor.DataTypes.DataModel;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Objects;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
[Serializable]
[DataContract]
public class PatientFindingSettings : ReportSettings
{
    [DataMember]
    protected int _patientId;
    [DataMember]
    protected string _patientDescription;
    [DataMember]
    protected List<int> _heading;
    public PatientFindingSettings()
        : base()
    {
        _heading = new List<int>();
    }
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
                // Only a positive id clears the subgroup. Setting 0 leaves the subgroup alone,
                // which is how the override below can zero PatientId without wiping the subgroup
                // it just chose.
                if (_patientId > 0)
				{
					SubgroupId = 0;
					SubgroupName = "";
					SubgroupResponses = new Dictionary<int, string>();
				}
                NotifyPropertyChanged("PatientId");
            }
        }
    }
    public string PatientDescription
    {
        get
        {
            return _patientDescription;
        }
        set
        {
            if (value != _patientDescription)
            {
                _patientDescription = value;
                NotifyPropertyChanged("PatientDescription");
            }
        }
    }
    protected override void NotifyPropertyChanged(String propertyName)
    {
        // Runs before the base raises the event, so listeners already see PatientId 0 and an empty
        // description when the SubgroupId notice arrives.
        if (propertyName == "SubgroupId" && SubgroupId > 0)
        {
            PatientId = 0;
            PatientDescription = "";
        }
        base.NotifyPropertyChanged(propertyName);
    }
    public List<int> Heading
    {
        get
        {
            // Replaces a null list on read, since deserialization that skips the constructor can
            // leave the field unset.
            if (_heading == null)
            {
                _heading = new List<int>();
            }
            return _heading;
        }
        set
        {
            if (value != _heading)
            {
                _heading = value;
                NotifyPropertyChanged("Heading");
            }
        }
    }
}
}
