/*
 * Holds options for a proposal schedule report that can be narrowed to one patient or to one
 * subgroup, never both at once. A positive patient id clears the subgroup fields. A notification
 * for a positive subgroup id clears the patient fields before it is passed on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [DataContract, Serializable]
    public class ProposalScheduleSettings : ReportSettings
    {
        #region Vars

        [DataMember] protected bool _usePatientOfficeAddress;
        [DataMember] protected int _patientId;
        [DataMember] protected string _patientDescr;

        #endregion
        #region Properties

        public ProposalScheduleSettings()
        {
        }

        /// <summary>
        /// The patient fields are reset before the base notification runs. Setting PatientId to 0
        /// leaves the subgroup alone, so this does not loop back.
        /// </summary>
        protected override void NotifyPropertyChanged(string propertyName)
        {
            //Force patientId to change to 0, if subgroupId > 0;
            if (propertyName == "SubgroupId" && this.SubgroupId > 0)
            {
                PatientId = 0;
                PatientDescr = "";
            }
            base.NotifyPropertyChanged(propertyName);
        }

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

        public override bool IsUnfiltered()
        {
            // Both ids at 0 means no patient and no subgroup is chosen; a negative id still counts
            // as a filter.
            return this.PatientId == 0 && this.SubgroupId == 0;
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
                    // The field changes first. The override reacts only to a positive SubgroupId,
                    // so clearing the subgroup to 0 does not reset the patient just chosen.
                    // Example: setting PatientId to 12 clears any subgroup, then notifies
                    // PatientId.
                    _patientId = value;

                    //ChangeSubgroupId to 0, if patientId > 0;
                    if (_patientId > 0)
                    {
                        this.SubgroupId = 0;
                        this.SubgroupName = "";
                        this.SubgroupResponses = new Dictionary<int, string>();
                    }
                    NotifyPropertyChanged("PatientId");
                }
            }
        }

        public string PatientDescr
        {
            get
            {
                return _patientDescr;
            }
            set
            {
                if (value != _patientDescr)
                {
                    _patientDescr = value;
                    NotifyPropertyChanged("PatientDescr");
                }
            }
        }

        #endregion Properties
    }
}
