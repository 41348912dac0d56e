/*
 * Models a transaction adjustment as a self-tracking data-contract entity with scalar fields, two
 * many-to-one links (type and classification) and two one-to-many collections (Transaction and
 * MiscChargeGroupDetailAdjustment children). Scalar setters skip assignments that change nothing
 * and mark the tracker Modified unless the entity is Added or Deleted; key setters record the old
 * value and drop a linked object whose Id disagrees. Reference setters and collection change
 * handlers keep both sides of each relationship and the foreign keys in step, report originals,
 * additions and removals to the tracker, and start tracking on entities that join. All fixups
 * pause while IsDeserializing is set. Helper members expose the type key as an enumeration and the
 * default amount as Money.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.Specialized;
using Dorvolor.DataTypes;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// KnownType lets the serializer accept the related entity types reached through the navigation
    /// members, and IsReference keeps shared and cyclic references as single objects.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(TranzactionAdjustmentType))]
    [KnownType(typeof(MiscChargeGroupDetailAdjustment))]
    [KnownType(typeof(TranzactionAdjustmentClassification))]
    [KnownType(typeof(Transaction))]
    public class TranzactionAdjustment : IObjectWithChangeTracker, INotifyPropertyChanged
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
                    // Key changes are allowed only while tracking is off or the entity is still
                    // Added; any other tracked state throws before the field changes.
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
    
        [DataMember]
        public DateTimeOffset EntryDate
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
        private DateTimeOffset _entryDate;
    
        [DataMember]
        public int EntryOperatorId
        {
            get { return _entryOperatorId; }
            set
            {
                if (_entryOperatorId != value)
                {
                    _entryOperatorId = value;
                    OnPropertyChanged("EntryOperatorId");
                }
            }
        }
        private int _entryOperatorId;
    
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                // String inequality compares contents, so assigning an equal string, or null over
                // null, raises nothing and leaves the state alone.
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _description;
    
        [DataMember]
        public decimal DefaultAmount
        {
            get { return _defaultAmount; }
            set
            {
                // Decimal equality ignores trailing zeros, so replacing 1.0 with 1.00 counts as no
                // change and the stored scale stays 1.0.
                if (_defaultAmount != value)
                {
                    _defaultAmount = value;
                    OnPropertyChanged("DefaultAmount");
                }
            }
        }
        private decimal _defaultAmount;
    
        [DataMember]
        public int TypeId
        {
            get { return _typeId; }
            set
            {
                if (_typeId != value)
                {
                    // The old key goes to the tracker first. Clearing a mismatched
                    // TranzactionAdjustmentType runs its fixup, which removes this adjustment from
                    // the old type's collection; with the link null the fixup leaves TypeId alone,
                    // so the assignment below sets the key.
                    ChangeTracker.RecordOriginalValue("TypeId", _typeId);
                    if (!IsDeserializing)
                    {
                        if (TranzactionAdjustmentType != null && TranzactionAdjustmentType.Id != value)
                        {
                            TranzactionAdjustmentType = null;
                        }
                    }
                    _typeId = value;
                    OnPropertyChanged("TypeId");
                }
            }
        }
        private int _typeId;
    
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
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }
        private bool _isReadOnly;
    
        [DataMember]
        public int ClassificationId
        {
            get { return _classificationId; }
            set
            {
                if (_classificationId != value)
                {
                    ChangeTracker.RecordOriginalValue("ClassificationId", _classificationId);
                    if (!IsDeserializing)
                    {
                        // Same rule as TypeId: a linked classification whose Id differs from the
                        // new key is detached before the key is stored.
                        if (TranzactionAdjustmentClassification != null && TranzactionAdjustmentClassification.Id != value)
                        {
                            TranzactionAdjustmentClassification = null;
                        }
                    }
                    _classificationId = value;
                    OnPropertyChanged("ClassificationId");
                }
            }
        }
        private int _classificationId;
    
        [DataMember]
        public Nullable<int> traTTOldId
        {
            get { return _traTTOldId; }
            set
            {
                // A plain nullable value with no linked object; changing it only marks the entity
                // Modified.
                if (_traTTOldId != value)
                {
                    _traTTOldId = value;
                    OnPropertyChanged("traTTOldId");
                }
            }
        }
        private Nullable<int> _traTTOldId;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public TranzactionAdjustmentClassification TranzactionAdjustmentClassification
        {
            get { return _tranzactionAdjustmentClassification; }
            set
            {
                // Reference identity decides whether the link changed; the previous value lets the
                // fixup take this adjustment out of its old collection.
                if (!ReferenceEquals(_tranzactionAdjustmentClassification, value))
                {
                    var previousValue = _tranzactionAdjustmentClassification;
                    _tranzactionAdjustmentClassification = value;
                    FixupTranzactionAdjustmentClassification(previousValue);
                    OnNavigationPropertyChanged("TranzactionAdjustmentClassification");
                }
            }
        }
        private TranzactionAdjustmentClassification _tranzactionAdjustmentClassification;
    
        [DataMember]
        public TranzactionAdjustmentType TranzactionAdjustmentType
        {
            get { return _tranzactionAdjustmentType; }
            set
            {
                if (!ReferenceEquals(_tranzactionAdjustmentType, value))
                {
                    var previousValue = _tranzactionAdjustmentType;
                    _tranzactionAdjustmentType = value;
                    FixupTranzactionAdjustmentType(previousValue);
                    OnNavigationPropertyChanged("TranzactionAdjustmentType");
                }
            }
        }
        private TranzactionAdjustmentType _tranzactionAdjustmentType;
    
        [DataMember]
        public TrackableCollection<Transaction> Tranzactions
        {
            get
            {
                // Created on first read and hooked to FixupTranzactions at once, so adds and
                // removes through this property set or clear each Transaction's back-reference.
                if (_tranzactions == null)
                {
                    _tranzactions = new TrackableCollection<Transaction>();
                    _tranzactions.CollectionChanged += FixupTranzactions;
                }
                return _tranzactions;
            }
            set
            {
                if (!ReferenceEquals(_tranzactions, value))
                {
                    // Replacing the collection instance is refused while tracking is on: swapping
                    // it raises no CollectionChanged, so no additions or removals would reach the
                    // tracker.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler moves from the old collection to the new one, so the discarded
                    // collection no longer rewires this entity.
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged -= FixupTranzactions;
                    }
                    _tranzactions = value;
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged += FixupTranzactions;
                    }
                    // Only a notification is raised; swapping the collection does not mark the
                    // entity Modified.
                    OnNavigationPropertyChanged("Tranzactions");
                }
            }
        }
        private TrackableCollection<Transaction> _tranzactions;
    
        [DataMember]
        public TrackableCollection<MiscChargeGroupDetailAdjustment> MiscChargeGroupDetailAdjustments
        {
            get
            {
                if (_miscChargeGroupDetailAdjustments == null)
                {
                    _miscChargeGroupDetailAdjustments = new TrackableCollection<MiscChargeGroupDetailAdjustment>();
                    _miscChargeGroupDetailAdjustments.CollectionChanged += FixupMiscChargeGroupDetailAdjustments;
                }
                return _miscChargeGroupDetailAdjustments;
            }
            set
            {
                if (!ReferenceEquals(_miscChargeGroupDetailAdjustments, value))
                {
                    // Same rule as Tranzactions: the instance can be swapped only while tracking
                    // is off.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_miscChargeGroupDetailAdjustments != null)
                    {
                        _miscChargeGroupDetailAdjustments.CollectionChanged -= FixupMiscChargeGroupDetailAdjustments;
                    }
                    _miscChargeGroupDetailAdjustments = value;
                    if (_miscChargeGroupDetailAdjustments != null)
                    {
                        _miscChargeGroupDetailAdjustments.CollectionChanged += FixupMiscChargeGroupDetailAdjustments;
                    }
                    OnNavigationPropertyChanged("MiscChargeGroupDetailAdjustments");
                }
            }
        }
        private TrackableCollection<MiscChargeGroupDetailAdjustment> _miscChargeGroupDetailAdjustments;

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    // The tracker is created on first use and subscribed at once, so state changes
                    // reach HandleObjectStateChanging.
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unsubscribing from the old tracker keeps a replaced tracker from still clearing
                // this entity's links when it moves to Deleted.
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private ObjectChangeTracker _changeTracker;
    
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept as they are; any other state becomes Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        private void HandleObjectStateChanging(Object sender, ObjectStateChangingEventArgs e)
        {
            // Entering Deleted unlinks the type and classification and empties both child
            // collections.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// Set only between the OnDeserializing and OnDeserialized callbacks; the key setters,
        /// reference fixups and collection handlers test it so the graph is not rewired while it is
        /// read.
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
            // Tracking is switched on only after all members have been read.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // The references go through their setters so their fixups run. The collections are
            // emptied with Clear on the same instances, because assigning new ones would throw
            // while tracking is on.
            TranzactionAdjustmentClassification = null;
            TranzactionAdjustmentType = null;
            Tranzactions.Clear();
            MiscChargeGroupDetailAdjustments.Clear();
        }

        private void FixupTranzactionAdjustmentClassification(TranzactionAdjustmentClassification previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks stop the collection from being changed twice when the
            // classification side has already added or removed this adjustment.
            if (previousValue != null && previousValue.TranzactionAdjustments.Contains(this))
            {
                previousValue.TranzactionAdjustments.Remove(this);
            }
    
            if (TranzactionAdjustmentClassification != null)
            {
                if (!TranzactionAdjustmentClassification.TranzactionAdjustments.Contains(this))
                {
                    TranzactionAdjustmentClassification.TranzactionAdjustments.Add(this);
                }
    
                // This reenters the ClassificationId setter; since the classification's Id now
                // equals the key, that setter keeps the link. A null classification leaves the
                // non-nullable key unchanged.
                ClassificationId = TranzactionAdjustmentClassification.Id;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original classification is the one now set, the change was
                // undone, so the entry is dropped; otherwise the previous value is passed to
                // RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("TranzactionAdjustmentClassification")
                    && ChangeTracker.OriginalValues["TranzactionAdjustmentClassification"] == TranzactionAdjustmentClassification)
                {
                    ChangeTracker.OriginalValues.Remove("TranzactionAdjustmentClassification");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TranzactionAdjustmentClassification", previousValue);
                }
                // A newly linked classification that is not tracked yet gets StartTracking, so
                // what joins a tracked adjustment is tracked too.
                if (TranzactionAdjustmentClassification != null && !TranzactionAdjustmentClassification.ChangeTracker.ChangeTrackingEnabled)
                {
                    TranzactionAdjustmentClassification.StartTracking();
                }
            }
        }
    
        private void FixupTranzactionAdjustmentType(TranzactionAdjustmentType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Same steps as the classification fixup: leave the old type's collection, join the
            // new one, sync the key, then report to the tracker.
            if (previousValue != null && previousValue.TranzactionAdjustments.Contains(this))
            {
                previousValue.TranzactionAdjustments.Remove(this);
            }
    
            if (TranzactionAdjustmentType != null)
            {
                if (!TranzactionAdjustmentType.TranzactionAdjustments.Contains(this))
                {
                    TranzactionAdjustmentType.TranzactionAdjustments.Add(this);
                }
    
                // Reenters the TypeId setter; because TranzactionAdjustmentType.Id equals the new
                // key, that setter does not clear the link again.
                TypeId = TranzactionAdjustmentType.Id;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A restored original type drops its entry; any other change records the previous
                // type.
                if (ChangeTracker.OriginalValues.ContainsKey("TranzactionAdjustmentType")
                    && ChangeTracker.OriginalValues["TranzactionAdjustmentType"] == TranzactionAdjustmentType)
                {
                    ChangeTracker.OriginalValues.Remove("TranzactionAdjustmentType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TranzactionAdjustmentType", previousValue);
                }
                if (TranzactionAdjustmentType != null && !TranzactionAdjustmentType.ChangeTracker.ChangeTrackingEnabled)
                {
                    TranzactionAdjustmentType.StartTracking();
                }
            }
        }
    
        private void FixupTranzactions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Each added Transaction is pointed at this adjustment; if this entity is tracked, an
            // untracked item gets StartTracking and the addition is recorded under the
            // collection's property name.
            if (e.NewItems != null)
            {
                foreach (Transaction item in e.NewItems)
                {
                    item.TranzactionAdjustment = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Tranzactions", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Transaction item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here; an item already
                    // moved to another adjustment keeps its new parent.
                    if (ReferenceEquals(item.TranzactionAdjustment, this))
                    {
                        item.TranzactionAdjustment = null;
                    }
                    // The removal is recorded whether or not the back-reference was cleared.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupTranzactions for MiscChargeGroupDetailAdjustment children, using its own
        /// property name as the tracker key.
        /// </summary>
        private void FixupMiscChargeGroupDetailAdjustments(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (MiscChargeGroupDetailAdjustment item in e.NewItems)
                {
                    item.TranzactionAdjustment = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("MiscChargeGroupDetailAdjustments", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (MiscChargeGroupDetailAdjustment item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so a child
                    // already moved elsewhere keeps its new parent.
                    if (ReferenceEquals(item.TranzactionAdjustment, this))
                    {
                        item.TranzactionAdjustment = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MiscChargeGroupDetailAdjustments", item);
                    }
                }
            }
        }

        #region Custom properties to ignore

        /// <summary>
        /// Static and without DataMember, so it is not serialized and returns the same string on
        /// every read.
        /// </summary>
        public static string AdjustmentReversalString
        {
            get { return "Removed"; }
        }
        #endregion

        #region Custom helpers

        public Dorvolor.DataTypes.Enumerations.TranzactionAdjustmentType AdjustmentType
        {
            get
            {
                // A TypeId of 0, the int default before any type is set, is reported as
                // MiscellaneousCharge. Any other key is cast straight to the enumeration with no
                // check that it names a member, so a key with no matching member gives an unnamed
                // enum value.
                if (this.TypeId != 0)
                {
                    return (Dorvolor.DataTypes.Enumerations.TranzactionAdjustmentType)this.TypeId;
                }
                return Dorvolor.DataTypes.Enumerations.TranzactionAdjustmentType.MiscellaneousCharge;
            }
        }

        public Money DefaultAmountMoneyWrapper 
        {
            get
            {
                // Uses Money's explicit conversion from decimal; each read builds the value from
                // DefaultAmount, so no separate Money is stored.
                return (Money)this.DefaultAmount;
            }
            set
            {
                // Writing through DefaultAmount applies that property's equality check and change
                // tracking to the stored decimal before the extra notification below.
                this.DefaultAmount = value.Amount;
                this.OnPropertyChanged("DefaultAmountMoney");
            }
        }

        public bool IsMiscChargeAdjustment
        {
            get
            {
                // True for a TypeId of 0 as well as for a TypeId equal to MiscellaneousCharge's
                // value, because AdjustmentType maps 0 to that member.
                return AdjustmentType == Enumerations.TranzactionAdjustmentType.MiscellaneousCharge;
            }
        }
        #endregion
    }
}
