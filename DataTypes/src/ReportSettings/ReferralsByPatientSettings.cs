/*
 * Settings for a referrals report that runs either for one patient or for a subgroup, never both.
 * A positive PatientId wipes the subgroup selection, and a positive SubgroupId wipes the patient
 * through the NotifyPropertyChanged override.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "ReferralsByPatientSettings")]
    public class ReferralsByPatientSettings : ReportSettings
    {
        [DataMember]
        protected int _patientId;
        [DataMember]
        protected string _patientDescription;

        public ReferralsByPatientSettings() : base() { }

        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (value != _patientId)
                {
                    _patientId = value;
                    // Zero leaves the subgroup alone. The subgroup fields are reset through their
                    // setters, and the responses are replaced with a new empty dictionary rather
                    // than cleared in place.
                    if (_patientId > 0)
                    {
                        SubgroupId = 0;
                        SubgroupName = "";
                        SubgroupResponses = new System.Collections.Generic.Dictionary<int, string>();
                    }
                    NotifyPropertyChanged("PatientId");
                }
            }
        }
        public string PatientDescription
        {
            get { return _patientDescription; }
            set
            {
                if (value != _patientDescription)
                {
                    _patientDescription = value;
                    NotifyPropertyChanged("PatientDescription");
                }
            }
        }

        protected override void NotifyPropertyChanged(string propertyName)
        {
            // Setting PatientId to 0 here skips the subgroup branch in its setter, so the two
            // overrides cannot call each other in a loop.
            if (propertyName == "SubgroupId" && SubgroupId > 0)
            {
                PatientId = 0;
                PatientDescription = "";
            }
            base.NotifyPropertyChanged(propertyName);
        }
    }
}
