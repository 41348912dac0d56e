/*
 * Holds one link record between a responsible party, an insurance, an insurance plan and a
 * subscriber, and owns a collection of insurance details. Foreign-key ids and object references
 * are kept in step in both directions. Assigning a reference copies its Id into the matching key,
 * and assigning a different key drops a loaded reference whose Id no longer matches. Each change
 * reports to an ObjectChangeTracker, which keeps original values, collection additions and
 * removals, and the entity state. During data-contract deserialization the fixup logic is
 * suspended, and change tracking is switched on once the object graph is complete.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Data.Objects;
using Dorvolor.DataTypes;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference keeps object identity during serialization, so the back references between this
    /// record, its parents and its details serialize as shared references rather than copies; the
    /// KnownType list names the related types the serializer may meet.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(ResponsiblePartyModel))]
    [KnownType(typeof(Insurance))]
    [KnownType(typeof(InsurancePlan))]
    [KnownType(typeof(InsuranceSubscriber))]
    [KnownType(typeof(InsuranceDetail))]
    public class ResponsibleParty2Insurance : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public int ResponsiblePartyId
        {
            get { return _responsiblePartyId; }
            set
            {
                if (_responsiblePartyId != value)
                {
                    // The old key is handed to the tracker before the field changes, so the
                    // tracker can still see the value the record had before the edit.
                    ChangeTracker.RecordOriginalValue("ResponsiblePartyId", _responsiblePartyId);
                    // While deserializing, the reference and the key arrive separately in any
                    // order, so they are not checked against each other.
                    if (!IsDeserializing)
                    {
                        // A loaded party whose Id differs from the new key is stale; nulling it
                        // runs FixupResponsibleParty, which takes this record out of that party's
                        // collection.
                        if (ResponsibleParty != null && ResponsibleParty.Id != value)
                        {
                            ResponsibleParty = null;
                        }
                    }
                    _responsiblePartyId = value;
                    // OnPropertyChanged also moves an Unchanged record to Modified.
                    OnPropertyChanged("ResponsiblePartyId");
                }
            }
        }
        private int _responsiblePartyId;
    
        [DataMember]
        public int InsuranceId
        {
            get { return _insuranceId; }
            set
            {
                if (_insuranceId != value)
                {
                    // Same pattern as ResponsiblePartyId: record the old key, drop an Insurance
                    // whose Id no longer matches, then store and notify.
                    ChangeTracker.RecordOriginalValue("InsuranceId", _insuranceId);
                    if (!IsDeserializing)
                    {
                        if (Insurance != null && Insurance.Id != value)
                        {
                            Insurance = null;
                        }
                    }
                    _insuranceId = value;
                    OnPropertyChanged("InsuranceId");
                }
            }
        }
        private int _insuranceId;
    
        [DataMember]
        public int InsurancePlanId
        {
            get { return _insurancePlanId; }
            set
            {
                if (_insurancePlanId != value)
                {
                    // Same key-versus-reference rule, applied to InsurancePlan.
                    ChangeTracker.RecordOriginalValue("InsurancePlanId", _insurancePlanId);
                    if (!IsDeserializing)
                    {
                        if (InsurancePlan != null && InsurancePlan.Id != value)
                        {
                            InsurancePlan = null;
                        }
                    }
                    _insurancePlanId = value;
                    OnPropertyChanged("InsurancePlanId");
                }
            }
        }
        private int _insurancePlanId;
    
        [DataMember]
        public int InsuranceSubscriberId
        {
            get { return _insuranceSubscriberId; }
            set
            {
                if (_insuranceSubscriberId != value)
                {
                    // Same key-versus-reference rule, applied to InsuranceSubscriber.
                    ChangeTracker.RecordOriginalValue("InsuranceSubscriberId", _insuranceSubscriberId);
                    if (!IsDeserializing)
                    {
                        if (InsuranceSubscriber != null && InsuranceSubscriber.Id != value)
                        {
                            InsuranceSubscriber = null;
                        }
                    }
                    _insuranceSubscriberId = value;
                    OnPropertyChanged("InsuranceSubscriberId");
                }
            }
        }
        private int _insuranceSubscriberId;
    
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Key changes are allowed only while tracking is off or the record is new
                    // (Added); a tracked, persisted record throws so that its identity stays
                    // stable.
                    if(ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        [DataMember]
        public bool IsInactive
        {
            get { return _isInactive; }
            set
            {
                // No original value is recorded for this flag; the change only marks the record
                // Modified through OnPropertyChanged.
                if (_isInactive != value)
                {
                    _isInactive = value;
                    OnPropertyChanged("IsInactive");
                }
            }
        }
        private bool _isInactive;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public Insurance Insurance
        {
            get { return _insurance; }
            set
            {
                // Reference equality is used, so assigning an equal but distinct Insurance
                // instance still counts as a change and runs the fixup.
                if (!ReferenceEquals(_insurance, value))
                {
                    var previousValue = _insurance;
                    _insurance = value;
                    // The field is written before the fixup runs, because FixupInsurance reads the
                    // new value through the property and receives only the old one as an argument.
                    FixupInsurance(previousValue);
                    // Navigation changes raise PropertyChanged but leave the entity state alone;
                    // the tracker records them as original values inside the fixup.
                    OnNavigationPropertyChanged("Insurance");
                }
            }
        }
        private Insurance _insurance;
    
        [DataMember]
        public InsurancePlan InsurancePlan
        {
            get { return _insurancePlan; }
            set
            {
                // Same assign-then-fixup sequence as Insurance, for the plan.
                if (!ReferenceEquals(_insurancePlan, value))
                {
                    var previousValue = _insurancePlan;
                    _insurancePlan = value;
                    FixupInsurancePlan(previousValue);
                    OnNavigationPropertyChanged("InsurancePlan");
                }
            }
        }
        private InsurancePlan _insurancePlan;
    
        [DataMember]
        public ResponsiblePartyModel ResponsibleParty
        {
            get { return _responsibleParty; }
            set
            {
                // Same assign-then-fixup sequence as Insurance, for the responsible party.
                if (!ReferenceEquals(_responsibleParty, value))
                {
                    var previousValue = _responsibleParty;
                    _responsibleParty = value;
                    FixupResponsibleParty(previousValue);
                    OnNavigationPropertyChanged("ResponsibleParty");
                }
            }
        }
        private ResponsiblePartyModel _responsibleParty;
    
        [DataMember]
        public InsuranceSubscriber InsuranceSubscriber
        {
            get { return _insuranceSubscriber; }
            set
            {
                // Same assign-then-fixup sequence as Insurance, for the subscriber.
                if (!ReferenceEquals(_insuranceSubscriber, value))
                {
                    var previousValue = _insuranceSubscriber;
                    _insuranceSubscriber = value;
                    FixupInsuranceSubscriber(previousValue);
                    OnNavigationPropertyChanged("InsuranceSubscriber");
                }
            }
        }
        private InsuranceSubscriber _insuranceSubscriber;
    
        [DataMember]
        public TrackableCollection<InsuranceDetail> InsuranceDetails
        {
            get
            {
                // The collection is created lazily and hooked to FixupInsuranceDetails right away,
                // so every add or remove through it is fixed up.
                if (_insuranceDetails == null)
                {
                    _insuranceDetails = new TrackableCollection<InsuranceDetail>();
                    _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                }
                return _insuranceDetails;
            }
            set
            {
                if (!ReferenceEquals(_insuranceDetails, value))
                {
                    // Swapping the whole collection is refused while tracking, because its items
                    // would not pass through FixupInsuranceDetails and so would not be recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler is moved from the old collection to the new one; items already
                    // in either collection are not fixed up by the swap.
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged -= FixupInsuranceDetails;
                    }
                    _insuranceDetails = value;
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                    }
                    OnNavigationPropertyChanged("InsuranceDetails");
                }
            }
        }
        private TrackableCollection<InsuranceDetail> _insuranceDetails;

        #endregion

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Only an Unchanged or Modified record becomes Modified; Added stays Added and Deleted
            // stays Deleted, so a later save still inserts or deletes it.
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
        /// The public event forwards to a private backing event so that the raising methods can
        /// test it for null and invoke it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // A tracker is created on first access, so ChangeTracker is never null when read
                // through this getter, and it is subscribed for the Deleted transition.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // A replaced tracker is unhooked so its state changes no longer clear this
                // record's references.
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // When the record is marked Deleted it is detached from all parents and details, so no
            // related object keeps pointing at a deleted row.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// Set only between the two serialization callbacks below; while true, the key setters skip
        /// their consistency check and every fixup method returns early.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking starts only after the whole graph is in place, so the values just read in
            // are not themselves recorded as changes.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        protected virtual void ClearNavigationProperties()
        {
            // Each null assignment runs its fixup, which removes this record from the previous
            // parent's collection; the key fields keep their values.
            Insurance = null;
            InsurancePlan = null;
            ResponsibleParty = null;
            InsuranceSubscriber = null;
            // Clear goes through the collection hooked to FixupInsuranceDetails, so any removal
            // notifications it raises reach that handler.
            InsuranceDetails.Clear();
        }

        #endregion

        #region Association Fixup
    
        private void FixupInsurance(Insurance previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks make the fixup idempotent, because the parent collection may
            // call back into this record's setter and lead here a second time.
            if (previousValue != null && previousValue.ResponsibleParty2Insurance.Contains(this))
            {
                previousValue.ResponsibleParty2Insurance.Remove(this);
            }
    
            if (Insurance != null)
            {
                if (!Insurance.ResponsibleParty2Insurance.Contains(this))
                {
                    Insurance.ResponsibleParty2Insurance.Add(this);
                }
                // Copying the Id keeps the key in step. For example, assigning an Insurance with
                // Id 7 sets InsuranceId to 7, and the key setter then finds Insurance.Id equal to
                // 7 and keeps the reference.
                InsuranceId = Insurance.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original equals the current reference, the change has been undone
                // (for example A to B and back to A), so the entry is dropped instead of recording
                // a change.
                if (ChangeTracker.OriginalValues.ContainsKey("Insurance")
                    && ChangeTracker.OriginalValues["Insurance"] == Insurance)
                {
                    ChangeTracker.OriginalValues.Remove("Insurance");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Insurance", previousValue);
                }
                // A tracked record pulls the newly attached Insurance into tracking, so edits on
                // either side are captured.
                if (Insurance != null && !Insurance.ChangeTracker.ChangeTrackingEnabled)
                {
                    Insurance.StartTracking();
                }
            }
        }
    
        private void FixupInsurancePlan(InsurancePlan previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Same detach, attach and key-copy steps as FixupInsurance, using the plan's
            // ResParty2Insurance collection.
            if (previousValue != null && previousValue.ResParty2Insurance.Contains(this))
            {
                previousValue.ResParty2Insurance.Remove(this);
            }
    
            if (InsurancePlan != null)
            {
                if (!InsurancePlan.ResParty2Insurance.Contains(this))
                {
                    InsurancePlan.ResParty2Insurance.Add(this);
                }
                InsurancePlanId = InsurancePlan.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Same revert-or-record rule for the plan reference as for Insurance.
                if (ChangeTracker.OriginalValues.ContainsKey("InsurancePlan")
                    && ChangeTracker.OriginalValues["InsurancePlan"] == InsurancePlan)
                {
                    ChangeTracker.OriginalValues.Remove("InsurancePlan");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("InsurancePlan", previousValue);
                }
                if (InsurancePlan != null && !InsurancePlan.ChangeTracker.ChangeTrackingEnabled)
                {
                    InsurancePlan.StartTracking();
                }
            }
        }
    
        private void FixupResponsibleParty(ResponsiblePartyModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Same detach, attach and key-copy steps as FixupInsurance, using the party's
            // ResponsibleParty2Insurance collection.
            if (previousValue != null && previousValue.ResponsibleParty2Insurance.Contains(this))
            {
                previousValue.ResponsibleParty2Insurance.Remove(this);
            }
    
            if (ResponsibleParty != null)
            {
                if (!ResponsibleParty.ResponsibleParty2Insurance.Contains(this))
                {
                    ResponsibleParty.ResponsibleParty2Insurance.Add(this);
                }
                ResponsiblePartyId = ResponsibleParty.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Same revert-or-record rule for the party reference.
                if (ChangeTracker.OriginalValues.ContainsKey("ResponsibleParty")
                    && ChangeTracker.OriginalValues["ResponsibleParty"] == ResponsibleParty)
                {
                    ChangeTracker.OriginalValues.Remove("ResponsibleParty");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ResponsibleParty", previousValue);
                }
                if (ResponsibleParty != null && !ResponsibleParty.ChangeTracker.ChangeTrackingEnabled)
                {
                    ResponsibleParty.StartTracking();
                }
            }
        }
    
        private void FixupInsuranceSubscriber(InsuranceSubscriber previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Same detach, attach and key-copy steps, using the subscriber's ResParty2Insurance
            // collection.
            if (previousValue != null && previousValue.ResParty2Insurance.Contains(this))
            {
                previousValue.ResParty2Insurance.Remove(this);
            }
    
            if (InsuranceSubscriber != null)
            {
                if (!InsuranceSubscriber.ResParty2Insurance.Contains(this))
                {
                    InsuranceSubscriber.ResParty2Insurance.Add(this);
                }
                InsuranceSubscriberId = InsuranceSubscriber.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Same revert-or-record rule for the subscriber reference.
                if (ChangeTracker.OriginalValues.ContainsKey("InsuranceSubscriber")
                    && ChangeTracker.OriginalValues["InsuranceSubscriber"] == InsuranceSubscriber)
                {
                    ChangeTracker.OriginalValues.Remove("InsuranceSubscriber");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("InsuranceSubscriber", previousValue);
                }
                if (InsuranceSubscriber != null && !InsuranceSubscriber.ChangeTracker.ChangeTrackingEnabled)
                {
                    InsuranceSubscriber.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Keeps each detail's back reference in step with membership in InsuranceDetails, and logs
        /// additions and removals while tracking is on.
        /// </summary>
        private void FixupInsuranceDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    // Each added detail is pointed at this record, whatever parent it had before.
                    item.ResParty2Insurance = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // An added detail starts tracking before its addition is recorded, so
                            // its own later edits are captured too.
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsuranceDetails", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    // The back reference is cleared only if it still points here; a detail already
                    // moved to another record keeps its new parent.
                    if (ReferenceEquals(item.ResParty2Insurance, this))
                    {
                        item.ResParty2Insurance = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Removals are recorded even when the back reference was left in place,
                        // because the item did leave this collection.
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceDetails", item);
                    }
                }
            }
        }

        #endregion

    }
}
