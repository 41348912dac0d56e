/*
 * Chooses the report file for a scheduled-insurance report from an enum detail type. Both the enum
 * setter and the string override go through one private switch.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [DataContract, Serializable]
    public class ScheduledInsuranceSettings : ReportSettings
    {
        private ScheduledInsuranceReportType _detailType;

        public ScheduledInsuranceSettings()
        {
            // Sets the Detail file without assigning _detailType.
            this.SetReportFileName(ScheduledInsuranceReportType.Detail);
        }

        [DataMember]
        public ScheduledInsuranceReportType DetailType
        {
            get { return this._detailType; }
            // There is no equality check, so every assignment notifies and recomputes the file.
            set { this._detailType = value; NotifyPropertyChanged("DetailType"); SetReportFileName(value); }
        }

        private void SetReportFileName(ScheduledInsuranceReportType value)
        {
            switch (value)
            {
                case ScheduledInsuranceReportType.Detail:

                    this.ReportFileName = "ScheduledInsurance.rdlx";

                    break;

                case ScheduledInsuranceReportType.ByCompany:

                    this.ReportFileName = "ScheduledInsurance-ByCompany.rdlx";

                    break;

                // Values other than Detail and ByCompany throw, including any integer cast to the
                // enum.
                default:

                    throw new NotImplementedException("This report type has not been implemented: " + value.ToString());
            }
        }

        public override void SetReportFileName(string reportFileName)
        {
            // The argument is ignored; the file depends only on DetailType.
            SetReportFileName(this.DetailType);
        }
    }
}
