/*
 * Holds one appointment record as a serializable entity that tracks its own changes and keeps both
 * ends of each relationship in step. Scalar setters ignore equal values, pass old key values to
 * the ChangeTracker, and call OnPropertyChanged, which marks the object Modified unless it is
 * Added or Deleted. Assigning a reference property stores it and then runs its Fixup method, which
 * moves this appointment between the related objects' Appointments collections, copies the related
 * Id into the key, and records the original reference; collection properties route
 * CollectionChanged to handlers that set or clear each item's back-reference. While deserializing,
 * IsDeserializing suppresses all fixup, and OnDeserializedMethod turns tracking on afterwards. The
 * remaining members expose the offset-stored timestamps as local DateTime values and derive
 * waiting, chair and lateness minutes, whose notifications EndEdit raises together.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.DataModel {
	/// <summary>
	/// IsReference makes the serializer write each object once and refer back to it, so the cycles
	/// formed when a related object's Appointments collection points back here survive a round
	/// trip; the KnownType list lets the serializer accept those types, including the
	/// RecallAppointment subtype, in the graph.
	/// </summary>
	[DataContract(IsReference = true)]
	[KnownType(typeof(GridTemplateApplied))]
	[KnownType(typeof(Assistant))]
	[KnownType(typeof(SoonerIfPossibleExclude))]
	[KnownType(typeof(PatientRewardTracking))]
	[KnownType(typeof(RecallAppointment))]
	[KnownType(typeof(PatientModel))]
	[KnownType(typeof(Office))]
	[KnownType(typeof(Orthodontist))]
	[KnownType(typeof(Procedure))]
	[KnownType(typeof(Reminder))]
	public class Appointment : IObjectWithChangeTracker, INotifyPropertyChanged, IEditableObject {
		#region Primitive Properties
		/// <summary>
		/// Id is the key: once tracking is enabled it may change only while the state is Added, and
		/// any other tracked state throws InvalidOperationException; assigning the current value is
		/// a no-op and never throws.
		/// </summary>
		[DataMember]public int Id {
			get { return _id; }
			set {
				if (_id != value) {
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added) {
						throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_id = value;
					OnPropertyChanged("Id");
				}
			}
		}
		private int _id;
		/// <summary>
		/// Foreign key for Patient. If a loaded Patient has a different Id, the reference is
		/// dropped so key and object cannot disagree; during deserialization the check is skipped
		/// because objects arrive in any order. PatientId is not nullable, so FixupPatient never
		/// writes it back when Patient becomes null and this setter does not recurse.
		/// </summary>
		[DataMember]public int PatientId {
			get { return _patientId; }
			set {
				if (_patientId != value) {
					ChangeTracker.RecordOriginalValue("PatientId", _patientId);
					if (!IsDeserializing && Patient != null && Patient.Id != value) {
						Patient = null;
					}
					_patientId = value;
					OnPropertyChanged("PatientId");
				}
			}
		}
		private int _patientId;
		/// <summary>
		/// Raw value behind Status; a null here reads through Status as enum value 0 because Status
		/// uses GetValueOrDefault. Unlike the key properties, no original value is recorded.
		/// </summary>
		[DataMember]public int? AppointmentStatus {
			get { return _appointmentStatus; }
			set {
				if (_appointmentStatus != value) {
					_appointmentStatus = value;
					OnPropertyChanged("AppointmentStatus");
				}
			}
		}
		private int? _appointmentStatus;
		/// <summary>
		/// Arrival stamp with its offset; ArrivalTime exposes it as local clock time, and the
		/// internal modifier keeps outside assemblies on that wrapper.
		/// </summary>
		[DataMember]internal DateTimeOffset? apArrivalTime {
			get { return _apArrivalTime; }
			set {
				if (_apArrivalTime != value) {
					_apArrivalTime = value;
					OnPropertyChanged("apArrivalTime");
				}
			}
		}
		private DateTimeOffset? _apArrivalTime;
		[DataMember]internal DateTimeOffset? apSeatedTime {
			get { return _apSeatedTime; }
			set {
				if (_apSeatedTime != value) {
					_apSeatedTime = value;
					OnPropertyChanged("apSeatedTime");
				}
			}
		}
		private DateTimeOffset? _apSeatedTime;
		[DataMember]internal DateTimeOffset? apExitedTime {
			get { return _apExitedTime; }
			set {
				if (_apExitedTime != value) {
					_apExitedTime = value;
					OnPropertyChanged("apExitedTime");
				}
			}
		}
		private DateTimeOffset? _apExitedTime;
		/// <summary>
		/// Example of the key-and-reference pattern: with a Procedure of Id 5 loaded, setting
		/// ProcedureId to 7 sets Procedure to null; FixupProcedure then sets ProcedureId to null in
		/// a nested call, which records 5 and raises a change; finally the outer setter stores 7.
		/// Net result is key 7 and no Procedure, with an intermediate null notification on the way.
		/// </summary>
		[DataMember]public int? ProcedureId {
			get { return _procedureId; }
			set {
				if (_procedureId != value) {
					ChangeTracker.RecordOriginalValue("ProcedureId", _procedureId);
					if (!IsDeserializing && Procedure != null && Procedure.Id != value) {
						Procedure = null;
					}
					_procedureId = value;
					OnPropertyChanged("ProcedureId");
				}
			}
		}
		private int? _procedureId;
		[DataMember]public int? ChairNumber {
			get { return _chairNumber; }
			set {
				if (_chairNumber != value) {
					_chairNumber = value;
					OnPropertyChanged("ChairNumber");
				}
			}
		}
		private int? _chairNumber;
		/// <summary>
		/// Same key-and-reference pattern as ProcedureId, checked against Orthodontist.Id; the
		/// nested reset to null also happens here.
		/// </summary>
		[DataMember]public int? OrthodontistId {
			get { return _orthodontistId; }
			set {
				if (_orthodontistId != value) {
					ChangeTracker.RecordOriginalValue("OrthodontistId", _orthodontistId);
					if (!IsDeserializing && Orthodontist != null && Orthodontist.Id != value) {
						Orthodontist = null;
					}
					_orthodontistId = value;
					OnPropertyChanged("OrthodontistId");
				}
			}
		}
		private int? _orthodontistId;
		/// <summary>
		/// Same pattern against Office.Id. OfficeWrapper writes this key directly, so assigning a
		/// wrapper clears a loaded Office whose Id differs.
		/// </summary>
		[DataMember]public int? OfficeId {
			get { return _officeId; }
			set {
				if (_officeId != value) {
					ChangeTracker.RecordOriginalValue("OfficeId", _officeId);
					if (!IsDeserializing && Office != null && Office.Id != value) {
						Office = null;
					}
					_officeId = value;
					OnPropertyChanged("OfficeId");
				}
			}
		}
		private int? _officeId;
		/// <summary>
		/// Same pattern against Assistant.Id; AssistantWrapper also writes this key.
		/// </summary>
		[DataMember]public int? AssistantId {
			get { return _assistantId; }
			set {
				if (_assistantId != value) {
					ChangeTracker.RecordOriginalValue("AssistantId", _assistantId);
					if (!IsDeserializing && Assistant != null && Assistant.Id != value) {
						Assistant = null;
					}
					_assistantId = value;
					OnPropertyChanged("AssistantId");
				}
			}
		}
		private int? _assistantId;
		/// <summary>
		/// The flag and apDrNeededTime are separate members; setting one never updates the other in
		/// this class.
		/// </summary>
		[DataMember]public bool IsDrNeeded {
			get { return _isDrNeeded; }
			set {
				if (_isDrNeeded != value) {
					_isDrNeeded = value;
					OnPropertyChanged("IsDrNeeded");
				}
			}
		}
		private bool _isDrNeeded;
		[DataMember]internal DateTimeOffset? apDrNeededTime {
			get { return _apDrNeededTime; }
			set {
				if (_apDrNeededTime != value) {
					_apDrNeededTime = value;
					OnPropertyChanged("apDrNeededTime");
				}
			}
		}
		private DateTimeOffset? _apDrNeededTime;
		[DataMember]public bool IsDrHere {
			get { return _isDrHere; }
			set {
				if (_isDrHere != value) {
					_isDrHere = value;
					OnPropertyChanged("IsDrHere");
				}
			}
		}
		private bool _isDrHere;
		[DataMember]internal DateTimeOffset? apDrHereTime {
			get { return _apDrHereTime; }
			set {
				if (_apDrHereTime != value) {
					_apDrHereTime = value;
					OnPropertyChanged("apDrHereTime");
				}
			}
		}
		private DateTimeOffset? _apDrHereTime;
		[DataMember]public bool IsSoonerIfPossible {
			get { return _isSoonerIfPossible; }
			set {
				if (_isSoonerIfPossible != value) {
					_isSoonerIfPossible = value;
					OnPropertyChanged("IsSoonerIfPossible");
				}
			}
		}
		private bool _isSoonerIfPossible;
		/// <summary>
		/// Compared directly with MinutesInChair in the overrun and underrun calculations; a null
		/// or non-positive value makes both return 0.
		/// </summary>
		[DataMember]public int? Length {
			get { return _length; }
			set {
				if (_length != value) {
					_length = value;
					OnPropertyChanged("Length");
				}
			}
		}
		private int? _length;
		/// <summary>
		/// Date is not read by any of the derived minute calculations here, which use only Time and
		/// the TimeOfDay of the stamps.
		/// </summary>
		[DataMember]public DateTime? Date {
			get { return _date; }
			set {
				if (_date != value) {
					_date = value;
					OnPropertyChanged("Date");
				}
			}
		}
		private DateTime? _date;
		/// <summary>
		/// Scheduled clock time; EarlyMinutes, LateMinutes and WaitingMinutesByApptTime compare it
		/// against the TimeOfDay of the arrival and seated stamps.
		/// </summary>
		[DataMember]public TimeSpan? Time {
			get { return _time; }
			set {
				if (_time != value) {
					_time = value;
					OnPropertyChanged("Time");
				}
			}
		}
		private TimeSpan? _time;
		[DataMember]public DateTimeOffset? OperatorEntryDate {
			get { return _operatorEntryDate; }
			set {
				if (_operatorEntryDate != value) {
					_operatorEntryDate = value;
					OnPropertyChanged("OperatorEntryDate");
				}
			}
		}
		private DateTimeOffset? _operatorEntryDate;
		[DataMember]public int? OperatorEntryId {
			get { return _operatorEntryId; }
			set {
				if (_operatorEntryId != value) {
					_operatorEntryId = value;
					OnPropertyChanged("OperatorEntryId");
				}
			}
		}
		private int? _operatorEntryId;
		[DataMember]public DateTimeOffset? OperatorChangeDate {
			get { return _operatorChangeDate; }
			set {
				if (_operatorChangeDate != value) {
					_operatorChangeDate = value;
					OnPropertyChanged("OperatorChangeDate");
				}
			}
		}
		private DateTimeOffset? _operatorChangeDate;
		[DataMember]public int? OperatorChangeId {
			get { return _operatorChangeId; }
			set {
				if (_operatorChangeId != value) {
					_operatorChangeId = value;
					OnPropertyChanged("OperatorChangeId");
				}
			}
		}
		private int? _operatorChangeId;
		[DataMember]public int? GridBarId {
			get { return _gridBarId; }
			set {
				if (_gridBarId != value) {
					_gridBarId = value;
					OnPropertyChanged("GridBarId");
				}
			}
		}
		private int? _gridBarId;
		/// <summary>
		/// Same key-and-reference pattern against Reminder.Id.
		/// </summary>
		[DataMember]public int? ReminderId {
			get { return _reminderId; }
			set {
				if (_reminderId != value) {
					ChangeTracker.RecordOriginalValue("ReminderId", _reminderId);
					if (!IsDeserializing && Reminder != null && Reminder.Id != value) {
						Reminder = null;
					}
					_reminderId = value;
					OnPropertyChanged("ReminderId");
				}
			}
		}
		private int? _reminderId;
		[DataMember]public int? ExtractNumber {
			get { return _extractNumber; }
			set {
				if (_extractNumber != value) {
					_extractNumber = value;
					OnPropertyChanged("ExtractNumber");
				}
			}
		}
		private int? _extractNumber;
		/// <summary>
		/// Non-nullable, so an unset value reads as DateTime.MinValue; nothing in this class keeps
		/// it in line with Date and Time.
		/// </summary>
		[DataMember]public DateTime DateTime {
			get { return _dateTime; }
			set {
				if (_dateTime != value) {
					_dateTime = value;
					OnPropertyChanged("DateTime");
				}
			}
		}
		private DateTime _dateTime;
		/// <summary>
		/// Key for the GridTemplateApplied reference even though the names differ; the setter
		/// compares against GridTemplateApplied.Id and FixupGridTemplateApplied writes back into
		/// this property.
		/// </summary>
		[DataMember]public int? TemplateAppliedId {
			get { return _templateAppliedId; }
			set {
				if (_templateAppliedId != value) {
					ChangeTracker.RecordOriginalValue("TemplateAppliedId", _templateAppliedId);
					if (!IsDeserializing && GridTemplateApplied != null && GridTemplateApplied.Id != value) {
						GridTemplateApplied = null;
					}
					_templateAppliedId = value;
					OnPropertyChanged("TemplateAppliedId");
				}
			}
		}
		private int? _templateAppliedId;
		[DataMember]public int DrNeededPriority {
			get { return _drNeededPriority; }
			set {
				if (_drNeededPriority != value) {
					_drNeededPriority = value;
					OnPropertyChanged("DrNeededPriority");
				}
			}
		}
		private int _drNeededPriority;
		[DataMember]internal DateTimeOffset? apCheckOutTime {
			get { return _apCheckOutTime; }
			set {
				if (_apCheckOutTime != value) {
					_apCheckOutTime = value;
					OnPropertyChanged("apCheckOutTime");
				}
			}
		}
		private DateTimeOffset? _apCheckOutTime;
		/// <summary>
		/// Stored number, separate from the computed MinutesInChair; nothing here copies one into
		/// the other.
		/// </summary>
		[DataMember]public int TimeInChair {
			get { return _timeInChair; }
			set {
				if (_timeInChair != value) {
					_timeInChair = value;
					OnPropertyChanged("TimeInChair");
				}
			}
		}
		private int _timeInChair;
		/// <summary>
		/// Stored value, independent of the computed EarlyMinutes and LateMinutes.
		/// </summary>
		[DataMember]public int? LateEarlyMinutes {
			get { return _lateEarlyMinutes; }
			set {
				if (_lateEarlyMinutes != value) {
					_lateEarlyMinutes = value;
					OnPropertyChanged("LateEarlyMinutes");
				}
			}
		}
		private int? _lateEarlyMinutes;
		[DataMember]public TimeSpan? EndTime {
			get { return _endTime; }
			set {
				if (_endTime != value) {
					_endTime = value;
					OnPropertyChanged("EndTime");
				}
			}
		}
		private TimeSpan? _endTime;
		[DataMember]public int? AppointmentReminderStatusId {
			get { return _appointmentReminderStatusId; }
			set {
				if (_appointmentReminderStatusId != value) {
					_appointmentReminderStatusId = value;
					OnPropertyChanged("AppointmentReminderStatusId");
				}
			}
		}
		private int? _appointmentReminderStatusId;
		/// <summary>
		/// The patient-flow flags are plain stored values; none of them is derived from or sets the
		/// arrival, seated or exit stamps.
		/// </summary>
		[DataMember]public bool IsPatientWaiting {
			get { return _isPatientWaiting; }
			set {
				if (_isPatientWaiting != value) {
					_isPatientWaiting = value;
					OnPropertyChanged("IsPatientWaiting");
				}
			}
		}
		private bool _isPatientWaiting;
		[DataMember]public bool IsPatientSeated {
			get { return _isPatientSeated; }
			set {
				if (_isPatientSeated != value) {
					_isPatientSeated = value;
					OnPropertyChanged("IsPatientSeated");
				}
			}
		}
		private bool _isPatientSeated;
		[DataMember]public bool IsPatientInCheckOut {
			get { return _isPatientInCheckOut; }
			set {
				if (_isPatientInCheckOut != value) {
					_isPatientInCheckOut = value;
					OnPropertyChanged("IsPatientInCheckOut");
				}
			}
		}
		private bool _isPatientInCheckOut;
		[DataMember]public string ReminderMessageURL {
			get { return _reminderMessageURL; }
			set {
				if (_reminderMessageURL != value) {
					_reminderMessageURL = value;
					OnPropertyChanged("ReminderMessageURL");
				}
			}
		}
		private string _reminderMessageURL;
		[DataMember]public bool IsPatientExited {
			get { return _isPatientExited; }
			set {
				if (_isPatientExited != value) {
					_isPatientExited = value;
					OnPropertyChanged("IsPatientExited");
				}
			}
		}
		private bool _isPatientExited;
		[DataMember]public int? TxChartRowId {
			get { return _txChartRowId; }
			set {
				if (_txChartRowId != value) {
					_txChartRowId = value;
					OnPropertyChanged("TxChartRowId");
				}
			}
		}
		private int? _txChartRowId;
		/// <summary>
		/// The field itself carries DataMember, so serialization fills it directly and bypasses the
		/// CustomReminderText setter and its notification.
		/// </summary>
		[DataMember]private string _customReminderText;
		/// <summary>
		/// Display names stored beside the keys; the wrapper setters fill AssistantName, OfficeName
		/// and OrthodontistName from each object's Abbreviation.
		/// </summary>
		[DataMember]public string ChairName {
			get { return _chairName; }
			set {
				if (_chairName != value) {
					_chairName = value;
					OnPropertyChanged("ChairName");
				}
			}
		}
		private string _chairName;
		[DataMember]public string AssistantName {
			get { return _assistantName; }
			set {
				if (_assistantName != value) {
					_assistantName = value;
					OnPropertyChanged("AssistantName");
				}
			}
		}
		private string _assistantName;
		[DataMember]public string OfficeName {
			get { return _officeName; }
			set {
				if (_officeName != value) {
					_officeName = value;
					OnPropertyChanged("OfficeName");
				}
			}
		}
		private string _officeName;
		[DataMember]public string OrthodontistName {
			get { return _orthodontistName; }
			set {
				if (_orthodontistName != value) {
					_orthodontistName = value;
					OnPropertyChanged("OrthodontistName");
				}
			}
		}
		private string _orthodontistName;
		[DataMember]public int DoctorQueue {
			get { return _doctorQueue; }
			set {
				if (_doctorQueue != value) {
					_doctorQueue = value;
					OnPropertyChanged("DoctorQueue");
				}
			}
		}
		private int _doctorQueue;
		[DataMember]public string ChairOverride {
			get { return _chairOverride; }
			set {
				if (_chairOverride != value) {
					_chairOverride = value;
					OnPropertyChanged("ChairOverride");
				}
			}
		}
		private string _chairOverride;
		[DataMember]public int? apChairNumOverride {
			get { return _apChairNumOverride; }
			set {
				if (_apChairNumOverride != value) {
					_apChairNumOverride = value;
					OnPropertyChanged("apChairNumOverride");
				}
			}
		}
		private int? _apChairNumOverride;
		[DataMember]public int? apActualChairNum {
			get { return _apActualChairNum; }
			set {
				if (_apActualChairNum != value) {
					_apActualChairNum = value;
					OnPropertyChanged("apActualChairNum");
				}
			}
		}
		private int? _apActualChairNum;
		[DataMember]public bool apIsAnyDr {
			get { return _apIsAnyDr; }
			set {
				if (_apIsAnyDr != value) {
					_apIsAnyDr = value;
					OnPropertyChanged("apIsAnyDr");
				}
			}
		}
		private bool _apIsAnyDr;
		[DataMember]public bool apIsTxChartChain {
			get { return _apIsTxChartChain; }
			set {
				if (_apIsTxChartChain != value) {
					_apIsTxChartChain = value;
					OnPropertyChanged("apIsTxChartChain");
				}
			}
		}
		private bool _apIsTxChartChain;
		[DataMember]public Guid? GroupingId {
			get { return _groupingId; }
			set {
				if (_groupingId != value) {
					_groupingId = value;
					OnPropertyChanged("GroupingId");
				}
			}
		}
		private Guid? _groupingId;
		/// <summary>
		/// Text form of Offset; it must be readable by TimeSpan.Parse, otherwise the Offset getter
		/// throws FormatException.
		/// </summary>
		[DataMember]internal string apOffset {
			get { return _apOffset; }
			set {
				if (_apOffset != value) {
					_apOffset = value;
					OnPropertyChanged("apOffset");
				}
			}
		}
		private string _apOffset;
		/// <summary>
		/// The setter is private, so outside code can only read this value. The property shares its
		/// name with the System.DateTimeOffset type, which C# resolves by context inside this
		/// class.
		/// </summary>
		[DataMember]public DateTimeOffset? DateTimeOffset {
			get { return _dateTimeOffset; }
			private set {
				if (_dateTimeOffset != value) {
					_dateTimeOffset = value;
					OnPropertyChanged("DateTimeOffset");
				}
			}
		}
		private DateTimeOffset? _dateTimeOffset;
		[DataMember]public decimal apTotalDrTime {
			get { return _apTotalDrTime; }
			set {
				if (_apTotalDrTime != value) {
					_apTotalDrTime = value;
					OnPropertyChanged("apTotalDrTime");
				}
			}
		}
		private decimal _apTotalDrTime;
		#endregion
		#region Navigation Properties

		/// <summary>
		/// Reference comparison means reassigning the same object does nothing. The field is set
		/// before FixupPatient runs because the fixup reads the new value through Patient;
		/// OnNavigationPropertyChanged does not change the tracked state, the key setter reached
		/// from the fixup does.
		/// </summary>
		[DataMember]
		public PatientModel Patient {
			get { return _patient; }
			set {
				if (!ReferenceEquals(_patient, value)) {
					var previousValue = _patient;
					_patient = value;
					FixupPatient(previousValue);
					OnNavigationPropertyChanged("Patient");
				}
			}
		}
		private PatientModel _patient;
		/// <summary>
		/// Same store-then-fixup sequence as Patient; clearing Office also clears OfficeId through
		/// FixupOffice.
		/// </summary>
		[DataMember]
		public Office Office {
			get { return _office; }
			set {
				if (!ReferenceEquals(_office, value)) {
					var previousValue = _office;
					_office = value;
					FixupOffice(previousValue);
					OnNavigationPropertyChanged("Office");
				}
			}
		}
		private Office _office;
		[DataMember]
		public Orthodontist Orthodontist {
			get { return _orthodontist; }
			set {
				if (!ReferenceEquals(_orthodontist, value)) {
					var previousValue = _orthodontist;
					_orthodontist = value;
					FixupOrthodontist(previousValue);
					OnNavigationPropertyChanged("Orthodontist");
				}
			}
		}
		private Orthodontist _orthodontist;
		[DataMember]
		public Procedure Procedure {
			get { return _procedure; }
			set {
				if (!ReferenceEquals(_procedure, value)) {
					var previousValue = _procedure;
					_procedure = value;
					FixupProcedure(previousValue);
					OnNavigationPropertyChanged("Procedure");
				}
			}
		}
		private Procedure _procedure;
		[DataMember]
		public Reminder Reminder {
			get { return _reminder; }
			set {
				if (!ReferenceEquals(_reminder, value)) {
					var previousValue = _reminder;
					_reminder = value;
					FixupReminder(previousValue);
					OnNavigationPropertyChanged("Reminder");
				}
			}
		}
		private Reminder _reminder;
		[DataMember]
		public GridTemplateApplied GridTemplateApplied {
			get { return _gridTemplateApplied; }
			set {
				if (!ReferenceEquals(_gridTemplateApplied, value)) {
					var previousValue = _gridTemplateApplied;
					_gridTemplateApplied = value;
					FixupGridTemplateApplied(previousValue);
					OnNavigationPropertyChanged("GridTemplateApplied");
				}
			}
		}
		private GridTemplateApplied _gridTemplateApplied;
		[DataMember]
		public Assistant Assistant {
			get { return _assistant; }
			set {
				if (!ReferenceEquals(_assistant, value)) {
					var previousValue = _assistant;
					_assistant = value;
					FixupAssistant(previousValue);
					OnNavigationPropertyChanged("Assistant");
				}
			}
		}
		private Assistant _assistant;
		/// <summary>
		/// The getter creates an empty collection on first use and subscribes the fixup handler.
		/// The setter throws while tracking is enabled and moves the handler from the old
		/// collection to the new one; items already in a new collection are not walked, so their
		/// back-references are not set by the swap.
		/// </summary>
		[DataMember]
		public TrackableCollection<SoonerIfPossibleExclude> SoonerIfPossibleExcludes {
			get {
				if (_soonerIfPossibleExcludes == null) {
					_soonerIfPossibleExcludes = new TrackableCollection<SoonerIfPossibleExclude>();
					_soonerIfPossibleExcludes.CollectionChanged += FixupSoonerIfPossibleExcludes;
				}
				return _soonerIfPossibleExcludes;
			}
			set {
				if (!ReferenceEquals(_soonerIfPossibleExcludes, value)) {
					if (ChangeTracker.ChangeTrackingEnabled) {
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
					if (_soonerIfPossibleExcludes != null) {
						_soonerIfPossibleExcludes.CollectionChanged -= FixupSoonerIfPossibleExcludes;
					}
					_soonerIfPossibleExcludes = value;
					if (_soonerIfPossibleExcludes != null) {
						_soonerIfPossibleExcludes.CollectionChanged += FixupSoonerIfPossibleExcludes;
					}
					OnNavigationPropertyChanged("SoonerIfPossibleExcludes");
				}
			}
		}
		private TrackableCollection<SoonerIfPossibleExclude> _soonerIfPossibleExcludes;
		[DataMember]
		public TrackableCollection<PatientRewardTracking> PatientRewardTrackings {
			get {
				if (_patientRewardTrackings == null) {
					_patientRewardTrackings = new TrackableCollection<PatientRewardTracking>();
					_patientRewardTrackings.CollectionChanged += FixupPatientRewardTrackings;
				}
				return _patientRewardTrackings;
			}
			set {
				if (!ReferenceEquals(_patientRewardTrackings, value)) {
					if (ChangeTracker.ChangeTrackingEnabled) {
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
					if (_patientRewardTrackings != null) {
						_patientRewardTrackings.CollectionChanged -= FixupPatientRewardTrackings;
					}
					_patientRewardTrackings = value;
					if (_patientRewardTrackings != null) {
						_patientRewardTrackings.CollectionChanged += FixupPatientRewardTrackings;
					}
					OnNavigationPropertyChanged("PatientRewardTrackings");
				}
			}
		}
		private TrackableCollection<PatientRewardTracking> _patientRewardTrackings;
		/// <summary>
		/// Items added here get LastKeptAppointment set to this appointment by FixupPatients.
		/// </summary>
		[DataMember]
		public TrackableCollection<PatientModel> Patients {
			get {
				if (_patients == null) {
					_patients = new TrackableCollection<PatientModel>();
					_patients.CollectionChanged += FixupPatients;
				}
				return _patients;
			}
			set {
				if (!ReferenceEquals(_patients, value)) {
					if (ChangeTracker.ChangeTrackingEnabled) {
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
					if (_patients != null) {
						_patients.CollectionChanged -= FixupPatients;
					}
					_patients = value;
					if (_patients != null) {
						_patients.CollectionChanged += FixupPatients;
					}
					OnNavigationPropertyChanged("Patients");
				}
			}
		}
		private TrackableCollection<PatientModel> _patients;
		/// <summary>
		/// Items added here get LastMissedAppointment set to this appointment by FixupPatients1.
		/// </summary>
		[DataMember]
		public TrackableCollection<PatientModel> Patients1 {
			get {
				if (_patients1 == null) {
					_patients1 = new TrackableCollection<PatientModel>();
					_patients1.CollectionChanged += FixupPatients1;
				}
				return _patients1;
			}
			set {
				if (!ReferenceEquals(_patients1, value)) {
					if (ChangeTracker.ChangeTrackingEnabled) {
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
					if (_patients1 != null) {
						_patients1.CollectionChanged -= FixupPatients1;
					}
					_patients1 = value;
					if (_patients1 != null) {
						_patients1.CollectionChanged += FixupPatients1;
					}
					OnNavigationPropertyChanged("Patients1");
				}
			}
		}
		private TrackableCollection<PatientModel> _patients1;
		/// <summary>
		/// Items added here get NextAppointment set to this appointment by FixupPatients2.
		/// </summary>
		[DataMember]
		public TrackableCollection<PatientModel> Patients2 {
			get {
				if (_patients2 == null) {
					_patients2 = new TrackableCollection<PatientModel>();
					_patients2.CollectionChanged += FixupPatients2;
				}
				return _patients2;
			}
			set {
				if (!ReferenceEquals(_patients2, value)) {
					if (ChangeTracker.ChangeTrackingEnabled) {
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
					if (_patients2 != null) {
						_patients2.CollectionChanged -= FixupPatients2;
					}
					_patients2 = value;
					if (_patients2 != null) {
						_patients2.CollectionChanged += FixupPatients2;
					}
					OnNavigationPropertyChanged("Patients2");
				}
			}
		}
		private TrackableCollection<PatientModel> _patients2;

		#endregion
		#region ChangeTracking
	    /// <summary>
	    /// Every scalar change, including the computed-property notices from EndEdit, passes here,
	    /// so even those notices move an Unchanged object to Modified; Added and Deleted are kept
	    /// as they are.
	    /// </summary>
	    protected virtual void OnPropertyChanged(String propertyName)
	    {
	        if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
	        {
	            ChangeTracker.State = ObjectState.Modified;
	        }
	        if (_propertyChanged != null)
	        {
	            _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
	        }
	    }
	
	    /// <summary>
	    /// Reference changes only notify listeners; the state change comes from the key setter that
	    /// the fixup calls.
	    /// </summary>
	    protected virtual void OnNavigationPropertyChanged(String propertyName)
	    {
	        if (_propertyChanged != null)
	        {
	            _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
	        }
	    }
	
	    /// <summary>
	    /// Backing delegate for PropertyChanged; it has no DataMember, so handlers are not
	    /// serialized, and the explicit accessors forward to it.
	    /// </summary>
	    event PropertyChangedEventHandler _propertyChanged;
	    public event PropertyChangedEventHandler PropertyChanged
	    {
	        add
	        {
	            _propertyChanged += value;
	        }
	        remove
	        {
	            _propertyChanged -= value;
	        }
	    }
		/// <summary>
		/// Created on first read with the state-change handler attached; assigning a new tracker
		/// detaches the handler from the old one and attaches it to the new one, so only the
		/// current tracker can trigger ClearNavigationProperties.
		/// </summary>
		[DataMember]
		public ObjectChangeTracker ChangeTracker {
			get {
				if (_changeTracker == null) {
					_changeTracker = new ObjectChangeTracker();
					_changeTracker.ObjectStateChanging += HandleObjectStateChanging;
				}
				return _changeTracker;
			}
			set {
				if (_changeTracker != null) {
					_changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
				}
				_changeTracker = value;
				if (_changeTracker != null) {
					_changeTracker.ObjectStateChanging += HandleObjectStateChanging;
				}
			}
		}
		private ObjectChangeTracker _changeTracker;
	
		/// <summary>
		/// When the object is about to become Deleted, all references and collections are cleared
		/// so related objects drop this appointment.
		/// </summary>
		private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e) {
			if (e.NewState == ObjectState.Deleted) {
				ClearNavigationProperties();
			}
		}
	
		/// <summary>
		/// True only between the OnDeserializing and OnDeserialized callbacks; every Fixup method
		/// and key-setter check returns early while it is set.
		/// </summary>
		protected bool IsDeserializing { get; private set; }
	
		[OnDeserializing]
		public void OnDeserializingMethod(StreamingContext context) {
			IsDeserializing = true;
		}
	
		[OnDeserialized]
		public void OnDeserializedMethod(StreamingContext context) {
			// Order matters: the flag is cleared before tracking is switched on, so later edits
			// run the fixups and are recorded.
			IsDeserializing = false;
			ChangeTracker.ChangeTrackingEnabled = true;
		}
	
		/// <summary>
		/// Each null assignment runs the matching Fixup, which removes this appointment from the
		/// related object's Appointments and nulls nullable keys, while PatientId keeps its value.
		/// Calling Clear through the getters first creates an empty collection when none exists.
		/// </summary>
		protected virtual void ClearNavigationProperties() {
			Patient = null;
			Office = null;
			Orthodontist = null;
			Procedure = null;
			Reminder = null;
			GridTemplateApplied = null;
			Assistant = null;
			SoonerIfPossibleExcludes.Clear();
			PatientRewardTrackings.Clear();
			Patients.Clear();
			Patients1.Clear();
			Patients2.Clear();
		}
		#endregion
		#region Association Fixup
		/// <summary>
		/// Steps: leave the old Patient's Appointments, join the new Patient's Appointments without
		/// duplicating, copy its Id into PatientId, then record the original. Example: original A,
		/// set to B records A; setting back to A finds the stored original equal to the current
		/// value and removes the entry, since the change is undone. A newly linked Patient is
		/// started tracking if it was not already.
		/// </summary>
		private void FixupPatient(PatientModel previousValue) {
			if (IsDeserializing) {
				return;
			}
			if (previousValue != null && previousValue.Appointments.Contains(this)) {
				previousValue.Appointments.Remove(this);
			}
			if (Patient != null) {
				if (!Patient.Appointments.Contains(this)) {
					Patient.Appointments.Add(this);
				}
				PatientId = Patient.Id;
			}
			if (ChangeTracker.ChangeTrackingEnabled) {
				if (ChangeTracker.OriginalValues.ContainsKey("Patient") && ChangeTracker.OriginalValues["Patient"] == Patient) {
					ChangeTracker.OriginalValues.Remove("Patient");
				} else {
					ChangeTracker.RecordOriginalValue("Patient", previousValue);
				}
				if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled) {
					Patient.StartTracking();
				}
			}
		}
		/// <summary>
		/// Same steps as FixupPatient, but a null Office also sets OfficeId to null unless skipKeys
		/// is true; every call in this class uses the default false.
		/// </summary>
		private void FixupOffice(Office previousValue, bool skipKeys = false) {
			if (IsDeserializing) {
				return;
			}
			if (previousValue != null && previousValue.Appointments.Contains(this)) {
				previousValue.Appointments.Remove(this);
			}
			if (Office != null) {
				if (!Office.Appointments.Contains(this)) {
					Office.Appointments.Add(this);
				}
				OfficeId = Office.Id;
			} else if (!skipKeys) {
				OfficeId = null;
			}
			if (ChangeTracker.ChangeTrackingEnabled) {
				if (ChangeTracker.OriginalValues.ContainsKey("Office") && ChangeTracker.OriginalValues["Office"] == Office) {
					ChangeTracker.OriginalValues.Remove("Office");
				} else {
					ChangeTracker.RecordOriginalValue("Office", previousValue);
				}
				if (Office != null && !Office.ChangeTracker.ChangeTrackingEnabled) {
					Office.StartTracking();
				}
			}
		}
		/// <summary>
		/// Same steps as FixupOffice for Orthodontist and OrthodontistId, with the original kept
		/// under the name "Orthodontist".
		/// </summary>
		private void FixupOrthodontist(Orthodontist previousValue, bool skipKeys = false) {
			if (IsDeserializing) {
				return;
			}
			if (previousValue != null && previousValue.Appointments.Contains(this)) {
				previousValue.Appointments.Remove(this);
			}
			if (Orthodontist != null) {
				if (!Orthodontist.Appointments.Contains(this)) {
					Orthodontist.Appointments.Add(this);
				}
				OrthodontistId = Orthodontist.Id;
			} else if (!skipKeys) {
				OrthodontistId = null;
			}
			if (ChangeTracker.ChangeTrackingEnabled) {
				if (ChangeTracker.OriginalValues.ContainsKey("Orthodontist") && ChangeTracker.OriginalValues["Orthodontist"] == Orthodontist) {
					ChangeTracker.OriginalValues.Remove("Orthodontist");
				} else {
					ChangeTracker.RecordOriginalValue("Orthodontist", previousValue);
				}
				if (Orthodontist != null && !Orthodontist.ChangeTracker.ChangeTrackingEnabled) {
					Orthodontist.StartTracking();
				}
			}
		}
		/// <summary>
		/// Same steps for Procedure; the write to ProcedureId here is the nested reset traced at
		/// the ProcedureId setter.
		/// </summary>
		private void FixupProcedure(Procedure previousValue, bool skipKeys = false) {
			if (IsDeserializing) {
				return;
			}
			if (previousValue != null && previousValue.Appointments.Contains(this)) {
				previousValue.Appointments.Remove(this);
			}
			if (Procedure != null) {
				if (!Procedure.Appointments.Contains(this)) {
					Procedure.Appointments.Add(this);
				}
				ProcedureId = Procedure.Id;
			} else if (!skipKeys) {
				ProcedureId = null;
			}
			if (ChangeTracker.ChangeTrackingEnabled) {
				if (ChangeTracker.OriginalValues.ContainsKey("Procedure") && ChangeTracker.OriginalValues["Procedure"] == Procedure) {
					ChangeTracker.OriginalValues.Remove("Procedure");
				} else {
					ChangeTracker.RecordOriginalValue("Procedure", previousValue);
				}
				if (Procedure != null && !Procedure.ChangeTracker.ChangeTrackingEnabled) {
					Procedure.StartTracking();
				}
			}
		}
		/// <summary>
		/// Same steps for Reminder and ReminderId.
		/// </summary>
		private void FixupReminder(Reminder previousValue, bool skipKeys = false) {
			if (IsDeserializing) {
				return;
			}
			if (previousValue != null && previousValue.Appointments.Contains(this)) {
				previousValue.Appointments.Remove(this);
			}
			if (Reminder != null) {
				if (!Reminder.Appointments.Contains(this)) {
					Reminder.Appointments.Add(this);
				}
				ReminderId = Reminder.Id;
			} else if (!skipKeys) {
				ReminderId = null;
			}
			if (ChangeTracker.ChangeTrackingEnabled) {
				if (ChangeTracker.OriginalValues.ContainsKey("Reminder") && ChangeTracker.OriginalValues["Reminder"] == Reminder) {
					ChangeTracker.OriginalValues.Remove("Reminder");
				} else {
					ChangeTracker.RecordOriginalValue("Reminder", previousValue);
				}
				if (Reminder != null && !Reminder.ChangeTracker.ChangeTrackingEnabled) {
					Reminder.StartTracking();
				}
			}
		}
		/// <summary>
		/// Same steps for GridTemplateApplied, writing its Id into TemplateAppliedId.
		/// </summary>
		private void FixupGridTemplateApplied(GridTemplateApplied previousValue, bool skipKeys = false) {
			if (IsDeserializing) {
				return;
			}
			if (previousValue != null && previousValue.Appointments.Contains(this)) {
				previousValue.Appointments.Remove(this);
			}
			if (GridTemplateApplied != null) {
				if (!GridTemplateApplied.Appointments.Contains(this)) {
					GridTemplateApplied.Appointments.Add(this);
				}
				TemplateAppliedId = GridTemplateApplied.Id;
			} else if (!skipKeys) {
				TemplateAppliedId = null;
			}
			if (ChangeTracker.ChangeTrackingEnabled) {
				if (ChangeTracker.OriginalValues.ContainsKey("GridTemplateApplied") && ChangeTracker.OriginalValues["GridTemplateApplied"] == GridTemplateApplied) {
					ChangeTracker.OriginalValues.Remove("GridTemplateApplied");
				} else {
					ChangeTracker.RecordOriginalValue("GridTemplateApplied", previousValue);
				}
				if (GridTemplateApplied != null && !GridTemplateApplied.ChangeTracker.ChangeTrackingEnabled) {
					GridTemplateApplied.StartTracking();
				}
			}
		}
		/// <summary>
		/// Same steps for Assistant and AssistantId; AssistantWrapper is a separate field and is
		/// not touched here.
		/// </summary>
		private void FixupAssistant(Assistant previousValue, bool skipKeys = false) {
			if (IsDeserializing) {
				return;
			}
			if (previousValue != null && previousValue.Appointments.Contains(this)) {
				previousValue.Appointments.Remove(this);
			}
			if (Assistant != null) {
				if (!Assistant.Appointments.Contains(this)) {
					Assistant.Appointments.Add(this);
				}
				AssistantId = Assistant.Id;
			} else if (!skipKeys) {
				AssistantId = null;
			}
			if (ChangeTracker.ChangeTrackingEnabled) {
				if (ChangeTracker.OriginalValues.ContainsKey("Assistant") && ChangeTracker.OriginalValues["Assistant"] == Assistant) {
					ChangeTracker.OriginalValues.Remove("Assistant");
				} else {
					ChangeTracker.RecordOriginalValue("Assistant", previousValue);
				}
				if (Assistant != null && !Assistant.ChangeTracker.ChangeTrackingEnabled) {
					Assistant.StartTracking();
				}
			}
		}
		/// <summary>
		/// Added items always get their Appointment pointed here, and with tracking on they are
		/// started and recorded as additions. Removed items are unlinked only if they still point
		/// to this appointment, so an item already moved to another appointment keeps its new link;
		/// the removal is still recorded.
		/// </summary>
		private void FixupSoonerIfPossibleExcludes(object sender, NotifyCollectionChangedEventArgs e) {
			if (IsDeserializing) {
				return;
			}
			if (e.NewItems != null) {
				foreach (SoonerIfPossibleExclude item in e.NewItems) {
					item.Appointment = this;
					if (ChangeTracker.ChangeTrackingEnabled) {
						if (!item.ChangeTracker.ChangeTrackingEnabled) {
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("SoonerIfPossibleExcludes", item);
					}
				}
			}
			if (e.OldItems != null) {
				foreach (SoonerIfPossibleExclude item in e.OldItems) {
					if (ReferenceEquals(item.Appointment, this)) {
						item.Appointment = null;
					}
					if (ChangeTracker.ChangeTrackingEnabled) {
						ChangeTracker.RecordRemovalFromCollectionProperties("SoonerIfPossibleExcludes", item);
					}
				}
			}
		}
		/// <summary>
		/// Same add and remove handling as FixupSoonerIfPossibleExcludes, for PatientRewardTracking
		/// items and their Appointment.
		/// </summary>
		private void FixupPatientRewardTrackings(object sender, NotifyCollectionChangedEventArgs e) {
			if (IsDeserializing) {
				return;
			}
			if (e.NewItems != null) {
				foreach (PatientRewardTracking item in e.NewItems) {
					item.Appointment = this;
					if (ChangeTracker.ChangeTrackingEnabled) {
						if (!item.ChangeTracker.ChangeTrackingEnabled) {
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("PatientRewardTrackings", item);
					}
				}
			}
			if (e.OldItems != null) {
				foreach (PatientRewardTracking item in e.OldItems) {
					if (ReferenceEquals(item.Appointment, this)) {
						item.Appointment = null;
					}
					if (ChangeTracker.ChangeTrackingEnabled) {
						ChangeTracker.RecordRemovalFromCollectionProperties("PatientRewardTrackings", item);
					}
				}
			}
		}
		/// <summary>
		/// Same handling, using each patient's LastKeptAppointment as the back-reference.
		/// </summary>
		private void FixupPatients(object sender, NotifyCollectionChangedEventArgs e) {
			if (IsDeserializing) {
				return;
			}
			if (e.NewItems != null) {
				foreach (PatientModel item in e.NewItems) {
					item.LastKeptAppointment = this;
					if (ChangeTracker.ChangeTrackingEnabled) {
						if (!item.ChangeTracker.ChangeTrackingEnabled) {
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("Patients", item);
					}
				}
			}
			if (e.OldItems != null) {
				foreach (PatientModel item in e.OldItems) {
					if (ReferenceEquals(item.LastKeptAppointment, this)) {
						item.LastKeptAppointment = null;
					}
					if (ChangeTracker.ChangeTrackingEnabled) {
						ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
					}
				}
			}
		}
		/// <summary>
		/// Same handling, using LastMissedAppointment as the back-reference.
		/// </summary>
		private void FixupPatients1(object sender, NotifyCollectionChangedEventArgs e) {
			if (IsDeserializing) {
				return;
			}
			if (e.NewItems != null) {
				foreach (PatientModel item in e.NewItems) {
					item.LastMissedAppointment = this;
					if (ChangeTracker.ChangeTrackingEnabled) {
						if (!item.ChangeTracker.ChangeTrackingEnabled) {
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("Patients1", item);
					}
				}
			}
			if (e.OldItems != null) {
				foreach (PatientModel item in e.OldItems) {
					if (ReferenceEquals(item.LastMissedAppointment, this)) {
						item.LastMissedAppointment = null;
					}
					if (ChangeTracker.ChangeTrackingEnabled) {
						ChangeTracker.RecordRemovalFromCollectionProperties("Patients1", item);
					}
				}
			}
		}
		/// <summary>
		/// Same handling, using NextAppointment as the back-reference.
		/// </summary>
		private void FixupPatients2(object sender, NotifyCollectionChangedEventArgs e) {
			if (IsDeserializing) {
				return;
			}
			if (e.NewItems != null) {
				foreach (PatientModel item in e.NewItems) {
					item.NextAppointment = this;
					if (ChangeTracker.ChangeTrackingEnabled) {
						if (!item.ChangeTracker.ChangeTrackingEnabled) {
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("Patients2", item);
					}
				}
			}
			if (e.OldItems != null) {
				foreach (PatientModel item in e.OldItems) {
					if (ReferenceEquals(item.NextAppointment, this)) {
						item.NextAppointment = null;
					}
					if (ChangeTracker.ChangeTrackingEnabled) {
						ChangeTracker.RecordRemovalFromCollectionProperties("Patients2", item);
					}
				}
			}
		}

		#endregion
		/// <summary>
		/// Auto-property: serialized, but setting it raises no notification and does not mark the
		/// object Modified.
		/// </summary>
		[DataMember]
		public int AppliedColumnId {
			get;
			set;
		}
		/// <summary>
		/// Backing field for AssistantWrapper; it has no DataMember and is independent of the
		/// Assistant reference.
		/// </summary>
		private Assistant _assistantWrapper;

		/// <summary>
		/// Whitespace or null text reads as null. The setter goes through apOffset, so only a real
		/// text change raises a notification, and that notification carries the name apOffset
		/// rather than Offset.
		/// </summary>
		public TimeSpan? Offset {//offset is stored into apOffset
			get {
				if (!String.IsNullOrWhiteSpace(apOffset)) {
					return TimeSpan.Parse(apOffset);
				}
				return null;
			}
			set {
				apOffset = value != null ? value.Value.ToSqlOffsetString() : null;
			}
		}
		public bool AppointmentLongerThanScheduled {
			get { return AppointmentOverrunMinutes > 0; }
		}
		/// <summary>
		/// Example: Length 30 and MinutesInChair 45 gives 15; 25 minutes in chair gives 0. A
		/// missing or zero Length or chair time also gives 0.
		/// </summary>
		public int AppointmentOverrunMinutes {
			get {
				if (Length > 0 && MinutesInChair > 0) {
					if (MinutesInChair <= Length.Value) {
						return 0;
					}
					return MinutesInChair - Length.Value;
				}
				return 0;
			}
		}
		public bool AppointmentShorterThanScheduled {
			get { return AppointmentUnderrunMinutes > 0; }
		}

		/// <summary>
		/// Mirror of the overrun: Length 30 and MinutesInChair 20 gives 10, and 30 or more gives 0.
		/// </summary>
		public int AppointmentUnderrunMinutes {
			get {
				if (Length > 0 && MinutesInChair > 0) {
					if (MinutesInChair >= Length.Value) {
						return 0;
					}
					return Length.Value - MinutesInChair;
				}
				return 0;
			}
		}
		/// <summary>
		/// The getter converts the stored offset to local clock time. The setter's cast from
		/// DateTime uses its Kind, with Utc giving a zero offset and Local or Unspecified the local
		/// offset. ArrivalTime is raised on every set even if unchanged, while the lateness notices
		/// wait for EndEdit.
		/// </summary>
		public DateTime? ArrivalTime {
			get {
				if (apArrivalTime != null)
					return apArrivalTime.Value.LocalDateTime;
				else
					return null;
			}
			set {
				if (value != null)
					apArrivalTime = (DateTimeOffset?)value;
				else
					apArrivalTime = null;
				OnPropertyChanged("ArrivalTime");
			}
		}
		/// <summary>
		/// the assistant object, abd it keeps track of setting the associated ID,
		/// when given.
		/// </summary>
		public Assistant AssistantWrapper
		{
			get
			{
				return _assistantWrapper;
			}
			// A null wrapper leaves AssistantId and AssistantName as they were; otherwise the key
			// and name are copied from it.
			set
			{
				_assistantWrapper = value;
				if (_assistantWrapper != null)
				{
					// An Id of 0 is stored as null, so an assistant that has no key yet clears
					// AssistantId.
					AssistantId = _assistantWrapper.Id != 0 ? (int?)_assistantWrapper.Id : null;
					AssistantName = _assistantWrapper.Abbreviation;
				}
				OnPropertyChanged("AssistantWrapper");
			}
		}
		/// <summary>
		/// Kept always allows editing; Made allows it only once the stamp already has a value;
		/// every other status returns false. The same rule drives the three members below.
		/// </summary>
		public bool CanEditArrivalTime { get { return Status == AppointmentStatusValue.Kept ? true : Status == AppointmentStatusValue.Made ? ArrivalTime != null : false; } }

		public bool CanEditCheckOutTime { get { return Status == AppointmentStatusValue.Kept ? true : Status == AppointmentStatusValue.Made ? CheckOutTime != null : false; } }

		public bool CanEditExitedTime { get { return Status == AppointmentStatusValue.Kept ? true : Status == AppointmentStatusValue.Made ? ExitedTime != null : false; } }

		public bool CanEditSeatedTime { get { return Status == AppointmentStatusValue.Kept ? true : Status == AppointmentStatusValue.Made ? SeatedTime != null : false; } }
		/// <summary>
		/// CheckOutTime wins over ExitedTime when both are set; MinutesInChair uses this as the end
		/// of the chair time.
		/// </summary>
		public DateTime? ChairExitTime {
			get {
				if (CheckOutTime != null)
					return CheckOutTime;
				if (ExitedTime != null)
					return ExitedTime;
				return null;
			}
		}
		/// <summary>
		/// Same local-time conversion and unconditional notification as ArrivalTime.
		/// </summary>
		public DateTime? CheckOutTime {
			get {
				if (apCheckOutTime != null)
					return apCheckOutTime.Value.LocalDateTime;
				else
					return null;
			}
			set {
				if (value != null)
					apCheckOutTime = (DateTimeOffset?)value;
				else
					apCheckOutTime = null;
				OnPropertyChanged("CheckOutTime");
			}
		}
		/// <summary>
		/// Raises a notification and marks Modified on every set, even when the text is unchanged.
		/// </summary>
		public string CustomReminderText { get { return _customReminderText; } set { _customReminderText = value; OnPropertyChanged("CustomReminderText"); } }
		/// <summary>
		/// At most one of the two sides can be positive, so this is true exactly when chair time
		/// and Length differ by a whole minute or more.
		/// </summary>
		public bool DoesOverrunExist {
			get { return (AppointmentShorterThanScheduled || AppointmentLongerThanScheduled); }
		}
		/// <summary>
		/// Example: Time 10:00 and arrival 09:47:30 gives 12.5 minutes, truncated to 12. Arriving
		/// exactly on time, or either value missing, gives 0.
		/// </summary>
		public int EarlyMinutes {
			get {
				if (ArrivalTime != null && Time != null) {
					if (ArrivalTime.Value.TimeOfDay <= Time) {
						return (int)((Time.Value - ArrivalTime.Value.TimeOfDay).TotalMinutes);
					}
				}
				return 0;
			}
		}
		public DateTime? ExitedTime {
			get {
				if (apExitedTime != null)
					return apExitedTime.Value.LocalDateTime;
				else
					return null;
			}
			set {
				if (value != null)
					apExitedTime = (DateTimeOffset?)value;
				else
					apExitedTime = null;
				OnPropertyChanged("ExitedTime");
			}
		}
		public bool IsEarly {
			get { return EarlyMinutes > 0; }
		}
		public bool IsLate {
			get { return LateMinutes > 0; }
		}
		/// <summary>
		/// True when the arrival is missing or falls within the same minute either side of Time,
		/// because both counts truncate to 0.
		/// </summary>
		public bool IsOnTime {
			get { return (EarlyMinutes == 0 && LateMinutes == 0); }
		}

		/// <summary>
		/// Exact type comparison, so a class derived from RecallAppointment reports false.
		/// </summary>
		public bool IsRecall { get { return this.GetType() == typeof(RecallAppointment); } }
		/// <summary>
		/// Example: Time 10:00 and arrival 10:07:50 gives 7; only the clock parts are compared, so
		/// the dates are ignored.
		/// </summary>
		public int LateMinutes {
			get {
				if (ArrivalTime != null && Time != null) {
					if ((ArrivalTime.Value.TimeOfDay > Time)) {
						return (int)((ArrivalTime.Value.TimeOfDay - Time.Value).TotalMinutes);
					}
				}
				return 0;
			}
		}
		/// <summary>
		/// Example: seated 09:10 and checkout 09:55 gives 45. Because only TimeOfDay is compared, a
		/// seat after the exit by the clock, such as one crossing midnight, gives 0.
		/// </summary>
		public int MinutesInChair {
			get {

				if (ChairExitTime != null && SeatedTime != null) {
					if (SeatedTime.Value.TimeOfDay > ChairExitTime.Value.TimeOfDay) {
						return 0;
					}
					return (int)((ChairExitTime.Value.TimeOfDay - SeatedTime.Value.TimeOfDay).TotalMinutes);
				}
				return 0;
			}
		}

		/// <summary>
		/// Backing field for OfficeWrapper; it has no DataMember and is separate from the Office
		/// reference.
		/// </summary>
		private Office _officeWrapper;


		/// <summary>
		/// the office object, and it keeps track of setting the associated ID,
		/// when given.
		/// </summary>
		public Office OfficeWrapper
		{
			get
			{
				return _officeWrapper;
			}
			// Unlike AssistantWrapper, the Id is copied as is, so an Id of 0 becomes OfficeId 0; a
			// null wrapper changes nothing else.
			set
			{
				_officeWrapper = value;
				if (_officeWrapper != null)
				{
					OfficeId = _officeWrapper.Id;
					OfficeName = _officeWrapper.Abbreviation;
				}
				OnPropertyChanged("OfficeWrapper");
			}
		}
		private Orthodontist _orthodontistWrapper;

		/// <summary>
		/// the orthodontist object, and it keeps track of setting the associated ID,
		/// when given.
		/// </summary>
		public Orthodontist OrthodontistWrapper
		{
			get
			{
				return _orthodontistWrapper;
			}
			// Copies the Id unchanged into OrthodontistId, which can clear a loaded Orthodontist
			// whose Id differs.
			set
			{
				_orthodontistWrapper = value;
				if (_orthodontistWrapper != null)
				{
					OrthodontistId = _orthodontistWrapper.Id;
					OrthodontistName = _orthodontistWrapper.Abbreviation;
				}
				OnPropertyChanged("OrthodontistWrapper");
			}
		}
		/// <summary>
		/// Reads only the loaded Procedure, so a ProcedureId without a loaded object still gives an
		/// empty string.
		/// </summary>
		public string ProcedureDescription
		{
			get
			{
				if (Procedure == null)
				{
					return string.Empty;
				}
				return Procedure.LaymensDescription;
			}
		}
		/// <summary>
		/// Same local-time conversion and unconditional notification as ArrivalTime.
		/// </summary>
		public DateTime? SeatedTime {
			get {
				if (apSeatedTime != null)
					return apSeatedTime.Value.LocalDateTime;
				else
					return null;
			}
			set {
				if (value != null)
					apSeatedTime = (DateTimeOffset?)value;
				else
					apSeatedTime = null;
				OnPropertyChanged("SeatedTime");
			}
		}
		/// <summary>
		/// The setter always raises Status and the four CanEdit notices, even when the stored value
		/// does not change.
		/// </summary>
		public AppointmentStatusValue Status
		{
			get
			{
				return (AppointmentStatusValue)AppointmentStatus.GetValueOrDefault();
			}
			set
			{
				AppointmentStatus = (int)value;
				OnPropertyChanged("Status");
				RaiseCanEditPropertyChanges();
			}
		}
		
		/// <summary>
		/// Example: arrival 09:50 and seated 10:05 gives 15; a seat earlier than arrival by the
		/// clock, or a missing stamp, gives 0.
		/// </summary>
		public int WaitingMinutes
		{
			get
			{
				if (ArrivalTime != null && SeatedTime != null)
				{
					if (ArrivalTime.Value.TimeOfDay > SeatedTime.Value.TimeOfDay)
					{
						return 0;
					}
					return (int)((SeatedTime.Value.TimeOfDay - ArrivalTime.Value.TimeOfDay).TotalMinutes);
				}
				return 0;
			}
		}
		/// <summary>
		/// the amount of minutes from the appointment time to when the person was seated
		/// </summary>
		public int WaitingMinutesByApptTime
		{
			// Example: Time 10:00 and seated 10:20 gives 20; being seated before Time gives 0
			// rather than a negative count.
			get
			{
				if (Time != null && SeatedTime != null)
				{
					if (Time > SeatedTime.Value.TimeOfDay)
					{
						return 0;
					}
					return (int)((SeatedTime.Value.TimeOfDay - (TimeSpan)Time).TotalMinutes);
				}
				return 0;
			}
		}
		/// <summary>
		/// Listeners re-read the CanEdit values that depend on Status and the stamps.
		/// </summary>
		private void RaiseCanEditPropertyChanges()
		{
			OnPropertyChanged("CanEditArrivalTime");
			OnPropertyChanged("CanEditSeatedTime");
			OnPropertyChanged("CanEditCheckOutTime");
			OnPropertyChanged("CanEditExitedTime");
		}
		/// <summary>
		/// Refreshes every derived minute value at once; the stamp setters do not raise these, so
		/// listeners see new values only after EndEdit.
		/// </summary>
		private void RaiseLateEarlyPropertyChanges()
		{
			OnPropertyChanged("EarlyMinutes");
			OnPropertyChanged("LateMinutes");
			OnPropertyChanged("IsEarly");
			OnPropertyChanged("IsLate");
			OnPropertyChanged("IsOnTime");
			OnPropertyChanged("AppointmentUnderrunMinutes");
			OnPropertyChanged("AppointmentOverrunMinutes");
			OnPropertyChanged("AppointmentLongerThanScheduled");
			OnPropertyChanged("AppointmentShorterThanScheduled");
			OnPropertyChanged("DoesOverrunExist");
		}

		/// <summary>
		/// BeginEdit and CancelEdit have empty bodies, so an edit session keeps no snapshot and
		/// cancelling leaves every value as it was set.
		/// </summary>
		public void BeginEdit()
		{
		}

		public void CancelEdit()
		{
		}

		/// <summary>
		/// Raises all derived notices; since they pass through OnPropertyChanged, ending an edit
		/// marks an Unchanged object Modified even when nothing changed.
		/// </summary>
		public void EndEdit()
		{
			RaiseCanEditPropertyChanges();
			RaiseLateEarlyPropertyChanges();
		}
	}
}
