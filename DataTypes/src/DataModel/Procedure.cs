/*
 * Holds one procedure record as a serializable self-tracking entity. It carries scalar values,
 * foreign-key ids, references to reminders and workflows, and collections of related entities.
 * Every setter compares before assigning and then raises PropertyChanged, and scalar changes also
 * move the lazily created ObjectChangeTracker to Modified unless the object is Added or Deleted.
 * Setting a reference runs a Fixup method that moves this object between the inverse collections
 * of the old and new target, copies the target's key into the matching id, and records the
 * replaced reference as an original value. Collection edits go through CollectionChanged handlers
 * that set the inverse side on each item and record additions and removals. While IsDeserializing
 * is true all of this fixup is skipped, and deserialization ends by switching tracking on.
 */
namespace Dorvolor.DataTypes.DataModel
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Collections.Specialized;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	
	/// <summary>
	/// IsReference=true makes the data contract serializer keep object identity, so the two-way
	/// links between this object and its related entities serialize as shared references rather
	/// than repeated copies. The KnownType list names the related types the serializer must
	/// recognise in this graph.
	/// </summary>
	[DataContract(IsReference=true)]
	[KnownType(typeof(TreatmentSequenceDetail))]
	[KnownType(typeof(TreatmentSequenceTemplateDetail))]
	[KnownType(typeof(Procedures2ProcedureGroup))]
	[KnownType(typeof(Workflow))]
	[KnownType(typeof(ProcedureClass))]
	[KnownType(typeof(Appointment))]
	[KnownType(typeof(Reminder))]
	[KnownType(typeof(RecallProcedure))]
	public class Procedure : IObjectWithChangeTracker, INotifyPropertyChanged
	{
		#region Primitive Properties
	
		/// <summary>
		/// Id is a key. Once tracking is on, it may change only while the state is Added; otherwise
		/// the setter throws. Assigning the current value never throws because the equality test
		/// comes first: a tracked Unchanged object that already has Id 5 and is given 5 stays
		/// untouched, while 5 to 6 throws.
		/// </summary>
		[DataMember]
		public int Id
		{
			get { return _id; }
			set
			{
				if (_id != value)
				{
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					
					_id = value;
					OnPropertyChanged("Id");
				}
			}
		}
		private int _id;
	
		/// <summary>
		/// A plain value with no matching reference property here, so unlike the id properties
		/// further down it records no original value and drops no loaded reference.
		/// </summary>
		[DataMember]
		public int ProcedureTypeId
		{
			get { return _procedureTypeId; }
			set
			{
				if (_procedureTypeId != value)
				{
					_procedureTypeId = value;
					OnPropertyChanged("ProcedureTypeId");
				}
			}
		}
		private int _procedureTypeId;
	
		/// <summary>
		/// The != test on nullable values treats null and a value as different and two nulls as
		/// equal. So null to 3 marks the object Modified and notifies, while null to null does
		/// nothing.
		/// </summary>
		[DataMember]
		public Nullable<int> EntryOperator
		{
			get { return _entryOperator; }
			set
			{
				if (_entryOperator != value)
				{
					_entryOperator = value;
					OnPropertyChanged("EntryOperator");
				}
			}
		}
		private Nullable<int> _entryOperator;
	
		[DataMember]
		public Nullable<System.DateTime> EntryDate
		{
			get { return _entryDate; }
			set
			{
				if (_entryDate != value)
				{
					_entryDate = value;
					OnPropertyChanged("EntryDate");
				}
			}
		}
		private Nullable<System.DateTime> _entryDate;
	
		[DataMember]
		public Nullable<int> ChangeOperator
		{
			get { return _changeOperator; }
			set
			{
				if (_changeOperator != value)
				{
					_changeOperator = value;
					OnPropertyChanged("ChangeOperator");
				}
			}
		}
		private Nullable<int> _changeOperator;
	
		[DataMember]
		public Nullable<System.DateTime> ChangeDate
		{
			get { return _changeDate; }
			set
			{
				if (_changeDate != value)
				{
					_changeDate = value;
					OnPropertyChanged("ChangeDate");
				}
			}
		}
		private Nullable<System.DateTime> _changeDate;
	
		/// <summary>
		/// Strings compare by value, so assigning an equal string held in a different instance
		/// neither marks the object Modified nor raises PropertyChanged.
		/// </summary>
		[DataMember]
		public string Description
		{
			get { return _description; }
			set
			{
				if (_description != value)
				{
					_description = value;
					OnPropertyChanged("Description");
				}
			}
		}
		private string _description;
	
		[DataMember]
		public string Code
		{
			get { return _code; }
			set
			{
				if (_code != value)
				{
					_code = value;
					OnPropertyChanged("Code");
				}
			}
		}
		private string _code;
	
		[DataMember]
		public string LaymensDescription
		{
			get { return _laymensDescription; }
			set
			{
				if (_laymensDescription != value)
				{
					_laymensDescription = value;
					OnPropertyChanged("LaymensDescription");
				}
			}
		}
		private string _laymensDescription;
	
		[DataMember]
		public string LaymensLength
		{
			get { return _laymensLength; }
			set
			{
				if (_laymensLength != value)
				{
					_laymensLength = value;
					OnPropertyChanged("LaymensLength");
				}
			}
		}
		private string _laymensLength;
	
		[DataMember]
		public Nullable<int> Foreground
		{
			get { return _foreground; }
			set
			{
				if (_foreground != value)
				{
					_foreground = value;
					OnPropertyChanged("Foreground");
				}
			}
		}
		private Nullable<int> _foreground;
	
		[DataMember]
		public Nullable<int> Background
		{
			get { return _background; }
			set
			{
				if (_background != value)
				{
					_background = value;
					OnPropertyChanged("Background");
				}
			}
		}
		private Nullable<int> _background;
	
		[DataMember]
		public bool IsInactive
		{
			get { return _isInactive; }
			set
			{
				if (_isInactive != value)
				{
					_isInactive = value;
					OnPropertyChanged("IsInactive");
				}
			}
		}
		private bool _isInactive;
	
		[DataMember]
		public bool SetApplianceDateWhenKept
		{
			get { return _setApplianceDateWhenKept; }
			set
			{
				if (_setApplianceDateWhenKept != value)
				{
					_setApplianceDateWhenKept = value;
					OnPropertyChanged("SetApplianceDateWhenKept");
				}
			}
		}
		private bool _setApplianceDateWhenKept;
	
		[DataMember]
		public bool IsOpenStart
		{
			get { return _isOpenStart; }
			set
			{
				if (_isOpenStart != value)
				{
					_isOpenStart = value;
					OnPropertyChanged("IsOpenStart");
				}
			}
		}
		private bool _isOpenStart;
	
		[DataMember]
		public bool SetProgressDateWhenKept
		{
			get { return _setProgressDateWhenKept; }
			set
			{
				if (_setProgressDateWhenKept != value)
				{
					_setProgressDateWhenKept = value;
					OnPropertyChanged("SetProgressDateWhenKept");
				}
			}
		}
		private bool _setProgressDateWhenKept;
	
		[DataMember]
		public bool SetDismissalDateWhenKept
		{
			get { return _setDismissalDateWhenKept; }
			set
			{
				if (_setDismissalDateWhenKept != value)
				{
					_setDismissalDateWhenKept = value;
					OnPropertyChanged("SetDismissalDateWhenKept");
				}
			}
		}
		private bool _setDismissalDateWhenKept;
	
		/// <summary>
		/// Foreign key for AppointmentCardReminder. This setter drops a loaded reference whose key
		/// no longer matches, and FixupAppointmentCardReminder writes the reference's Id back here
		/// when the reference is set.
		/// </summary>
		[DataMember]
		public Nullable<int> AppointmentCardReminderId
		{
			get { return _appointmentCardReminderId; }
			set
			{
				if (_appointmentCardReminderId != value)
				{
					// The old id is handed to the tracker before anything else changes. The nested
					// call described below re-enters this setter while the field still holds the
					// old value, so both calls pass the same old value.
					ChangeTracker.RecordOriginalValue("AppointmentCardReminderId", _appointmentCardReminderId);
					// While deserializing, the loaded reference is left alone whatever its key, so
					// the id and the reference can be filled in either order.
					if (!IsDeserializing)
					{
						// A loaded reminder whose Id differs from the new key is dropped. For
						// example, with a reference of Id 5 and a value of 7, nulling the
						// reference runs FixupAppointmentCardReminder, which sets this property to
						// null and re-enters this setter while the field still holds 5. That inner
						// call stores null, then the outer call resumes and stores 7. A null value
						// also drops a loaded reference, since 5 != null is true.
						if (this.AppointmentCardReminder != null && this.AppointmentCardReminder.Id != value)
						{
							this.AppointmentCardReminder = null;
						}
					}
					// The field is written only after the reference is dropped. If it were written
					// first, the nested null assignment from the fixup would overwrite the new
					// key, leaving null instead of 7.
					_appointmentCardReminderId = value;
					OnPropertyChanged("AppointmentCardReminderId");
				}
			}
		}
		private Nullable<int> _appointmentCardReminderId;
	
		[DataMember]
		public int Length
		{
			get { return _length; }
			set
			{
				if (_length != value)
				{
					_length = value;
					OnPropertyChanged("Length");
				}
			}
		}
		private int _length;
	
		[DataMember]
		public Nullable<int> MadeWorkflowId
		{
			get { return _madeWorkflowId; }
			set
			{
				if (_madeWorkflowId != value)
				{
					// Same sequence as AppointmentCardReminderId, but the loaded Workflow is
					// matched on its wkid field rather than an Id.
					ChangeTracker.RecordOriginalValue("MadeWorkflowId", _madeWorkflowId);
					if (!IsDeserializing)
					{
						if (this.WorkflowMade != null && this.WorkflowMade.wkid != value)
						{
							this.WorkflowMade = null;
						}
					}
					_madeWorkflowId = value;
					OnPropertyChanged("MadeWorkflowId");
				}
			}
		}
		private Nullable<int> _madeWorkflowId;
	
		/// <summary>
		/// Pairs with WorkflowKept. FixupWorkflowKept copies wkid into this property whenever that
		/// reference is set, and clears it when the reference is cleared.
		/// </summary>
		[DataMember]
		public Nullable<int> KeptWorkflowId
		{
			get { return _keptWorkflowId; }
			set
			{
				if (_keptWorkflowId != value)
				{
					ChangeTracker.RecordOriginalValue("KeptWorkflowId", _keptWorkflowId);
					if (!IsDeserializing)
					{
						if (this.WorkflowKept != null && this.WorkflowKept.wkid != value)
						{
							this.WorkflowKept = null;
						}
					}
					_keptWorkflowId = value;
					OnPropertyChanged("KeptWorkflowId");
				}
			}
		}
		private Nullable<int> _keptWorkflowId;
	
		/// <summary>
		/// Pairs with WorkflowCancelled and FixupWorkflowCancelled in the same way as
		/// MadeWorkflowId pairs with WorkflowMade.
		/// </summary>
		[DataMember]
		public Nullable<int> CancelledWorkflowId
		{
			get { return _cancelledWorkflowId; }
			set
			{
				if (_cancelledWorkflowId != value)
				{
					ChangeTracker.RecordOriginalValue("CancelledWorkflowId", _cancelledWorkflowId);
					if (!IsDeserializing)
					{
						if (this.WorkflowCancelled != null && this.WorkflowCancelled.wkid != value)
						{
							this.WorkflowCancelled = null;
						}
					}
					_cancelledWorkflowId = value;
					OnPropertyChanged("CancelledWorkflowId");
				}
			}
		}
		private Nullable<int> _cancelledWorkflowId;
	
		/// <summary>
		/// Pairs with WorkflowMissed. A mismatching wkid drops that reference before the new id is
		/// stored.
		/// </summary>
		[DataMember]
		public Nullable<int> MissedWorkflowId
		{
			get { return _missedWorkflowId; }
			set
			{
				if (_missedWorkflowId != value)
				{
					ChangeTracker.RecordOriginalValue("MissedWorkflowId", _missedWorkflowId);
					if (!IsDeserializing)
					{
						if (this.WorkflowMissed != null && this.WorkflowMissed.wkid != value)
						{
							this.WorkflowMissed = null;
						}
					}
					_missedWorkflowId = value;
					OnPropertyChanged("MissedWorkflowId");
				}
			}
		}
		private Nullable<int> _missedWorkflowId;
	
		/// <summary>
		/// Pairs with WorkflowDeleted. The same drop-then-store order as the other id setters
		/// applies.
		/// </summary>
		[DataMember]
		public Nullable<int> DeletedWorkflowId
		{
			get { return _deletedWorkflowId; }
			set
			{
				if (_deletedWorkflowId != value)
				{
					ChangeTracker.RecordOriginalValue("DeletedWorkflowId", _deletedWorkflowId);
					if (!IsDeserializing)
					{
						if (this.WorkflowDeleted != null && this.WorkflowDeleted.wkid != value)
						{
							this.WorkflowDeleted = null;
						}
					}
					_deletedWorkflowId = value;
					OnPropertyChanged("DeletedWorkflowId");
				}
			}
		}
		private Nullable<int> _deletedWorkflowId;
	
		/// <summary>
		/// Pairs with WorkflowChanged. The same drop-then-store order as the other id setters
		/// applies.
		/// </summary>
		[DataMember]
		public Nullable<int> ChangedWorkflowId
		{
			get { return _changedWorkflowId; }
			set
			{
				if (_changedWorkflowId != value)
				{
					ChangeTracker.RecordOriginalValue("ChangedWorkflowId", _changedWorkflowId);
					if (!IsDeserializing)
					{
						if (this.WorkflowChanged != null && this.WorkflowChanged.wkid != value)
						{
							this.WorkflowChanged = null;
						}
					}
					_changedWorkflowId = value;
					OnPropertyChanged("ChangedWorkflowId");
				}
			}
		}
		private Nullable<int> _changedWorkflowId;
	
		[DataMember]
		public Nullable<int> TotalDoctorTime
		{
			get { return _totalDoctorTime; }
			set
			{
				if (_totalDoctorTime != value)
				{
					_totalDoctorTime = value;
					OnPropertyChanged("TotalDoctorTime");
				}
			}
		}
		private Nullable<int> _totalDoctorTime;
	
		/// <summary>
		/// Any int is accepted here, including negatives and zero; no range is enforced by this
		/// setter or by FutureSearchDayOffset.
		/// </summary>
		[DataMember]
		public int PriorSearchDayOffset
		{
			get { return _priorSearchDayOffset; }
			set
			{
				if (_priorSearchDayOffset != value)
				{
					_priorSearchDayOffset = value;
					OnPropertyChanged("PriorSearchDayOffset");
				}
			}
		}
		private int _priorSearchDayOffset;
	
		[DataMember]
		public int FutureSearchDayOffset
		{
			get { return _futureSearchDayOffset; }
			set
			{
				if (_futureSearchDayOffset != value)
				{
					_futureSearchDayOffset = value;
					OnPropertyChanged("FutureSearchDayOffset");
				}
			}
		}
		private int _futureSearchDayOffset;
	
		/// <summary>
		/// Kept in step with Reminder in both directions. This setter drops a Reminder whose Id no
		/// longer matches, and FixupReminder writes Reminder.Id back here.
		/// </summary>
		[DataMember]
		public Nullable<int> ReminderId
		{
			get { return _reminderId; }
			set
			{
				if (_reminderId != value)
				{
					ChangeTracker.RecordOriginalValue("ReminderId", _reminderId);
					if (!IsDeserializing)
					{
						if (this.Reminder != null && this.Reminder.Id != value)
						{
							this.Reminder = null;
						}
					}
					_reminderId = value;
					OnPropertyChanged("ReminderId");
				}
			}
		}
		private Nullable<int> _reminderId;
	
		/// <summary>
		/// No check ties StartTime to EndTime; either may be null, and StartTime may be later than
		/// EndTime.
		/// </summary>
		[DataMember]
		public Nullable<System.TimeSpan> StartTime
		{
			get { return _startTime; }
			set
			{
				if (_startTime != value)
				{
					_startTime = value;
					OnPropertyChanged("StartTime");
				}
			}
		}
		private Nullable<System.TimeSpan> _startTime;
	
		[DataMember]
		public Nullable<System.TimeSpan> EndTime
		{
			get { return _endTime; }
			set
			{
				if (_endTime != value)
				{
					_endTime = value;
					OnPropertyChanged("EndTime");
				}
			}
		}
		private Nullable<System.TimeSpan> _endTime;
	
		/// <summary>
		/// Raised under its own prefixed name, so a listener must match the string
		/// prExcludeFromTrackerArriving exactly.
		/// </summary>
		[DataMember]
		public bool prExcludeFromTrackerArriving
		{
			get { return _prExcludeFromTrackerArriving; }
			set
			{
				if (_prExcludeFromTrackerArriving != value)
				{
					_prExcludeFromTrackerArriving = value;
					OnPropertyChanged("prExcludeFromTrackerArriving");
				}
			}
		}
		private bool _prExcludeFromTrackerArriving;
	
		[DataMember]
		public int RecallGracePeriod
		{
			get { return _recallGracePeriod; }
			set
			{
				if (_recallGracePeriod != value)
				{
					_recallGracePeriod = value;
					OnPropertyChanged("RecallGracePeriod");
				}
			}
		}
		private int _recallGracePeriod;
	
		/// <summary>
		/// The six reward-point properties are plain ints with no linked reference; a change only
		/// marks the object Modified and notifies.
		/// </summary>
		[DataMember]
		public int PatientRewardPointsMade
		{
			get { return _patientRewardPointsMade; }
			set
			{
				if (_patientRewardPointsMade != value)
				{
					_patientRewardPointsMade = value;
					OnPropertyChanged("PatientRewardPointsMade");
				}
			}
		}
		private int _patientRewardPointsMade;
	
		[DataMember]
		public int PatientRewardPointsKept
		{
			get { return _patientRewardPointsKept; }
			set
			{
				if (_patientRewardPointsKept != value)
				{
					_patientRewardPointsKept = value;
					OnPropertyChanged("PatientRewardPointsKept");
				}
			}
		}
		private int _patientRewardPointsKept;
	
		[DataMember]
		public int PatientRewardPointsCancelled
		{
			get { return _patientRewardPointsCancelled; }
			set
			{
				if (_patientRewardPointsCancelled != value)
				{
					_patientRewardPointsCancelled = value;
					OnPropertyChanged("PatientRewardPointsCancelled");
				}
			}
		}
		private int _patientRewardPointsCancelled;
	
		[DataMember]
		public int PatientRewardPointsMissed
		{
			get { return _patientRewardPointsMissed; }
			set
			{
				if (_patientRewardPointsMissed != value)
				{
					_patientRewardPointsMissed = value;
					OnPropertyChanged("PatientRewardPointsMissed");
				}
			}
		}
		private int _patientRewardPointsMissed;
	
		[DataMember]
		public int PatientRewardPointsDeleted
		{
			get { return _patientRewardPointsDeleted; }
			set
			{
				if (_patientRewardPointsDeleted != value)
				{
					_patientRewardPointsDeleted = value;
					OnPropertyChanged("PatientRewardPointsDeleted");
				}
			}
		}
		private int _patientRewardPointsDeleted;
	
		[DataMember]
		public int PatientRewardPointsChanged
		{
			get { return _patientRewardPointsChanged; }
			set
			{
				if (_patientRewardPointsChanged != value)
				{
					_patientRewardPointsChanged = value;
					OnPropertyChanged("PatientRewardPointsChanged");
				}
			}
		}
		private int _patientRewardPointsChanged;

		#endregion

		#region Navigation Properties
	
		/// <summary>
		/// Reference setters compare by reference, not by Equals, so assigning a distinct object
		/// that has the same Id still counts as a change. The field is written before the fixup so
		/// that FixupReminder reads the new reference through the property, while the replaced one
		/// is passed in for unlinking.
		/// </summary>
		[DataMember]
		public Reminder Reminder
		{
			get { return _reminder; }
			set
			{
				if (!ReferenceEquals(_reminder, value))
				{
					var previousValue = _reminder;
					_reminder = value;
					FixupReminder(previousValue);
					// OnNavigationPropertyChanged does not mark the object Modified. Any state
					// change comes from the ReminderId assignment made inside the fixup, and that
					// happens only when the key actually differs.
					OnNavigationPropertyChanged("Reminder");
				}
			}
		}
		private Reminder _reminder;
	
		/// <summary>
		/// Same Reminder type as Reminder but a separate link. It pairs with
		/// AppointmentCardReminderId and the reminder's AppointmentCardProcedures collection, not
		/// its Procedures collection.
		/// </summary>
		[DataMember]
		public Reminder AppointmentCardReminder
		{
			get { return _appointmentCardReminder; }
			set
			{
				if (!ReferenceEquals(_appointmentCardReminder, value))
				{
					var previousValue = _appointmentCardReminder;
					_appointmentCardReminder = value;
					FixupAppointmentCardReminder(previousValue);
					OnNavigationPropertyChanged("AppointmentCardReminder");
				}
			}
		}
		private Reminder _appointmentCardReminder;
	
		/// <summary>
		/// Created on first read with the fixup handler attached. A caller never sees null, and
		/// every later Add or Remove goes through FixupAppointments.
		/// </summary>
		[DataMember]
		public TrackableCollection<Appointment> Appointments
		{
			get
			{
				if (_appointments == null)
				{
					_appointments = new TrackableCollection<Appointment>();
					_appointments.CollectionChanged += FixupAppointments;
				}
				return _appointments;
			}
			set
			{
				if (!ReferenceEquals(_appointments, value))
				{
					// Replacing the whole collection is allowed only while tracking is off. With
					// tracking on, changes must go through Add and Remove so the handler can
					// record them.
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
	
					// The handler moves from the old collection to the new one, so edits to the
					// replaced collection no longer affect this object. Assigning a collection
					// raises no CollectionChanged, so items already in the new collection do not
					// get their Procedure set here.
					if (_appointments != null)
					{
						_appointments.CollectionChanged -= FixupAppointments;
					}
					_appointments = value;
					if (_appointments != null)
					{
						_appointments.CollectionChanged += FixupAppointments;
					}
					OnNavigationPropertyChanged("Appointments");
				}
			}
		}
		private TrackableCollection<Appointment> _appointments;
	
		/// <summary>
		/// Same lazy creation and replacement rules as Appointments, with
		/// FixupTreatmentSequenceDetails as the handler.
		/// </summary>
		[DataMember]
		public TrackableCollection<TreatmentSequenceDetail> TreatmentSequenceDetails
		{
			get
			{
				if (_treatmentSequenceDetails == null)
				{
					_treatmentSequenceDetails = new TrackableCollection<TreatmentSequenceDetail>();
					_treatmentSequenceDetails.CollectionChanged += FixupTreatmentSequenceDetails;
				}
				return _treatmentSequenceDetails;
			}
			set
			{
				if (!ReferenceEquals(_treatmentSequenceDetails, value))
				{
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
	
					if (_treatmentSequenceDetails != null)
					{
						_treatmentSequenceDetails.CollectionChanged -= FixupTreatmentSequenceDetails;
					}
					_treatmentSequenceDetails = value;
					if (_treatmentSequenceDetails != null)
					{
						_treatmentSequenceDetails.CollectionChanged += FixupTreatmentSequenceDetails;
					}
					OnNavigationPropertyChanged("TreatmentSequenceDetails");
				}
			}
		}
		private TrackableCollection<TreatmentSequenceDetail> _treatmentSequenceDetails;
	
		/// <summary>
		/// Same lazy creation and replacement rules as Appointments, with
		/// FixupTreatmentSequenceTemplateDetails as the handler.
		/// </summary>
		[DataMember]
		public TrackableCollection<TreatmentSequenceTemplateDetail> TreatmentSequenceTemplateDetails
		{
			get
			{
				if (_treatmentSequenceTemplateDetails == null)
				{
					_treatmentSequenceTemplateDetails = new TrackableCollection<TreatmentSequenceTemplateDetail>();
					_treatmentSequenceTemplateDetails.CollectionChanged += FixupTreatmentSequenceTemplateDetails;
				}
				return _treatmentSequenceTemplateDetails;
			}
			set
			{
				if (!ReferenceEquals(_treatmentSequenceTemplateDetails, value))
				{
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
	
					if (_treatmentSequenceTemplateDetails != null)
					{
						_treatmentSequenceTemplateDetails.CollectionChanged -= FixupTreatmentSequenceTemplateDetails;
					}
					_treatmentSequenceTemplateDetails = value;
					if (_treatmentSequenceTemplateDetails != null)
					{
						_treatmentSequenceTemplateDetails.CollectionChanged += FixupTreatmentSequenceTemplateDetails;
					}
					OnNavigationPropertyChanged("TreatmentSequenceTemplateDetails");
				}
			}
		}
		private TrackableCollection<TreatmentSequenceTemplateDetail> _treatmentSequenceTemplateDetails;
	
		/// <summary>
		/// The many-to-many side of the procedure–class relation. Its handler adds this object to,
		/// or removes it from, each ProcedureClass's Procedures collection rather than setting a
		/// single reference.
		/// </summary>
		[DataMember]
		public TrackableCollection<ProcedureClass> Classes
		{
			get
			{
				if (_classes == null)
				{
					_classes = new TrackableCollection<ProcedureClass>();
					_classes.CollectionChanged += FixupClasses;
				}
				return _classes;
			}
			set
			{
				if (!ReferenceEquals(_classes, value))
				{
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
	
					if (_classes != null)
					{
						_classes.CollectionChanged -= FixupClasses;
					}
					_classes = value;
					if (_classes != null)
					{
						_classes.CollectionChanged += FixupClasses;
					}
					OnNavigationPropertyChanged("Classes");
				}
			}
		}
		private TrackableCollection<ProcedureClass> _classes;
	
		/// <summary>
		/// Each of the six Workflow references follows the Reminder pattern with its own id
		/// property and its own inverse collection on Workflow. Nothing here stops one workflow
		/// from being linked under several of these roles at once.
		/// </summary>
		[DataMember]
		public Workflow WorkflowCancelled
		{
			get { return _workflowCancelled; }
			set
			{
				if (!ReferenceEquals(_workflowCancelled, value))
				{
					var previousValue = _workflowCancelled;
					_workflowCancelled = value;
					FixupWorkflowCancelled(previousValue);
					OnNavigationPropertyChanged("WorkflowCancelled");
				}
			}
		}
		private Workflow _workflowCancelled;
	
		/// <summary>
		/// Pairs with ChangedWorkflowId and the workflow's ProceduresChanged collection.
		/// </summary>
		[DataMember]
		public Workflow WorkflowChanged
		{
			get { return _workflowChanged; }
			set
			{
				if (!ReferenceEquals(_workflowChanged, value))
				{
					var previousValue = _workflowChanged;
					_workflowChanged = value;
					FixupWorkflowChanged(previousValue);
					OnNavigationPropertyChanged("WorkflowChanged");
				}
			}
		}
		private Workflow _workflowChanged;
	
		/// <summary>
		/// Pairs with DeletedWorkflowId and the workflow's ProceduresDeleted collection.
		/// </summary>
		[DataMember]
		public Workflow WorkflowDeleted
		{
			get { return _workflowDeleted; }
			set
			{
				if (!ReferenceEquals(_workflowDeleted, value))
				{
					var previousValue = _workflowDeleted;
					_workflowDeleted = value;
					FixupWorkflowDeleted(previousValue);
					OnNavigationPropertyChanged("WorkflowDeleted");
				}
			}
		}
		private Workflow _workflowDeleted;
	
		/// <summary>
		/// Pairs with KeptWorkflowId and the workflow's ProceduresKept collection.
		/// </summary>
		[DataMember]
		public Workflow WorkflowKept
		{
			get { return _workflowKept; }
			set
			{
				if (!ReferenceEquals(_workflowKept, value))
				{
					var previousValue = _workflowKept;
					_workflowKept = value;
					FixupWorkflowKept(previousValue);
					OnNavigationPropertyChanged("WorkflowKept");
				}
			}
		}
		private Workflow _workflowKept;
	
		/// <summary>
		/// Pairs with MadeWorkflowId and the workflow's ProceduresMade collection.
		/// </summary>
		[DataMember]
		public Workflow WorkflowMade
		{
			get { return _workflowMade; }
			set
			{
				if (!ReferenceEquals(_workflowMade, value))
				{
					var previousValue = _workflowMade;
					_workflowMade = value;
					FixupWorkflowMade(previousValue);
					OnNavigationPropertyChanged("WorkflowMade");
				}
			}
		}
		private Workflow _workflowMade;
	
		/// <summary>
		/// Pairs with MissedWorkflowId and the workflow's ProceduresMissed collection.
		/// </summary>
		[DataMember]
		public Workflow WorkflowMissed
		{
			get { return _workflowMissed; }
			set
			{
				if (!ReferenceEquals(_workflowMissed, value))
				{
					var previousValue = _workflowMissed;
					_workflowMissed = value;
					FixupWorkflowMissed(previousValue);
					OnNavigationPropertyChanged("WorkflowMissed");
				}
			}
		}
		private Workflow _workflowMissed;
	
		/// <summary>
		/// Unlike the other collections, each item here also subscribes its HandleCascadeDelete to
		/// this object's ChangeTracker.ObjectStateChanging, so items are told of this object's
		/// state changes.
		/// </summary>
		[DataMember]
		public TrackableCollection<Procedures2ProcedureGroup> Procedures2ProcedureGroup
		{
			get
			{
				if (_procedures2ProcedureGroup == null)
				{
					_procedures2ProcedureGroup = new TrackableCollection<Procedures2ProcedureGroup>();
					_procedures2ProcedureGroup.CollectionChanged += FixupProcedures2ProcedureGroup;
				}
				return _procedures2ProcedureGroup;
			}
			set
			{
				if (!ReferenceEquals(_procedures2ProcedureGroup, value))
				{
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
	
					if (_procedures2ProcedureGroup != null)
					{
						_procedures2ProcedureGroup.CollectionChanged -= FixupProcedures2ProcedureGroup;
						// Handlers of the items being replaced are unsubscribed first, so they
						// stop receiving this object's state changes.
						foreach (var item in _procedures2ProcedureGroup)
						{
							ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
						}
					}
					_procedures2ProcedureGroup = value;
					if (_procedures2ProcedureGroup != null)
					{
						_procedures2ProcedureGroup.CollectionChanged += FixupProcedures2ProcedureGroup;
						// Each item of the incoming collection is subscribed here directly.
						// Assigning the collection raises no CollectionChanged, so
						// FixupProcedures2ProcedureGroup would not subscribe them.
						foreach (var item in _procedures2ProcedureGroup)
						{
							ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
						}
					}
					OnNavigationPropertyChanged("Procedures2ProcedureGroup");
				}
			}
		}
		private TrackableCollection<Procedures2ProcedureGroup> _procedures2ProcedureGroup;

		#endregion

		#region ChangeTracking
	
		/// <summary>
		/// Marks the object Modified for any scalar change, except that Added stays Added and
		/// Deleted stays Deleted. For example, a tracked Unchanged procedure whose Code changes
		/// becomes Modified. The state is set before listeners run, so a PropertyChanged handler
		/// already sees it, and reading ChangeTracker here creates a tracker if none exists yet.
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
		/// Reference and collection changes only notify and leave the state alone.
		/// </summary>
		protected virtual void OnNavigationPropertyChanged(String propertyName)
		{
			if (_propertyChanged != null)
			{
				_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	
		/// <summary>
		/// The explicit add and remove forward to the private event below, which is what both
		/// notify methods invoke. Their null check covers the case of no subscribers.
		/// </summary>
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
		private event PropertyChangedEventHandler _propertyChanged;
	
	    /// <summary>
	    /// Created on first read, so every path that touches tracking gets a tracker, including
	    /// setters running during deserialization. As a data member, the tracker is serialized
	    /// together with the object.
	    /// </summary>
	    [DataMember]
	    public ObjectChangeTracker ChangeTracker
	    {
	    	get
	    	{
	            if (_changeTracker == null)
	            {
	                _changeTracker = new ObjectChangeTracker();
	                _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
	            }
	            return _changeTracker;
	        }
			set
			{
				// When the tracker is replaced, the delete handler moves to the new one, so
				// HandleObjectStateChanging listens only to the current tracker. Setting null
				// leaves no subscription, and the next read creates a fresh tracker.
				if(_changeTracker != null)
				{
					_changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
				}
				_changeTracker = value;
				if(_changeTracker != null)
				{
					_changeTracker.ObjectStateChanging += HandleObjectStateChanging;
				}
			}
		}
		private ObjectChangeTracker _changeTracker;
	
		/// <summary>
		/// Subscribed to the tracker's ObjectStateChanging. When the new state is Deleted, every
		/// reference and collection is detached, which also unlinks this object from the other side
		/// of each relation; other new states are ignored.
		/// </summary>
		private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
		{
            if (e.NewState == ObjectState.Deleted)
			{
				ClearNavigationProperties();
			}
		}
		#endregion
	
		#region Serialization & Deserialization
	
		/// <summary>
		/// Set before the serializer fills members. The id setters then keep their loaded
		/// references and every Fixup method returns at once. Without this flag, writing a
		/// reference during load would rewrite ids and edit the other side's collections.
		/// </summary>
		[OnDeserializing]
		public void OnDeserializingMethod(StreamingContext context)
		{
			IsDeserializing = true;
		}
	
		/// <summary>
		/// Tracking is switched on after every deserialization, whatever its earlier state. From
		/// then on, key changes throw unless the object is Added, and the collections can no longer
		/// be replaced.
		/// </summary>
		[OnDeserialized]
		public void OnDeserializedMethod(StreamingContext context)
		{
			IsDeserializing = false;
			ChangeTracker.ChangeTrackingEnabled = true;
		}
	
		/// <summary>
		/// Readable by subclasses, but only the two serialization callbacks above change it.
		/// </summary>
		protected bool IsDeserializing { get; private set; }
		#endregion

		#region Association Fixup
	
		/// <summary>
		/// Each null assignment runs its Fixup method, so the matching id becomes null too. Each
		/// Clear notifies the handler attached to that collection.
		/// </summary>
		protected virtual void ClearNavigationProperties()
		{
			this.Reminder = null;
			this.AppointmentCardReminder = null;
			this.Appointments.Clear();
			this.TreatmentSequenceDetails.Clear();
			this.TreatmentSequenceTemplateDetails.Clear();
			this.Classes.Clear();
			this.WorkflowCancelled = null;
			this.WorkflowChanged = null;
			this.WorkflowDeleted = null;
			this.WorkflowKept = null;
			this.WorkflowMade = null;
			this.WorkflowMissed = null;
			this.Procedures2ProcedureGroup.Clear();
		}
	
		/// <summary>
		/// Brings the Reminder link and the ReminderId key back into agreement after the reference
		/// has been replaced. previousValue is the reference that was just overwritten.
		/// </summary>
		private void FixupReminder(Reminder previousValue, bool skipKeys = false)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			// The Contains checks make repeated runs harmless, since this object is never removed
			// or added twice.
			if (previousValue != null && previousValue.Procedures.Contains(this))
			{
				previousValue.Procedures.Remove(this);
			}
	
			if (Reminder != null)
			{
				if (!Reminder.Procedures.Contains(this))
				{
					Reminder.Procedures.Add(this);
				}
				// Written through the ReminderId setter, which finds Reminder.Id equal to the new
				// value and so keeps the reference. If the key already matches, nothing happens at
				// all.
				ReminderId = Reminder.Id;
			}
			else if (!skipKeys)
			{
				// With skipKeys true, a cleared reference would leave ReminderId as it was. Every
				// call in this class uses the default false, so setting Reminder to null also
				// nulls the id.
				ReminderId = null;
			}
	
			// If the reference goes back to the one stored as its original, that entry is removed;
			// otherwise the replaced reference is recorded. For example, A to B finds no entry and
			// records A; B back to A finds A stored, equal to the current value, and removes the
			// entry.
			if (ChangeTracker.ChangeTrackingEnabled)
			{
				if (ChangeTracker.OriginalValues.ContainsKey("Reminder")
					&& (ChangeTracker.OriginalValues["Reminder"] == Reminder))
				{
					ChangeTracker.OriginalValues.Remove("Reminder");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("Reminder", previousValue);
				}
				// A newly linked reminder that is not yet tracked starts tracking, so its later
				// changes are recorded too.
				if (Reminder != null && !Reminder.ChangeTracker.ChangeTrackingEnabled)
				{
					Reminder.StartTracking();
				}
			}
		}
	
		/// <summary>
		/// Same steps as FixupReminder, using the reminder's AppointmentCardProcedures, the
		/// AppointmentCardReminderId key and a separate original-value entry. This keeps the two
		/// Reminder links from disturbing each other's bookkeeping.
		/// </summary>
		private void FixupAppointmentCardReminder(Reminder previousValue, bool skipKeys = false)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			if (previousValue != null && previousValue.AppointmentCardProcedures.Contains(this))
			{
				previousValue.AppointmentCardProcedures.Remove(this);
			}
	
			if (AppointmentCardReminder != null)
			{
				if (!AppointmentCardReminder.AppointmentCardProcedures.Contains(this))
				{
					AppointmentCardReminder.AppointmentCardProcedures.Add(this);
				}
				AppointmentCardReminderId = AppointmentCardReminder.Id;
			}
			else if (!skipKeys)
			{
				AppointmentCardReminderId = null;
			}
	
			if (ChangeTracker.ChangeTrackingEnabled)
			{
				if (ChangeTracker.OriginalValues.ContainsKey("AppointmentCardReminder")
					&& (ChangeTracker.OriginalValues["AppointmentCardReminder"] == AppointmentCardReminder))
				{
					ChangeTracker.OriginalValues.Remove("AppointmentCardReminder");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("AppointmentCardReminder", previousValue);
				}
				if (AppointmentCardReminder != null && !AppointmentCardReminder.ChangeTracker.ChangeTrackingEnabled)
				{
					AppointmentCardReminder.StartTracking();
				}
			}
		}
	
		/// <summary>
		/// Same steps as FixupReminder for the cancelled role. The inverse list is
		/// ProceduresCancelled, and the key copied is the workflow's wkid.
		/// </summary>
		private void FixupWorkflowCancelled(Workflow previousValue, bool skipKeys = false)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			if (previousValue != null && previousValue.ProceduresCancelled.Contains(this))
			{
				previousValue.ProceduresCancelled.Remove(this);
			}
	
			if (WorkflowCancelled != null)
			{
				if (!WorkflowCancelled.ProceduresCancelled.Contains(this))
				{
					WorkflowCancelled.ProceduresCancelled.Add(this);
				}
				// The CancelledWorkflowId setter sees a WorkflowCancelled whose wkid already
				// equals the new value, so it keeps the reference in place.
				CancelledWorkflowId = WorkflowCancelled.wkid;
			}
			else if (!skipKeys)
			{
				CancelledWorkflowId = null;
			}
	
			if (ChangeTracker.ChangeTrackingEnabled)
			{
				if (ChangeTracker.OriginalValues.ContainsKey("WorkflowCancelled")
					&& (ChangeTracker.OriginalValues["WorkflowCancelled"] == WorkflowCancelled))
				{
					ChangeTracker.OriginalValues.Remove("WorkflowCancelled");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("WorkflowCancelled", previousValue);
				}
				if (WorkflowCancelled != null && !WorkflowCancelled.ChangeTracker.ChangeTrackingEnabled)
				{
					WorkflowCancelled.StartTracking();
				}
			}
		}
	
		/// <summary>
		/// Same steps as FixupWorkflowCancelled, using ProceduresChanged and ChangedWorkflowId.
		/// </summary>
		private void FixupWorkflowChanged(Workflow previousValue, bool skipKeys = false)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			if (previousValue != null && previousValue.ProceduresChanged.Contains(this))
			{
				previousValue.ProceduresChanged.Remove(this);
			}
	
			if (WorkflowChanged != null)
			{
				if (!WorkflowChanged.ProceduresChanged.Contains(this))
				{
					WorkflowChanged.ProceduresChanged.Add(this);
				}
				ChangedWorkflowId = WorkflowChanged.wkid;
			}
			else if (!skipKeys)
			{
				ChangedWorkflowId = null;
			}
	
			if (ChangeTracker.ChangeTrackingEnabled)
			{
				if (ChangeTracker.OriginalValues.ContainsKey("WorkflowChanged")
					&& (ChangeTracker.OriginalValues["WorkflowChanged"] == WorkflowChanged))
				{
					ChangeTracker.OriginalValues.Remove("WorkflowChanged");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("WorkflowChanged", previousValue);
				}
				if (WorkflowChanged != null && !WorkflowChanged.ChangeTracker.ChangeTrackingEnabled)
				{
					WorkflowChanged.StartTracking();
				}
			}
		}
	
		/// <summary>
		/// Same steps as FixupWorkflowCancelled, using ProceduresDeleted and DeletedWorkflowId.
		/// </summary>
		private void FixupWorkflowDeleted(Workflow previousValue, bool skipKeys = false)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			if (previousValue != null && previousValue.ProceduresDeleted.Contains(this))
			{
				previousValue.ProceduresDeleted.Remove(this);
			}
	
			if (WorkflowDeleted != null)
			{
				if (!WorkflowDeleted.ProceduresDeleted.Contains(this))
				{
					WorkflowDeleted.ProceduresDeleted.Add(this);
				}
				DeletedWorkflowId = WorkflowDeleted.wkid;
			}
			else if (!skipKeys)
			{
				DeletedWorkflowId = null;
			}
	
			if (ChangeTracker.ChangeTrackingEnabled)
			{
				if (ChangeTracker.OriginalValues.ContainsKey("WorkflowDeleted")
					&& (ChangeTracker.OriginalValues["WorkflowDeleted"] == WorkflowDeleted))
				{
					ChangeTracker.OriginalValues.Remove("WorkflowDeleted");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("WorkflowDeleted", previousValue);
				}
				if (WorkflowDeleted != null && !WorkflowDeleted.ChangeTracker.ChangeTrackingEnabled)
				{
					WorkflowDeleted.StartTracking();
				}
			}
		}
	
		/// <summary>
		/// Same steps as FixupWorkflowCancelled, using ProceduresKept and KeptWorkflowId.
		/// </summary>
		private void FixupWorkflowKept(Workflow previousValue, bool skipKeys = false)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			if (previousValue != null && previousValue.ProceduresKept.Contains(this))
			{
				previousValue.ProceduresKept.Remove(this);
			}
	
			if (WorkflowKept != null)
			{
				if (!WorkflowKept.ProceduresKept.Contains(this))
				{
					WorkflowKept.ProceduresKept.Add(this);
				}
				KeptWorkflowId = WorkflowKept.wkid;
			}
			else if (!skipKeys)
			{
				KeptWorkflowId = null;
			}
	
			if (ChangeTracker.ChangeTrackingEnabled)
			{
				if (ChangeTracker.OriginalValues.ContainsKey("WorkflowKept")
					&& (ChangeTracker.OriginalValues["WorkflowKept"] == WorkflowKept))
				{
					ChangeTracker.OriginalValues.Remove("WorkflowKept");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("WorkflowKept", previousValue);
				}
				if (WorkflowKept != null && !WorkflowKept.ChangeTracker.ChangeTrackingEnabled)
				{
					WorkflowKept.StartTracking();
				}
			}
		}
	
		/// <summary>
		/// Same steps as FixupWorkflowCancelled, using ProceduresMade and MadeWorkflowId.
		/// </summary>
		private void FixupWorkflowMade(Workflow previousValue, bool skipKeys = false)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			if (previousValue != null && previousValue.ProceduresMade.Contains(this))
			{
				previousValue.ProceduresMade.Remove(this);
			}
	
			if (WorkflowMade != null)
			{
				if (!WorkflowMade.ProceduresMade.Contains(this))
				{
					WorkflowMade.ProceduresMade.Add(this);
				}
				MadeWorkflowId = WorkflowMade.wkid;
			}
			else if (!skipKeys)
			{
				MadeWorkflowId = null;
			}
	
			if (ChangeTracker.ChangeTrackingEnabled)
			{
				if (ChangeTracker.OriginalValues.ContainsKey("WorkflowMade")
					&& (ChangeTracker.OriginalValues["WorkflowMade"] == WorkflowMade))
				{
					ChangeTracker.OriginalValues.Remove("WorkflowMade");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("WorkflowMade", previousValue);
				}
				if (WorkflowMade != null && !WorkflowMade.ChangeTracker.ChangeTrackingEnabled)
				{
					WorkflowMade.StartTracking();
				}
			}
		}
	
		/// <summary>
		/// Same steps as FixupWorkflowCancelled, using ProceduresMissed and MissedWorkflowId.
		/// </summary>
		private void FixupWorkflowMissed(Workflow previousValue, bool skipKeys = false)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			if (previousValue != null && previousValue.ProceduresMissed.Contains(this))
			{
				previousValue.ProceduresMissed.Remove(this);
			}
	
			if (WorkflowMissed != null)
			{
				if (!WorkflowMissed.ProceduresMissed.Contains(this))
				{
					WorkflowMissed.ProceduresMissed.Add(this);
				}
				MissedWorkflowId = WorkflowMissed.wkid;
			}
			else if (!skipKeys)
			{
				MissedWorkflowId = null;
			}
	
			if (ChangeTracker.ChangeTrackingEnabled)
			{
				if (ChangeTracker.OriginalValues.ContainsKey("WorkflowMissed")
					&& (ChangeTracker.OriginalValues["WorkflowMissed"] == WorkflowMissed))
				{
					ChangeTracker.OriginalValues.Remove("WorkflowMissed");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("WorkflowMissed", previousValue);
				}
				if (WorkflowMissed != null && !WorkflowMissed.ChangeTracker.ChangeTrackingEnabled)
				{
					WorkflowMissed.StartTracking();
				}
			}
		}
	
		/// <summary>
		/// Keeps each appointment's Procedure reference in step with its membership of
		/// Appointments. Added items are pointed here, and removed items are released.
		/// </summary>
		private void FixupAppointments(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			if (e.NewItems != null)
			{
				foreach (Appointment item in e.NewItems)
				{
					// Runs for every added item whether or not tracking is on; only the
					// bookkeeping below depends on tracking.
					item.Procedure = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						// The addition is recorded only after the item itself is tracking.
						ChangeTracker.RecordAdditionToCollectionProperties("Appointments", item);
					}
				}
			}
	
			if (e.OldItems != null)
			{
				foreach (Appointment item in e.OldItems)
				{
					// The reference is cleared only if it still points here, so an appointment
					// already moved to another procedure keeps its new owner.
					if (ReferenceEquals(item.Procedure, this))
					{
						item.Procedure = null;
					}
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("Appointments", item);
					}
				}
			}
		}
	
		/// <summary>
		/// Same handling as FixupAppointments, for TreatmentSequenceDetail items and the
		/// TreatmentSequenceDetails entry.
		/// </summary>
		private void FixupTreatmentSequenceDetails(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			if (e.NewItems != null)
			{
				foreach (TreatmentSequenceDetail item in e.NewItems)
				{
					item.Procedure = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("TreatmentSequenceDetails", item);
					}
				}
			}
	
			if (e.OldItems != null)
			{
				foreach (TreatmentSequenceDetail item in e.OldItems)
				{
					if (ReferenceEquals(item.Procedure, this))
					{
						item.Procedure = null;
					}
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentSequenceDetails", item);
					}
				}
			}
		}
	
		/// <summary>
		/// Same handling as FixupAppointments, for TreatmentSequenceTemplateDetail items and the
		/// TreatmentSequenceTemplateDetails entry.
		/// </summary>
		private void FixupTreatmentSequenceTemplateDetails(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			if (e.NewItems != null)
			{
				foreach (TreatmentSequenceTemplateDetail item in e.NewItems)
				{
					item.Procedure = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("TreatmentSequenceTemplateDetails", item);
					}
				}
			}
	
			if (e.OldItems != null)
			{
				foreach (TreatmentSequenceTemplateDetail item in e.OldItems)
				{
					if (ReferenceEquals(item.Procedure, this))
					{
						item.Procedure = null;
					}
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentSequenceTemplateDetails", item);
					}
				}
			}
		}
	
		/// <summary>
		/// Both sides are collections, so an added class gets this procedure in its Procedures and
		/// a removed class loses it. The Contains checks leave alone a pair that is already linked
		/// or already unlinked.
		/// </summary>
		private void FixupClasses(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			if (e.NewItems != null)
			{
				foreach (ProcedureClass item in e.NewItems)
				{
					if (!item.Procedures.Contains(this))
					{
						item.Procedures.Add(this);
					}
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("Classes", item);
					}
				}
			}
	
			if (e.OldItems != null)
			{
				foreach (ProcedureClass item in e.OldItems)
				{
					if (item.Procedures.Contains(this))
					{
						item.Procedures.Remove(this);
					}
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("Classes", item);
					}
				}
			}
		}
	
		/// <summary>
		/// Works like FixupAppointments with two extra steps. Each added item subscribes its
		/// HandleCascadeDelete to this object's tracker, and each removed item is unsubscribed and,
		/// while tracking is on, may be marked deleted.
		/// </summary>
		private void FixupProcedures2ProcedureGroup(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (IsDeserializing)
			{
				return;
			}
	
			if (e.NewItems != null)
			{
				foreach (Procedures2ProcedureGroup item in e.NewItems)
				{
					item.Procedure = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("Procedures2ProcedureGroup", item);
					}
					// The subscription is made whether or not tracking is on. Like everything else
					// here, it is skipped while deserializing.
					ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
				}
			}
	
			if (e.OldItems != null)
			{
				foreach (Procedures2ProcedureGroup item in e.OldItems)
				{
					if (ReferenceEquals(item.Procedure, this))
					{
						item.Procedure = null;
					}
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("Procedures2ProcedureGroup", item);
						// A removed link still in the Added state is only dropped from the
						// collection. Any other removed link is passed to MarkAsDeleted.
						if (item.ChangeTracker.State != ObjectState.Added)
						{
							item.MarkAsDeleted();
						}
					}
					// Unsubscribed after the bookkeeping, so the removed item no longer receives
					// this object's state changes.
					ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
				}
			}
		}

		#endregion
	
	}
}
