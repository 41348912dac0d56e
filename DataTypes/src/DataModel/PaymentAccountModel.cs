/*
 * Holds one payment account record as a serializable entity that tracks its own changes and keeps
 * both ends of each relationship in step. Scalar setters ignore equal values, raise
 * PropertyChanged, and through OnPropertyChanged move the attached ObjectChangeTracker to Modified
 * unless it is Added or Deleted. The Office and Orthodontist references and the lazily created
 * TrackableCollection properties pass every change to a Fixup method. That method updates the
 * other object's back reference or list, syncs the matching foreign key id, and, once tracking is
 * on, records originals, additions and removals. The deserialization callbacks suspend every fixup
 * while the serializer rebuilds the graph and then switch tracking on, and a change to the Deleted
 * state empties every navigation property.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference=true makes DataContractSerializer write each instance once and refer back to it
    /// afterwards. The cycles this class forms, such as an account inside an office's
    /// TranzactionAccounts or a contract pointing back through TranzactionAccount, therefore
    /// serialize without endless recursion and come back as shared instances. The KnownType list
    /// lets the serializer accept the related types wherever they appear in the graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(OrthoBancCredential))]
    [KnownType(typeof(Contract))]
    [KnownType(typeof(Office))]
    [KnownType(typeof(Orthodontist))]
    [KnownType(typeof(PaymentOnFile))]
    [KnownType(typeof(Transaction))]
    [KnownType(typeof(BulkPayment))]
    [KnownType(typeof(AutoReceiptModel))]
    [KnownType(typeof(OrthoBancLink))]
    public class PaymentAccountModel : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is the object's key. Once tracking is enabled, the setter throws for any new value
        /// unless the tracker state is Added, so untracked or newly added objects can take any Id.
        /// Assigning the current value is a no-op and never throws, because the equality check runs
        /// first.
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
        /// A plain scalar: a change only notifies and marks the object Modified. Unlike OfficeId
        /// and OrthodontistId, it records no original value in the tracker.
        /// </summary>
        [DataMember]
        public int tacTRTid
        {
            get { return _tacTRTid; }
            set
            {
                if (_tacTRTid != value)
                {
                    _tacTRTid = value;
                    OnPropertyChanged("tacTRTid");
                }
            }
        }
        private int _tacTRTid;
    
        /// <summary>
        /// Foreign key paired with the Office reference. The setter records the old key as an
        /// original value and then drops a loaded Office whose Id disagrees with the new key, so
        /// the id and the reference never point at different offices.
        /// </summary>
        [DataMember]
        public Nullable<int> OfficeId
        {
            get { return _officeId; }
            set
            {
                if (_officeId != value)
                {
                    ChangeTracker.RecordOriginalValue("OfficeId", _officeId);
                    // While deserializing, values read from the stream are stored as given, and
                    // the reference the serializer restores is left untouched.
                    if (!IsDeserializing)
                    {
                        // Trace: Office has Id 5 and OfficeId is 5, then 7 is assigned. Office
                        // becomes null, and FixupOffice sets OfficeId to null through this same
                        // setter. The outer call then resumes and stores 7, so the key ends at 7
                        // with no Office loaded. Assigning 5 in that state stops at the first
                        // equality check.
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
        private Nullable<int> _officeId;
    
        /// <summary>
        /// Foreign key paired with the Orthodontist reference, following the same rules as
        /// OfficeId. The old key is recorded, and a loaded Orthodontist with a different Id is
        /// dropped before the new key is stored.
        /// </summary>
        [DataMember]
        public Nullable<int> OrthodontistId
        {
            get { return _orthodontistId; }
            set
            {
                if (_orthodontistId != value)
                {
                    ChangeTracker.RecordOriginalValue("OrthodontistId", _orthodontistId);
                    if (!IsDeserializing)
                    {
                        // Setting Orthodontist to null runs FixupOrthodontist, which re-enters
                        // this setter with null. The outer assignment below runs last, so the
                        // requested value is what remains.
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
        private Nullable<int> _orthodontistId;
    
        /// <summary>
        /// A plain text field. The string != operator compares contents, so assigning equal text in
        /// a new string instance raises no event and leaves the tracker state alone.
        /// </summary>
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
    
        /// <summary>
        /// Same plain-scalar rules as Description: it notifies and marks Modified on real changes
        /// only, with no original value kept.
        /// </summary>
        [DataMember]
        public string DefaultReceiptDescription
        {
            get { return _defaultReceiptDescription; }
            set
            {
                if (_defaultReceiptDescription != value)
                {
                    _defaultReceiptDescription = value;
                    OnPropertyChanged("DefaultReceiptDescription");
                }
            }
        }
        private string _defaultReceiptDescription;
    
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
        /// A string scalar kept as given. No validation or normalisation happens here, so any text,
        /// including null, is accepted.
        /// </summary>
        [DataMember]
        public string tacAccountType
        {
            get { return _tacAccountType; }
            set
            {
                if (_tacAccountType != value)
                {
                    _tacAccountType = value;
                    OnPropertyChanged("tacAccountType");
                }
            }
        }
        private string _tacAccountType;
    
        /// <summary>
        /// Held as a byte, not a bool. Any change from one byte value to another notifies and marks
        /// Modified, and the setter puts no limit on the range.
        /// </summary>
        [DataMember]
        public byte tacInactive
        {
            get { return _tacInactive; }
            set
            {
                if (_tacInactive != value)
                {
                    _tacInactive = value;
                    OnPropertyChanged("tacInactive");
                }
            }
        }
        private byte _tacInactive;
    
        /// <summary>
        /// Another byte flag with the same setter rules as tacInactive. Nothing in this class reads
        /// it or enforces it.
        /// </summary>
        [DataMember]
        public byte tacIsReadOnly
        {
            get { return _tacIsReadOnly; }
            set
            {
                if (_tacIsReadOnly != value)
                {
                    _tacIsReadOnly = value;
                    OnPropertyChanged("tacIsReadOnly");
                }
            }
        }
        private byte _tacIsReadOnly;
    
        /// <summary>
        /// An integer scalar with no range check here. Negative values and zero are stored like any
        /// other.
        /// </summary>
        [DataMember]
        public int Priority
        {
            get { return _priority; }
            set
            {
                if (_priority != value)
                {
                    _priority = value;
                    OnPropertyChanged("Priority");
                }
            }
        }
        private int _priority;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// On first read, the getter creates an empty collection and hooks FixupContracts, so it
        /// never returns null and every later Add or Remove passes through the fixup.
        /// </summary>
        [DataMember]
        public TrackableCollection<Contract> Contracts
        {
            get
            {
                if (_contracts == null)
                {
                    _contracts = new TrackableCollection<Contract>();
                    _contracts.CollectionChanged += FixupContracts;
                }
                return _contracts;
            }
            // Replacing the whole collection is allowed only while tracking is off, because a swap
            // raises no CollectionChanged and so would record no per-item additions or removals.
            // The old collection is unhooked so it stops editing this account. Assigning null is
            // accepted, and the next read then builds a fresh empty collection.
            set
            {
                if (!ReferenceEquals(_contracts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged -= FixupContracts;
                    }
                    _contracts = value;
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged += FixupContracts;
                    }
                    OnNavigationPropertyChanged("Contracts");
                }
            }
        }
        private TrackableCollection<Contract> _contracts;
    
        /// <summary>
        /// The reference comparison makes reassigning the same instance a no-op. The field is
        /// updated before FixupOffice runs, and the previous value is passed in so the fixup can
        /// take this account out of the old office's list.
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
                    // OnNavigationPropertyChanged only notifies listeners. The relationship change
                    // reaches the tracker through FixupOffice, not through a Modified state.
                    OnNavigationPropertyChanged("Office");
                }
            }
        }
        private Office _office;
    
        /// <summary>
        /// Works like Office: the same-instance check comes first, then the field update, then
        /// FixupOrthodontist with the old value, and a notification last.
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
        /// Same lazy creation and setter guard as Contracts. Items added or removed here are
        /// handled by FixupPaymentOnFiles.
        /// </summary>
        [DataMember]
        public TrackableCollection<PaymentOnFile> PaymentOnFiles
        {
            get
            {
                if (_paymentOnFiles == null)
                {
                    _paymentOnFiles = new TrackableCollection<PaymentOnFile>();
                    _paymentOnFiles.CollectionChanged += FixupPaymentOnFiles;
                }
                return _paymentOnFiles;
            }
            set
            {
                if (!ReferenceEquals(_paymentOnFiles, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_paymentOnFiles != null)
                    {
                        _paymentOnFiles.CollectionChanged -= FixupPaymentOnFiles;
                    }
                    _paymentOnFiles = value;
                    if (_paymentOnFiles != null)
                    {
                        _paymentOnFiles.CollectionChanged += FixupPaymentOnFiles;
                    }
                    OnNavigationPropertyChanged("PaymentOnFiles");
                }
            }
        }
        private TrackableCollection<PaymentOnFile> _paymentOnFiles;
    
        /// <summary>
        /// Same pattern as Contracts, but for Transaction items, with FixupTranzactions keeping
        /// each item's TranzactionAccount in step.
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
        /// Same pattern as Contracts, with FixupBulkPayments attached to every collection this
        /// property holds.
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
    
        /// <summary>
        /// Same pattern as Contracts, for AutoReceiptModel items handled by FixupAutoReceipts.
        /// </summary>
        [DataMember]
        public TrackableCollection<AutoReceiptModel> AutoReceipts
        {
            get
            {
                if (_autoReceipts == null)
                {
                    _autoReceipts = new TrackableCollection<AutoReceiptModel>();
                    _autoReceipts.CollectionChanged += FixupAutoReceipts;
                }
                return _autoReceipts;
            }
            set
            {
                if (!ReferenceEquals(_autoReceipts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_autoReceipts != null)
                    {
                        _autoReceipts.CollectionChanged -= FixupAutoReceipts;
                    }
                    _autoReceipts = value;
                    if (_autoReceipts != null)
                    {
                        _autoReceipts.CollectionChanged += FixupAutoReceipts;
                    }
                    OnNavigationPropertyChanged("AutoReceipts");
                }
            }
        }
        private TrackableCollection<AutoReceiptModel> _autoReceipts;
    
        /// <summary>
        /// Same pattern as Contracts, for OrthoBancLink items handled by FixupOrthoBancLinks.
        /// </summary>
        [DataMember]
        public TrackableCollection<OrthoBancLink> OrthoBancLinks
        {
            get
            {
                if (_orthoBancLinks == null)
                {
                    _orthoBancLinks = new TrackableCollection<OrthoBancLink>();
                    _orthoBancLinks.CollectionChanged += FixupOrthoBancLinks;
                }
                return _orthoBancLinks;
            }
            set
            {
                if (!ReferenceEquals(_orthoBancLinks, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orthoBancLinks != null)
                    {
                        _orthoBancLinks.CollectionChanged -= FixupOrthoBancLinks;
                    }
                    _orthoBancLinks = value;
                    if (_orthoBancLinks != null)
                    {
                        _orthoBancLinks.CollectionChanged += FixupOrthoBancLinks;
                    }
                    OnNavigationPropertyChanged("OrthoBancLinks");
                }
            }
        }
        private TrackableCollection<OrthoBancLink> _orthoBancLinks;
    
        /// <summary>
        /// The first of two OrthoBancCredential collections. Its fixup keeps each item's
        /// TranzactionAccount pointing here.
        /// </summary>
        [DataMember]
        public TrackableCollection<OrthoBancCredential> OrthoBancCredentials
        {
            get
            {
                if (_orthoBancCredentials == null)
                {
                    _orthoBancCredentials = new TrackableCollection<OrthoBancCredential>();
                    _orthoBancCredentials.CollectionChanged += FixupOrthoBancCredentials;
                }
                return _orthoBancCredentials;
            }
            set
            {
                if (!ReferenceEquals(_orthoBancCredentials, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orthoBancCredentials != null)
                    {
                        _orthoBancCredentials.CollectionChanged -= FixupOrthoBancCredentials;
                    }
                    _orthoBancCredentials = value;
                    if (_orthoBancCredentials != null)
                    {
                        _orthoBancCredentials.CollectionChanged += FixupOrthoBancCredentials;
                    }
                    OnNavigationPropertyChanged("OrthoBancCredentials");
                }
            }
        }
        private TrackableCollection<OrthoBancCredential> _orthoBancCredentials;
    
        /// <summary>
        /// The second OrthoBancCredential collection. Its fixup writes TranzactionAccount1 instead
        /// of TranzactionAccount, so one credential can belong to this list and to
        /// OrthoBancCredentials independently, whether on the same account or on different ones.
        /// </summary>
        [DataMember]
        public TrackableCollection<OrthoBancCredential> OrthoBancCredentials1
        {
            get
            {
                if (_orthoBancCredentials1 == null)
                {
                    _orthoBancCredentials1 = new TrackableCollection<OrthoBancCredential>();
                    _orthoBancCredentials1.CollectionChanged += FixupOrthoBancCredentials1;
                }
                return _orthoBancCredentials1;
            }
            set
            {
                if (!ReferenceEquals(_orthoBancCredentials1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orthoBancCredentials1 != null)
                    {
                        _orthoBancCredentials1.CollectionChanged -= FixupOrthoBancCredentials1;
                    }
                    _orthoBancCredentials1 = value;
                    if (_orthoBancCredentials1 != null)
                    {
                        _orthoBancCredentials1.CollectionChanged += FixupOrthoBancCredentials1;
                    }
                    OnNavigationPropertyChanged("OrthoBancCredentials1");
                }
            }
        }
        private TrackableCollection<OrthoBancCredential> _orthoBancCredentials1;

        #endregion

        #region ChangeTracking
    
        #region INotifyPropertyChanged
    
        /// <summary>
        /// Every scalar setter calls this. Added and Deleted states are kept, so a new object stays
        /// pending insertion and a deleted one stays deleted. Any other state becomes Modified.
        /// ChangeTrackingEnabled is not checked here, and reading ChangeTracker creates a tracker
        /// if none exists yet.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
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
        /// Used for references and collections. It only raises the event and never changes the
        /// tracker state, because those changes are recorded through the Fixup methods.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Explicit accessors forward handlers to the private backing event. Both notification
        /// methods raise that event, so subscribers see scalar and navigation changes alike.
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
        private event PropertyChangedEventHandler _propertyChanged;
        #endregion INotifyPropertyChanged
    
        #region ObjectWithChangeTracker
    
        /// <summary>
        /// The tracker is serialized with the object, so its state and recorded values travel with
        /// it. The getter creates one lazily and subscribes HandleObjectStateChanging.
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
            // The subscription moves with the tracker, so only the current tracker's state changes
            // can clear navigation properties. Setting null is allowed, and the next read then
            // creates a fresh tracker.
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
    
        #endregion

        /// <summary>
        /// When the tracker is about to enter Deleted, every relationship is cleared first. Through
        /// the fixups, related objects then lose their links to this account.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        #endregion ChangeTracking
    
        #region Association Fixup
    
        /// <summary>
        /// True only between the two serialization callbacks. Every Fixup method returns at once
        /// while it is set, and the foreign key setters then keep any loaded reference.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// DataContractSerializer calls this before it reads any member, so member setters that run
        /// during the read see IsDeserializing as true.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
        /// <summary>
        /// Runs after all members are read. Tracking is enabled only here, so values restored from
        /// the stream are not recorded as changes, while edits made afterwards are.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        /// <summary>
        /// Virtual, so a subclass can extend the clearing. Setting Office and Orthodontist to null
        /// runs their fixups, which take this account out of their TranzactionAccounts and null the
        /// keys. Each Clear then goes through that collection's own implementation and its
        /// CollectionChanged handler.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Contracts.Clear();
            Office = null;
            Orthodontist = null;
            PaymentOnFiles.Clear();
            Tranzactions.Clear();
            BulkPayments.Clear();
            AutoReceipts.Clear();
            OrthoBancLinks.Clear();
            OrthoBancCredentials.Clear();
            OrthoBancCredentials1.Clear();
        }
    
        /// <summary>
        /// Keeps Office, OfficeId and the office's TranzactionAccounts consistent after the Office
        /// setter has stored a new reference. The skipKeys parameter decides whether clearing the
        /// reference also clears the key.
        /// </summary>
        private void FixupOffice(Office previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            // The Contains check comes before Remove, so a previous office that no longer lists
            // this account is left as it is.
            if (previousValue != null && previousValue.TranzactionAccounts.Contains(this))
            {
                previousValue.TranzactionAccounts.Remove(this);
            }
    
            if (Office != null)
            {
                // The guard prevents this account from appearing twice in the new office's list
                // when it is already there.
                if (!Office.TranzactionAccounts.Contains(this))
                {
                    Office.TranzactionAccounts.Add(this);
                }
                // This goes through the OfficeId setter. Because Office.Id equals the new key,
                // that setter keeps the reference and only records the old key.
                OfficeId = Office.Id;
            }
            else if (!skipKeys)
            {
                // Reached only when skipKeys is false. With skipKeys true, the key stays while the
                // reference is null.
                OfficeId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Trace: the tracked Office starts as A. Changing it to B records A as the
                // original. Changing it back to A finds the recorded A equal to the current Office
                // and removes the entry, so the relationship no longer counts as changed.
                if (ChangeTracker.OriginalValues.ContainsKey("Office")
                    && ChangeTracker.OriginalValues["Office"] == Office)
                {
                    ChangeTracker.OriginalValues.Remove("Office");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Office", previousValue);
                }
                // Tracking spreads along the link: an Office newly attached to a tracked account
                // starts tracking too, so its own edits are recorded.
                if (Office != null && !Office.ChangeTracker.ChangeTrackingEnabled)
                {
                    Office.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirror of FixupOffice for Orthodontist and OrthodontistId. It updates the orthodontist's
        /// TranzactionAccounts list and records the previous orthodontist as the original value.
        /// </summary>
        private void FixupOrthodontist(Orthodontist previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.TranzactionAccounts.Contains(this))
            {
                previousValue.TranzactionAccounts.Remove(this);
            }
    
            if (Orthodontist != null)
            {
                if (!Orthodontist.TranzactionAccounts.Contains(this))
                {
                    Orthodontist.TranzactionAccounts.Add(this);
                }
                OrthodontistId = Orthodontist.Id;
            }
            else if (!skipKeys)
            {
                OrthodontistId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // As with Office, returning to the recorded original Orthodontist deletes the
                // original-value entry instead of recording a change.
                if (ChangeTracker.OriginalValues.ContainsKey("Orthodontist")
                    && ChangeTracker.OriginalValues["Orthodontist"] == Orthodontist)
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
        /// CollectionChanged handler for Contracts, attached by that property's getter or setter.
        /// It sets or clears each item's back reference and, when tracking is on, records the
        /// change under the name "Contracts".
        /// </summary>
        private void FixupContracts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Contract item in e.NewItems)
                {
                    // Every added contract is pointed at this account, even if it pointed at
                    // another account before.
                    item.TranzactionAccount = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked item starts tracking before its addition is recorded, so
                        // later edits to it are captured too.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Contracts", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Contract item in e.OldItems)
                {
                    // The back reference is cleared only if it still points here, so a contract
                    // that has already moved to another account stays attached to that account.
                    if (ReferenceEquals(item.TranzactionAccount, this))
                    {
                        item.TranzactionAccount = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Contracts", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Handler for PaymentOnFiles with the same rules as FixupContracts: added items point here
        /// and removed items are let go only if they still do.
        /// </summary>
        private void FixupPaymentOnFiles(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (PaymentOnFile item in e.NewItems)
                {
                    // Adding sets the item's TranzactionAccount to this account, and with tracking
                    // on the item starts tracking before the addition is recorded.
                    item.TranzactionAccount = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PaymentOnFiles", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (PaymentOnFile item in e.OldItems)
                {
                    if (ReferenceEquals(item.TranzactionAccount, this))
                    {
                        item.TranzactionAccount = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PaymentOnFiles", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Handler for Tranzactions with the same rules as FixupContracts. Additions and removals
        /// are recorded under the name "Tranzactions".
        /// </summary>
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
                    item.TranzactionAccount = this;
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
                    if (ReferenceEquals(item.TranzactionAccount, this))
                    {
                        item.TranzactionAccount = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Handler for BulkPayments with the same rules as FixupContracts, driving each
        /// BulkPayment's TranzactionAccount.
        /// </summary>
        private void FixupBulkPayments(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (BulkPayment item in e.NewItems)
                {
                    item.TranzactionAccount = this;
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
                foreach (BulkPayment item in e.OldItems)
                {
                    if (ReferenceEquals(item.TranzactionAccount, this))
                    {
                        item.TranzactionAccount = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("BulkPayments", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Handler for AutoReceipts with the same rules as FixupContracts. It does nothing while
        /// IsDeserializing is true.
        /// </summary>
        private void FixupAutoReceipts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (AutoReceiptModel item in e.NewItems)
                {
                    item.TranzactionAccount = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("AutoReceipts", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (AutoReceiptModel item in e.OldItems)
                {
                    if (ReferenceEquals(item.TranzactionAccount, this))
                    {
                        item.TranzactionAccount = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("AutoReceipts", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Handler for OrthoBancLinks with the same rules as FixupContracts, recording changes
        /// under the name "OrthoBancLinks".
        /// </summary>
        private void FixupOrthoBancLinks(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (OrthoBancLink item in e.NewItems)
                {
                    item.TranzactionAccount = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrthoBancLinks", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (OrthoBancLink item in e.OldItems)
                {
                    if (ReferenceEquals(item.TranzactionAccount, this))
                    {
                        item.TranzactionAccount = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrthoBancLinks", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Handler for OrthoBancCredentials. It drives each credential's TranzactionAccount and
        /// leaves TranzactionAccount1 alone.
        /// </summary>
        private void FixupOrthoBancCredentials(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (OrthoBancCredential item in e.NewItems)
                {
                    item.TranzactionAccount = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrthoBancCredentials", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (OrthoBancCredential item in e.OldItems)
                {
                    if (ReferenceEquals(item.TranzactionAccount, this))
                    {
                        item.TranzactionAccount = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrthoBancCredentials", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Handler for OrthoBancCredentials1. It follows the same steps as the other fixups but
        /// writes and checks TranzactionAccount1, so changes here never touch a credential's
        /// TranzactionAccount.
        /// </summary>
        private void FixupOrthoBancCredentials1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (OrthoBancCredential item in e.NewItems)
                {
                    item.TranzactionAccount1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrthoBancCredentials1", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (OrthoBancCredential item in e.OldItems)
                {
                    // Only a credential whose TranzactionAccount1 is still this account is
                    // cleared, which leaves its link through the other collection as it is.
                    if (ReferenceEquals(item.TranzactionAccount1, this))
                    {
                        item.TranzactionAccount1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrthoBancCredentials1", item);
                    }
                }
            }
        }

        #endregion
    }
}
