/*
 * Holds options for a tray cover for one appointment: the appointment id, a description of it, and
 * a switch for financial details. Each setter stores the value and notifies only when it differs
 * from the current one.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [DataContract, Serializable]
    public class TrayCoverSinglePatientSettings : ReportSettings
    {
        #region Vars

        [DataMember] protected bool _showFinancial;
        [DataMember] protected int _appointmentId;
        [DataMember] protected string _appointmentDescription;

        #endregion
        #region Properties

        /// <summary>
        /// The constructor is empty, so the id starts at 0, the description as null and the switch
        /// as false.
        /// </summary>
        public TrayCoverSinglePatientSettings()
        {
        }

        public bool ShowFinancial
        {
            get
            {
                return _showFinancial;
            }
            set
            {
                if (value != _showFinancial)
                {
                    _showFinancial = value;
                    NotifyPropertyChanged("ShowFinancial");
                }
            }
        }

        public int AppointmentId
        {
            get
            {
                return _appointmentId;
            }
            set
            {
                // No check ties this id to AppointmentDescription; the two are set separately.
                if (value != _appointmentId)
                {
                    _appointmentId = value;
                    NotifyPropertyChanged("AppointmentId");
                }
            }
        }

        public string AppointmentDescription
        {
            get
            {
                return _appointmentDescription;
            }
            set
            {
                // Strings compare by value, so an equal string raises no notification, while null
                // and "" are treated as different.
                if (value != _appointmentDescription)
                {
                    _appointmentDescription = value;
                    NotifyPropertyChanged("AppointmentDescription");
                }
            }
        }

        #endregion Properties
    }
}
