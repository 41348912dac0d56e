/*
 * Links one charge to a charge group, with an optional amount override and a collection of
 * adjustments, and keeps its integer keys, its navigation references and the matching collections
 * on the related objects in step as any of them changes. Scalar setters report to the
 * ObjectChangeTracker and mark the entity Modified. Navigation setters hand off to fixup methods
 * that move this object between the related collections and record original references. While
 * IsDeserializing is set the cross-object fixups are skipped, and once deserialization completes
 * tracking is switched on. Amount falls back to the charge's default when no override is stored,
 * and AdjustedAmount subtracts the adjustments from it.
 */
#pragma warning disable 1591

namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
        
        
    /// <summary>
    /// The known types let the data contract serializer resolve the related entities in the graph,
    /// and IsReference=true keeps shared references, so the two-way links between details, groups,
    /// charges and adjustments serialize without duplicating objects.
    /// </summary>
    [global::System.Runtime.Serialization.KnownType(typeof(global::Dorvolor.DataTypes.DataModel.MiscChargeGroupDetailAdjustment))]
    [global::System.Runtime.Serialization.KnownType(typeof(global::Dorvolor.DataTypes.DataModel.MiscellaneousCharge))]
    [global::System.Runtime.Serialization.KnownType(typeof(global::Dorvolor.DataTypes.DataModel.MiscChargeGroup))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class MiscChargeGroupDetail : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                // Assigning the current value does nothing and never throws. Because Id is the
                // key, a different value is refused once tracking is enabled, unless the entity is
                // still Added.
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MiscChargeGroupId
        {
            get
            {
                return _miscChargeGroupId;
            }
            set
            {
                if (_miscChargeGroupId != value)
                {
                    // The old key value goes to the tracker before it is overwritten.
                    ChangeTracker.RecordOriginalValue("MiscChargeGroupId", _miscChargeGroupId);
                    // Keeps the key and the reference from disagreeing. For example, with
                    // MiscChargeGroup.Id 5, setting this to 7 clears the reference, whose fixup
                    // removes this detail from group 5's MiscChargeGroupDetails, and the key then
                    // becomes 7.
                    if (!IsDeserializing)
                    {
                        if (MiscChargeGroup != null && MiscChargeGroup.Id != value)
                        {
                            MiscChargeGroup = null;
                        }
                    }
                    _miscChargeGroupId = value;
                    OnPropertyChanged("MiscChargeGroupId");
                }
            }
        }
        private int _miscChargeGroupId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MiscChargeId
        {
            get
            {
                return _miscChargeId;
            }
            set
            {
                if (_miscChargeId != value)
                {
                    ChangeTracker.RecordOriginalValue("MiscChargeId", _miscChargeId);
                    // Same pairing as MiscChargeGroupId: a key that no longer matches
                    // MiscCharge.Id drops the reference and takes this detail out of that charge's
                    // MiscChargeGroupDetails.
                    if (!IsDeserializing)
                    {
                        if (MiscCharge != null && MiscCharge.Id != value)
                        {
                            MiscCharge = null;
                        }
                    }
                    _miscChargeId = value;
                    OnPropertyChanged("MiscChargeId");
                }
            }
        }
        private int _miscChargeId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal Nullable<decimal> NonDefaultAmount
        {
            get
            {
                return _nonDefaultAmount;
            }
            set
            {
                if (_nonDefaultAmount != value)
                {
                    _nonDefaultAmount = value;
                    OnPropertyChanged("NonDefaultAmount");
                }
            }
        }
        private Nullable<decimal> _nonDefaultAmount;

        #endregion
        #region Navigation Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public MiscellaneousCharge MiscCharge
        {
            get
            {
                return _miscCharge;
            }
            set
            {
                // Compared by reference, so reassigning the same instance skips fixup and
                // notification.
                if (!ReferenceEquals(_miscCharge, value))
                {
                    var previousValue = _miscCharge;
                    // The field is written before fixup, so the fixup reads the new reference
                    // through the property and gets the old one as its argument.
                    _miscCharge = value;
                    FixupMiscCharge(previousValue);
                    // Navigation notifications leave the tracker state alone. The key assignment
                    // inside the fixup marks the entity Modified when the key differs.
                    OnNavigationPropertyChanged("MiscCharge");
                }
            }
        }
        private MiscellaneousCharge _miscCharge;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public MiscChargeGroup MiscChargeGroup
        {
            get
            {
                return _miscChargeGroup;
            }
            set
            {
                if (!ReferenceEquals(_miscChargeGroup, value))
                {
                    var previousValue = _miscChargeGroup;
                    _miscChargeGroup = value;
                    FixupMiscChargeGroup(previousValue);
                    OnNavigationPropertyChanged("MiscChargeGroup");
                }
            }
        }
        private MiscChargeGroup _miscChargeGroup;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<MiscChargeGroupDetailAdjustment> MiscChargeGroupDetailAdjustments
        {
            get
            {
                // Created on first read and wired to the fixup handler, so adding or removing an
                // adjustment sets or clears that adjustment's back-reference.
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
                    // The instance may only be replaced while tracking is off. Once tracking is
                    // on, it must be edited in place.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler moves from the old collection to the new one, so only the
                    // current instance drives fixup. Null is accepted, and the next read creates
                    // an empty collection.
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
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept; any other state becomes Modified on a scalar change.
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
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created lazily and subscribed so that a move to Deleted clears
                // the navigation properties.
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
        private ObjectChangeTracker _changeTracker;
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // On deletion every relationship is cut, which also takes this detail out of the
            // charge's and group's collections.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        /// <summary>
        /// True only between the serializer's OnDeserializing and OnDeserialized callbacks. Setters
        /// and fixups check it so they do not rearrange the graph while it is being read.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        
	    [global::System.Runtime.Serialization.OnDeserializing]
	    public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
	    {
	        IsDeserializing = true;
	    }
	    
	    [global::System.Runtime.Serialization.OnDeserialized]
	    public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
	    {
	        IsDeserializing = false;
            // A freshly deserialized detail is tracked from here on, so later key changes throw
            // unless its state is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
	    }
    
        protected virtual void ClearNavigationProperties()
        {
            // Each null assignment runs the matching fixup, so the charge and group drop this
            // detail. Clearing the adjustments goes through the collection handler for the items
            // it reports as removed.
            this.MiscCharge = null;
            this.MiscChargeGroup = null;
            this.MiscChargeGroupDetailAdjustments.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Moves this detail from the previous charge's collection to the new charge's, and copies
        /// the new charge's Id into MiscChargeId.
        /// </summary>
        private void FixupMiscCharge(MiscellaneousCharge previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.MiscChargeGroupDetails.Contains(this))
            {
                previousValue.MiscChargeGroupDetails.Remove(this);
            }
            if (MiscCharge != null)
            {
                if (!MiscCharge.MiscChargeGroupDetails.Contains(this))
                {
                    MiscCharge.MiscChargeGroupDetails.Add(this);
                }
                MiscChargeId = MiscCharge.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the recorded original reference deletes the record instead of
                // adding one. For example, changing charge A to B records A, and changing B back
                // to A finds A equal to the current value and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("MiscCharge")
                    && ChangeTracker.OriginalValues["MiscCharge"] == MiscCharge)
                {
                    ChangeTracker.OriginalValues.Remove("MiscCharge");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("MiscCharge", previousValue);
                }
                // A related charge that is not yet tracked gets StartTracking, so tracking spreads
                // through the graph as references are set.
                if (MiscCharge != null && !MiscCharge.ChangeTracker.ChangeTrackingEnabled)
                {
                    MiscCharge.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupMiscCharge on the group side: leave the old group's collection, join
        /// the new one, copy its Id, then record or drop the original reference.
        /// </summary>
        private void FixupMiscChargeGroup(MiscChargeGroup previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.MiscChargeGroupDetails.Contains(this))
            {
                previousValue.MiscChargeGroupDetails.Remove(this);
            }
            if (MiscChargeGroup != null)
            {
                if (!MiscChargeGroup.MiscChargeGroupDetails.Contains(this))
                {
                    MiscChargeGroup.MiscChargeGroupDetails.Add(this);
                }
                MiscChargeGroupId = MiscChargeGroup.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("MiscChargeGroup")
                    && ChangeTracker.OriginalValues["MiscChargeGroup"] == MiscChargeGroup)
                {
                    ChangeTracker.OriginalValues.Remove("MiscChargeGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("MiscChargeGroup", previousValue);
                }
                if (MiscChargeGroup != null && !MiscChargeGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    MiscChargeGroup.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Runs on every change to the adjustments collection and keeps each adjustment's
        /// MiscChargeGroupDetail pointing at the collection that holds it.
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
                    // This runs the adjustment's own fixup, which finds it already in this
                    // collection and does not add it again.
                    item.MiscChargeGroupDetail = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // When this detail is tracked, each added adjustment is tracked too, and
                        // the addition is recorded under the collection's name.
                        ChangeTracker.RecordAdditionToCollectionProperties("MiscChargeGroupDetailAdjustments", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (MiscChargeGroupDetailAdjustment item in e.OldItems)
                {
                    // Only an adjustment still pointing here is detached; one already moved to
                    // another detail keeps its new reference.
                    if (ReferenceEquals(item.MiscChargeGroupDetail, this))
                    {
                        item.MiscChargeGroupDetail = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MiscChargeGroupDetailAdjustments", item);
                    }
                }
            }
        }

        #endregion

        #region Amounts
        public Money Amount
        {
            get
            {
                // Example: with MiscCharge.DefaultAmount 50, a null override gives 50 and an
                // override of 40 gives 40; without a charge the default is 0.
                var def = MiscCharge != null ? MiscCharge.DefaultAmount : (Money)0m;
                return NonDefaultAmount.HasValue ? (Money)NonDefaultAmount.Value : def;
            }
            set
            {
                var def = MiscCharge != null ? MiscCharge.DefaultAmount : (Money)0m;
                // Storing null for a value equal to the current default keeps the detail following
                // the charge's default. With default 50, setting 50 stores null and setting 45
                // stores 45.
                if(value.Amount == def.Amount)
                    NonDefaultAmount = null;
                else
                    NonDefaultAmount = value.Amount;
                
                // Both notifications run on every assignment, so setting Amount marks the entity
                // Modified unless it is Added or Deleted.
                OnPropertyChanged("Amount");
                OnPropertyChanged("AdjustedAmount");
            }            
        }
        
        public Money AdjustedAmount
        {
            get
            {
                // The result is floored at zero. Amount 100 with adjustments 30 and 80 gives -10,
                // reported as 0. An empty collection leaves a non-negative Amount unchanged.
                return (Money)Math.Max(0m, Amount.Amount - MiscChargeGroupDetailAdjustments.Sum(adjust => adjust.Amount.Amount));
            }
        }
        
        public bool IsDirty
        {
            // Dirty when this detail is not Unchanged or any adjustment reports dirty; the charge
            // and group are not examined.
            get { return ChangeTracker.State != ObjectState.Unchanged || MiscChargeGroupDetailAdjustments.FirstOrDefault(adjust => adjust.IsDirty) != null; }
        }

        #endregion
    }
}
