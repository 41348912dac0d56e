/*
 * Holds one electronic funds transfer record as a data-contract entity. It lists the Transaction
 * and BulkPayment entities linked to it through two trackable collections. Scalar setters raise
 * PropertyChanged and mark the ObjectChangeTracker as Modified. Adding an item to either
 * collection points that item's EftDetail here, and removing it clears that link if it still
 * points here. Fixups are skipped while deserializing. OnDeserializedMethod then switches tracking
 * on, after which replacing a collection throws and a move to Deleted empties both collections.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference=true keeps shared Transaction and BulkPayment objects as single references when
    /// the serializer writes this graph, including the back-links to this object.
    /// </summary>
    [KnownType(typeof(BulkPayment))]
    [KnownType(typeof(Transaction))]
    [DataContract(IsReference=true)]
    public class EftDetail: INotifyPropertyChanged, IObjectWithChangeTracker
    {
        /// <summary>
        /// Id is the key: with tracking on, changing it throws unless the object is still Added.
        /// </summary>
        [DataMember]
        public Int32 Id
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
        private Int32 _id;
        /// <summary>
        /// Each scalar setter ignores an equal value, so re-assigning the same masked number or
        /// status never marks the object Modified. Any real change goes through OnPropertyChanged.
        /// </summary>
        [DataMember]
        public string MaskedRoutingNumber
        {
            get { return _maskedRoutingNumber; }
            set
            {
                if (_maskedRoutingNumber != value)
                {
                    _maskedRoutingNumber = value;
                    OnPropertyChanged("MaskedRoutingNumber");
                }
            }
        }
        private string _maskedRoutingNumber;
        [DataMember]
        public string MaskedAccountNumber
        {
            get { return _maskedAccountNumber; }
            set
            {
                if (_maskedAccountNumber != value)
                {
                    _maskedAccountNumber = value;
                    OnPropertyChanged("MaskedAccountNumber");
                }
            }
        }
        private string _maskedAccountNumber;
        /// <summary>
        /// The nullable comparison treats null and a value as different, so setting a date over
        /// null, or null over a date, is always reported.
        /// </summary>
        [DataMember]
        public Nullable<DateTimeOffset> SettlementDate
        {
            get { return _settlementDate; }
            set
            {
                if (_settlementDate != value)
                {
                    _settlementDate = value;
                    OnPropertyChanged("SettlementDate");
                }
            }
        }
        private Nullable<DateTimeOffset> _settlementDate;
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
        public string Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        private string _status;
        [DataMember]
        public bool IsProcessed
        {
            get { return _isProcessed; }
            set
            {
                if (_isProcessed != value)
                {
                    _isProcessed = value;
                    OnPropertyChanged("IsProcessed");
                }
            }
        }
        private bool _isProcessed;
    
        /// <summary>
        /// The getter creates the collection on first read, so callers never get null. Replacing
        /// the collection is refused once tracking is on. Before that, the FixupTranzactions
        /// handler is moved to the new instance so that only the current collection drives fixups.
        /// </summary>
        [DataMember]
        public TrackableCollection<Transaction> Tranzactions
        {
            get
            {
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
                    OnNavigationPropertyChanged("Tranzactions");
                }
            }
        }
        private TrackableCollection<Transaction> _tranzactions;

        /// <summary>
        /// Same lifecycle as Tranzactions, with FixupBulkPayments as the handler.
        /// </summary>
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

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
    
        /// <summary>
        /// An Unchanged object turns Modified on any scalar edit. Added and Deleted states are
        /// kept.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Collection replacements only notify listeners. The fixup handlers record collection
        /// edits in the tracker instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    
        #region ChangeTracking
        #region ChangeTracking
    
        /// <summary>
        /// The getter creates a tracker on first use, so the property is never null when read. The
        /// setter moves the state-change subscription to the new tracker.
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
    
        /// <summary>
        /// When the object is about to become Deleted, both collections are emptied so that the
        /// linked items no longer point here.
        /// </summary>
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion
    
        /// <summary>
        /// Set to true only during serialization. While it is true, both collection handlers return
        /// at once.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Runs after every member is filled in. Turning tracking on here means any edit made after
        /// loading is recorded.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Clearing goes through the collections' own change events, so any fixup they raise runs
        /// as it would for a normal removal.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Tranzactions.Clear();
            BulkPayments.Clear();
        }
        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Adding a Transaction sets its EftDetail to this object. Its tracking is started if this
        /// object tracks, and the addition is recorded under "Tranzactions". Removing one clears
        /// EftDetail only if it still points here, and records the removal.
        /// </summary>
        private void FixupTranzactions(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems.Cast<Transaction>())
                {
                    // Assigning the back-reference runs that Transaction's own setter, which keeps
                    // its side of the link in step.
                    item.EftDetail = this;
    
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
                foreach (var item in e.OldItems.Cast<Transaction>())
                {
                    // A Transaction already moved to another EftDetail keeps that link.
                    if (ReferenceEquals(item.EftDetail, this))
                    {
                        item.EftDetail = null;
                    }
    
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupTranzactions for BulkPayment items, recorded under the "BulkPayments"
        /// key.
        /// </summary>
        private void FixupBulkPayments(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems.Cast<BulkPayment>())
                {
                    item.EftDetail = this;
    
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("BulkPayments", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems.Cast<BulkPayment>())
                {
                    // A BulkPayment already moved to another EftDetail keeps its new owner.
                    if (ReferenceEquals(item.EftDetail, this))
                    {
                        item.EftDetail = null;
                    }
    
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("BulkPayments", item);
                    }
                }
            }
        }

        #endregion

    }
}
