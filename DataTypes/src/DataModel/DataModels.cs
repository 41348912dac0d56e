/*
 * Defines two self-tracking entities, TreatmentPlanDetail and TreatmentSequenceDetail, that
 * serialize as data contracts with object references kept. Each object owns a lazily created
 * ObjectChangeTracker. Scalar setters mark that tracker Modified and raise PropertyChanged.
 * Navigation setters call a Fixup method that keeps both ends of an association in step: it
 * removes the object from the old parent's collection, adds it to the new one, copies the parent's
 * Id into the foreign-key field, and records the old reference with the tracker. Foreign-key
 * setters work the other way and drop a navigation reference whose Id no longer matches. Between
 * the OnDeserializing and OnDeserialized callbacks all fixups are skipped, and tracking is
 * switched on once deserialization ends.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [KnownType(typeof(TreatmentSequenceTemplate))]
    [KnownType(typeof(PatientModel))]
    [KnownType(typeof(TreatmentSequenceDetail))]
    [DataContract(IsReference=true)]
    public class TreatmentPlanDetail : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property: an equal value is ignored, and a real change is refused once tracking is
        /// enabled unless the object is still in the Added state.
        /// </summary>
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Reading ChangeTracker here creates the tracker on first use, so even an
                    // untouched object has one after its key is set.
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
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public int tpdPAid
        {
            get { return _tpdPAid; }
            set
            {
                if (_tpdPAid != value)
                {
                    // The old key goes to the tracker before the navigation property is touched
                    // and before the field changes, so the value recorded is the one loaded or
                    // last set.
                    ChangeTracker.RecordOriginalValue("tpdPAid", _tpdPAid);
                    if (!IsDeserializing)
                    {
                        // Example: with Patient.Id 7, setting tpdPAid to 9 drops Patient, while
                        // setting it to 7 keeps it. During deserialization the reference is left
                        // alone, so the member order in the stream cannot clear a Patient the
                        // serializer already set.
                        if (Patient != null && Patient.Id != value)
                        {
                            // Clearing Patient runs FixupPatient, which takes this object out of
                            // the patient's collection. Because that method has no branch for a
                            // null Patient, it does not write tpdPAid back and this setter is not
                            // re-entered.
                            Patient = null;
                        }
                    }
                    _tpdPAid = value;
                    OnPropertyChanged("tpdPAid");
                }
            }
        }
        private int _tpdPAid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public int PlanNumber
        {
            get { return _planNumber; }
            set
            {
                if (_planNumber != value)
                {
                    _planNumber = value;
                    OnPropertyChanged("PlanNumber");
                }
            }
        }
        private int _planNumber;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public System.DateTimeOffset Date
        {
            get { return _date; }
            set
            {
                if (_date != value)
                {
                    _date = value;
                    OnPropertyChanged("Date");
                }
            }
        }
        private System.DateTimeOffset _date;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<int> tpdTSTid
        {
            get { return _tpdTSTid; }
            set
            {
                if (_tpdTSTid != value)
                {
                    // The nullable comparison above treats null and a number as different, so
                    // going from 4 to null also counts as a change.
                    ChangeTracker.RecordOriginalValue("tpdTSTid", _tpdTSTid);
                    if (!IsDeserializing)
                    {
                        if (TreatmentSequenceTemplate != null && TreatmentSequenceTemplate.Id != value)
                        {
                            TreatmentSequenceTemplate = null;
                        }
                    }
                    _tpdTSTid = value;
                    OnPropertyChanged("tpdTSTid");
                }
            }
        }
        private Nullable<int> _tpdTSTid;

        #endregion
        #region Navigation Properties
    
        [DataMember]
        public PatientModel Patient
        {
            get { return _patient; }
            set
            {
                // Reference comparison, so assigning the same instance again does nothing and runs
                // no fixup.
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    // The field must hold the new value before FixupPatient runs. The fixup reads
                    // the new patient through the property and gets only the old one as its
                    // argument.
                    _patient = value;
                    FixupPatient(previousValue);
                    // Navigation changes use OnNavigationPropertyChanged, which notifies listeners
                    // but does not move the object to Modified. Any state change comes from the
                    // key setter that the fixup calls.
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private PatientModel _patient;
    
        [DataMember]
        public TreatmentSequenceTemplate TreatmentSequenceTemplate
        {
            get { return _treatmentSequenceTemplate; }
            set
            {
                // Same order as Patient: store the new reference, then fix up both templates'
                // collections and tpdTSTid, then notify.
                if (!ReferenceEquals(_treatmentSequenceTemplate, value))
                {
                    var previousValue = _treatmentSequenceTemplate;
                    _treatmentSequenceTemplate = value;
                    FixupTreatmentSequenceTemplate(previousValue);
                    OnNavigationPropertyChanged("TreatmentSequenceTemplate");
                }
            }
        }
        private TreatmentSequenceTemplate _treatmentSequenceTemplate;
    
        [DataMember]
        public TrackableCollection<TreatmentSequenceDetail> TreatmentSequenceDetails
        {
            get
            {
                // The collection is created on first read and its CollectionChanged event is wired
                // at once. As a result, every Add or Remove through this property goes through
                // FixupTreatmentSequenceDetails.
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
                    // The collection can be replaced only while tracking is off, for example
                    // before StartTracking or during construction. Otherwise this throws.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler moves from the old collection to the new one, so changes to a
                    // detached collection no longer affect this object. Items already in the new
                    // collection are not passed through the fixup by this setter.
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

        #endregion
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept as they are; any other state, such as Unchanged, becomes
            // Modified on a scalar change.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// A private delegate backs the public event; add and remove only forward to it, and
        /// raising goes through the two On...Changed methods.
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


        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first access and wired to HandleObjectStateChanging, so a deleted
                // state always clears links, even on a new object.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is detached from the outgoing tracker and attached to the incoming
                // one, so only the current tracker can trigger the clearing. If null is assigned,
                // the next read creates a fresh tracker.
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // On a move to Deleted, all navigation links are dropped. Their fixups take this
            // object out of the parents' collections before the state change completes.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion
        #region ComplexTypes

        #endregion
        #region Methods
        
        /// <summary>
        /// True only between the two serialization callbacks below. While it is set, fixups return
        /// at once and key setters keep navigation references, so the graph loads exactly as
        /// serialized.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Runs before any data member is set, so every setter called during deserialization
            // sees the flag.
            IsDeserializing = true;
        }
    
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // The flag is cleared first, and then tracking is switched on, so every deserialized
            // instance starts out tracking changes.
            IsDeserializing = false;
            ((IObjectWithChangeTracker)this).ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Clearing Patient removes this object from the patient's collection but leaves
            // tpdPAid unchanged, because that key is a plain int with no null case in
            // FixupPatient.
            Patient = null;
            // Clearing the template also sets tpdTSTid to null, through the skipKeys default in
            // its fixup.
            TreatmentSequenceTemplate = null;
            // Empties the child list through the collection's own Clear. What each child sees
            // depends on the events that Clear raises into FixupTreatmentSequenceDetails.
            TreatmentSequenceDetails.Clear();
        }

        #endregion
        #region Associations
        
        private void FixupPatient(PatientModel previousValue)
        {
            // During deserialization both ends are set by the serializer, so there is nothing to
            // reconcile.
            if (IsDeserializing)
            {
                return;
            }
    
            // Unlink from the old parent first. The Contains check avoids a second removal when
            // the old parent already dropped this object itself.
            if (previousValue != null && previousValue.TreatmentPlanDetails.Contains(this))
            {
                previousValue.TreatmentPlanDetails.Remove(this);
            }
    
            // Contains keeps this object from being listed twice. If the parent's collection
            // handler sets Patient back to this same instance, the ReferenceEquals check in the
            // setter stops the recursion.
            if (Patient != null)
            {
                if (!Patient.TreatmentPlanDetails.Contains(this))
                {
                    Patient.TreatmentPlanDetails.Add(this);
                }
                // Copies the parent's key. The tpdPAid setter then sees Patient.Id equal to the
                // new value and keeps Patient.
                tpdPAid = Patient.Id;
            }
            // Bookkeeping with the tracker happens only when tracking is on, so untracked graphs
            // can be built without recording anything.
            if (((IObjectWithChangeTracker)this).ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original for "Patient" is the instance just assigned, the change
                // has been reverted, and the entry is removed. Otherwise the previous reference is
                // passed to RecordOriginalValue. Example: original A, set to B, then back to A,
                // which removes the entry.
                if (((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && ((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues["Patient"] == Patient)
                {
                    ((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ((IObjectWithChangeTracker)this).ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                // A newly attached patient that is not yet tracking is made to track, so tracking
                // spreads across the graph as objects are linked.
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// skipKeys lets a caller detach the template but keep tpdTSTid. The only call shown, from
        /// the TreatmentSequenceTemplate setter, passes no second argument, so detaching there
        /// always nulls the key.
        /// </summary>
        private void FixupTreatmentSequenceTemplate(TreatmentSequenceTemplate previousValue, bool skipKeys = false)
        {
            // Skipped while deserializing, like FixupPatient.
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.TreatmentPlanDetails.Contains(this))
            {
                previousValue.TreatmentPlanDetails.Remove(this);
            }
    
            if (TreatmentSequenceTemplate != null)
            {
                if (!TreatmentSequenceTemplate.TreatmentPlanDetails.Contains(this))
                {
                    TreatmentSequenceTemplate.TreatmentPlanDetails.Add(this);
                }
                // As with Patient, copying the Id does not clear the template again, because the
                // key setter finds the Ids equal.
                tpdTSTid = TreatmentSequenceTemplate.Id;
            }
            else if (!skipKeys)
            {
                // Unlike tpdPAid, this key is nullable, so a removed template is also reflected in
                // tpdTSTid.
                tpdTSTid = null;
                }
    
            // Same revert-or-record rule as Patient, keyed by "TreatmentSequenceTemplate",
            // followed by starting tracking on a newly attached template.
            if (((IObjectWithChangeTracker)this).ChangeTracker.ChangeTrackingEnabled)
            {
                if (((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues.ContainsKey("TreatmentSequenceTemplate")
                    && ((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues["TreatmentSequenceTemplate"] == TreatmentSequenceTemplate)
                {
                    ((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues.Remove("TreatmentSequenceTemplate");
                }
                else
                {
                    ((IObjectWithChangeTracker)this).ChangeTracker.RecordOriginalValue("TreatmentSequenceTemplate", previousValue);
                }
                if (TreatmentSequenceTemplate != null && !TreatmentSequenceTemplate.ChangeTracker.ChangeTrackingEnabled)
                {
                    TreatmentSequenceTemplate.StartTracking();
                }
            }
        }
    
        private void FixupTreatmentSequenceDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Handles additions and removals in the same event, so a replace notification that
            // carries both lists is covered.
            if (e.NewItems != null)
            {
                foreach (TreatmentSequenceDetail item in e.NewItems)
                {
                    // Points the child back at this plan. The child's FixupTreatmentPlanDetail
                    // finds itself already in this collection, skips the Add, and sets tsdTPDid to
                    // this plan's Id.
                    item.TreatmentPlanDetail = this;
                    // The child is made to track before the addition is recorded, so both sides
                    // are tracked when the tracker logs the new member.
                    if (((IObjectWithChangeTracker)this).ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ((IObjectWithChangeTracker)this).ChangeTracker.RecordAdditionToCollectionProperties("TreatmentSequenceDetails", item);
                    }
				}
			}
            
            // Removed children lose their back reference only if it still points here.
            if (e.OldItems != null)
            {
                foreach (TreatmentSequenceDetail item in e.OldItems)
                {
                    // Example: a child moved from plan A to plan B already holds B when A's
                    // collection raises the removal, because its setter stores the field before
                    // fixup. A therefore leaves the child alone and does not undo the move.
                    if (ReferenceEquals(item.TreatmentPlanDetail, this))
                    {
                        item.TreatmentPlanDetail = null;
                    }
                    // The removal is recorded only while tracking, in the same way as additions
                    // above.
                    if (((IObjectWithChangeTracker)this).ChangeTracker.ChangeTrackingEnabled)
                    {
                        ((IObjectWithChangeTracker)this).ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentSequenceDetails", item);
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [KnownType(typeof(TreatmentPlanDetail))]
    [KnownType(typeof(Procedure))]
    [KnownType(typeof(TreatmentSequenceList))]
    [DataContract(IsReference=true)]
    public class TreatmentSequenceDetail : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key rule as in TreatmentPlanDetail: fixed once tracked, unless the state is Added.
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
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<int> tsdPRid
        {
            get { return _tsdPRid; }
            set
            {
                if (_tsdPRid != value)
                {
                    // The old procedure key goes to the tracker before the field changes.
                    ChangeTracker.RecordOriginalValue("tsdPRid", _tsdPRid);
                    if (!IsDeserializing)
                    {
                        if (Procedure != null && Procedure.Id != value)
                        {
                            Procedure = null;
                        }
                    }
                    _tsdPRid = value;
                    OnPropertyChanged("tsdPRid");
                }
            }
        }
        private Nullable<int> _tsdPRid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public int DaysOffset
        {
            get { return _daysOffset; }
            set
            {
                // Plain value property: a change marks the object Modified unless it is Added or
                // Deleted.
                if (_daysOffset != value)
                {
                    _daysOffset = value;
                    OnPropertyChanged("DaysOffset");
                }
            }
        }
        private int _daysOffset;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public int tsdTPDid
        {
            get { return _tsdTPDid; }
            set
            {
                if (_tsdTPDid != value)
                {
                    // Records the old plan key before any reference changes.
                    ChangeTracker.RecordOriginalValue("tsdTPDid", _tsdTPDid);
                    if (!IsDeserializing)
                    {
                        // Example: the parent plan has Id 12 and the key is set to 15, so
                        // TreatmentPlanDetail is cleared and this detail leaves that plan's child
                        // collection. The key itself ends at 15, because unlinking does not write
                        // tsdTPDid.
                        if (TreatmentPlanDetail != null && TreatmentPlanDetail.Id != value)
                        {
                            TreatmentPlanDetail = null;
                        }
                    }
                    _tsdTPDid = value;
                    OnPropertyChanged("tsdTPDid");
                }
            }
        }
        private int _tsdTPDid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> KeptDate
        {
            get { return _keptDate; }
            set
            {
                // Nullable comparison: null to a date, or a date to null, counts as a change.
                if (_keptDate != value)
                {
                    _keptDate = value;
                    OnPropertyChanged("KeptDate");
                }
            }
        }
        private Nullable<System.DateTime> _keptDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public int Order
        {
            get { return _order; }
            set
            {
                if (_order != value)
                {
                    _order = value;
                    OnPropertyChanged("Order");
                }
            }
        }
        private int _order;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public byte[] BinaryText
        {
            get { return _binaryText; }
            set
            {
                // Arrays are compared by reference. A new array with the same bytes still counts
                // as a change, while editing the current array in place raises no notification and
                // leaves the state as it was.
                if (_binaryText != value)
                {
                    _binaryText = value;
                    OnPropertyChanged("BinaryText");
                }
            }
        }
        private byte[] _binaryText;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public Nullable<int> tsdTSLid
        {
            get { return _tsdTSLid; }
            set
            {
                if (_tsdTSLid != value)
                {
                    // Records the old list key before any reference changes.
                    ChangeTracker.RecordOriginalValue("tsdTSLid", _tsdTSLid);
                    if (!IsDeserializing)
                    {
                        // Same nullable rule as tsdPRid: clearing the key also drops the list, and
                        // its fixup sets tsdTSLid to null before the new value is stored.
                        if (TreatmentSequenceList != null && TreatmentSequenceList.Id != value)
                        {
                            TreatmentSequenceList = null;
                        }
                    }
                    _tsdTSLid = value;
                    OnPropertyChanged("tsdTSLid");
                }
            }
        }
        private Nullable<int> _tsdTSLid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember]
        public string Descr
        {
            get { return _descr; }
            set
            {
                // String inequality compares contents, so an equal new string neither notifies nor
                // marks the object Modified.
                if (_descr != value)
                {
                    _descr = value;
                    OnPropertyChanged("Descr");
                }
            }
        }
        private string _descr;

        #endregion
        #region Navigation Properties
    
        [DataMember]
        public Procedure Procedure
        {
            get { return _procedure; }
            set
            {
                // Stores the new procedure, then runs FixupProcedure with the old one, and
                // notifies last, in the same order as every navigation setter here.
                if (!ReferenceEquals(_procedure, value))
                {
                    var previousValue = _procedure;
                    _procedure = value;
                    FixupProcedure(previousValue);
                    OnNavigationPropertyChanged("Procedure");
                }
            }
        }
        private Procedure _procedure;
    
        [DataMember]
        public TreatmentPlanDetail TreatmentPlanDetail
        {
            get { return _treatmentPlanDetail; }
            set
            {
                // Moving a detail to another plan goes through here. FixupTreatmentPlanDetail
                // removes it from the old plan's collection before it is added to the new plan's
                // collection.
                if (!ReferenceEquals(_treatmentPlanDetail, value))
                {
                    var previousValue = _treatmentPlanDetail;
                    _treatmentPlanDetail = value;
                    FixupTreatmentPlanDetail(previousValue);
                    OnNavigationPropertyChanged("TreatmentPlanDetail");
                }
            }
        }
        private TreatmentPlanDetail _treatmentPlanDetail;
    
        [DataMember]
        public TreatmentSequenceList TreatmentSequenceList
        {
            get { return _treatmentSequenceList; }
            set
            {
                // Same pattern for the sequence list; its key tsdTSLid follows through
                // FixupTreatmentSequenceList.
                if (!ReferenceEquals(_treatmentSequenceList, value))
                {
                    var previousValue = _treatmentSequenceList;
                    _treatmentSequenceList = value;
                    FixupTreatmentSequenceList(previousValue);
                    OnNavigationPropertyChanged("TreatmentSequenceList");
                }
            }
        }
        private TreatmentSequenceList _treatmentSequenceList;

        #endregion
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Same state rule as TreatmentPlanDetail: only objects that are neither Added nor
            // Deleted become Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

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


        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazily created and wired to HandleObjectStateChanging, so deletion always clears
                // this detail's links.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Moves the Deleted handler to the new tracker; a null assignment is replaced by a
                // fresh tracker on the next read.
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Deletion detaches the detail from its procedure, plan and list before the state
            // change completes.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion
        #region ComplexTypes

        #endregion
        #region Methods
        
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // As above: the flag is cleared, then tracking is switched on for every deserialized
            // detail.
            IsDeserializing = false;
            ((IObjectWithChangeTracker)this).ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Procedure and TreatmentSequenceList fixups also set their keys to null, but clearing
            // TreatmentPlanDetail leaves tsdTPDid in place because that key is a non-nullable int.
            Procedure = null;
            TreatmentPlanDetail = null;
            TreatmentSequenceList = null;
        }

        #endregion
        #region Associations
        private void FixupProcedure(Procedure previousValue, bool skipKeys = false)
        {
            // Works like FixupTreatmentSequenceTemplate: skip during deserialization, move between
            // the collections, copy or null tsdPRid, then revert-or-record with the tracker.
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.TreatmentSequenceDetails.Contains(this))
            {
                previousValue.TreatmentSequenceDetails.Remove(this);
            }
    
            if (Procedure != null)
            {
                if (!Procedure.TreatmentSequenceDetails.Contains(this))
                {
                    Procedure.TreatmentSequenceDetails.Add(this);
                }
                // The tsdPRid setter sees matching Ids and keeps Procedure, so this does not
                // recurse.
                tsdPRid = Procedure.Id;
            }
            else if (!skipKeys)
            {
                // The only caller shown, the Procedure setter, passes no skipKeys argument, so
                // detaching always nulls tsdPRid.
                tsdPRid = null;
                }
    
            if (((IObjectWithChangeTracker)this).ChangeTracker.ChangeTrackingEnabled)
            {
                if (((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues.ContainsKey("Procedure")
                    && ((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues["Procedure"] == Procedure)
                {
                    ((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues.Remove("Procedure");
                }
                else
                {
                    ((IObjectWithChangeTracker)this).ChangeTracker.RecordOriginalValue("Procedure", previousValue);
                }
                if (Procedure != null && !Procedure.ChangeTracker.ChangeTrackingEnabled)
                {
                    // Linking a procedure that is not yet tracking starts tracking on it.
                    Procedure.StartTracking();
                }
            }
        }
    
        private void FixupTreatmentPlanDetail(TreatmentPlanDetail previousValue)
        {
            // Called from the TreatmentPlanDetail setter. It returns early during deserialization
            // so the serialized collections are not edited.
            if (IsDeserializing)
            {
                return;
            }
    
            // When this detail was removed through the old plan's collection, it is already gone,
            // and Contains prevents a second removal.
            if (previousValue != null && previousValue.TreatmentSequenceDetails.Contains(this))
            {
                previousValue.TreatmentSequenceDetails.Remove(this);
            }
    
            if (TreatmentPlanDetail != null)
            {
                // When the link came from the plan's own collection Add, this detail is already
                // there, and Contains prevents a duplicate.
                if (!TreatmentPlanDetail.TreatmentSequenceDetails.Contains(this))
                {
                    TreatmentPlanDetail.TreatmentSequenceDetails.Add(this);
                }
                // There is no else branch: clearing the plan keeps the old tsdTPDid value.
                tsdTPDid = TreatmentPlanDetail.Id;
            }
            if (((IObjectWithChangeTracker)this).ChangeTracker.ChangeTrackingEnabled)
            {
                // An entry equal to the new plan means the change was undone and is dropped;
                // otherwise the previous plan is recorded as the original.
                if (((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues.ContainsKey("TreatmentPlanDetail")
                    && ((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues["TreatmentPlanDetail"] == TreatmentPlanDetail)
                {
                    ((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues.Remove("TreatmentPlanDetail");
                }
                else
                {
                    ((IObjectWithChangeTracker)this).ChangeTracker.RecordOriginalValue("TreatmentPlanDetail", previousValue);
                }
                if (TreatmentPlanDetail != null && !TreatmentPlanDetail.ChangeTracker.ChangeTrackingEnabled)
                {
                    TreatmentPlanDetail.StartTracking();
                }
            }
        }
    
        private void FixupTreatmentSequenceList(TreatmentSequenceList previousValue, bool skipKeys = false)
        {
            // Same shape as FixupProcedure, applied to the sequence list and tsdTSLid.
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.TreatmentSequenceDetails.Contains(this))
            {
                previousValue.TreatmentSequenceDetails.Remove(this);
            }
    
            if (TreatmentSequenceList != null)
            {
                if (!TreatmentSequenceList.TreatmentSequenceDetails.Contains(this))
                {
                    TreatmentSequenceList.TreatmentSequenceDetails.Add(this);
                }
                // Copying the list's Id leaves the reference in place, because the key setter
                // finds the Ids equal.
                tsdTSLid = TreatmentSequenceList.Id;
            }
            else if (!skipKeys)
            {
                // The nullable key follows a removed list to null unless a caller passes skipKeys.
                tsdTSLid = null;
                }
    
            if (((IObjectWithChangeTracker)this).ChangeTracker.ChangeTrackingEnabled)
            {
                // A revert to the recorded list removes its original-value entry; any other change
                // records the previous list.
                if (((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues.ContainsKey("TreatmentSequenceList")
                    && ((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues["TreatmentSequenceList"] == TreatmentSequenceList)
                {
                    ((IObjectWithChangeTracker)this).ChangeTracker.OriginalValues.Remove("TreatmentSequenceList");
                }
                else
                {
                    ((IObjectWithChangeTracker)this).ChangeTracker.RecordOriginalValue("TreatmentSequenceList", previousValue);
                }
                if (TreatmentSequenceList != null && !TreatmentSequenceList.ChangeTracker.ChangeTrackingEnabled)
                {
                    TreatmentSequenceList.StartTracking();
                }
            }
        }

        #endregion
    }
}
