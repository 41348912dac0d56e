/*
 * Adds a list of active-status ids to the doctor, office and date settings. The list is created
 * empty in the constructor and is replaced only by reference through ActiveStatus, which notifies
 * when a new list is assigned but not when the existing list is edited.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.ReportSettings
{
    public class PracticeMonitor2865Settings : DoctorOfficeWithDateSettings
    {
        [DataMember]
        private List<int> _activeStatus;

        public PracticeMonitor2865Settings() : base()
        {
            _activeStatus = new List<int>();
        }
        public List<int> ActiveStatus
        {
            get { return _activeStatus; }
            set
            {
                if (value != _activeStatus)
                {
                    _activeStatus = value;
                    NotifyPropertyChanged("ActiveStatus");
                }
            }
        }
    }
}
