/*
 * Data-contract record for one appointment bar on a chair grid, observable through
 * INotifyPropertyChanged so bound views refresh when a field changes. Most setters store the value
 * and then raise PropertyChanged with the property's own name. Setters whose value feeds computed
 * properties also raise those names: TreatmentChartRowId for IsFromTreatmentChart, and
 * AppointmentDateTime for AppointmentDate, AppointmentTime and WeeksAway. Setting GridBarId is the
 * only way to change GridBarType, which it derives from the id. The KnownType list lets the
 * serializer carry the three derived appointment types through members typed as this base class.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Without these entries the data contract serializer rejects a derived instance sent where
    /// GridBarAppointment is declared.
    /// </summary>
    [KnownType(typeof(GridBarSoonerIfPossibleAppointment))]
    [KnownType(typeof(GridBarUnKeptAppointment))]
    [KnownType(typeof(GridBarPendingAppointment))]
	[DataContract]
	public class GridBarAppointment: INotifyPropertyChanged
    {

        #region data members

        /// <summary>
        /// Each backing field below is written only through its property setter, so every change
        /// produces a notification.
        /// </summary>
        private string _chairName;

        /// <summary>
        /// Chairname, like Chair 1
        /// </summary>
        [DataMember]
        public string ChairName
        {
            get { return _chairName; }
            // The string passed to RaisePropertyChanged must spell the property name exactly, or
            // bindings to it won't refresh. The same holds for every setter here.
            set { _chairName = value; RaisePropertyChanged("ChairName"); }
        }
        

        private string _patientFullName;
        /// <summary>
        /// Patients' full name
        /// </summary>
        [DataMember]
        public string PatientFullName
        {
            get { return _patientFullName; }
            set { _patientFullName = value; RaisePropertyChanged("PatientFullName"); }
        }

        private string _patientLastName;
        /// <summary>
        /// Patients' last name
        /// </summary>
        [DataMember]
        public string PatientLastName
        {
            get { return _patientLastName; }
            set { _patientLastName = value; RaisePropertyChanged("PatientLastName"); }
        }

        private string _patientNickName;
        /// <summary>
        /// Patients' nick name
        /// </summary>
        [DataMember]
        public string PatientNickName
        {
            get { return _patientNickName; }
            set { _patientNickName = value; RaisePropertyChanged("PatientNickName"); }
        }

        private string _patientPrimaryCode;
        /// <summary>
        /// Patients' primary code
        /// </summary>
        [DataMember]
        public string PatientPrimaryCode
        {
            get { return _patientPrimaryCode; }
            set { _patientPrimaryCode = value; RaisePropertyChanged("PatientPrimaryCode"); }
        }

        private string _procedureDescr;
        /// <summary>
        /// Procedures' description
        /// </summary>
        [DataMember]
        public string ProcedureDescr
        {
            get { return _procedureDescr; }
            set { _procedureDescr = value; RaisePropertyChanged("ProcedureDescr"); }
        }

        private string _statusAbbr;
        /// <summary>
        /// Statuses' abbreviation (e.g. SP)
        /// </summary>
        [DataMember]
        public string StatusAbbr
        {
            get { return _statusAbbr; }
            set { _statusAbbr = value; RaisePropertyChanged("StatusAbbr"); }
        }

        /// <summary>
        /// Indicates if the appointment has multiple procedures
        /// </summary>
        [DataMember]
        public bool HasMultipleProcedures { get; set; }

        /// <summary>
        /// Indicates if the patient has another appointment on the same day
        /// </summary>
        [DataMember]
        public bool PatientHadAppointmentToday { get; set; }


        /// <summary>
        /// Appointment ID is notified on change, unlike the auto-properties HasMultipleProcedures
        /// and PatientHadAppointmentToday above, whose changes raise nothing.
        /// </summary>
        private int _appointmentId;

        /// <summary>
        /// Appointment ID - used for modifying appointments
        /// </summary>
        [DataMember]
        public int AppointmentId
        {
            get { return _appointmentId; }
            set { _appointmentId = value; RaisePropertyChanged("AppointmentId"); }
        }

        private int _assistantId;
        /// <summary>
        /// Assistant Id
        /// </summary>
        [DataMember]
        public int AssistantId
        {
            get { return _assistantId; }
            set { _assistantId = value; RaisePropertyChanged("AssistantId"); }
        }


        /// <summary>
        /// Chair number backing field; the setter notifies under "ChairNumber".
        /// </summary>
        private int _chairNumber;
        [DataMember]
        public int ChairNumber
        {
            get { return _chairNumber; }
            set { _chairNumber = value; RaisePropertyChanged("ChairNumber"); }
        }


        /// <summary>
        /// Backing field for GridBarId; the setter also recomputes GridBarType.
        /// </summary>
        private int _gridBarId;
        [DataMember]
        public int GridBarId
        {
            get { return _gridBarId; }
            set { _gridBarId = value;
            // The id maps to a bar type. 1, 3 and 4 have fixed types, and every other value, such
            // as 0 or 2, becomes Custom.
            switch(value)
            {
                case 1:
                    // Goes through the private GridBarType setter, so "GridBarType" is raised
                    // before "GridBarId".
                    GridBarType = GridBarValue.SoonerIfPossible;
                    break;
                case 3:
                    GridBarType = GridBarValue.NeedsAppointment;
                    break;
                case 4:
                    GridBarType = GridBarValue.OldAppointment;
                    break;
                default:
                    GridBarType = GridBarValue.Custom;
                    break;
            }
            
             // Raised after the type is updated, so handlers for GridBarId already see the
             // matching GridBarType.
             RaisePropertyChanged("GridBarId"); 
            }
        }

        private int _officeId;
        /// <summary>
        /// Office Id
        /// </summary>
        [DataMember]
        public int OfficeId
        {
            get { return _officeId; }
            set { _officeId = value; RaisePropertyChanged("OfficeId"); }
        }

        private int _orthodontistId;
        /// <summary>
        /// Orthodontist Id
        /// </summary>
        [DataMember]
        public int OrthodontistId
        {
            get { return _orthodontistId; }
            set { _orthodontistId = value; RaisePropertyChanged("OrthodontistId"); }
        }



        private int _patientId;
        /// <summary>
        /// patientId
        /// </summary>
        [DataMember]
        public int PatientId
        {
            get { return _patientId; }
            set { _patientId = value; RaisePropertyChanged("PatientId"); }
        }

        private int _procedureBackground;
        /// <summary>
        /// ProcedureBackground: the background color in argb
        /// </summary>
        [DataMember]
        public int ProcedureBackground
        {
            get { return _procedureBackground; }
            set { _procedureBackground = value; RaisePropertyChanged("ProcedureBackground"); }
        }

        private int _procedureForeground;
        /// <summary>
        /// ProcedureForeground: the foreground color in argb
        /// </summary>
        [DataMember]
        public int ProcedureForeground
        {
            get { return _procedureForeground; }
            set { _procedureForeground = value; RaisePropertyChanged("ProcedureForeground"); }
        }

        private int _length;
        /// <summary>
        /// Procedure Length: How many cells?
        /// </summary>
        [DataMember]
        public int Length
        {
            get { return _length; }
            set { _length = value; RaisePropertyChanged("Length"); }
        }

        private int _procedureId;
        /// <summary>
        /// Procedure Id
        /// </summary>
        [DataMember]
        public int ProcedureId
        {
            get { return _procedureId; }
            set { _procedureId = value; RaisePropertyChanged("ProcedureId"); }
        }

        private int _statusId;
        /// <summary>
        /// Statuses' Id
        /// </summary>
        [DataMember]
        public int StatusId
        {
            get { return _statusId; }
            set { _statusId = value; RaisePropertyChanged("StatusId"); }
        }

        private int _treatmentChartRowId;
        /// <summary>
        /// The TreatmentChart ID
        /// </summary>
        [DataMember]
        public int TreatmentChartRowId
        {
            get { return _treatmentChartRowId; }
            // IsFromTreatmentChart is computed from this value and has no setter, so its
            // notification has to be raised here.
            set { _treatmentChartRowId = value; RaisePropertyChanged("TreatmentChartRowId"); RaisePropertyChanged("IsFromTreatmentChart"); }
        }

        /// <summary>
        /// True only for a positive row id; 0 or a negative id gives false. It is not a data member
        /// and is recomputed on each read.
        /// </summary>
        public bool IsFromTreatmentChart
        {
            get { return TreatmentChartRowId > 0; }
        }

        private DateTime _appointmentDateTime;

        /// <summary>
        /// Appointment date and time
        /// </summary>
        [DataMember]
        public DateTime AppointmentDateTime
        {
            get
            {
                return _appointmentDateTime;
            }
            set
            {
                _appointmentDateTime = value;

                // The three derived properties read this value, so their notifications go out with
                // it. WeeksAway also depends on the current date, and nothing raises a
                // notification when the day changes.
                RaisePropertyChanged("AppointmentDate");
                RaisePropertyChanged("AppointmentTime");
                RaisePropertyChanged("AppointmentDateTime");
                RaisePropertyChanged("WeeksAway");
            }
        }

        /// <summary>
        /// Read only date part of the appointment time
        /// </summary>
        public DateTime AppointmentDate
        {
            get
            {
                // The kind is set to Unspecified whatever kind the stored value had. For example,
                // a UTC value at 14:30 gives midnight of that day with Kind Unspecified.
                return DateTime.SpecifyKind(AppointmentDateTime.Date, DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// Read only time part of the appointment time
        /// </summary>
        public TimeSpan AppointmentTime
        {
            get
            {
                // Time since midnight of the stored value, for example 14:30:00 for an appointment
                // at 14:30.
                return AppointmentDateTime.TimeOfDay;
            }
        }

        /// <summary>
        /// The private field is itself a data member, so the stored type is serialized even though
        /// GridBarType has no public setter.
        /// </summary>
        [DataMember]
        private GridBarValue _gridBarType;

        /// <summary>
        /// Get the GridBar Type - Note.. updating this has NO EFFECT!!! Use GridBarId
        /// </summary>
        public GridBarValue GridBarType
        {
            get
            {
                return _gridBarType;
            }
            // Private, so GridBarId's setter is the only writer outside deserialization.
            private set
            {
                _gridBarType = value;
                RaisePropertyChanged("GridBarType");
            }
        }

        /// <summary>
        /// Whole weeks from today to the appointment, recomputed on each read and not serialized.
        /// </summary>
        public int WeeksAway
        {
            get
            {
                DateTime date = AppointmentDate;
                // Day counts are whole numbers, so a quotient never lands exactly on .5. For
                // example, 10 days ahead gives 1.43 and rounds to 1, 11 days gives 1.57 and rounds
                // to 2, and 4 days past gives -0.57 and rounds to -1. Today is taken from the
                // local clock.
                return (int)Math.Round((date.Date - DateTime.Now.Date).TotalDays / 7.0);
            }
        }


        #endregion


        #region notifyProperty

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            // PropertyChanged is null when nothing has subscribed, so no event is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion


    }
}
