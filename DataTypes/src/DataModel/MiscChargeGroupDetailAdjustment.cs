/*
 * An adjustment applied to a charge-group detail and tied to a TranzactionAdjustment, with an
 * optional stored amount that otherwise follows the transaction adjustment's default. Its setters
 * and fixups follow the detail's pattern: keys and references stay consistent, the object moves
 * between the collections of its old and new parent, and original values go to the
 * ObjectChangeTracker. Its FixupMiscChargeGroupDetail and the detail's collection handler call
 * into each other, and the reference and Contains checks on both sides end that exchange after one
 * round. Deserialization suppresses the fixups, then turns tracking on, and the detail's
 * AdjustedAmount sums the Amount of these objects.
 */
#pragma warning disable 1591

namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
        
        
    /// <summary>
    /// IsReference=true serializes the detail and transaction adjustment as shared references,
    /// matching the two-way links.
    /// </summary>
    [global::System.Runtime.Serialization.KnownType(typeof(global::Dorvolor.DataTypes.DataModel.TranzactionAdjustment))]
    [global::System.Runtime.Serialization.KnownType(typeof(global::Dorvolor.DataTypes.DataModel.MiscChargeGroupDetail))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class MiscChargeGroupDetailAdjustment : IObjectWithChangeTracker, INotifyPropertyChanged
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
                if (_id != value)
                {
                    // The key can change only while tracking is off or the adjustment is Added;
                    // otherwise an InvalidOperationException is thrown.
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
        public int TranzactionAdjustmentId
        {
            get
            {
                return _tranzactionAdjustmentId;
            }
            set
            {
                if (_tranzactionAdjustmentId != value)
                {
                    ChangeTracker.RecordOriginalValue("TranzactionAdjustmentId", _tranzactionAdjustmentId);
                    if (!IsDeserializing)
                    {
                        // A key that differs from the linked TranzactionAdjustment's Id clears
                        // that reference, which removes this adjustment from its
                        // MiscChargeGroupDetailAdjustments. This is skipped while deserializing.
                        if (TranzactionAdjustment != null && TranzactionAdjustment.Id != value)
                        {
                            TranzactionAdjustment = null;
                        }
                    }
                    _tranzactionAdjustmentId = value;
                    OnPropertyChanged("TranzactionAdjustmentId");
                }
            }
        }
        private int _tranzactionAdjustmentId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MiscChargeGroupDetailId
        {
            get
            {
                return _miscChargeGroupDetailId;
            }
            set
            {
                if (_miscChargeGroupDetailId != value)
                {
                    ChangeTracker.RecordOriginalValue("MiscChargeGroupDetailId", _miscChargeGroupDetailId);
                    if (!IsDeserializing)
                    {
                        // Example: linked to detail 3, setting the key to 9 nulls
                        // MiscChargeGroupDetail, which takes this adjustment out of detail 3's
                        // collection, and then stores 9.
                        if (MiscChargeGroupDetail != null && MiscChargeGroupDetail.Id != value)
                        {
                            MiscChargeGroupDetail = null;
                        }
                    }
                    _miscChargeGroupDetailId = value;
                    OnPropertyChanged("MiscChargeGroupDetailId");
                }
            }
        }
        private int _miscChargeGroupDetailId;
    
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
        public MiscChargeGroupDetail MiscChargeGroupDetail
        {
            get
            {
                return _miscChargeGroupDetail;
            }
            set
            {
                // Compared by reference, so reassigning the same instance is a no-op; the fixup
                // cycle with the detail relies on this to stop.
                if (!ReferenceEquals(_miscChargeGroupDetail, value))
                {
                    var previousValue = _miscChargeGroupDetail;
                    // Written before the fixup, which compares the new reference with the previous
                    // one it receives.
                    _miscChargeGroupDetail = value;
                    FixupMiscChargeGroupDetail(previousValue);
                    OnNavigationPropertyChanged("MiscChargeGroupDetail");
                }
            }
        }
        private MiscChargeGroupDetail _miscChargeGroupDetail;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TranzactionAdjustment TranzactionAdjustment
        {
            get
            {
                return _tranzactionAdjustment;
            }
            set
            {
                if (!ReferenceEquals(_tranzactionAdjustment, value))
                {
                    var previousValue = _tranzactionAdjustment;
                    _tranzactionAdjustment = value;
                    FixupTranzactionAdjustment(previousValue);
                    OnNavigationPropertyChanged("TranzactionAdjustment");
                }
            }
        }
        private TranzactionAdjustment _tranzactionAdjustment;

        #endregion
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted survive scalar changes; any other state becomes Modified.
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
            // Raises the event without touching the tracker state.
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
                // Created lazily and subscribed so that a move to Deleted clears the navigation
                // properties.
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
            if (e.NewState == ObjectState.Deleted)
            {
                // Deleting cuts both links, so this adjustment leaves the detail's and the
                // transaction adjustment's collections.
                ClearNavigationProperties();
            }
        }
        protected bool IsDeserializing { get; private set; }
        
	    [global::System.Runtime.Serialization.OnDeserializing]
	    public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
	    {
	        IsDeserializing = true;
	    }
	    
	    [global::System.Runtime.Serialization.OnDeserialized]
	    public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
	    {
	        // From here on the adjustment is tracked, so its key is fixed unless it is Added.
	        IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
	    }
    
        protected virtual void ClearNavigationProperties()
        {
            // Each null assignment runs its fixup, so both parents drop this adjustment.
            this.MiscChargeGroupDetail = null;
            this.TranzactionAdjustment = null;
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Moves this adjustment from the previous detail's collection to the new detail's, and
        /// copies the new detail's Id into MiscChargeGroupDetailId.
        /// </summary>
        private void FixupMiscChargeGroupDetail(MiscChargeGroupDetail previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.MiscChargeGroupDetailAdjustments.Contains(this))
            {
                previousValue.MiscChargeGroupDetailAdjustments.Remove(this);
            }
            if (MiscChargeGroupDetail != null)
            {
                if (!MiscChargeGroupDetail.MiscChargeGroupDetailAdjustments.Contains(this))
                {
                    // This fires the detail's collection handler, which assigns this same detail
                    // back. The reference check in the setter turns that into a no-op and ends the
                    // exchange.
                    MiscChargeGroupDetail.MiscChargeGroupDetailAdjustments.Add(this);
                }
                MiscChargeGroupDetailId = MiscChargeGroupDetail.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the recorded original detail removes the record; any other change
                // records the previous detail.
                if (ChangeTracker.OriginalValues.ContainsKey("MiscChargeGroupDetail")
                    && ChangeTracker.OriginalValues["MiscChargeGroupDetail"] == MiscChargeGroupDetail)
                {
                    ChangeTracker.OriginalValues.Remove("MiscChargeGroupDetail");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("MiscChargeGroupDetail", previousValue);
                }
                if (MiscChargeGroupDetail != null && !MiscChargeGroupDetail.ChangeTracker.ChangeTrackingEnabled)
                {
                    // An untracked detail gets StartTracking, so tracking extends to it.
                    MiscChargeGroupDetail.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for the transaction adjustment: leave the old one's collection, join the new
        /// one's, copy its Id, then record or drop the original reference and start tracking it if
        /// needed.
        /// </summary>
        private void FixupTranzactionAdjustment(TranzactionAdjustment previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.MiscChargeGroupDetailAdjustments.Contains(this))
            {
                previousValue.MiscChargeGroupDetailAdjustments.Remove(this);
            }
            if (TranzactionAdjustment != null)
            {
                if (!TranzactionAdjustment.MiscChargeGroupDetailAdjustments.Contains(this))
                {
                    TranzactionAdjustment.MiscChargeGroupDetailAdjustments.Add(this);
                }
                TranzactionAdjustmentId = TranzactionAdjustment.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TranzactionAdjustment")
                    && ChangeTracker.OriginalValues["TranzactionAdjustment"] == TranzactionAdjustment)
                {
                    ChangeTracker.OriginalValues.Remove("TranzactionAdjustment");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TranzactionAdjustment", previousValue);
                }
                if (TranzactionAdjustment != null && !TranzactionAdjustment.ChangeTracker.ChangeTrackingEnabled)
                {
                    TranzactionAdjustment.StartTracking();
                }
            }
        }

        #endregion

        #region Amounts

        /// <summary>
        /// Takes the stored override first, then the transaction adjustment's default, then zero.
        /// An override of 15 gives 15, no override with a default of 20 gives 20, and neither gives
        /// 0. There is no setter, so only NonDefaultAmount changes it.
        /// </summary>
        public Money Amount { get { return (Money)(NonDefaultAmount ?? (TranzactionAdjustment == null ? 0m : TranzactionAdjustment.DefaultAmount)); } }

        public bool IsDirty
        {
            // Only this adjustment's own state counts, unlike the detail, which also checks its
            // adjustments.
            get { return ChangeTracker.State != ObjectState.Unchanged; }
        }

        #endregion
    }
}
