/*
 * Stores which variant of the insurance address report is wanted and maps it to a report file.
 * Changing the type reruns the file choice at once.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [DataContract,Serializable]
    public class InsuranceSettings : ReportSettings
    {
        #region Vars

        [DataMember] public string _insuranceReportType;

        #endregion
        #region Properties

        public InsuranceSettings()
        {
            // Any value other than "Detail" selects the plain file, so this default does too.
            _insuranceReportType = "Summary";
        }

        public string InsuranceReportType
        {
            get
            {
                return _insuranceReportType;
            }
            set
            {
                if (value != _insuranceReportType)
                {
                    _insuranceReportType = value;
                    NotifyPropertyChanged("insuranceReportType");

                    // The override below ignores its argument and looks only at the stored type.
                    SetReportFileName(null);
                }
            }
        }

        #endregion Properties
        #region Overriden Methods

        public override void SetReportFileName(string reportFileName)
        {
            // This is an exact, case-sensitive match, so "detail", null or any other string falls
            // through to the plain file.
            if (_insuranceReportType == "Detail")
                ReportFileName = "InsuranceAddress-Detailed.rdlx";
            else ReportFileName = "InsuranceAddress.rdlx";
        }

        #endregion
    }
}
