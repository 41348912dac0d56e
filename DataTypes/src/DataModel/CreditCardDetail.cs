/*
 * Holds the result fields of one card payment as a self-tracking entity that records its own edits
 * in an ObjectChangeTracker and keeps its Transaction and BulkPayment children pointing back at
 * it. Each scalar setter writes only when the value differs, then calls OnPropertyChanged, which
 * moves the tracker to Modified unless the state is Added or Deleted, and raises PropertyChanged.
 * The collection handlers set an added child's CreditCardDetail to this entity, start that child's
 * tracking and record the addition while tracking is on; on removal they clear the child's
 * back-reference only if it still points here. While the data contract serializer is filling the
 * object, the handlers are skipped, and tracking is switched on once it finishes. The getters and
 * setters at the end expose the internal ccd-prefixed fields as Money, DateTime? and enum values.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;


namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// The KnownType attributes let the data contract serializer resolve the Transaction and
    /// BulkPayment objects reached through the collections. IsReference=true keeps object identity,
    /// so the cycle between this entity and its children's back-references is written once rather
    /// than followed without end.
    /// </summary>
    [KnownType(typeof(Transaction))]
    [DataContract(IsReference=true)]
    [KnownType(typeof(BulkPayment))]
    public class CreditCardDetail : IObjectWithChangeTracker, INotifyPropertyChanged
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
                    // Once tracking is on, the key may change only while the entity is Added. In
                    // any other state the setter throws before writing, so _id keeps its old
                    // value.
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
        public bool IsManuallyEntered
        {
            get { return _isManuallyEntered; }
            set
            {
                // Comparing before writing means that assigning the current value raises no event
                // and leaves the tracker state alone. Strings compare by value here, so an equal
                // but separate string instance is also ignored.
                if (_isManuallyEntered != value)
                {
                    _isManuallyEntered = value;
                    OnPropertyChanged("IsManuallyEntered");
                }
            }
        }
        private bool _isManuallyEntered;
    
        [DataMember]
        public string ApprovalCode
        {
            get { return _approvalCode; }
            set
            {
                if (_approvalCode != value)
                {
                    _approvalCode = value;
                    OnPropertyChanged("ApprovalCode");
                }
            }
        }
        private string _approvalCode;
    
        [DataMember]
        public string AVSResult
        {
            get { return _aVSResult; }
            set
            {
                if (_aVSResult != value)
                {
                    _aVSResult = value;
                    OnPropertyChanged("AVSResult");
                }
            }
        }
        private string _aVSResult;
    
        [DataMember]
        public string CVV2Result
        {
            get { return _cVV2Result; }
            set
            {
                if (_cVV2Result != value)
                {
                    _cVV2Result = value;
                    OnPropertyChanged("CVV2Result");
                }
            }
        }
        private string _cVV2Result;
    
        [DataMember]
        public string CardHolderName
        {
            get { return _cardHolderName; }
            set
            {
                if (_cardHolderName != value)
                {
                    _cardHolderName = value;
                    OnPropertyChanged("CardHolderName");
                }
            }
        }
        private string _cardHolderName;
    
        [DataMember]
        public string MaskedCardNumber
        {
            get { return _maskedCardNumber; }
            set
            {
                if (_maskedCardNumber != value)
                {
                    _maskedCardNumber = value;
                    OnPropertyChanged("MaskedCardNumber");
                }
            }
        }
        private string _maskedCardNumber;
    
        [DataMember]
        public string CardType
        {
            get { return _cardType; }
            set
            {
                if (_cardType != value)
                {
                    _cardType = value;
                    OnPropertyChanged("CardType");
                }
            }
        }
        private string _cardType;
    
        [DataMember]
        public string Expiration
        {
            get { return _expiration; }
            set
            {
                if (_expiration != value)
                {
                    _expiration = value;
                    OnPropertyChanged("Expiration");
                }
            }
        }
        private string _expiration;
    
        [DataMember]
        public Nullable<System.DateTimeOffset> SettlementDate
        {
            get { return _settlementDate; }
            set
            {
                // With lifted nullable comparison, null against null counts as equal and null
                // against any date counts as different. Setting null twice therefore notifies only
                // once.
                if (_settlementDate != value)
                {
                    _settlementDate = value;
                    OnPropertyChanged("SettlementDate");
                }
            }
        }
        private Nullable<System.DateTimeOffset> _settlementDate;
    
        [DataMember]
        public string ProcessorId
        {
            get { return _processorId; }
            set
            {
                if (_processorId != value)
                {
                    _processorId = value;
                    OnPropertyChanged("ProcessorId");
                }
            }
        }
        private string _processorId;
    
        [DataMember]
        public string Details
        {
            get { return _details; }
            set
            {
                if (_details != value)
                {
                    _details = value;
                    OnPropertyChanged("Details");
                }
            }
        }
        private string _details;
    
        /// <summary>
        /// Internal but still a DataMember, so it is serialized. Callers outside the assembly reach
        /// it only as Money through AttemptedAmount.
        /// </summary>
        [DataMember]
        internal Nullable<decimal> ccdAttemptedAmount
        {
            get { return _ccdAttemptedAmount; }
            set
            {
                if (_ccdAttemptedAmount != value)
                {
                    _ccdAttemptedAmount = value;
                    OnPropertyChanged("ccdAttemptedAmount");
                }
            }
        }
        private Nullable<decimal> _ccdAttemptedAmount;
    
        [DataMember]
        public bool ccdIsPartialApproval
        {
            // The setter is public but the getter is internal, so outside code can write this flag
            // but can read it only through IsPartialPayment.
            internal get { return _ccdIsPartialApproval; }
            set
            {
                if (_ccdIsPartialApproval != value)
                {
                    _ccdIsPartialApproval = value;
                    OnPropertyChanged("ccdIsPartialApproval");
                }
            }
        }
        private bool _ccdIsPartialApproval;
    
        [DataMember]
        internal decimal ccdCardBalance
        {
            get { return _ccdCardBalance; }
            set
            {
                if (_ccdCardBalance != value)
                {
                    _ccdCardBalance = value;
                    OnPropertyChanged("ccdCardBalance");
                }
            }
        }
        private decimal _ccdCardBalance;
    
        /// <summary>
        /// Stores the integer value of CreditCardTransactionType and is read and written by that
        /// property's cast.
        /// </summary>
        [DataMember]
        internal int ccdCCTid
        {
            get { return _ccdCCTid; }
            set
            {
                if (_ccdCCTid != value)
                {
                    _ccdCCTid = value;
                    OnPropertyChanged("ccdCCTid");
                }
            }
        }
        private int _ccdCCTid;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public TrackableCollection<Transaction> Tranzactions
        {
            get
            {
                // Created lazily, with FixupTranzactions attached, so even the first Add made
                // through the getter sets the child's back-reference.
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
                    // The whole collection cannot be swapped while tracking is on. When tracking
                    // is off, the handler is moved from the old collection to the new one, so the
                    // old collection no longer drives fixup for this entity.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled"); 
                    }
    
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged -= FixupTranzactions;
                    }
                    _tranzactions = value;
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged += FixupTranzactions;
                    }
                    // Unlike scalar changes, swapping a collection only raises PropertyChanged and
                    // does not mark the entity Modified.
                    OnNavigationPropertyChanged("Tranzactions");
                }
            }
        }
        private TrackableCollection<Transaction> _tranzactions;
    
        [DataMember]
        public TrackableCollection<BulkPayment> BulkPayments
        {
            get
            {
                if (_bulkPayments == null)
                {
                    _bulkPayments = new TrackableCollection<BulkPayment>();
                    _bulkPayments.CollectionChanged += FixupBulkPayments;
                }
                return _bulkPayments;
            }
            set
            {
                if (!ReferenceEquals(_bulkPayments, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled"); 
                    }
    
                    if (_bulkPayments != null)
                    {
                        _bulkPayments.CollectionChanged -= FixupBulkPayments;
                    }
                    _bulkPayments = value;
                    if (_bulkPayments != null)
                    {
                        _bulkPayments.CollectionChanged += FixupBulkPayments;
                    }
                    OnNavigationPropertyChanged("BulkPayments");
                }
            }
        }
        private TrackableCollection<BulkPayment> _bulkPayments;

        #endregion

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // State rules: Added and Deleted stay as they are, and any other state becomes
            // Modified. This runs whether or not ChangeTrackingEnabled is set.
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
        /// <summary>
        /// The explicit add and remove accessors forward to the private _propertyChanged field,
        /// which is what OnPropertyChanged and OnNavigationPropertyChanged invoke.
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
    
        private ObjectChangeTracker _changeTracker;
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is built on first access with the state handler attached. If it is
                // set to null, the next read creates a fresh tracker.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is detached from the old tracker before the swap, so an old
                // tracker's state changes can no longer clear this entity's collections.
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
            // Only a change to Deleted acts here: both collections are emptied through
            // ClearNavigationProperties, and every other state change is ignored.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While this flag is true, both fixup handlers return at once. Children filled in by
            // the serializer are therefore not reassigned or recorded as additions.
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking starts only after the whole graph has been read, so changes made by the
            // serializer itself are not recorded as edits.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Reading through the properties rather than the fields creates empty collections if
            // they are null, so Clear never runs on null.
            Tranzactions.Clear();
            BulkPayments.Clear();
        }

        #endregion

        #region Association Fixup
    
        private void FixupTranzactions(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Returns before touching NewItems or OldItems, so nothing is fixed up during
            // deserialization.
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Transaction item in e.NewItems)
                {
                    // The back-reference is set even when tracking is off, so the in-memory graph
                    // stays consistent either way.
                    item.CreditCardDetail = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Adding an untracked child to a tracked parent starts tracking on the
                        // child, so its later edits are recorded too.
                        if (item.ChangeTracker.ChangeTrackingEnabled == false)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Tranzactions", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Transaction item in e.OldItems)
                {
                    // A child that already points at another CreditCardDetail keeps that link.
                    // Only a reference to this entity is cleared.
                    if (ReferenceEquals(item.CreditCardDetail, this))
                    {
                        item.CreditCardDetail = null;
                    }
                    // The removal is still recorded when the back-reference was left alone,
                    // because the item did leave this collection.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }
    
        private void FixupBulkPayments(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Mirrors FixupTranzactions for BulkPayment children, under the same deserialization
            // guard and tracking rules.
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (BulkPayment item in e.NewItems)
                {
                    item.CreditCardDetail = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (item.ChangeTracker.ChangeTrackingEnabled == false)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("BulkPayments", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (BulkPayment item in e.OldItems)
                {
                    // As with Tranzactions, a payment that has been moved to another card detail
                    // keeps its new link.
                    if (ReferenceEquals(item.CreditCardDetail, this))
                    {
                        item.CreditCardDetail = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("BulkPayments", item);
                    }
                }
            }
        }

        #endregion

        public CreditCardDetail()
        {
            // This goes through the ccdCCTid setter, so it raises a change and touches the tracker
            // state only if Purchase's integer value is not the int default of 0.
            CreditCardTransactionType = CreditCardTransactionType.Purchase;
        }

        #region Getter/Setters
        public DateTime? ExpirationDate
        {
            get
            {
                // Parsed from the Expiration string on every read. There is no DataMember, so the
                // parsed date itself is never serialized.
                return Expiration.ToCreditCardExpirationDate();
            }
        }

        public bool IsPartialPayment
        {
            get
            {
                // Any one of the three sources is enough. For example, with AttemptedAmount null
                // and the flag false, setting PartialApprovalAmount alone makes this true.
                return (PartialApprovalAmount != null || ccdAttemptedAmount != null || ccdIsPartialApproval);
            }
        }

        /// <summary>
        /// Plain auto-property: no DataMember, so it is lost on serialization, and setting it
        /// raises no change event even though it affects IsPartialPayment.
        /// </summary>
        public Money? PartialApprovalAmount { get; set; }

        public Money? AttemptedAmount
        {
            get
            {
                // The local copy shadows the property of the same name. A stored 12.50m comes back
                // as (Money)12.50m, and null stays a null Money?.
                decimal? ccdAttemptedAmount = this.ccdAttemptedAmount;
                return ccdAttemptedAmount == null ? (Money?) null : (Money) ccdAttemptedAmount.GetValueOrDefault();
            }

            set
            {
                // Stores only the Amount, so any other data in the Money value is dropped. The
                // inner setter has already raised ccdAttemptedAmount when the value differed.
                ccdAttemptedAmount = value == null ? (decimal?)null : value.Value.Amount;
                // These two notifications run even when the amount did not change, so assigning
                // the same value still marks an Unchanged entity Modified.
                OnPropertyChanged("AttemptedAmount");
                OnPropertyChanged("IsPartialPayment");
            }
        }

        public Money CardBalance
        {
            // Not nullable, so an unset balance reads as Money built from 0.
            get { return (Money) ccdCardBalance; }
            set
            {
                ccdCardBalance = value.Amount;
                // Like AttemptedAmount, this always notifies and marks the entity Modified, even
                // when value.Amount equals the stored balance.
                OnPropertyChanged("CardBalance");
            }
        }

        public CreditCardTransactionType CreditCardTransactionType
        {
            // A plain cast with no range check. An integer that matches no enum member is returned
            // as an undefined CreditCardTransactionType value.
            get { return (CreditCardTransactionType) ccdCCTid; }
            set { ccdCCTid = (int) value; }
        }
        #endregion

    }
}
