/*
 * Holds one reward-points entry (points, description, dates, a deleted-by-user flag) for a
 * patient, with optional links to an operator, a prize, a TxRow, an online form, an appointment, a
 * referral and a second patient through ReferredPatientId, and keeps each link, its foreign key
 * and the other side's collection in step. Scalar setters raise PropertyChanged through
 * OnPropertyChanged, which also moves the change tracker to Modified. Foreign-key setters also
 * drop a navigation object whose Id no longer matches. Navigation setters call a Fixup method that
 * moves this entry between the related objects' collections, copies the related Id into the key,
 * and records or clears the original reference on ChangeTracker. While data-contract
 * deserialization runs, IsDeserializing turns this fixup off; a change to the Deleted state clears
 * every link.
 */
using System;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference=true makes the DataContractSerializer keep object identity, so the cycles
    /// between this entry and the related objects' PatientRewardTrackings collections serialize as
    /// references instead of recursing forever. The KnownType list names the related entity types
    /// the serializer has to resolve for the navigation properties.
    /// </summary>
    [global::System.Runtime.Serialization.KnownType(typeof(TxRow))]
    [global::System.Runtime.Serialization.KnownType(typeof(Referral))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownType(typeof(Appointment))]
    [global::System.Runtime.Serialization.KnownType(typeof(OnlineForm))]
    [global::System.Runtime.Serialization.KnownType(typeof(Operator))]
    [global::System.Runtime.Serialization.KnownType(typeof(PatientModel))]
    [global::System.Runtime.Serialization.KnownType(typeof(PatientRewardPrize))]
    public class PatientRewardTracking : global::System.ComponentModel.INotifyPropertyChanged, IObjectWithChangeTracker
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property: while change tracking is on, it may change only when the tracker state is
        /// Added. For example, giving a tracked Unchanged entry a new Id throws
        /// InvalidOperationException, while the same assignment on a new Added entry or an
        /// untracked one goes through.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    // The check runs only when the value really differs, so assigning the current
                    // Id to a tracked Modified entry does not throw.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        /// <summary>
        /// Optional foreign key for Operator. Example: Operator (Id 5) is attached and OperatorId
        /// is 5. Setting OperatorId to 7 nulls Operator. FixupOperator then removes this entry from
        /// that operator's collection and, from inside this setter, sets OperatorId to null.
        /// Control then returns here, and 7 is written last, so the final key is 7 with no
        /// Operator.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> OperatorId
        {
            get
            {
                return _operatorId;
            }
            set
            {
                if (_operatorId != value)
                {
                    // The old key goes to the tracker under the property's name before anything
                    // else changes, so the nested null assignment described above still sees the
                    // pre-change value.
                    ChangeTracker.RecordOriginalValue("OperatorId", _operatorId);
                    // During deserialization, keys and navigation objects arrive in any order.
                    // Without this guard, a key read after its navigation object could wipe that
                    // object.
                    if (!IsDeserializing)
                    {
                        // Comparing the int Id with the nullable value is lifted, so setting the
                        // key to null always detaches a present Operator. Setting the key to the
                        // Operator's own Id leaves it alone, which is what keeps FixupOperator's
                        // key assignment from looping back.
                        if (this.Operator != null && this.Operator.Id != value)
                        {
                            this.Operator = null;
                        }
                    }
                    _operatorId = value;
                    OnPropertyChanged("OperatorId");
                }
            }
        }
        private Nullable<int> _operatorId;
    
        /// <summary>
        /// A plain value: changing it records no original value and only goes through
        /// OnPropertyChanged, which marks the entry Modified unless it is Added or Deleted.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTimeOffset EntryDate
        {
            get
            {
                return _entryDate;
            }
            set
            {
                if (_entryDate != value)
                {
                    _entryDate = value;
                    OnPropertyChanged("EntryDate");
                }
            }
        }
        private global::System.DateTimeOffset _entryDate;
    
        /// <summary>
        /// Required foreign key for Patient, stored as a non-nullable int. FixupPatient copies
        /// Patient.Id into it but never clears it, so detaching Patient leaves the last Id in
        /// place.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int PatientId
        {
            get
            {
                return _patientId;
            }
            set
            {
                if (_patientId != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientId", _patientId);
                    // Same guard as the other keys: while deserializing, the Patient reference is
                    // kept even if its Id disagrees with the incoming key.
                    if (!IsDeserializing)
                    {
                        if (this.Patient != null && this.Patient.Id != value)
                        {
                            this.Patient = null;
                        }
                    }
                    _patientId = value;
                    OnPropertyChanged("PatientId");
                }
            }
        }
        private int _patientId;
    
        /// <summary>
        /// No range check: any int, zero or negative included, is stored as given; only a real
        /// change raises PropertyChanged.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Points
        {
            get
            {
                return _points;
            }
            set
            {
                if (_points != value)
                {
                    _points = value;
                    OnPropertyChanged("Points");
                }
            }
        }
        private int _points;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _description;
            }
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
    
        /// <summary>
        /// This is a DateTime while EntryDate is a DateTimeOffset; the two are stored and compared
        /// independently.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                if (_date != value)
                {
                    _date = value;
                    OnPropertyChanged("Date");
                }
            }
        }
        private global::System.DateTime _date;
    
        /// <summary>
        /// Foreign key paired with the PatientRewardPrize navigation property, not with a property
        /// named Prize; a mismatching key detaches that object.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> PrizeId
        {
            get
            {
                return _prizeId;
            }
            set
            {
                if (_prizeId != value)
                {
                    ChangeTracker.RecordOriginalValue("PrizeId", _prizeId);
                    if (!IsDeserializing)
                    {
                        if (this.PatientRewardPrize != null && this.PatientRewardPrize.Id != value)
                        {
                            this.PatientRewardPrize = null;
                        }
                    }
                    _prizeId = value;
                    OnPropertyChanged("PrizeId");
                }
            }
        }
        private Nullable<int> _prizeId;
    
        /// <summary>
        /// Foreign key for TxRow; follows the same record, detach, assign, notify order as
        /// OperatorId.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> TxRowId
        {
            get
            {
                return _txRowId;
            }
            set
            {
                if (_txRowId != value)
                {
                    ChangeTracker.RecordOriginalValue("TxRowId", _txRowId);
                    if (!IsDeserializing)
                    {
                        if (this.TxRow != null && this.TxRow.Id != value)
                        {
                            this.TxRow = null;
                        }
                    }
                    _txRowId = value;
                    OnPropertyChanged("TxRowId");
                }
            }
        }
        private Nullable<int> _txRowId;
    
        /// <summary>
        /// Foreign key for OnlineForm; setting null or a different Id detaches the current
        /// OnlineForm before the new value is stored.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> OnlineFormId
        {
            get
            {
                return _onlineFormId;
            }
            set
            {
                if (_onlineFormId != value)
                {
                    ChangeTracker.RecordOriginalValue("OnlineFormId", _onlineFormId);
                    if (!IsDeserializing)
                    {
                        if (this.OnlineForm != null && this.OnlineForm.Id != value)
                        {
                            this.OnlineForm = null;
                        }
                    }
                    _onlineFormId = value;
                    OnPropertyChanged("OnlineFormId");
                }
            }
        }
        private Nullable<int> _onlineFormId;
    
        /// <summary>
        /// Foreign key for Appointment, kept in step by FixupAppointment when the navigation
        /// property is set.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> AppointmentId
        {
            get
            {
                return _appointmentId;
            }
            set
            {
                if (_appointmentId != value)
                {
                    ChangeTracker.RecordOriginalValue("AppointmentId", _appointmentId);
                    if (!IsDeserializing)
                    {
                        if (this.Appointment != null && this.Appointment.Id != value)
                        {
                            this.Appointment = null;
                        }
                    }
                    _appointmentId = value;
                    OnPropertyChanged("AppointmentId");
                }
            }
        }
        private Nullable<int> _appointmentId;
    
        /// <summary>
        /// Foreign key paired with Patient1, the second PatientModel link, which uses the
        /// PatientRewardTrackings1 collection on the patient side rather than
        /// PatientRewardTrackings.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> ReferredPatientId
        {
            get
            {
                return _referredPatientId;
            }
            set
            {
                if (_referredPatientId != value)
                {
                    ChangeTracker.RecordOriginalValue("ReferredPatientId", _referredPatientId);
                    if (!IsDeserializing)
                    {
                        if (this.Patient1 != null && this.Patient1.Id != value)
                        {
                            this.Patient1 = null;
                        }
                    }
                    _referredPatientId = value;
                    OnPropertyChanged("ReferredPatientId");
                }
            }
        }
        private Nullable<int> _referredPatientId;
    
        /// <summary>
        /// Unlike the other nullable Ids, this one has no navigation property and records no
        /// original value; it only raises PropertyChanged and marks the entry Modified.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> PatientRewardSettingTypeId
        {
            get
            {
                return _patientRewardSettingTypeId;
            }
            set
            {
                if (_patientRewardSettingTypeId != value)
                {
                    _patientRewardSettingTypeId = value;
                    OnPropertyChanged("PatientRewardSettingTypeId");
                }
            }
        }
        private Nullable<int> _patientRewardSettingTypeId;
    
        /// <summary>
        /// Foreign key for Referral; a mismatch with the attached Referral's Id detaches it.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> ReferralId
        {
            get
            {
                return _referralId;
            }
            set
            {
                if (_referralId != value)
                {
                    ChangeTracker.RecordOriginalValue("ReferralId", _referralId);
                    if (!IsDeserializing)
                    {
                        if (this.Referral != null && this.Referral.Id != value)
                        {
                            this.Referral = null;
                        }
                    }
                    _referralId = value;
                    OnPropertyChanged("ReferralId");
                }
            }
        }
        private Nullable<int> _referralId;
    
        /// <summary>
        /// Only a stored flag: setting it marks the entry Modified through OnPropertyChanged but
        /// does not move the tracker to Deleted, so the navigation properties stay attached.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool DeletedByUser
        {
            get
            {
                return _deletedByUser;
            }
            set
            {
                if (_deletedByUser != value)
                {
                    _deletedByUser = value;
                    OnPropertyChanged("DeletedByUser");
                }
            }
        }
        private bool _deletedByUser;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Navigation setters compare by reference, so a different instance with the same Id still
        /// counts as a change and runs the fixup.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Appointment Appointment
        {
            get
            {
                return _appointment;
            }
            set
            {
                if (!ReferenceEquals(_appointment, value))
                {
                    // The old reference has to be captured before the field is overwritten,
                    // because FixupAppointment needs it to take this entry out of the old
                    // appointment's collection.
                    var previousValue = _appointment;
                    _appointment = value;
                    // Fixup runs after the field is assigned, since it reads the Appointment
                    // property to find the new target.
                    FixupAppointment(previousValue);
                    // Does not change tracker state itself; the entry is marked Modified when the
                    // fixup sets AppointmentId through its property setter.
                    OnNavigationPropertyChanged("Appointment");
                }
            }
        }
        private Appointment _appointment;
    
        /// <summary>
        /// Same pattern as Appointment; FixupOnlineForm moves this entry between OnlineForm
        /// collections and syncs OnlineFormId.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OnlineForm OnlineForm
        {
            get
            {
                return _onlineForm;
            }
            set
            {
                if (!ReferenceEquals(_onlineForm, value))
                {
                    var previousValue = _onlineForm;
                    _onlineForm = value;
                    FixupOnlineForm(previousValue);
                    OnNavigationPropertyChanged("OnlineForm");
                }
            }
        }
        private OnlineForm _onlineForm;
    
        /// <summary>
        /// Setting this to null clears OperatorId through FixupOperator; setting it to an operator
        /// copies that operator's Id.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Operator Operator
        {
            get
            {
                return _operator;
            }
            set
            {
                if (!ReferenceEquals(_operator, value))
                {
                    var previousValue = _operator;
                    _operator = value;
                    FixupOperator(previousValue);
                    OnNavigationPropertyChanged("Operator");
                }
            }
        }
        private Operator _operator;
    
        /// <summary>
        /// Assigning null here removes the entry from the old patient's collection but keeps
        /// PatientId, because FixupPatient only writes the key when a patient is present.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public PatientModel Patient
        {
            get
            {
                return _patient;
            }
            set
            {
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private PatientModel _patient;
    
        /// <summary>
        /// Second patient link: its fixup writes ReferredPatientId and uses the
        /// PatientRewardTrackings1 collection, so the same PatientModel can hold this entry under
        /// both links without one removing the other.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public PatientModel Patient1
        {
            get
            {
                return _patient1;
            }
            set
            {
                if (!ReferenceEquals(_patient1, value))
                {
                    var previousValue = _patient1;
                    _patient1 = value;
                    FixupPatient1(previousValue);
                    OnNavigationPropertyChanged("Patient1");
                }
            }
        }
        private PatientModel _patient1;
    
        /// <summary>
        /// Backed by PrizeId; FixupPatientRewardPrize keeps the prize's PatientRewardTrackings
        /// collection and the key in step.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public PatientRewardPrize PatientRewardPrize
        {
            get
            {
                return _patientRewardPrize;
            }
            set
            {
                if (!ReferenceEquals(_patientRewardPrize, value))
                {
                    var previousValue = _patientRewardPrize;
                    _patientRewardPrize = value;
                    FixupPatientRewardPrize(previousValue);
                    OnNavigationPropertyChanged("PatientRewardPrize");
                }
            }
        }
        private PatientRewardPrize _patientRewardPrize;
    
        /// <summary>
        /// Backed by TxRowId; FixupTxRow handles the collection move and key copy.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TxRow TxRow
        {
            get
            {
                return _txRow;
            }
            set
            {
                if (!ReferenceEquals(_txRow, value))
                {
                    var previousValue = _txRow;
                    _txRow = value;
                    FixupTxRow(previousValue);
                    OnNavigationPropertyChanged("TxRow");
                }
            }
        }
        private TxRow _txRow;
    
        /// <summary>
        /// Backed by ReferralId; FixupReferral handles the collection move and key copy.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Referral Referral
        {
            get
            {
                return _referral;
            }
            set
            {
                if (!ReferenceEquals(_referral, value))
                {
                    var previousValue = _referral;
                    _referral = value;
                    FixupReferral(previousValue);
                    OnNavigationPropertyChanged("Referral");
                }
            }
        }
        private Referral _referral;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Called by every scalar and foreign-key setter. Added and Deleted are left as they are,
        /// so editing a new entry keeps it Added and editing a deleted one does not bring it back;
        /// every other state becomes Modified.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // Checking for null first skips building event args when there are no subscribers.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Raises the event only; the state change comes indirectly through the foreign-key setter
        /// the fixup calls.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Private backing event; the public PropertyChanged accessors add and remove handlers on
        /// it, so both change paths raise to the same subscribers.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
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
        /// Created on first read and serialized as a data member. Every tracker assigned here, or
        /// created lazily, gets HandleObjectStateChanging attached, so a move to Deleted always
        /// clears the links.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Because of this lazy creation, reading ChangeTracker never returns null, even
                // right after null has been assigned.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is detached from the replaced tracker so that a state change on the
                // old one no longer clears this entry's links.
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
        /// Only a move to Deleted does anything here: all links are cleared, so the related
        /// objects' collections stop holding this entry and the nullable keys are reset.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Run after Appointment changes. It removes this entry from the old appointment's
        /// collection, adds it to the new one's if not already there, and copies the new Id into
        /// AppointmentId. When no appointment is left it nulls the key unless skipKeys is true.
        /// With tracking on, it then records the previous reference or drops a stored one that
        /// matches again.
        /// </summary>
        private void FixupAppointment(Appointment previousValue, bool skipKeys = false)
        {
            // Skipping everything while deserializing prevents half-built related objects from
            // being modified and original values from being recorded for data that is only being
            // loaded.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks make the collection edits idempotent, so the collection side
            // updating this property back does not add or remove twice.
            if (previousValue != null && previousValue.PatientRewardTrackings.Contains(this))
            {
                previousValue.PatientRewardTrackings.Remove(this);
            }
    
            if (Appointment != null)
            {
                if (!Appointment.PatientRewardTrackings.Contains(this))
                {
                    Appointment.PatientRewardTrackings.Add(this);
                }
                // Goes through the AppointmentId setter; since the Id now matches, that setter
                // keeps Appointment and only records and notifies.
                AppointmentId = Appointment.Id;
            }
            else if (!skipKeys)
            {
                // skipKeys true leaves AppointmentId as it is after detaching, for a caller that
                // wants the key kept.
                AppointmentId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // The == here compares object references. Example: original appointment A is
                // replaced by B, so A is recorded; setting back to A finds the stored A equal to
                // the current one and removes the entry, since the link is back where it started.
                if (ChangeTracker.OriginalValues.ContainsKey("Appointment")
                    && (ChangeTracker.OriginalValues["Appointment"] == Appointment))
                {
                    ChangeTracker.OriginalValues.Remove("Appointment");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Appointment", previousValue);
                }
                // A newly linked appointment that is not being tracked has StartTracking called on
                // it, so it is tracked along with this entry.
                if (Appointment != null && !Appointment.ChangeTracker.ChangeTrackingEnabled)
                {
                    Appointment.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupAppointment for OnlineForm, its PatientRewardTrackings collection and
        /// OnlineFormId, with original values kept under the key "OnlineForm".
        /// </summary>
        private void FixupOnlineForm(OnlineForm previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientRewardTrackings.Contains(this))
            {
                previousValue.PatientRewardTrackings.Remove(this);
            }
    
            if (OnlineForm != null)
            {
                if (!OnlineForm.PatientRewardTrackings.Contains(this))
                {
                    OnlineForm.PatientRewardTrackings.Add(this);
                }
                OnlineFormId = OnlineForm.Id;
            }
            else if (!skipKeys)
            {
                OnlineFormId = null;
            }
    
            // Original-value bookkeeping happens only when tracking is on; an untracked entry just
            // fixes up collections and keys.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("OnlineForm")
                    && (ChangeTracker.OriginalValues["OnlineForm"] == OnlineForm))
                {
                    ChangeTracker.OriginalValues.Remove("OnlineForm");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OnlineForm", previousValue);
                }
                if (OnlineForm != null && !OnlineForm.ChangeTracker.ChangeTrackingEnabled)
                {
                    OnlineForm.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for Operator and OperatorId. Example: switching from operator 5 to 8 removes
        /// this entry from 5's collection, adds it to 8's, sets OperatorId to 8 and records
        /// operator 5 as the original.
        /// </summary>
        private void FixupOperator(Operator previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientRewardTrackings.Contains(this))
            {
                previousValue.PatientRewardTrackings.Remove(this);
            }
    
            if (Operator != null)
            {
                if (!Operator.PatientRewardTrackings.Contains(this))
                {
                    Operator.PatientRewardTrackings.Add(this);
                }
                OperatorId = Operator.Id;
            }
            else if (!skipKeys)
            {
                OperatorId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Operator")
                    && (ChangeTracker.OriginalValues["Operator"] == Operator))
                {
                    ChangeTracker.OriginalValues.Remove("Operator");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Operator", previousValue);
                }
                if (Operator != null && !Operator.ChangeTracker.ChangeTrackingEnabled)
                {
                    Operator.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Differs from the other fixups: there is no skipKeys parameter, and PatientId is written
        /// only when a patient is attached, because the key cannot hold null.
        /// </summary>
        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientRewardTrackings.Contains(this))
            {
                previousValue.PatientRewardTrackings.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.PatientRewardTrackings.Contains(this))
                {
                    Patient.PatientRewardTrackings.Add(this);
                }
                // The PatientId setter sees a matching Id and so keeps the Patient reference just
                // assigned.
                PatientId = Patient.Id;
            }
            // With tracking on, a replaced patient is recorded under "Patient", and returning to
            // the stored original reference removes that entry.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && (ChangeTracker.OriginalValues["Patient"] == Patient))
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirrors the other fixups but works on PatientRewardTrackings1 and ReferredPatientId, so
        /// this link never touches the collection used by Patient.
        /// </summary>
        private void FixupPatient1(PatientModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientRewardTrackings1.Contains(this))
            {
                previousValue.PatientRewardTrackings1.Remove(this);
            }
    
            if (Patient1 != null)
            {
                if (!Patient1.PatientRewardTrackings1.Contains(this))
                {
                    Patient1.PatientRewardTrackings1.Add(this);
                }
                ReferredPatientId = Patient1.Id;
            }
            else if (!skipKeys)
            {
                ReferredPatientId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient1")
                    && (ChangeTracker.OriginalValues["Patient1"] == Patient1))
                {
                    ChangeTracker.OriginalValues.Remove("Patient1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient1", previousValue);
                }
                if (Patient1 != null && !Patient1.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient1.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for PatientRewardPrize and PrizeId, with original values under
        /// "PatientRewardPrize".
        /// </summary>
        private void FixupPatientRewardPrize(PatientRewardPrize previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientRewardTrackings.Contains(this))
            {
                previousValue.PatientRewardTrackings.Remove(this);
            }
    
            if (PatientRewardPrize != null)
            {
                if (!PatientRewardPrize.PatientRewardTrackings.Contains(this))
                {
                    PatientRewardPrize.PatientRewardTrackings.Add(this);
                }
                PrizeId = PatientRewardPrize.Id;
            }
            else if (!skipKeys)
            {
                PrizeId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientRewardPrize")
                    && (ChangeTracker.OriginalValues["PatientRewardPrize"] == PatientRewardPrize))
                {
                    ChangeTracker.OriginalValues.Remove("PatientRewardPrize");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientRewardPrize", previousValue);
                }
                if (PatientRewardPrize != null && !PatientRewardPrize.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientRewardPrize.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for TxRow and TxRowId, with original values under "TxRow".
        /// </summary>
        private void FixupTxRow(TxRow previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientRewardTrackings.Contains(this))
            {
                previousValue.PatientRewardTrackings.Remove(this);
            }
    
            if (TxRow != null)
            {
                if (!TxRow.PatientRewardTrackings.Contains(this))
                {
                    TxRow.PatientRewardTrackings.Add(this);
                }
                TxRowId = TxRow.Id;
            }
            else if (!skipKeys)
            {
                TxRowId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TxRow")
                    && (ChangeTracker.OriginalValues["TxRow"] == TxRow))
                {
                    ChangeTracker.OriginalValues.Remove("TxRow");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TxRow", previousValue);
                }
                if (TxRow != null && !TxRow.ChangeTracker.ChangeTrackingEnabled)
                {
                    TxRow.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for Referral and ReferralId, with original values under "Referral".
        /// </summary>
        private void FixupReferral(Referral previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.PatientRewardTrackings.Contains(this))
            {
                previousValue.PatientRewardTrackings.Remove(this);
            }
    
            if (Referral != null)
            {
                if (!Referral.PatientRewardTrackings.Contains(this))
                {
                    Referral.PatientRewardTrackings.Add(this);
                }
                ReferralId = Referral.Id;
            }
            else if (!skipKeys)
            {
                ReferralId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Referral")
                    && (ChangeTracker.OriginalValues["Referral"] == Referral))
                {
                    ChangeTracker.OriginalValues.Remove("Referral");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Referral", previousValue);
                }
                if (Referral != null && !Referral.ChangeTracker.ChangeTrackingEnabled)
                {
                    Referral.StartTracking();
                }
            }
        }

        #endregion

        #region Deserialization Methods
    
        /// <summary>
        /// True only between the serializer's OnDeserializing and OnDeserialized callbacks; the
        /// fixups and foreign-key setters read it to skip their cross-updates.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// Called by the DataContractSerializer before members are read, so the setters run during
        /// loading only assign values.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializingAttribute]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Called after all members are read; the fixups work again from here on.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializedAttribute]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is switched on for every deserialized entry, whatever its setting was when
            // it was serialized.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion

        #region Clear Navigation Properties
    
        /// <summary>
        /// Setting each link to null runs its fixup, which removes this entry from the related
        /// collection and nulls the nullable key; PatientId keeps its value because FixupPatient
        /// never clears it.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Appointment = null;
            OnlineForm = null;
            Operator = null;
            Patient = null;
            Patient1 = null;
            PatientRewardPrize = null;
            TxRow = null;
            Referral = null;
        }

        #endregion
    }
}
