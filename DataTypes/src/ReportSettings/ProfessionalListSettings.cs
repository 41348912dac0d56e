/*
 * Holds one filter for a professional list report, the professional type as a string, and notifies
 * listeners when it changes.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [DataContract, Serializable]
    public class ProfessionalListSettings : ReportSettings
    {
        #region Vars

        [DataMember] protected string _professionaType;

        #endregion
        #region Properties

        public ProfessionalListSettings()
        {
            // This is the default type; values are plain strings and are not checked against any
            // fixed set.
            _professionaType = "Dentist";
        }

        public string ProfessionalType
        {
            get
            {
                return _professionaType;
            }
            set
            {
                if (value != _professionaType)
                {
                    _professionaType = value;
                    NotifyPropertyChanged("ProfessionalType");
                }
            }
        }

        #endregion Properties
    }
}
