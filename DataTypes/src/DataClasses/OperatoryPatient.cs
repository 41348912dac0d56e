/*
 * Holds one patient's appointment as a serializable record for an operatory board that raises
 * PropertyChanged: schedule data, the arrival, seated, checkout and exit timestamps, and the
 * doctor-call state. Setters store the field and raise PropertyChanged for the property and for
 * derived properties that depend on it, so bound views refresh. OperatorySectionType,
 * DoctorStatus, DrQueueOutput and DrQueueSort are computed on each read from the timestamps and
 * flags. The elapsed and remaining durations are stored values that change only when
 * UpdateTimeIntervals is called with the current time. ValidateQueueNumbers and InsertIntoQueue
 * renumber the doctor-needed queue across a list of patients, grouped either by office or by
 * orthodontist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Only members marked [DataMember] belong to the contract; Photo, IsDrOnWay, Late, the Current
    /// and Total doctor times and the computed status properties are not serialized.
    /// </summary>
    [DataContract]
    public class OperatoryPatient : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as an empty string, so NickName and FullName read as "" rather than null until
        /// they are assigned.
        /// </summary>
        private string _nickName = string.Empty;
        private string _fullName = string.Empty;
        /// <summary>
        /// Backs both Photo and FrontalSmile, so the two properties always return the same array.
        /// </summary>
        private byte[] _photo;
        private string _primaryCode;
        private string _appointmentChair;
        private string _appointmentReminder;
        private string _procedureCode;
        private string _lastName;
        private string _medicalAlerts;
        private bool _isDrNeeded;
        
        private bool _isDrHere;
        private int _patientId;
        private int _appointmentId;
        /// <summary>
        /// Backs AppointmentLength, which UpdateTimeIntervals reads as a number of minutes.
        /// </summary>
        private int _apoointmentLength;
        /// <summary>
        /// Zero is normal priority; any positive value makes DoctorStatus report NeededHighPriority
        /// and makes InsertIntoQueue place the patient near the front.
        /// </summary>
        private int _drNeededPriority;
        private DateTime _birthdate;
        private DateTime _appointmentDateTime;
        private DateTime? _nextEvaluationDate;

        private DateTimeOffset? _arrivalTime;
        private DateTimeOffset? _seatedTime;
        private DateTimeOffset? _checkOutTime;
        private DateTimeOffset? _exitTime;
        private GenericDbItem _office;
        private GenericDbItem _orthodontist;
        private GenericDbItem _assistant;

        private int? _txMonthsRemaining;

        /// <summary>
        /// Backs CompletedDrHereTime.
        /// </summary>
        private TimeSpan _completedDrTimeInChair = new TimeSpan();

        private TimeSpan _scheduledTimeLeft = new TimeSpan();
        private TimeSpan _appointmentTimeLeft = new TimeSpan();
        private TimeSpan _timeSpentWaiting = new TimeSpan();
        private TimeSpan _timeSpentSeated = new TimeSpan();
        private TimeSpan _totalTime = new TimeSpan();
        private TimeSpan _timeSpentCheckedOut = new TimeSpan();
        /// <summary>
        /// Arrival clock time minus appointment clock time: positive when late, negative when
        /// early, null before arrival.
        /// </summary>
        private TimeSpan? _late;
        /// <summary>
        /// Seated clock time minus appointment clock time, or null while not seated.
        /// </summary>
        private TimeSpan? _scheduledToSeatedDifference;

        private int _appointmentChairNumber;
        private int _procedureForeColor;
        private int _procedureBackColor;
        private bool _isDrOnWay;
        /// <summary>
        /// One-based position in the doctor queue; zero counts as unnumbered and is skipped by the
        /// queue filters in ValidateQueueNumbers and InsertIntoQueue.
        /// </summary>
        private int _drQueueNumber;
        private DateTimeOffset? _drNeededTimestamp;
        /// <summary>
        /// Protected rather than private, so a subclass can write it directly; a direct write skips
        /// the DrHereTimestamp change notification.
        /// </summary>
        protected DateTimeOffset? _drHereTimestamp;

        private TimeSpan _completedDrNeededTime = new TimeSpan();

        #region public properties

        /// <summary>
        /// AppointmentDateTime's setter raises change notifications for this property and for
        /// AppointmentTime.
        /// </summary>
        public DateTime AppointmentDate {
            get { return AppointmentDateTime.Date; }
        }

        public TimeSpan AppointmentTime {
            get { return AppointmentDateTime.TimeOfDay; }
        }

        public bool HasPatientArrived {
            get { return ArrivalTime != null; }
        }

        public bool HasPatientBeenCheckedOut {
            get { return CheckOutTime != null; }
        }

        public bool HasPatientBeenExited {
            get { return ExitTime != null; }
        }

        public bool HasPatientBeenSeated {
            get { return this.SeatedTime != null; }
        }

        /// <summary>
        /// Sort key for the board's sections: Arriving 0, Waiting 1, Late 2, Seated 4, CheckOut 5,
        /// and 6 for Departed_Scheduled and any other value. For example, a patient in
        /// Departed_Not_Late falls to the default and gets 6.
        /// </summary>
        public int OperatoryOrder {
            get
            {
                switch (OperatorySectionType) {
                    case OperatorySectionType.Waiting:
                        return 1;
                    case OperatorySectionType.Late:
                        return 2;
                    case OperatorySectionType.Seated:
                        return 4;
                    case OperatorySectionType.CheckOut:
                        return 5;
                    case OperatorySectionType.Departed_Scheduled:
                        return 6;
                    case OperatorySectionType.Arriving:
                        return 0;
                    default:
                        return 6;
                }
            }
        }

        /// <summary>
        /// Derived from which timestamps are set, tested in order. Arrival is tested first, so a
        /// patient with a SeatedTime but no ArrivalTime still reads Arriving. A patient with an
        /// ExitTime but no CheckOutTime reads Seated, because CheckOut needs a checkout time.
        /// </summary>
        public OperatorySectionType OperatorySectionType {
            get
            {
                if (!HasPatientArrived)
                    return Enumerations.OperatorySectionType.Arriving;
                if (HasPatientArrived && !HasPatientBeenSeated)
                    return Enumerations.OperatorySectionType.Waiting;
                if (HasPatientBeenSeated && HasPatientBeenSeated && !HasPatientBeenCheckedOut)
                    return Enumerations.OperatorySectionType.Seated;
                if (HasPatientBeenSeated && HasPatientBeenSeated && HasPatientBeenCheckedOut && !HasPatientBeenExited)
                    return Enumerations.OperatorySectionType.CheckOut;

                return Enumerations.OperatorySectionType.Departed_Not_Late;
            }
        }

        /// <summary>
        /// A read-only alias of FrontalSmile that is not serialized; FrontalSmile's setter raises
        /// the change notification for this name as well.
        /// </summary>
        public byte[] Photo { get { return _photo; } }

        [DataMember]
        public byte[] FrontalSmile
        {
            get { return _photo; }
            set
            {
                _photo = value;
                RaisePropertyChanged("FrontalSmile");
                RaisePropertyChanged("Photo");
            }
        }

        [DataMember]
        public string DefaultImageFile { get; set; }

        [DataMember]
        public string NickName
        {
            get { return _nickName; }
            set
            {
                this._nickName = value;
                RaisePropertyChanged("NickName");
            }
        }

        [DataMember]
        public string FullName
        {
            get { return _fullName; }
            set {
                this._fullName = value;
                RaisePropertyChanged("FullName");
            }
        }
        
        [DataMember]
        public string PrimaryCode
        {
            get { return _primaryCode; }
            set
            {
                this._primaryCode = value;
                RaisePropertyChanged("PrimaryCode");
            }
        }

        [DataMember]
        public string AppointmentChair
        {
            get { return _appointmentChair; }
            set
            {
                this._appointmentChair = value;
                RaisePropertyChanged("AppointmentChair");
            }
        }

        [DataMember]
        public int AppointmentChairNumber
        {
            get { return _appointmentChairNumber; }
            set
            {
                this._appointmentChairNumber = value;
                RaisePropertyChanged("AppointmentChairNumber");
            }
        }

        [DataMember]
        public string AppointmentReminder
        {
            get { return _appointmentReminder; }
            set
            {
                this._appointmentReminder = value;
                RaisePropertyChanged("AppointmentReminder");
            }
        }

        [DataMember]
        public string ProcedureCode
        {
            get { return _procedureCode; }
            set
            {
                this._procedureCode = value;
                RaisePropertyChanged("ProcedureCode");
            }
        }

        [DataMember]
        public int ProcedureForeColor
        {
            get { return _procedureForeColor; }
            set
            {
                this._procedureForeColor = value;
                RaisePropertyChanged("ProcedureForeColor");
            }
        }
        
        [DataMember]
        public int ProcedureBackColor
        {
            get { return _procedureBackColor; }
            set
            {
                this._procedureBackColor = value;
                RaisePropertyChanged("ProcedureBackColor");
            }
        }

        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                this._lastName = value;
                RaisePropertyChanged("LastName");
            }
        }

        [DataMember]
        public string MedicalAlerts
        {
            get { return _medicalAlerts; }
            set
            {
                this._medicalAlerts = value;
                RaisePropertyChanged("MedicalAlerts");
            }
        }

        /// <summary>
        /// Turns row-tagged text into newline-separated lines. Row boundaries are replaced first,
        /// so they become newlines before the single tags are stripped. For example,
        /// "&lt;row&gt;A&lt;/row&gt;&lt;row&gt;B&lt;/row&gt;" becomes "A\nB". Null, empty or
        /// whitespace-only input returns an empty string.
        /// </summary>
        public static string CreateMedicalAlertString(string medicalAlertString)
        {
            if (string.IsNullOrWhiteSpace(medicalAlertString))
            {
                return string.Empty;
            }

            return medicalAlertString.Replace("</row><row>", "\n").Replace("<row>", "").Replace("</row>", "");
        }

        /// <summary>
        /// A plain auto-property: it raises no change notification and is not serialized.
        /// </summary>
        public bool IsImageLoaded { get; set; }

        [DataMember]
        public bool IsDrHere
        {
            get { return _isDrHere; }
            set
            {
                this._isDrHere = value;
                RaisePropertyChanged("IsDrHere");
            }
        }

        /// <summary>
        /// True once DrHereTimestamp has a value, whatever IsDrHere currently holds; DoctorStatus
        /// uses it to report WasHere for a seated patient.
        /// </summary>
        public bool WasDrHere
        {
            get { return DrHereTimestamp != null; }            
        }

        /// <summary>
        /// Not serialized. ValidateQueueNumbers clears it on every patient it renumbers, and in
        /// per-orthodontist mode it sets it on the head of the queue.
        /// </summary>
        public bool IsDrOnWay
        {
            get { return _isDrOnWay; }
            set
            {
                _isDrOnWay = value;
                RaisePropertyChanged("IsDrOnWay");
            }
        }

        [DataMember]
        public int DrQueueNumber
        {
            get { return _drQueueNumber; }
            set
            {
                _drQueueNumber = value;
                RaisePropertyChanged("DrQueueNumber");
                // DrQueueOutput shows the number, so its binding is refreshed too.
                RaisePropertyChanged("DrQueueOutput");
            }
        }

        /// <summary>
        /// Text for the queue column. IsDrNeeded is checked before IsDrHere, so a patient with both
        /// flags set shows the number rather than "Here". A patient with neither flag shows an
        /// empty string.
        /// </summary>
        public string DrQueueOutput
        {
            get
            {
                if (IsDrNeeded)
                {
                    return DrQueueNumber.ToString();
                }
                if (IsDrHere)
                {
                    return "Here";
                }

                return "";
            }
        }

        /// <summary>
        /// Sort key for the doctor queue. A patient with the doctor present sorts first (0), needed
        /// patients sort by queue number, and everyone else sorts last. For example: Here gives 0,
        /// needed with number 3 gives 3, neither gives int.MaxValue. IsDrHere is checked before
        /// IsDrNeeded here, the reverse of DrQueueOutput.
        /// </summary>
        public int DrQueueSort
        {
            get
            {
                if (IsDrHere)
                {
                    return 0;
                }
                if (IsDrNeeded)
                {
                    return DrQueueNumber;
                }
                return int.MaxValue;
            }
        }

        /// <summary>
        /// Precedence is IsDrHere, then IsDrNeeded split by DrNeededPriority, then the seated
        /// states. An unseated patient with neither flag set reads Unknown.
        /// </summary>
        public DoctorStatus DoctorStatus
        {
            get
            {
                if (IsDrHere) { return DoctorStatus.Here; }
                if (IsDrNeeded)
                {
                    if (this.DrNeededPriority > 0) { return DoctorStatus.NeededHighPriority; }
                    return DoctorStatus.Needed;
                }
                if (HasPatientBeenSeated)
                {
                    if (WasDrHere) { return DoctorStatus.WasHere; }
                    return DoctorStatus.None;
                }
                return DoctorStatus.Unknown;
            }
            // No branch touches the timestamps. After assigning WasHere, None or Unknown, the
            // getter derives the status again from seating and DrHereTimestamp.
            set
            {
                // The new value is compared with the status computed now, so assigning the status
                // a patient already has leaves the queue number and priority alone. Changing
                // between Needed and NeededHighPriority does differ, so it resets DrQueueNumber to
                // 0.
                if (value != DoctorStatus)
                {   
                    if (value == DoctorStatus.Here)
                    {
                        IsDrHere = true;
                        IsDrNeeded = false;
                        IsDrOnWay = false;
                    }
                    else if (value == DoctorStatus.Needed)
                    {
                        IsDrHere = false;
                        IsDrNeeded = true;
                        IsDrOnWay = false;
                        // Zero leaves the patient out of the numbered queue until a positive
                        // number is assigned, for example by InsertIntoQueue.
                        DrQueueNumber = 0;
                        DrNeededPriority = 0;
                    }
                    else if (value == DoctorStatus.NeededHighPriority)
                    {
                        IsDrHere = false;
                        IsDrNeeded = true;
                        IsDrOnWay = false;
                        DrQueueNumber = 0;
                        DrNeededPriority = 1;
                    }
                    else
                    {
                        //Doctor isn't needed and hasn't been here
                        IsDrHere = false;
                        IsDrNeeded = false;
                        IsDrOnWay = false;
                    }
                    // Each flag setter above raises its own notification; this one covers the
                    // composite status.
                    RaisePropertyChanged("DoctorStatus");
                
                }
            }
        }

        [DataMember]
        public bool IsDrNeeded
        {
            get { return _isDrNeeded; }
            set
            {
                this._isDrNeeded = value;
                RaisePropertyChanged("IsDrNeeded");
                // DrQueueOutput depends on this flag.
                RaisePropertyChanged("DrQueueOutput");
            }
        }

        [DataMember]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                this._patientId = value;
                RaisePropertyChanged("PatientId");
            }
        }

        [DataMember]
        public int AppointmentId
        {
            get { return _appointmentId; }
            set
            {
                this._appointmentId = value;
                RaisePropertyChanged("AppointmentId");
            }
        }

        [DataMember]
        public int AppointmentLength
        {
            get { return _apoointmentLength; }
            set
            {

                // AppointmentLength is in minutes.
                this._apoointmentLength = value;
                RaisePropertyChanged("AppointmentLength");
            }
        }

        [DataMember]
        public int DrNeededPriority
        {
            get { return _drNeededPriority; }
            set
            {
                _drNeededPriority = value;
                RaisePropertyChanged("DrNeededPriority");
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notification.
        /// </summary>
        [DataMember]
        public int GridTemplateAppliedId { get; set; }
        [DataMember]
        public int GridColumnAppliedId { get; set; }

        [DataMember]
        public DateTime Birthdate
        {
            get { return _birthdate; }
            set
            {
                _birthdate = value;
                RaisePropertyChanged("Birthdate");
            }
        }

        [DataMember]
        public DateTime AppointmentDateTime
        {
            get { return _appointmentDateTime; }
            set
            {
                _appointmentDateTime = value;
                RaisePropertyChanged("AppointmentDateTime");
                // Both derived properties are computed from AppointmentDateTime, so their bindings
                // are refreshed here.
                RaisePropertyChanged("AppointmentDate");
                RaisePropertyChanged("AppointmentTime");
            }
        }

        [DataMember]
        public DateTime? NextEvaluationDate
        {
            get { return _nextEvaluationDate; }
            set
            {
                this._nextEvaluationDate = value;

                RaisePropertyChanged("NextEvaluationDate");
            }
        }

        [DataMember]
        public DateTimeOffset DefaultImageChangeDate { get; set; }

        [DataMember]
        public DateTimeOffset? ArrivalTime
        {

            get { return this._arrivalTime; }
            set
            {
                this._arrivalTime = value;
                // Late is computed once, when ArrivalTime is set, from the arrival's local clock
                // time minus AppointmentTime. AppointmentDateTime must therefore be set first,
                // because changing it later does not recompute Late. For example, an appointment
                // at 9:00 with arrival at 9:12 gives 00:12, and arrival at 8:50 gives -00:10.
                if (HasPatientArrived) {
                    this.Late   = this._arrivalTime.Value.ToLocalTime().TimeOfDay - AppointmentTime;
                    }
                else {
                    // Clearing the arrival clears Late.
                    this.Late = null;
                }
                RaisePropertyChanged("ArrivalTime");
                RaisePropertyChanged("HasPatientArrived");
                RaisePropertyChanged("Late");

            }
        }

        [DataMember]
        public DateTimeOffset? SeatedTime
        {
            get { return this._seatedTime; }
            set
            {
                this._seatedTime = value;
                // Same rule as Late. With AppointmentTime 9:00 and a seat at 9:20 local,
                // ScheduledToSeatedDifference becomes 00:20. It is computed only here, so
                // AppointmentDateTime must already be set.
                if (HasPatientBeenSeated)
                    {
                    this.ScheduledToSeatedDifference = this.SeatedTime.Value.ToLocalTime().TimeOfDay - AppointmentTime;
                    }
                else
                {
                    this.ScheduledToSeatedDifference = null;
                }
                
                RaisePropertyChanged("SeatedTime");
                RaisePropertyChanged("HasPatientBeenSeated");
                RaisePropertyChanged("ScheduledToSeatedDifference");
            }
        }

        [DataMember]
        public DateTimeOffset? CheckOutTime
        {
            get { return this._checkOutTime; }
            set
            {
                // Nothing is recomputed here; the checkout-based durations change only on the next
                // UpdateTimeIntervals call.
                this._checkOutTime = value;
                
                RaisePropertyChanged("CheckOutTime");
                RaisePropertyChanged("HasPatientBeenCheckedOut");
            }
        }

        [DataMember]
        public DateTimeOffset? ExitTime
        {
            get { return _exitTime; }
            set
            {
                _exitTime = value;

                RaisePropertyChanged("ExitTime");
                RaisePropertyChanged("HasPatientBeenExited");
            }
        }

        [DataMember]
        public DateTimeOffset? DrNeededTimestamp
        {
            get { return this._drNeededTimestamp; }
            set
            {
                this._drNeededTimestamp = value;
                RaisePropertyChanged("DrNeededTimestamp");
            }
        }

        [DataMember]
        public DateTimeOffset? DrHereTimestamp
        {
            get { return this._drHereTimestamp; }
            set
            {
                this._drHereTimestamp = value;
                RaisePropertyChanged("DrHereTimestamp");
            }
        }

        [DataMember]
        public GenericDbItem Office
        {
            get { return _office; }
            set
            {
                _office = value;
                RaisePropertyChanged("Office");
            }
        }

        [DataMember]
        public GenericDbItem Orthodontist
        {
            get { return _orthodontist; }
            set
            {
                _orthodontist = value;
                RaisePropertyChanged("Orthodontist");
            }
        }

        [DataMember]
        public GenericDbItem Assistant
        {
            get { return _assistant; }
            set
            {
                this._assistant = value;
                RaisePropertyChanged("Assistant");
            }
        }

        [DataMember]
        public int? TxMonthsRemaining
        {
            get { return _txMonthsRemaining; }
            set
            {
                _txMonthsRemaining = value;
                RaisePropertyChanged("TxMonthsRemaining");
            }
        }
        /// <summary>
        /// Added to CurrentDrHereTime in TotalDrHereTime. UpdateTimeIntervals does not change it;
        /// it refreshes only the current part.
        /// </summary>
        [DataMember]
        public TimeSpan CompletedDrHereTime
        {
            get { return _completedDrTimeInChair; }
            set
            {
                _completedDrTimeInChair = value;
                RaisePropertyChanged("CompletedDrHereTime");
            }
        }

        [DataMember]
        public TimeSpan CompletedDrNeededTime
        {
            get { return _completedDrNeededTime; }
            set
            {
                _completedDrNeededTime = value;
                RaisePropertyChanged("CompletedDrNeededTime");
            }
        }

        /// <summary>
        /// Not serialized. UpdateTimeIntervals sets it while IsDrHere is true and DrHereTimestamp
        /// has a value; between those calls it keeps its last value.
        /// </summary>
        public TimeSpan CurrentDrHereTime
        {
            get { return _currentDrHereTime; }
            set {
                _currentDrHereTime = value;
                RaisePropertyChanged("CurrentDrHereTime");
                RaisePropertyChanged("TotalDrHereTime");
            }
        }

        public TimeSpan CurrentDrNeededTime {
            get { return _currentDrNeededTime; }
            set {
                _currentDrNeededTime = value;
                RaisePropertyChanged("CurrentDrNeededTime");
                RaisePropertyChanged("TotalDrNeededTime");
            }
        }

        /// <summary>
        /// For example, 5 completed minutes plus 2 current minutes give 00:07.
        /// </summary>
        public TimeSpan TotalDrHereTime
        {
            get {
                return CompletedDrHereTime + CurrentDrHereTime;
            }
        }

        public TimeSpan TotalDrNeededTime {
            get { return CompletedDrNeededTime + CurrentDrNeededTime;}
        }
        /// <summary>
        /// Start at zero, so the Total properties equal the completed parts until
        /// UpdateTimeIntervals first runs.
        /// </summary>
        private TimeSpan _currentDrHereTime = TimeSpan.Zero;
        private TimeSpan _currentDrNeededTime = TimeSpan.Zero;

        [DataMember]
        public TimeSpan ScheduledTimeLeft
        {
            get { return _scheduledTimeLeft; }
            set
            {
                _scheduledTimeLeft = value;
                RaisePropertyChanged("ScheduledTimeLeft");
            }
        }

        [DataMember]
        public TimeSpan AppointmentTimeLeft
        {
            get { return _appointmentTimeLeft; }
            set
            {
                _appointmentTimeLeft = value;
                RaisePropertyChanged("AppointmentTimeLeft");
            }
        }

        [DataMember]
        public TimeSpan TimeSpentWaiting
        {
            get { return _timeSpentWaiting; }
            set
            {
                _timeSpentWaiting = value;
                RaisePropertyChanged("TimeSpentWaiting");
            }
        }

        [DataMember]
        public TimeSpan TimeSpentSeated
        {
            get { return _timeSpentSeated; }
            set
            {
                _timeSpentSeated = value;
                RaisePropertyChanged("TimeSpentSeated");
            }
        }

        [DataMember]
        public TimeSpan TimeSpentCheckedOut
        {
            get { return _timeSpentCheckedOut; }
            set
            {
                _timeSpentCheckedOut = value;
                RaisePropertyChanged("TimeSpentCheckedOut");
            }
        }

        [DataMember]
        public TimeSpan TotalTime
        {
            get { return _totalTime; }
            set
            {
                _totalTime = value;
                RaisePropertyChanged("TotalTime");
            }
        }

        [DataMember]
        public TimeSpan? ScheduledToSeatedDifference
        {
            get { return _scheduledToSeatedDifference; }
            set
            {
                _scheduledToSeatedDifference = value;
                RaisePropertyChanged("ScheduledToSeatedDifference");
            }
        }

        /// <summary>
        /// Not serialized and not recomputed by UpdateTimeIntervals; the ArrivalTime setter sets
        /// it.
        /// </summary>
        public TimeSpan? Late
        {
            get { return this._late; }
            set
            {
                this._late = value;
                RaisePropertyChanged("Late");
            }
        }

        #endregion

        /// <summary>
        /// Refreshes every stored duration from currentTime, which is compared with the local time
        /// of each timestamp. Most intervals subtract TimeOfDay values, so they compare clock times
        /// within a day and ignore dates. Only the doctor intervals at the end subtract full
        /// DateTime values. The durations are otherwise static, so this must be called again
        /// whenever they need to advance.
        /// </summary>
        public void UpdateTimeIntervals(DateTime currentTime)
        {
            TimeSpan currentTimeOfDay = currentTime.TimeOfDay;
            // Scheduled end clock time minus now. For example, with a 9:00 appointment of 45
            // minutes, at 9:30 this gives 00:15, and it goes negative after 9:45.
            ScheduledTimeLeft = (AppointmentTime + TimeSpan.FromMinutes(AppointmentLength) - currentTimeOfDay);

            if (HasPatientBeenSeated)
            {
                // While seated and not checked out, this gives the length minus the time seated so
                // far. For example, a length of 30 minutes with the patient seated at 9:05 and now
                // 9:20 gives 00:15. After checkout the value is fixed at the checkout time: seated
                // 9:05 and checked out 9:40 with 30 minutes gives -00:05.
                if (!HasPatientBeenCheckedOut)
                {
                    AppointmentTimeLeft = TimeSpan.FromMinutes(AppointmentLength) -
                                      (currentTimeOfDay - SeatedTime.Value.ToLocalTime().TimeOfDay);
                } else {
    
                    AppointmentTimeLeft = TimeSpan.FromMinutes(AppointmentLength) -
                                          (CheckOutTime.Value.ToLocalTime().TimeOfDay - SeatedTime.Value.ToLocalTime().TimeOfDay);
                    }
                
            }
            else
            {
                // Until the patient is seated, the full appointment length remains.
                AppointmentTimeLeft = TimeSpan.FromMinutes(AppointmentLength);
            }

            if (HasPatientArrived)
            {
                // Waiting runs from arrival until seating, or until now if not yet seated. A
                // negative result, from a seat clock time earlier than the arrival clock time, is
                // floored at zero.
                var waitedFor = HasPatientBeenSeated
                                    ? SeatedTime.Value.ToLocalTime().TimeOfDay - ArrivalTime.Value.ToLocalTime().TimeOfDay
                                    : currentTimeOfDay - ArrivalTime.Value.ToLocalTime().TimeOfDay;
                TimeSpentWaiting =  waitedFor.TotalSeconds < 0 ? new TimeSpan() : waitedFor;
            }
            else
            {
                    TimeSpentWaiting = new TimeSpan();
            }

            if (HasPatientBeenSeated)
            {
                // Seated time runs until checkout, or until now, with the same zero floor.
                var seatedFor = HasPatientBeenCheckedOut
                                    ? CheckOutTime.Value.ToLocalTime().TimeOfDay - SeatedTime.Value.ToLocalTime().TimeOfDay
                                    : currentTimeOfDay - SeatedTime.Value.ToLocalTime().TimeOfDay;
                
                TimeSpentSeated = seatedFor.TotalSeconds < 0 ? new TimeSpan() : seatedFor;
            }
            else
            {
                TimeSpentSeated = new TimeSpan();
            }

            if (HasPatientBeenCheckedOut)
            {
                // Checked-out time runs until exit, or until now, with the same zero floor.
                var discharedFor = HasPatientBeenExited
                                         ? ExitTime.Value.ToLocalTime().TimeOfDay-
                                           CheckOutTime.Value.ToLocalTime().TimeOfDay
                                         : currentTimeOfDay - CheckOutTime.Value.ToLocalTime().TimeOfDay;
                TimeSpentCheckedOut = discharedFor.TotalSeconds < 0 ? new TimeSpan() : discharedFor;
            }
            else
            {
                TimeSpentCheckedOut = new TimeSpan();
            }

            if (HasPatientArrived)
            {
                // Total time runs from arrival to exit, or to now. This difference is assigned as
                // is, without the zero floor used above.
                TotalTime = HasPatientBeenExited
                                    ? ExitTime.Value.ToLocalTime().TimeOfDay - ArrivalTime.Value.ToLocalTime().TimeOfDay
                                    : currentTimeOfDay - ArrivalTime.Value.ToLocalTime().TimeOfDay;
            }
            else
            {
                TotalTime = new TimeSpan();
            }



            // The full DateTime subtraction spans dates. For example, with the timestamp at 10:00
            // and now 10:07, the result is 00:07. Without the flag or without the timestamp,
            // CurrentDrHereTime keeps its previous value.
            if (IsDrHere) {
                if (DrHereTimestamp != null)
                {
                    CurrentDrHereTime = currentTime.Subtract(DrHereTimestamp.Value.LocalDateTime);
                }
            }

            // Same calculation for the time since the doctor was called. It refreshes only while
            // IsDrNeeded is true and DrNeededTimestamp has a value.
            if (IsDrNeeded) {
                if (DrNeededTimestamp != null)
                {
                    CurrentDrNeededTime = currentTime.Subtract(DrNeededTimestamp.Value.LocalDateTime);
                }
            }
        }

        /// <summary>
        /// Compacts each group's positive queue numbers to 1..n while keeping their order. For
        /// example, numbers 2, 5 and 9 become 1, 2 and 3. Patients that are not needed or have
        /// number 0 are left as they are, and every renumbered patient has IsDrOnWay cleared. Every
        /// patient must have a non-null Office in single-queue mode, or a non-null Orthodontist
        /// otherwise, because each one's Id is read.
        /// </summary>
        public static void ValidateQueueNumbers(List<OperatoryPatient> patients,
                                                        bool isSingleQueue)
                        {
                            // tp single queue or multiple queue handle the queue order
                            if (isSingleQueue)
                            {
                    // Single-queue mode groups by office; each office gets its own sequence
                    // starting at 1.
                    foreach (var officeId in patients.Select(p => p.Office.Id).Distinct())
                                {
                                    var index = 1;

                        // OrderBy is stable, so patients that share a number keep their list order
                        // and receive consecutive numbers.
                        var list = patients.Where(pt =>
                                                        pt.Office.Id == officeId && pt.IsDrNeeded && pt.DrQueueNumber > 0).OrderBy(pt => pt.DrQueueNumber).ToList();

                                    if (list.Count > 0)
                                    {
                                        foreach (var pt in list)
                                        {
                                            pt.DrQueueNumber = index;
                                            pt.IsDrOnWay = false;
                                            index++;
                                        }
                                    }
                }
                            }
                            else
                            {
                    // Otherwise each orthodontist has a separate queue.
                    foreach (var orthodontistId in patients.Select(p => p.Orthodontist.Id).Distinct())
                                {
                                    var index = 1;

                        var list = patients.Where(pt =>
                                                pt.Orthodontist.Id == orthodontistId && pt.IsDrNeeded && pt.DrQueueNumber > 0).OrderBy(pt => pt.DrQueueNumber).ToList();
                                    if (list.Count > 0)
                                    {
                                        foreach (var pt in list)
                                        {
                                            pt.DrQueueNumber = index;
                                            pt.IsDrOnWay = false;
                                            index++;
                                        }

                                        // Only when none of this orthodontist's patients has the
                                        // doctor present is the head of the queue flagged as
                                        // having the doctor on the way. The search covers the
                                        // whole list, including patients who are not in the queue.
                                        if (patients.Find(pt => pt.Orthodontist.Id == orthodontistId && pt.IsDrHere) == null)
                                        {
                                            list.First().IsDrOnWay = true;
                                        }
                                    }
                                }
                            }
                        }

        // Insert a new patient into waiting queue
        public static void InsertIntoQueue(OperatoryPatient patient, List<OperatoryPatient> patients, bool isSingleQueue, int position = 0)
        {
            // Resetting to 0 first keeps the patient out of the compaction and out of
            // availablePatients, even if it is already in the list with a number. For example, if
            // it held 2 in a queue of 1, 2 and 3, the others become 1 and 2.
            patient.DrQueueNumber = 0;

            ValidateQueueNumbers(patients, isSingleQueue);

            List<OperatoryPatient> availablePatients;

            if (isSingleQueue)
            {
                // If either side has no Office, the pair does not match, so a patient without an
                // Office sees an empty queue.
                availablePatients = patients.Where(pt => pt.Office != null && patient.Office != null && pt.Office.Id == patient.Office.Id &&
                                                    pt.IsDrNeeded && pt.DrQueueNumber > 0).OrderBy(pt => pt.DrQueueNumber).ToList();
            }
            else
            {
                availablePatients = patients.Where(pt => pt.Orthodontist != null && patient.Orthodontist != null && pt.Orthodontist.Id == patient.Orthodontist.Id &&
                                                    pt.IsDrNeeded && pt.DrQueueNumber > 0).OrderBy(pt => pt.DrQueueNumber).ToList();
            }

            // An explicit position wins. Otherwise a normal-priority patient goes to the end and a
            // high-priority one to the front. For example, with 3 queued, normal priority gives 4
            // and high priority gives 1.
            var maxIndex = position > 0
                               ? position
                               : (patient.DrNeededPriority == 0 ? availablePatients.Count + 1 : 1);

            // A high-priority patient without an explicit position goes right after the
            // lowest-numbered queued high-priority patient. For example, with 1 (high), 2 (high)
            // and 3 (normal) queued, a new high-priority patient gets 2, and the old 2 and 3 shift
            // to 3 and 4.
            if (position == 0 && patient.DrNeededPriority != 0)
            {
                var p = availablePatients.Find(pat => pat.DrNeededPriority > 0);
                if (p != null)
                {
                    maxIndex = p.DrQueueNumber + 1;
                }
            }

            // Every number at or after the slot shifts up by one. For example, inserting at 2 into
            // 1, 2, 3 gives the new patient 2 and turns the old 2 and 3 into 3 and 4. A position
            // beyond the end, such as 10 with 3 queued, is kept as given.
            patient.DrQueueNumber = maxIndex;     

            foreach (var pt in availablePatients)
            {
                if (pt.DrQueueNumber >= maxIndex)
                {
                    pt.DrQueueNumber += 1;
                }
            }
            // When the new patient takes the front, compaction runs again so that the on-way flag
            // moves to the new head in per-orthodontist mode. This pass touches only patients that
            // are in the list.
            if (maxIndex == 1) {
                ValidateQueueNumbers(patients, isSingleQueue);
                }
        }

        #region Property Changes

        /// <summary>
        /// Occurs when property change.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Run the RaisePropertyChanged in a thread save matter by first checking if there IS a set value
        /// </summary>
        /// <param name="name"></param>
        protected void RaisePropertyChanged(string name)
        {
            // The local copy makes the null check and the call use the same delegate, even if a
            // handler is removed between them.
            var eh = this.PropertyChanged;
            if (eh != null)
            {
                eh(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
