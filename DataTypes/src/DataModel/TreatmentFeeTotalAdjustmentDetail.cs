/*
 * Defines a change-tracking entity for one adjustment detail record, linked to five related
 * entities: contract group, office, operator, orthodontist and parent adjustment. Scalar setters
 * raise PropertyChanged and mark the lazily created ChangeTracker Modified. Foreign-key setters
 * also record the old key and drop a navigation reference whose Id no longer matches. Navigation
 * setters run a Fixup method that moves this object between the related entities'
 * TreatmentFeeTotalAdjustmentDetails collections, copies the related Id into the key and records
 * the old reference as an original value. While deserializing, fixups and key checks are skipped,
 * and tracking is switched on once deserialization ends.
 */
#pragma warning disable 1591

namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    
    [DataContract(IsReference=true)]
    [KnownType(typeof(ContractGroup))]
    [KnownType(typeof(Office))]
    [KnownType(typeof(Operator))]
    [KnownType(typeof(Orthodontist))]
    [KnownType(typeof(TreatmentFeeTotalAdjustment))]
    public partial class TreatmentFeeTotalAdjustmentDetail: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Key changes are rejected only when tracking is enabled and the state is not
                    // Added; untracked or newly added entities can still have their Id changed.
                    // Equal values are ignored before this check, so reassigning the same Id never
                    // throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    // Unlike the foreign keys, the old Id is not passed to RecordOriginalValue.
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        /// <summary>
        /// Plain scalar: no original value is recorded, so a change shows only through the Modified
        /// state set by OnPropertyChanged. ReportNumber and the ttad decimals follow the same
        /// pattern.
        /// </summary>
        [DataMember]
        public System.DateTimeOffset EntryDate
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
        private System.DateTimeOffset _entryDate;
    
        /// <summary>
        /// Foreign key for the Operator navigation. The names differ: EntryOperatorId pairs with
        /// Operator, and FixupOperator writes Operator.Id back into it.
        /// </summary>
        [DataMember]
        public int EntryOperatorId
        {
            get { return _entryOperatorId; }
            set
            {
                if (_entryOperatorId != value)
                {
                    // The old key is recorded before it is overwritten, so the tracker receives
                    // the pre-change value.
                    ChangeTracker.RecordOriginalValue("EntryOperatorId", _entryOperatorId);
                    // The mismatch check is skipped while deserializing, so setting the key from
                    // the stream never clears a reference that was already read.
                    if (!IsDeserializing)
                    {
                        // Example: Operator is loaded with Id 5 and this is set to 7. Operator
                        // becomes null, and its fixup removes this detail from that operator's
                        // collection. If Operator.Id is already 7, the reference stays; that is
                        // how FixupOperator can write the key without undoing its own assignment.
                        if (Operator != null && Operator.Id != value)
                        {
                            Operator = null;
                        }
                    }
                    _entryOperatorId = value;
                    OnPropertyChanged("EntryOperatorId");
                }
            }
        }
        private int _entryOperatorId;
    
        /// <summary>
        /// Raw decimal behind the Money property Amount. Setting it directly raises only the
        /// "ttadAmount" notification, not "Amount" or "AdjustedFeeTotal".
        /// </summary>
        [DataMember]
        public decimal ttadAmount
        {
            get { return _ttadAmount; }
            set
            {
                if (_ttadAmount != value)
                {
                    _ttadAmount = value;
                    OnPropertyChanged("ttadAmount");
                }
            }
        }
        private decimal _ttadAmount;
    
        /// <summary>
        /// Foreign key for TreatmentFeeTotalAdjustment, with the same sequence as EntryOperatorId:
        /// record the old key, clear a mismatched reference unless deserializing, then assign and
        /// notify.
        /// </summary>
        [DataMember]
        public int TreatmentFeeTotalAdjustmentId
        {
            get { return _treatmentFeeTotalAdjustmentId; }
            set
            {
                if (_treatmentFeeTotalAdjustmentId != value)
                {
                    ChangeTracker.RecordOriginalValue("TreatmentFeeTotalAdjustmentId", _treatmentFeeTotalAdjustmentId);
                    if (!IsDeserializing)
                    {
                        if (TreatmentFeeTotalAdjustment != null && TreatmentFeeTotalAdjustment.Id != value)
                        {
                            TreatmentFeeTotalAdjustment = null;
                        }
                    }
                    _treatmentFeeTotalAdjustmentId = value;
                    OnPropertyChanged("TreatmentFeeTotalAdjustmentId");
                }
            }
        }
        private int _treatmentFeeTotalAdjustmentId;
    
        /// <summary>
        /// Foreign key for ContractGroup. It uses the same record, clear-on-mismatch and assign
        /// sequence, and FixupContractGroup writes it.
        /// </summary>
        [DataMember]
        public int ContractGroupId
        {
            get { return _contractGroupId; }
            set
            {
                if (_contractGroupId != value)
                {
                    ChangeTracker.RecordOriginalValue("ContractGroupId", _contractGroupId);
                    if (!IsDeserializing)
                    {
                        if (ContractGroup != null && ContractGroup.Id != value)
                        {
                            ContractGroup = null;
                        }
                    }
                    _contractGroupId = value;
                    OnPropertyChanged("ContractGroupId");
                }
            }
        }
        private int _contractGroupId;
    
        /// <summary>
        /// Foreign key for Office. It uses the same sequence, and FixupOffice writes it.
        /// </summary>
        [DataMember]
        public int OfficeId
        {
            get { return _officeId; }
            set
            {
                if (_officeId != value)
                {
                    ChangeTracker.RecordOriginalValue("OfficeId", _officeId);
                    if (!IsDeserializing)
                    {
                        if (Office != null && Office.Id != value)
                        {
                            Office = null;
                        }
                    }
                    _officeId = value;
                    OnPropertyChanged("OfficeId");
                }
            }
        }
        private int _officeId;
    
        /// <summary>
        /// Foreign key for Orthodontist. It uses the same sequence, and FixupOrthodontist writes
        /// it.
        /// </summary>
        [DataMember]
        public int OrthodontistId
        {
            get { return _orthodontistId; }
            set
            {
                if (_orthodontistId != value)
                {
                    ChangeTracker.RecordOriginalValue("OrthodontistId", _orthodontistId);
                    if (!IsDeserializing)
                    {
                        if (Orthodontist != null && Orthodontist.Id != value)
                        {
                            Orthodontist = null;
                        }
                    }
                    _orthodontistId = value;
                    OnPropertyChanged("OrthodontistId");
                }
            }
        }
        private int _orthodontistId;
    
        [DataMember]
        public int ReportNumber
        {
            get { return _reportNumber; }
            set
            {
                if (_reportNumber != value)
                {
                    _reportNumber = value;
                    OnPropertyChanged("ReportNumber");
                }
            }
        }
        private int _reportNumber;
    
        /// <summary>
        /// Raw decimal behind the Money property PriorFeeTotal. Direct writes notify only
        /// "ttadPriorFeeTotal", not "AdjustedFeeTotal".
        /// </summary>
        [DataMember]
        public decimal ttadPriorFeeTotal
        {
            get { return _ttadPriorFeeTotal; }
            set
            {
                if (_ttadPriorFeeTotal != value)
                {
                    _ttadPriorFeeTotal = value;
                    OnPropertyChanged("ttadPriorFeeTotal");
                }
            }
        }
        private decimal _ttadPriorFeeTotal;
    
        /// <summary>
        /// Internal, yet serialized as a data member. The Money property AdjustedFeeTotal is
        /// computed from PriorFeeTotal and Amount and does not read this value.
        /// </summary>
        [DataMember]
        internal decimal ttadAdjustedFeeTotal
        {
            get { return _ttadAdjustedFeeTotal; }
            set
            {
                if (_ttadAdjustedFeeTotal != value)
                {
                    _ttadAdjustedFeeTotal = value;
                    OnPropertyChanged("ttadAdjustedFeeTotal");
                }
            }
        }
        private decimal _ttadAdjustedFeeTotal;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Navigation setters compare by reference, so assigning a different instance with the same
        /// Id still runs fixup. The previous value is kept so FixupContractGroup can detach this
        /// detail from the old group's collection.
        /// </summary>
        [DataMember]
        public ContractGroup ContractGroup
        {
            get { return _contractGroup; }
            set
            {
                if (!ReferenceEquals(_contractGroup, value))
                {
                    var previousValue = _contractGroup;
                    _contractGroup = value;
                    FixupContractGroup(previousValue);
                    // Only raises the event. The entity becomes Modified only if the fixup changes
                    // ContractGroupId, so re-pointing to an instance with the same Id leaves the
                    // state as it was.
                    OnNavigationPropertyChanged("ContractGroup");
                }
            }
        }
        private ContractGroup _contractGroup;
    
        /// <summary>
        /// Same pattern as ContractGroup; FixupOffice keeps OfficeId in line with the assigned
        /// office.
        /// </summary>
        [DataMember]
        public Office Office
        {
            get { return _office; }
            set
            {
                if (!ReferenceEquals(_office, value))
                {
                    var previousValue = _office;
                    _office = value;
                    FixupOffice(previousValue);
                    OnNavigationPropertyChanged("Office");
                }
            }
        }
        private Office _office;
    
        /// <summary>
        /// Same pattern; FixupOperator writes the operator's Id into EntryOperatorId, not into a
        /// property named OperatorId.
        /// </summary>
        [DataMember]
        public Operator Operator
        {
            get { return _operator; }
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
        /// Same pattern; FixupOrthodontist keeps OrthodontistId in step.
        /// </summary>
        [DataMember]
        public Orthodontist Orthodontist
        {
            get { return _orthodontist; }
            set
            {
                if (!ReferenceEquals(_orthodontist, value))
                {
                    var previousValue = _orthodontist;
                    _orthodontist = value;
                    FixupOrthodontist(previousValue);
                    OnNavigationPropertyChanged("Orthodontist");
                }
            }
        }
        private Orthodontist _orthodontist;
    
        /// <summary>
        /// Same pattern; FixupTreatmentFeeTotalAdjustment keeps TreatmentFeeTotalAdjustmentId in
        /// step and the parent's detail collection current.
        /// </summary>
        [DataMember]
        public TreatmentFeeTotalAdjustment TreatmentFeeTotalAdjustment
        {
            get { return _treatmentFeeTotalAdjustment; }
            set
            {
                if (!ReferenceEquals(_treatmentFeeTotalAdjustment, value))
                {
                    var previousValue = _treatmentFeeTotalAdjustment;
                    _treatmentFeeTotalAdjustment = value;
                    FixupTreatmentFeeTotalAdjustment(previousValue);
                    OnNavigationPropertyChanged("TreatmentFeeTotalAdjustment");
                }
            }
        }
        private TreatmentFeeTotalAdjustment _treatmentFeeTotalAdjustment;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Marks the entity Modified for any scalar change unless it is Added or Deleted, whose
        /// states are kept. This method does not check ChangeTrackingEnabled itself. The state
        /// update happens before the event, so handlers see the new state.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // The private event field is null when nobody has subscribed.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Navigation changes only notify. Their tracking work is done by the Fixup methods,
        /// through the key setters and OriginalValues.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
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
        /// Backing field for ChangeTracker. The getter creates it on demand, so reading
        /// ChangeTracker always yields a tracker.
        /// </summary>
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Serialized with the entity. The setter moves the state-change subscription from the old
        /// tracker to the new one, so only the current tracker can trigger
        /// ClearNavigationProperties. Assigning null makes the next read create a fresh tracker.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // On first read, a new tracker is created and wired to HandleObjectStateChanging
                // before it is returned.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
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
    
        /// <summary>
        /// Reacts only to a move into Deleted; other state changes leave the references untouched.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// True only between OnDeserializingMethod and OnDeserializedMethod. While it is set, key
        /// setters don't clear mismatched references and every Fixup method returns at once.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is switched on once every member has been read. Inverse collections are not
            // rebuilt here, because the fixups were skipped.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each assignment goes through its property setter, so the matching Fixup method detaches
        /// this detail from the related entity's collection and records the old reference. The key
        /// properties keep their values.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            ContractGroup = null;
            Office = null;
            Operator = null;
            Orthodontist = null;
            TreatmentFeeTotalAdjustment = null;
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Keeps both sides of the ContractGroup link consistent after the reference changes. It
        /// detaches this detail from the old group's collection, attaches it to the new one, copies
        /// the new Id into ContractGroupId, then records the change for tracking.
        /// </summary>
        private void FixupContractGroup(ContractGroup previousValue)
        {
            // Nothing is synced while deserializing, so collections and keys stay as the setters
            // left them.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains guard means removal only runs when this detail is actually in the old
            // group's collection.
            if (previousValue != null && previousValue.TreatmentFeeTotalAdjustmentDetails.Contains(this))
            {
                previousValue.TreatmentFeeTotalAdjustmentDetails.Remove(this);
            }
    
            if (ContractGroup != null)
            {
                // Adding only when absent keeps a single entry per detail, even if the collection
                // side already holds it.
                if (!ContractGroup.TreatmentFeeTotalAdjustmentDetails.Contains(this))
                {
                    ContractGroup.TreatmentFeeTotalAdjustmentDetails.Add(this);
                }
                // Writing the key through its setter records the old key and marks the entity
                // Modified. Because ContractGroup.Id now equals the new value, the setter's
                // mismatch check keeps the reference just assigned.
                if (ContractGroupId != ContractGroup.Id)
                {
                    ContractGroupId = ContractGroup.Id;
                }
            }
            // Example: the group goes from A to B, and A is recorded as the original. When it
            // later goes back from B to A, the stored original equals the current A, so the entry
            // is removed and the round trip leaves no recorded navigation change.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ContractGroup")
                    && (ChangeTracker.OriginalValues["ContractGroup"] == ContractGroup))
                {
                    ChangeTracker.OriginalValues.Remove("ContractGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ContractGroup", previousValue);
                }
                // StartTracking is called on the newly assigned group only when its own tracker is
                // not yet enabled.
                if (ContractGroup != null && !ContractGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    ContractGroup.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupContractGroup for the Office link, writing Office.Id into OfficeId
        /// and keeping the original-value entry under "Office".
        /// </summary>
        private void FixupOffice(Office previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.TreatmentFeeTotalAdjustmentDetails.Contains(this))
            {
                previousValue.TreatmentFeeTotalAdjustmentDetails.Remove(this);
            }
    
            if (Office != null)
            {
                if (!Office.TreatmentFeeTotalAdjustmentDetails.Contains(this))
                {
                    Office.TreatmentFeeTotalAdjustmentDetails.Add(this);
                }
                if (OfficeId != Office.Id)
                {
                    OfficeId = Office.Id;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Office")
                    && (ChangeTracker.OriginalValues["Office"] == Office))
                {
                    ChangeTracker.OriginalValues.Remove("Office");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Office", previousValue);
                }
                if (Office != null && !Office.ChangeTracker.ChangeTrackingEnabled)
                {
                    Office.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for the Operator link. The key written is EntryOperatorId, while the
        /// original-value entry is keyed "Operator".
        /// </summary>
        private void FixupOperator(Operator previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.TreatmentFeeTotalAdjustmentDetails.Contains(this))
            {
                previousValue.TreatmentFeeTotalAdjustmentDetails.Remove(this);
            }
    
            if (Operator != null)
            {
                if (!Operator.TreatmentFeeTotalAdjustmentDetails.Contains(this))
                {
                    Operator.TreatmentFeeTotalAdjustmentDetails.Add(this);
                }
                if (EntryOperatorId != Operator.Id)
                {
                    EntryOperatorId = Operator.Id;
                }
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
        /// Same steps for the Orthodontist link, syncing OrthodontistId and the "Orthodontist"
        /// original-value entry.
        /// </summary>
        private void FixupOrthodontist(Orthodontist previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.TreatmentFeeTotalAdjustmentDetails.Contains(this))
            {
                previousValue.TreatmentFeeTotalAdjustmentDetails.Remove(this);
            }
    
            if (Orthodontist != null)
            {
                if (!Orthodontist.TreatmentFeeTotalAdjustmentDetails.Contains(this))
                {
                    Orthodontist.TreatmentFeeTotalAdjustmentDetails.Add(this);
                }
                if (OrthodontistId != Orthodontist.Id)
                {
                    OrthodontistId = Orthodontist.Id;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Orthodontist")
                    && (ChangeTracker.OriginalValues["Orthodontist"] == Orthodontist))
                {
                    ChangeTracker.OriginalValues.Remove("Orthodontist");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Orthodontist", previousValue);
                }
                if (Orthodontist != null && !Orthodontist.ChangeTracker.ChangeTrackingEnabled)
                {
                    Orthodontist.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for the parent adjustment, keeping its TreatmentFeeTotalAdjustmentDetails
        /// collection and TreatmentFeeTotalAdjustmentId consistent with the reference.
        /// </summary>
        private void FixupTreatmentFeeTotalAdjustment(TreatmentFeeTotalAdjustment previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.TreatmentFeeTotalAdjustmentDetails.Contains(this))
            {
                previousValue.TreatmentFeeTotalAdjustmentDetails.Remove(this);
            }
    
            if (TreatmentFeeTotalAdjustment != null)
            {
                if (!TreatmentFeeTotalAdjustment.TreatmentFeeTotalAdjustmentDetails.Contains(this))
                {
                    TreatmentFeeTotalAdjustment.TreatmentFeeTotalAdjustmentDetails.Add(this);
                }
                if (TreatmentFeeTotalAdjustmentId != TreatmentFeeTotalAdjustment.Id)
                {
                    TreatmentFeeTotalAdjustmentId = TreatmentFeeTotalAdjustment.Id;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TreatmentFeeTotalAdjustment")
                    && (ChangeTracker.OriginalValues["TreatmentFeeTotalAdjustment"] == TreatmentFeeTotalAdjustment))
                {
                    ChangeTracker.OriginalValues.Remove("TreatmentFeeTotalAdjustment");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TreatmentFeeTotalAdjustment", previousValue);
                }
                if (TreatmentFeeTotalAdjustment != null && !TreatmentFeeTotalAdjustment.ChangeTracker.ChangeTrackingEnabled)
                {
                    TreatmentFeeTotalAdjustment.StartTracking();
                }
            }
        }

        #endregion
    }
}
