/*
 * Chooses the report file for an open-insurance report from an enum detail type. The enum setter
 * and the string override both go through one private switch. The older int property only reruns
 * that switch using the current enum value.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [DataContract, Serializable]
    public class OpenInsuranceSettings : ReportSettings
    {
        [DataMember] protected int _insReportType;
        /// <summary>
        /// This field is not marked as a data member itself; its value is serialized through the
        /// DetailType property, which is.
        /// </summary>
        private OpenInsuranceReportType _detailType;
        public OpenInsuranceSettings()
        {
            // Sets the Detail file directly without assigning _detailType, so DetailType keeps the
            // enum's default value until it is set.
            SetReportFileName(OpenInsuranceReportType.Detail);
        }

        [Obsolete("Replaced by DetailType")]
        public int InsReportType
        {
            get
            {
                return _insReportType;
            }
            set
            {
                if (value != _insReportType)
                {
                    _insReportType = value;
                    NotifyPropertyChanged("InsReportType");
                    // Null can bind only to the string overload, which ignores it and uses
                    // DetailType, so the int value has no effect on the file.
                    SetReportFileName(null);
                }
            }
        }

        [DataMember]
        public OpenInsuranceReportType DetailType
        {
            get { return this._detailType; }
            // There is no equality check, so every assignment notifies and recomputes the file,
            // even when the value is the same.
            set { this._detailType = value; NotifyPropertyChanged("DetailType"); SetReportFileName(value);}
        }

        private void SetReportFileName(OpenInsuranceReportType value)
        {
            switch (value)
            {
                case OpenInsuranceReportType.Detail:

                    this.ReportFileName = "InsuranceDetail.rdlx";

                    break;

                case OpenInsuranceReportType.ByCompany:

                    this.ReportFileName = "InsuranceDetail-ByCompany.rdlx";
                    
                    break;

                case OpenInsuranceReportType.Summary:

                    this.ReportFileName = "InsuranceDetail-Summary.rdlx";
                    
                    break;

                // Any enum value without a case, including an integer cast to the enum, throws
                // here; a new enum member needs its own case and file name.
                default:
                    
                    throw new NotImplementedException("This report type has not been implemented: " + value.ToString());
            }


        }

        public override void SetReportFileName(string reportFileName)
        {
            SetReportFileName(this.DetailType);
        }
    }
}
