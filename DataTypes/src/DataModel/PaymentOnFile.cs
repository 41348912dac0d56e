/*
 * Defines a serializable payment-on-file entity that keeps its foreign keys, its navigation
 * references and the inverse collections on related objects in step, while an attached
 * ObjectChangeTracker records state and original values. Scalar setters raise PropertyChanged
 * through OnPropertyChanged, which also moves the tracker to Modified. Navigation setters call a
 * Fixup method that moves this object between the related objects' collections, copies the related
 * Id into the matching key, and records or cancels the original value. Setting a key that no
 * longer matches the loaded reference clears that reference, which in turn runs its fixup. During
 * data contract deserialization the fixups are skipped, and tracking is switched on once
 * deserialization ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Validation;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference=true makes the serializer write a shared object once and refer back to it, which
    /// the two-way links between this entity and its related objects need; the KnownType list names
    /// the related types that can appear in the serialized graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(BaseAddress))]
    [KnownType(typeof(ResponsiblePartyModel))]
    [KnownType(typeof(AutoReceiptModel))]
    [KnownType(typeof(PaymentAccountModel))]
    [KnownType(typeof(Operator))]
    public class PaymentOnFile : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo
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
                    // Once tracking is on, the key may change only while the object is in the
                    // Added state; a tracked Unchanged, Modified or Deleted object throws instead
                    // of taking the new Id.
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
        public int ResponsiblePartyId
        {
            get { return _responsiblePartyId; }
            set
            {
                if (_responsiblePartyId != value)
                {
                    // The old key is handed to the tracker before it is overwritten, so the
                    // tracker can report the value the entity had before the edit.
                    ChangeTracker.RecordOriginalValue("ResponsiblePartyId", _responsiblePartyId);
                    // While deserializing, keys and references are filled in member by member, so
                    // the mismatch check is skipped to avoid dropping a reference that belongs
                    // with the incoming key.
                    if (!IsDeserializing)
                    {
                        // A loaded ResParty whose Id no longer matches is dropped so key and
                        // reference never disagree; the null assignment runs FixupResParty, which
                        // removes this object from that party's PaymentOnFiles.
                        if (ResParty != null && ResParty.Id != value)
                        {
                            ResParty = null;
                        }
                    }
                    _responsiblePartyId = value;
                    OnPropertyChanged("ResponsiblePartyId");
                }
            }
        }
        private int _responsiblePartyId;

        [DataMember]
        public int AccountId
        {
            get { return _accountId; }
            set
            {
                if (_accountId != value)
                {
                    ChangeTracker.RecordOriginalValue("AccountId", _accountId);
                    if (!IsDeserializing)
                    {
                        // Same rule as ResponsiblePartyId: an account whose Id differs from the
                        // new key is detached, and its fixup takes this object out of the
                        // account's PaymentOnFiles.
                        if (TranzactionAccount != null && TranzactionAccount.Id != value)
                        {
                            TranzactionAccount = null;
                        }
                    }
                    _accountId = value;
                    OnPropertyChanged("AccountId");
                }
            }
        }
        private int _accountId;

        [DataMember]
        public string BillingName
        {
            get { return _billingName; }
            set
            {
                // Plain scalar members like this one only compare, store and raise; they record no
                // original value, but OnPropertyChanged still marks a tracked Unchanged object
                // Modified.
                if (_billingName != value)
                {
                    _billingName = value;
                    OnPropertyChanged("BillingName");
                }
            }
        }
        private string _billingName;

        [DataMember]
        public Nullable<int> AddressId
        {
            get { return _addressId; }
            set
            {
                if (_addressId != value)
                {
                    ChangeTracker.RecordOriginalValue("AddressId", _addressId);
                    if (!IsDeserializing)
                    {
                        // Example: with _addressId 3 and Address.Id 3, setting 5 clears Address;
                        // FixupAddress then sets AddressId to null, which stores null, and control
                        // returns here to store 5, so the key ends at 5 with no reference.
                        if (Address != null && Address.Id != value)
                        {
                            Address = null;
                        }
                    }
                    _addressId = value;
                    OnPropertyChanged("AddressId");
                }
            }
        }
        private Nullable<int> _addressId;

        [DataMember]
        public Nullable<System.DateTime> ExpirationDate
        {
            get { return _expirationDate; }
            set
            {
                if (_expirationDate != value)
                {
                    _expirationDate = value;
                    OnPropertyChanged("ExpirationDate");
                }
            }
        }
        private Nullable<System.DateTime> _expirationDate;

        [DataMember]
        public string ProcessorToken
        {
            get { return _processorToken; }
            set
            {
                if (_processorToken != value)
                {
                    _processorToken = value;
                    OnPropertyChanged("ProcessorToken");
                }
            }
        }
        private string _processorToken;

        [DataMember]
        public string ProcessorExtraField1
        {
            get { return _processorExtraField1; }
            set
            {
                if (_processorExtraField1 != value)
                {
                    _processorExtraField1 = value;
                    OnPropertyChanged("ProcessorExtraField1");
                }
            }
        }
        private string _processorExtraField1;

        [DataMember]
        public string ProcessorExtraField2
        {
            get { return _processorExtraField2; }
            set
            {
                if (_processorExtraField2 != value)
                {
                    _processorExtraField2 = value;
                    OnPropertyChanged("ProcessorExtraField2");
                }
            }
        }
        private string _processorExtraField2;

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
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (_isDeleted != value)
                {
                    _isDeleted = value;
                    OnPropertyChanged("IsDeleted");
                }
            }
        }
        private bool _isDeleted;

        [DataMember]
        public string MaskedAccount
        {
            get { return _maskedAccount; }
            set
            {
                if (_maskedAccount != value)
                {
                    _maskedAccount = value;
                    OnPropertyChanged("MaskedAccount");
                }
            }
        }
        private string _maskedAccount;

        /// <summary>
        /// Internal serialized backing for BillingPhone; the public setter strips the number before
        /// it lands here, while deserialization writes it directly.
        /// </summary>
        [DataMember]
        internal string pofBillingPhone
        {
            get { return _pofBillingPhone; }
            set
            {
                if (_pofBillingPhone != value)
                {
                    _pofBillingPhone = value;
                    OnPropertyChanged("pofBillingPhone");
                }
            }
        }
        private string _pofBillingPhone;

        [DataMember]
        public string MaskedAccount2
        {
            get { return _maskedAccount2; }
            set
            {
                if (_maskedAccount2 != value)
                {
                    _maskedAccount2 = value;
                    OnPropertyChanged("MaskedAccount2");
                }
            }
        }
        private string _maskedAccount2;

        [DataMember]
        public int Flags
        {
            get { return _flags; }
            set
            {
                if (_flags != value)
                {
                    _flags = value;
                    OnPropertyChanged("Flags");
                }
            }
        }
        private int _flags;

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

        [DataMember]
        public Nullable<int> EntryOperatorId
        {
            get { return _entryOperatorId; }
            set
            {
                if (_entryOperatorId != value)
                {
                    ChangeTracker.RecordOriginalValue("EntryOperatorId", _entryOperatorId);
                    if (!IsDeserializing)
                    {
                        // An Operator whose Id differs from the new EntryOperatorId is detached
                        // before the key is stored, the same key and reference rule as the other
                        // foreign keys.
                        if (this.Operator != null && this.Operator.Id != value)
                        {
                            this.Operator = null;
                        }
                    }
                    _entryOperatorId = value;
                    OnPropertyChanged("EntryOperatorId");
                }
            }
        }
        private Nullable<int> _entryOperatorId;

        #endregion

        #region Navigation Properties

        [DataMember]
        public BaseAddress Address
        {
            get { return _address; }
            set
            {
                // Reference equality decides whether anything changed, so assigning a different
                // instance with the same Id still runs the fixup.
                if (!ReferenceEquals(_address, value))
                {
                    var previousValue = _address;
                    _address = value;
                    // The previous value is passed along because FixupAddress has to remove this
                    // object from the old address's PaymentsOnFile.
                    FixupAddress(previousValue);
                    // The navigation event leaves tracker state alone; the key update inside the
                    // fixup is what marks the object Modified.
                    OnNavigationPropertyChanged("Address");
                }
            }
        }
        private BaseAddress _address;

        [DataMember]
        public ResponsiblePartyModel ResParty
        {
            get { return _resParty; }
            set
            {
                if (!ReferenceEquals(_resParty, value))
                {
                    var previousValue = _resParty;
                    _resParty = value;
                    FixupResParty(previousValue);
                    OnNavigationPropertyChanged("ResParty");
                }
            }
        }
        private ResponsiblePartyModel _resParty;

        [DataMember]
        public TrackableCollection<AutoReceiptModel> AutoReceipts
        {
            get
            {
                // Created on first read and wired to FixupAutoReceipts, so adding to the returned
                // collection sets each receipt's back reference.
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
                    // Replacing the whole collection is refused while tracking, since the swap
                    // would bypass the per-item addition and removal records that
                    // FixupAutoReceipts makes.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }

                    if (_autoReceipts != null)
                    {
                        // The handler moves from the old collection to the new one so only the
                        // current collection drives fixups.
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

        [DataMember]
        public PaymentAccountModel TranzactionAccount
        {
            get { return _tranzactionAccount; }
            set
            {
                if (!ReferenceEquals(_tranzactionAccount, value))
                {
                    var previousValue = _tranzactionAccount;
                    _tranzactionAccount = value;
                    FixupTranzactionAccount(previousValue);
                    OnNavigationPropertyChanged("TranzactionAccount");
                }
            }
        }
        private PaymentAccountModel _tranzactionAccount;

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

        #endregion 

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Any scalar change moves an Unchanged object to Modified; Added and Deleted are kept
            // so a new object is still inserted and a deleted one still deleted.
            if(ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified; 
            }
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises the event without touching tracker state; the indexer uses it for Error for that
        /// reason.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region ChangeTracking
        
        ObjectChangeTracker _changeTracker;

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on demand so every setter, including ones called before tracking starts,
                // has a tracker to record into.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Swapping trackers moves the state-changing handler, so only the attached tracker
                // can trigger ClearNavigationProperties.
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

        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // When the object is marked Deleted its references and receipts are released, which
            // through the fixups removes it from related collections.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }


        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Set before the serializer fills members so setters and fixups leave the incoming
            // values and links untouched.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // A deserialized object starts tracked, so later edits are recorded against the values
            // that arrived.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Each null assignment runs the matching fixup, and clearing AutoReceipts goes through its
        /// collection change handler.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Address = null;
            ResParty = null;
            AutoReceipts.Clear();
            TranzactionAccount = null;
            Operator = null;
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// skipKeys lets a caller clear the reference while leaving AddressId as it is; without it
        /// a null Address also sets AddressId to null.
        /// </summary>
        private void FixupAddress(BaseAddress previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The Contains check lets this run when the old address has already dropped this
            // object.
            if (previousValue != null && previousValue.PaymentsOnFile.Contains(this))
            {
                previousValue.PaymentsOnFile.Remove(this);
            }

            if (Address != null)
            {
                // The Contains guard stops a second entry when the address side has already added
                // this object.
                if (!Address.PaymentsOnFile.Contains(this))
                {
                    Address.PaymentsOnFile.Add(this);
                }

                // Copying the Id through the AddressId setter records the old key and marks the
                // object Modified.
                AddressId = Address.Id;                
            }
            else if (!skipKeys)
            {
                AddressId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new reference equals the recorded original the change has been undone, so
                // the entry is removed; otherwise the previous reference is passed to
                // RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("Address")
                    && (ChangeTracker.OriginalValues["Address"] == Address))
                {
                    ChangeTracker.OriginalValues.Remove("Address");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Address", previousValue);
                }
                // A newly attached address starts tracking too, so its own later edits are
                // recorded.
                if (Address != null && !Address.ChangeTracker.ChangeTrackingEnabled)
                {
                    Address.StartTracking();
                }
            }
        }

        private void FixupResParty(ResponsiblePartyModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.PaymentOnFiles.Contains(this))
            {
                previousValue.PaymentOnFiles.Remove(this);
            }

            // There is no else branch: ResponsiblePartyId is a non-nullable int, so clearing
            // ResParty leaves the old key in place.
            if (ResParty != null)
            {
                if (!ResParty.PaymentOnFiles.Contains(this))
                {
                    ResParty.PaymentOnFiles.Add(this);
                }

                ResponsiblePartyId = ResParty.Id;                
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ResParty")
                    && (ChangeTracker.OriginalValues["ResParty"] == ResParty))
                {
                    ChangeTracker.OriginalValues.Remove("ResParty");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ResParty", previousValue);
                }
                if (ResParty != null && !ResParty.ChangeTracker.ChangeTrackingEnabled)
                {
                    ResParty.StartTracking();
                }
            }
        }

        private void FixupTranzactionAccount(PaymentAccountModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.PaymentOnFiles.Contains(this))
            {
                previousValue.PaymentOnFiles.Remove(this);
            }

            // As with ResParty, AccountId is a non-nullable int, so a null TranzactionAccount
            // leaves the key unchanged.
            if (TranzactionAccount != null)
            {
                if (!TranzactionAccount.PaymentOnFiles.Contains(this))
                {
                    TranzactionAccount.PaymentOnFiles.Add(this);
                }

                AccountId = TranzactionAccount.Id;                
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TranzactionAccount")
                    && (ChangeTracker.OriginalValues["TranzactionAccount"] == TranzactionAccount))
                {
                    ChangeTracker.OriginalValues.Remove("TranzactionAccount");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TranzactionAccount", previousValue);
                }
                if (TranzactionAccount != null && !TranzactionAccount.ChangeTracker.ChangeTrackingEnabled)
                {
                    TranzactionAccount.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupAddress, with EntryOperatorId as the nullable key that a null
        /// Operator clears unless skipKeys is true.
        /// </summary>
        private void FixupOperator(Operator previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.PaymentOnFiles.Contains(this))
            {
                previousValue.PaymentOnFiles.Remove(this);
            }

            if (Operator != null)
            {
                if (!Operator.PaymentOnFiles.Contains(this))
                {
                    Operator.PaymentOnFiles.Add(this);
                }

                EntryOperatorId = Operator.Id;                
            }
            else if (!skipKeys)
            {
                EntryOperatorId = null;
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
        /// Handles additions and removals on AutoReceipts, setting or clearing each receipt's back
        /// reference and recording the change when tracking is on.
        /// </summary>
        private void FixupAutoReceipts(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (AutoReceiptModel item in e.NewItems)
                {
                    // Assigning the back reference lets the receipt's own fixup keep its side in
                    // step with this collection.
                    item.PaymentOnFile = this;

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The receipt is tracked before its addition is recorded, so its own
                        // changes are tracked as well.
                        ChangeTracker.RecordAdditionToCollectionProperties("AutoReceipts", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (AutoReceiptModel item in e.OldItems)
                {
                    // The back reference is cleared only if the receipt still points here; a
                    // receipt already moved to another payment on file keeps its new owner.
                    if (ReferenceEquals(item.PaymentOnFile, this))
                    {
                        item.PaymentOnFile = null;
                    }

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("AutoReceipts", item);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Property returns true if this a credit card payment account. 
        /// Payment accounts that have an Expiration Date are credit card accounts.
        /// </summary>
        public bool IsCreditCardAccount
        {
            get { return ExpirationDate.HasValue; }
        }

        /// <summary>
        /// Property returns true if this payment account is expired. 
        /// Only payment accounts that have an Expiration Date can expire.
        /// </summary>
        public bool IsExpired 
        {
            get
            {
                // Only date parts are compared with the local current date, so an expiration
                // falling on today is not yet expired while one on yesterday is; without an
                // ExpirationDate it never expires.
                return ExpirationDate.HasValue ? ExpirationDate.Value.Date < DateTime.Now.Date : false;
            }
        }

        [DataMember]
        public string AccountType
        {
            get { return _accountType; }
            set
            {
                // There is no equality check, so every assignment raises the event and marks a
                // tracked Unchanged object Modified, even when the value is the same.
                _accountType = value;
                OnPropertyChanged("AccountType");
            }
        }
        private string _accountType;
        
        /// <summary>
        /// Property for storing additional data.  This value is not stored in the database
        /// </summary>
        public Object Tag { get; set; }

        /// <summary>
        /// POF Description should look like "Description - Exp. 01/2018. (Billing Name)"
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Example: Description "Card", an ExpirationDate in March of year yyyy and BillingName
            // "Billing Dept" give "Card - Exp. 03/yyyy. (Billing Dept)"; a null Description and
            // blank name give " - Exp. 03/yyyy.".
            string desc = Description != null ? Description : string.Empty;
            string exp = ExpirationDate != null ? string.Format(" - Exp. {0:MM/yyyy}.", ExpirationDate.Value) : string.Empty;
            string billingName = string.IsNullOrWhiteSpace(BillingName) ? string.Empty : string.Format(" ({0})", BillingName);
            return string.Format("{0}{1}{2}", desc, exp, billingName);
        }


        /// <summary>
        /// Holds the latest message for each column that failed a check in the indexer, keyed by
        /// column name.
        /// </summary>
        private Dictionary<string, string> _errorMessages;

        private Dictionary<string, string> ErrorMessages
        {
            get
            {
                if(_errorMessages == null)
                {
                    _errorMessages = new Dictionary<string, string>();
                }

                return _errorMessages;
            }
        }

        public string Error
        {
            get
            {
                // Returns whichever stored message the dictionary enumerates first, or an empty
                // string when no column currently has an error.
                return ErrorMessages.Count > 0 ? ErrorMessages.First().Value : string.Empty;
            }
        }

        /// <summary>
        /// BillingPhone - Returns the stripped phone number, if the phone number is empty/blank returns the original value
        /// </summary>
        public string BillingPhone
        {
            get
            {
                // Reads strip again, so a value written unstripped by deserialization is still
                // returned stripped; a blank value is returned exactly as stored.
                return !string.IsNullOrWhiteSpace(pofBillingPhone)? pofBillingPhone.ToStrippedPhoneNumber() : pofBillingPhone;
            }
            set
            {
                // Blank input is stored as given, so null, empty and whitespace stay distinct; any
                // other input is stripped before it reaches the tracked backing property.
                pofBillingPhone = string.IsNullOrWhiteSpace(value) ? value : value.ToStrippedPhoneNumber();
            }
        }

        /// <summary>
        /// Return IDataErrorInfo error string.
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public string this[string columnName]
        {
            get
            {
                // Columns other than the three checked below leave error null, and that null is
                // what the indexer returns for them.
                string error = null;
                if (columnName == "BillingPhone")
                {
                    // The validator receives IsCreditCardAccount, so its rule can depend on
                    // whether an ExpirationDate is set.
                    error = PhoneWithAreaCodeValidation.Validate(BillingPhone, this.IsCreditCardAccount);
                }
                if(columnName == "Description")
                {
                    error = Description.HasContent() ? string.Empty : "Description cannot be blank";
                }
                if(columnName == "BillingName")
                {
                    error = BillingName.HasContent() ? string.Empty : "Billing name cannot be blank";
                }
                

                // A message with content is stored for the column so Error reflects the latest
                // check; otherwise the column's stored entry, if any, is dropped.
                if (error.HasContent())
                {
                    ErrorMessages[columnName] = error;
                }
                else if (ErrorMessages.ContainsKey(columnName))
                {
                    ErrorMessages.Remove(columnName);
                }

                // Raising the change lets bound views re-read Error after each check. It leaves
                // the tracked state as it is.
                OnNavigationPropertyChanged("Error");

                // Callers get an empty string for a passing Description or BillingName check, not
                // null.
                return error;
            }
        }

    }
}
