using System;
#if REPORTS
#else
#endif
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract]
    public class ReportChangeSettings : ReportSettings
    {
        #region Variables

        [DataMember]
        protected bool _isYouAMonkey;
        #endregion

        #region Conceptualizers
        public ReportChangeSettings()
        {
            _isYouAMonkey = false;
        }
        #endregion

        #region Accessors/Mutators

        public bool IsYouAMonkey
        {
            get { return _isYouAMonkey; }

            set
            {
                if (value != _isYouAMonkey)
                {
                    _isYouAMonkey = value;
                    NotifyPropertyChanged("IsYouAMonkey");
                    SetReportFileName(null);
                }
            }
        }
        #endregion

        public override void SetReportFileName(string reportFileName)
        {
            if (_isYouAMonkey)
                ReportFileName = "Office.rdlx";
            else
                ReportFileName = "ProcedureList.rdlx";
        }
    }
}
