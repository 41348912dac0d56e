/*
 * Defines a change-tracked miscellaneous charge entity that serializes by reference and reports
 * every edit through PropertyChanged. Scalar setters mark the entity Modified and raise the event.
 * The navigation setters and collection handlers keep both ends of each relationship in step: the
 * insurance code reference and its key, and the back references on transactions and group details.
 * They also record original values and collection additions and removals on the
 * ObjectChangeTracker. During deserialization the fixups are suspended, and tracking is switched
 * on once deserialization ends. A move to the Deleted state clears every navigation property.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    #region Entities

    [KnownType(typeof(Transaction))]
    [DataContract(IsReference = true)]//ajout pour gérer les références cycliques. Pas sûr que ça soit nécessaire ici mais par sécurité
    [KnownType(typeof(InsuranceCode))]
    [KnownType(typeof(MiscChargeGroupDetail))]
    public class MiscellaneousCharge : IObjectWithChangeTracker, INotifyPropertyChanged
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
                    // The key may only change while the object is untracked or still in the Added
                    // state; otherwise the tracker could no longer match the entity to its stored
                    // row.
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
        public System.DateTimeOffset OperatorEntryDate
        {
            get { return _operatorEntryDate; }
            set
            {
                if (_operatorEntryDate != value)
                {
                    _operatorEntryDate = value;
                    OnPropertyChanged("OperatorEntryDate");
                }
            }
        }
        private System.DateTimeOffset _operatorEntryDate;
    
        [DataMember]
        public int OperatorEntryId
        {
            get { return _operatorEntryId; }
            set
            {
                if (_operatorEntryId != value)
                {
                    _operatorEntryId = value;
                    OnPropertyChanged("OperatorEntryId");
                }
            }
        }
        private int _operatorEntryId;
    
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
        internal decimal mscDefaultAmt
        {
            get { return _mscDefaultAmt; }
            set
            {
                if (_mscDefaultAmt != value)
                {
                    _mscDefaultAmt = value;
                    OnPropertyChanged("mscDefaultAmt");
                }
            }
        }
        private decimal _mscDefaultAmt;
    
        [DataMember]
        public Nullable<int> InsuranceCodeId
        {
            get { return _insuranceCodeId; }
            set
            {
                if (_insuranceCodeId != value)
                {
                    // The old key is recorded before anything else runs, because the reference
                    // clearing below re-enters this setter through FixupInsuranceCode.
                    ChangeTracker.RecordOriginalValue("InsuranceCodeId", _insuranceCodeId);
                    if (!IsDeserializing)
                    {
                        if (InsuranceCode != null && InsuranceCode.Id != value)
                        {
                            InsuranceCode = null;
                        }
                    }
                    _insuranceCodeId = value;
                    OnPropertyChanged("InsuranceCodeId");
                }
            }
        }
        private Nullable<int> _insuranceCodeId;
    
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
        public bool IsLateFee
        {
            get { return _isLateFee; }
            set
            {
                if (_isLateFee != value)
                {
                    _isLateFee = value;
                    OnPropertyChanged("IsLateFee");
                }
            }
        }
        private bool _isLateFee;
    
        [DataMember]
        public string AdaExtraInsXml
        {
            get { return _adaExtraInsXml; }
            set
            {
                if (_adaExtraInsXml != value)
                {
                    _adaExtraInsXml = value;
                    OnPropertyChanged("AdaExtraInsXml");
                }
            }
        }
        private string _adaExtraInsXml;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public TrackableCollection<Transaction> Tranzactions
        {
            get
            {
                // Created on first read, with the fixup handler attached, so a caller never gets
                // null and every later add or remove updates the transactions' back references.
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
                    // Swapping the whole collection is allowed only while tracking is off, since
                    // replacing it raises no add or remove events and the tracker would miss the
                    // change.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved from the old collection to the new one so only the live
                    // collection drives fixups.
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged -= FixupTranzactions;
                    }
                    _tranzactions = value;
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged += FixupTranzactions;
                    }
                    OnNavigationPropertyChanged("Tranzactions");
                }
            }
        }
        private TrackableCollection<Transaction> _tranzactions;
    
        [DataMember]
        public InsuranceCode InsuranceCode
        {
            get { return _insuranceCode; }
            set
            {
                if (!ReferenceEquals(_insuranceCode, value))
                {
                    // The previous reference is kept so FixupInsuranceCode can remove this charge
                    // from the old code's MiscCharges.
                    var previousValue = _insuranceCode;
                    _insuranceCode = value;
                    FixupInsuranceCode(previousValue);
                    OnNavigationPropertyChanged("InsuranceCode");
                }
            }
        }
        private InsuranceCode _insuranceCode;
    
        [DataMember]
        public TrackableCollection<MiscChargeGroupDetail> MiscChargeGroupDetails
        {
            get
            {
                if (_miscChargeGroupDetails == null)
                {
                    _miscChargeGroupDetails = new TrackableCollection<MiscChargeGroupDetail>();
                    _miscChargeGroupDetails.CollectionChanged += FixupMiscChargeGroupDetails;
                }
                return _miscChargeGroupDetails;
            }
            set
            {
                if (!ReferenceEquals(_miscChargeGroupDetails, value))
                {
                    // Same rule as Tranzactions: the collection may only be replaced while
                    // tracking is disabled.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_miscChargeGroupDetails != null)
                    {
                        _miscChargeGroupDetails.CollectionChanged -= FixupMiscChargeGroupDetails;
                    }
                    _miscChargeGroupDetails = value;
                    if (_miscChargeGroupDetails != null)
                    {
                        _miscChargeGroupDetails.CollectionChanged += FixupMiscChargeGroupDetails;
                    }
                    OnNavigationPropertyChanged("MiscChargeGroupDetails");
                }
            }
        }
        private TrackableCollection<MiscChargeGroupDetail> _miscChargeGroupDetails;

        #endregion

        #region Change Tracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // An Added entity stays Added and a Deleted one stays Deleted; only Unchanged or
            // Modified objects become Modified.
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
        /// Navigation changes raise the event but leave the object state alone; the tracker learns
        /// of them through recorded original values and collection additions and removals instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Backing delegate for PropertyChanged, kept separate so OnPropertyChanged and
        /// OnNavigationPropertyChanged can raise it directly.
        /// </summary>
        event PropertyChangedEventHandler _propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private ObjectChangeTracker _changeTracker;
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first access and subscribed to state changes, so the Deleted handling
                // below works even if no tracker was assigned.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is moved from the old tracker to the new one so that only the
                // current tracker's state changes can clear navigation properties.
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Deleting the charge detaches it from its insurance code, transactions and group
            // details.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion

        #region Deserializing

        /// <summary>
        /// The IsDeserializing property is set to true when the object is currently
        /// being deserialized
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While this flag is set, the fixup methods and the stale-reference check in
            // InsuranceCodeId do nothing, so serialized values are restored as-is.
            IsDeserializing = true;
        }

        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Objects coming off the wire start tracking at once, so edits made after they are
            // received are recorded.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion

        #region Association Fixup
    
        private void FixupInsuranceCode(InsuranceCode previousValue, bool skipKeys = false)
        {
            // During deserialization both ends are restored from the stream, so no fixup is
            // applied.
            if (IsDeserializing)
            {
                return;
            }
    
            // The charge is first removed from the old code's collection, and the Contains checks
            // keep it from being added twice.
            if (previousValue != null && previousValue.MiscCharges.Contains(this))
            {
                previousValue.MiscCharges.Remove(this);
            }
    
            if (InsuranceCode != null)
            {
                if (!InsuranceCode.MiscCharges.Contains(this))
                {
                    InsuranceCode.MiscCharges.Add(this);
                }
                // The foreign key follows the reference. When the reference is null, the key is
                // cleared unless skipKeys is true.
                InsuranceCodeId = InsuranceCode.Id;
            }
            else if (!skipKeys)
            {
                InsuranceCodeId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the reference is set back to the recorded original, the change is undone, so
                // the entry is dropped. Otherwise the previous reference is recorded as the
                // original.
                if (ChangeTracker.OriginalValues.ContainsKey("InsuranceCode")
                    && ChangeTracker.OriginalValues["InsuranceCode"] == InsuranceCode)
                {
                    ChangeTracker.OriginalValues.Remove("InsuranceCode");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("InsuranceCode", previousValue);
                }
                // A newly linked insurance code is brought under tracking so its own changes are
                // recorded.
                if (InsuranceCode != null && !InsuranceCode.ChangeTracker.ChangeTrackingEnabled)
                {
                    InsuranceCode.StartTracking();
                }
            }
        }

        #endregion

        #region Collection Fixup

        private void FixupTranzactions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Transaction item in e.NewItems)
                {
                    // An added transaction's back reference points here. With tracking on, the
                    // item also starts tracking and the addition is recorded.
                    item.MiscCharge = this;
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
                    // The back reference is cleared only if it still points here, so an item
                    // already moved to another charge keeps its new owner.
                    if (ReferenceEquals(item.MiscCharge, this))
                    {
                        item.MiscCharge = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }
        private void FixupMiscChargeGroupDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (MiscChargeGroupDetail item in e.NewItems)
                {
                    // Mirrors the transaction handling: set the back reference, start tracking the
                    // item, and record the addition.
                    item.MiscCharge = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("MiscChargeGroupDetails", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (MiscChargeGroupDetail item in e.OldItems)
                {
                    // Only a detail still owned by this charge has its back reference cleared
                    // before the removal is recorded.
                    if (ReferenceEquals(item.MiscCharge, this))
                    {
                        item.MiscCharge = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MiscChargeGroupDetails", item);
                    }
                }
            }
        }

        #endregion
    
        public int InsuranceCodeWrapper
        {
            // Exposes the nullable key as a plain int, with 0 meaning no insurance code: a null
            // key reads as 0, and writing 0 stores null. Example: setting 3 stores 3, and setting
            // 0 clears the key. Through the InsuranceCodeId setter, that also drops a linked
            // reference.
            get { return InsuranceCodeId ?? default(int); }
            set
            {
                InsuranceCodeId = (value == default(int)) ? (int?)null : value;
                // Raised in addition to the InsuranceCodeId notification, so bindings on either
                // name refresh.
                OnPropertyChanged("InsuranceCodeWrapper");
            }
        }

        public Money DefaultAmount 
        { 
            get 
            {
                // The stored decimal is converted to Money on each read. Writes keep only
                // value.Amount.
                return (Money)this.mscDefaultAmt;
            } 
            set 
            { 
                this.mscDefaultAmt = value.Amount;
                OnPropertyChanged("DefaultAmount");
            } 
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Each step goes through a collection handler or the InsuranceCode setter, so back
            // references and the InsuranceCodeId key are cleared along with the links.
            Tranzactions.Clear();
            InsuranceCode = null;
            MiscChargeGroupDetails.Clear();
        }
    }

    #endregion
}
