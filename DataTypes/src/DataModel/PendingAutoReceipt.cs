/*
 * Holds one pending automatic receipt row as a serializable, self-tracking entity and adds display
 * and eligibility logic for a selection list on top of it. Stored columns are properties whose
 * setters ignore unchanged values, refuse edits to key columns while tracking is on outside the
 * Added state, and all report through OnPropertyChanged, which marks the tracker Modified and
 * raises PropertyChanged. The internal par-prefixed columns feed public derived properties that
 * turn them into Money, enum values or fallbacks, alongside UI-only overrides for state,
 * description and messages. The expiration date and the deleted flag drive IsExpired, IsExpiring
 * and CanPost, which in turn decide the text of StateMessage and StatusMessage.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.ExtensionMethods;
    using Dorvolor.DataTypes.Enumerations;
    
    /// <summary>
    /// IsReference=true makes the data contract serializer keep object identity, so an instance
    /// referenced twice in one graph is written once and comes back as a single object.
    /// </summary>
    [DataContract(IsReference=true)]
    public class PendingAutoReceipt : IObjectWithChangeTracker, System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Every stored column repeats this setter pattern. An equal value returns early, so no
        /// event fires and the tracker state is untouched. On key columns such as this one, a
        /// different value throws InvalidOperationException while tracking is enabled and the state
        /// is anything but Added, so keys must be set before tracking starts or on a newly added
        /// entity.
        /// </summary>
        [DataMember]
        public System.DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                if (_date != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'Date' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _date = value;
                    OnPropertyChanged("Date");
                }
            }
        }
        private System.DateTime _date;
    
        /// <summary>
        /// Raw amount kept internal; the public Amount exposes it as Money. It is a key column and
        /// follows the same guard as Date.
        /// </summary>
        [DataMember]
        internal decimal parAmount
        {
            get
            {
                return _parAmount;
            }
            set
            {
                if (_parAmount != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'parAmount' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _parAmount = value;
                    OnPropertyChanged("parAmount");
                }
            }
        }
        private decimal _parAmount;
    
        [DataMember]
        public int PatientId
        {
            get
            {
                return _patientId;
            }
            set
            {
                if (_patientId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'PatientId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _patientId = value;
                    OnPropertyChanged("PatientId");
                }
            }
        }
        private int _patientId;
    
        [DataMember]
        public int ContractId
        {
            get
            {
                return _contractId;
            }
            set
            {
                if (_contractId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'ContractId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _contractId = value;
                    OnPropertyChanged("ContractId");
                }
            }
        }
        private int _contractId;
    
        /// <summary>
        /// Not a key column: the setter has no tracking guard and may change at any time, though
        /// the change still marks the entity Modified through OnPropertyChanged.
        /// </summary>
        [DataMember]
        public int ResponsiblePartyId
        {
            get
            {
                return _responsiblePartyId;
            }
            set
            {
                if (_responsiblePartyId != value)
                {
                    _responsiblePartyId = value;
                    OnPropertyChanged("ResponsiblePartyId");
                }
            }
        }
        private int _responsiblePartyId;
    
        [DataMember]
        public int OfficeId
        {
            get
            {
                return _officeId;
            }
            set
            {
                if (_officeId != value)
                {
                    _officeId = value;
                    OnPropertyChanged("OfficeId");
                }
            }
        }
        private int _officeId;
    
        [DataMember]
        public int OrthodontistId
        {
            get
            {
                return _orthodontistId;
            }
            set
            {
                if (_orthodontistId != value)
                {
                    _orthodontistId = value;
                    OnPropertyChanged("OrthodontistId");
                }
            }
        }
        private int _orthodontistId;
    
        /// <summary>
        /// Source for PatientLastName; this setter raises only PatientFullName, so a binding on
        /// PatientLastName gets no notification from it.
        /// </summary>
        [DataMember]
        public string PatientFullName
        {
            get
            {
                return _patientFullName;
            }
            set
            {
                if (_patientFullName != value)
                {
                    _patientFullName = value;
                    OnPropertyChanged("PatientFullName");
                }
            }
        }
        private string _patientFullName;
    
        [DataMember]
        public string BillingName
        {
            get
            {
                return _billingName;
            }
            set
            {
                if (_billingName != value)
                {
                    _billingName = value;
                    OnPropertyChanged("BillingName");
                }
            }
        }
        private string _billingName;
    
        /// <summary>
        /// Nullable column read by Balance with GetValueOrDefault, so null shows as zero.
        /// </summary>
        [DataMember]
        internal Nullable<decimal> parBalance
        {
            get
            {
                return _parBalance;
            }
            set
            {
                if (_parBalance != value)
                {
                    _parBalance = value;
                    OnPropertyChanged("parBalance");
                }
            }
        }
        private Nullable<decimal> _parBalance;
    
        /// <summary>
        /// Stored description, returned by Description only while no non-empty override is set
        /// there.
        /// </summary>
        [DataMember]
        internal string parDescription
        {
            get
            {
                return _parDescription;
            }
            set
            {
                if (_parDescription != value)
                {
                    _parDescription = value;
                    OnPropertyChanged("parDescription");
                }
            }
        }
        private string _parDescription;
    
        [DataMember]
        public int AutoReceiptDetailId
        {
            get
            {
                return _autoReceiptDetailId;
            }
            set
            {
                if (_autoReceiptDetailId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'AutoReceiptDetailId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _autoReceiptDetailId = value;
                    OnPropertyChanged("AutoReceiptDetailId");
                }
            }
        }
        private int _autoReceiptDetailId;
    
        /// <summary>
        /// Numeric state column cast to AutoReceiptState by AutoReceiptDetailState when no override
        /// is set; it is a key column guarded like Date.
        /// </summary>
        [DataMember]
        internal int parASTid
        {
            get
            {
                return _parASTid;
            }
            set
            {
                if (_parASTid != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'parASTid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _parASTid = value;
                    OnPropertyChanged("parASTid");
                }
            }
        }
        private int _parASTid;
    
        [DataMember]
        public int TransactionAccountId
        {
            get
            {
                return _transactionAccountId;
            }
            set
            {
                if (_transactionAccountId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'TransactionAccountId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _transactionAccountId = value;
                    OnPropertyChanged("TransactionAccountId");
                }
            }
        }
        private int _transactionAccountId;
    
        /// <summary>
        /// Null means no expiration date, and then IsExpired and IsExpiring both return false.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> PaymentExpirationDate
        {
            get
            {
                return _paymentExpirationDate;
            }
            set
            {
                if (_paymentExpirationDate != value)
                {
                    _paymentExpirationDate = value;
                    OnPropertyChanged("PaymentExpirationDate");
                }
            }
        }
        private Nullable<System.DateTime> _paymentExpirationDate;
    
        [DataMember]
        public string Phase
        {
            get
            {
                return _phase;
            }
            set
            {
                if (_phase != value)
                {
                    _phase = value;
                    OnPropertyChanged("Phase");
                }
            }
        }
        private string _phase;
    
        [DataMember]
        public Nullable<int> PaymentOnFileId
        {
            get
            {
                return _paymentOnFileId;
            }
            set
            {
                if (_paymentOnFileId != value)
                {
                    _paymentOnFileId = value;
                    OnPropertyChanged("PaymentOnFileId");
                }
            }
        }
        private Nullable<int> _paymentOnFileId;
    
        /// <summary>
        /// Cast straight to AutoReceiptMode by AutoReceiptMode with no range check, so a number
        /// outside the enum still yields an enum value.
        /// </summary>
        [DataMember]
        internal int parARMid
        {
            get
            {
                return _parARMid;
            }
            set
            {
                if (_parARMid != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'parARMid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _parARMid = value;
                    OnPropertyChanged("parARMid");
                }
            }
        }
        private int _parARMid;
    
        /// <summary>
        /// Null is read as false by CanPost and StatusMessage, so only an explicit true blocks
        /// posting.
        /// </summary>
        [DataMember]
        public Nullable<bool> PaymentOnFileIsDeleted
        {
            get
            {
                return _paymentOnFileIsDeleted;
            }
            set
            {
                if (_paymentOnFileIsDeleted != value)
                {
                    _paymentOnFileIsDeleted = value;
                    OnPropertyChanged("PaymentOnFileIsDeleted");
                }
            }
        }
        private Nullable<bool> _paymentOnFileIsDeleted;
    
        /// <summary>
        /// String key compared with !=, which is ordinal and case-sensitive, so changing only the
        /// letter case counts as a change and hits the key guard.
        /// </summary>
        [DataMember]
        public string ReceiptType
        {
            get
            {
                return _receiptType;
            }
            set
            {
                if (_receiptType != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'ReceiptType' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _receiptType = value;
                    OnPropertyChanged("ReceiptType");
                }
            }
        }
        private string _receiptType;
    
        [DataMember]
        public int AutoReceiptId
        {
            get
            {
                return _autoReceiptId;
            }
            set
            {
                if (_autoReceiptId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'AutoReceiptId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _autoReceiptId = value;
                    OnPropertyChanged("AutoReceiptId");
                }
            }
        }
        private int _autoReceiptId;
    
        /// <summary>
        /// Null becomes zero through AmountDue.
        /// </summary>
        [DataMember]
        internal Nullable<decimal> parAmountDue
        {
            get
            {
                return _parAmountDue;
            }
            set
            {
                if (_parAmountDue != value)
                {
                    _parAmountDue = value;
                    OnPropertyChanged("parAmountDue");
                }
            }
        }
        private Nullable<decimal> _parAmountDue;
    
        [DataMember]
        public int DaysPastDue
        {
            get
            {
                return _daysPastDue;
            }
            set
            {
                if (_daysPastDue != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'DaysPastDue' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _daysPastDue = value;
                    OnPropertyChanged("DaysPastDue");
                }
            }
        }
        private int _daysPastDue;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Every setter in the class ends here, including the UI-only derived ones. Reading
        /// ChangeTracker creates a tracker if none exists. An entity in Added or Deleted keeps that
        /// state; any other state becomes Modified, and then subscribers receive the property name.
        /// Because IsSelected and IsProcessing also call this, ticking a row or flagging it as
        /// processing marks the entity Modified too.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Unlike OnPropertyChanged, this leaves the tracker state alone and only raises the event.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        // INotifyPropertyChanged Members
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        /// <summary>
        /// Null until the first handler subscribes, which is why both raise methods check it before
        /// invoking.
        /// </summary>
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        
        // IObjectWithChangeTracker Members
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            // Created on first access, so setters and OnPropertyChanged work even when no tracker
            // was assigned or deserialized; the new tracker is hooked to HandleObjectStateChanging
            // at once.
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Moves the subscription from the old tracker to the new one, so a replaced tracker
            // stops calling back and the handler stays attached to one tracker; after a null value
            // the next get creates a fresh tracker.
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
    
        #region ChangeTracking Methods
        
        /// <summary>
        /// A move to Deleted triggers ClearNavigationProperties; any other new state is ignored.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks below; protected so
        /// derived types can read it.
        /// </summary>
        protected bool IsDeserializing
        {
            get;
            private set;
        }

        /// <summary>
        /// Called by the data contract serializer before any member is read.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Runs after all members are restored. It switches tracking on, so from here on key
            // setters throw unless the state is Added.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Empty here; virtual so a derived type can clear related objects when the entity moves to
        /// Deleted.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion

        #endregion

        #region Derived Properties

        /// <summary>
        /// parAmount converts to Money implicitly; read-only, so amount edits go through parAmount.
        /// </summary>
        public Money Amount
        {
            get { return parAmount; }
        }

        /// <summary>
        /// A null parAmountDue becomes zero, so a missing amount due reads the same as zero.
        /// </summary>
        public Money AmountDue
        {
            get { return parAmountDue.GetValueOrDefault(); }
        }

        public AutoReceiptState AutoReceiptDetailState
        {
            // Returns the override once one is set, otherwise parASTid cast to the enum. The
            // setter stores only the override and never writes parASTid, and it always raises
            // StateMessage as well because StateMessage reads this property.
            get { return _autoReceiptDetailState ?? (AutoReceiptState)parASTid; }
            set 
            { 
                _autoReceiptDetailState = value;
                this.OnPropertyChanged("AutoReceiptDetailState");
                this.OnPropertyChanged("StateMessage");
            }
        }
        /// <summary>
        /// Null means no override. The setter takes a non-nullable value, so once set the override
        /// cannot be cleared back to null through the property.
        /// </summary>
        private AutoReceiptState? _autoReceiptDetailState = null;

        public AutoReceiptMode AutoReceiptMode
        {
            get { return (AutoReceiptMode)parARMid; }
        }

        public Money Balance
        {
            get { return parBalance.GetValueOrDefault(); }
        }

        public bool CanPost
        {
            // Posting is allowed only while the payment on file is neither expired nor flagged
            // deleted.
            get { return !IsExpired && !PaymentOnFileIsDeleted.GetValueOrDefault(); }
        }

        public string Description
        {
            get 
            {
                // A non-empty override wins. Setting Description to null or an empty string makes
                // the getter fall back to parDescription again.
                if (!string.IsNullOrEmpty(_description)) { return _description; }
                return parDescription;
            }
            set 
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }
        private string _description;

        public bool IsExpired
        {
            get
            {
                // Compares calendar dates only: an expiration dated today is not yet expired, and
                // one dated yesterday is.
                return PaymentExpirationDate != null && PaymentExpirationDate.Value.Date < DateTime.Today;
            }
        }

        public bool IsExpiring
        {
            get
            {
                // Missing or already expired dates return false first, so IsExpired and IsExpiring
                // are never both true.
                if (PaymentExpirationDate == null || IsExpired) { return false; }
                // TotalDays includes the stored time of day. For today D, an expiration at D+44
                // 12:00 gives 44.5 and is expiring, while D+45 00:00 gives exactly 45 and is not.
                double daysUntilExpiration = PaymentExpirationDate.Value.Subtract(DateTime.Today).TotalDays;
                return daysUntilExpiration < 45;
            }
        }

        public bool IsProcessing
        {
            get { return _isProcessing; }
            set
            {
                // No equality check: every assignment raises IsProcessing and StateMessage and
                // marks the entity Modified, even when the value is unchanged.
                _isProcessing = value;
                this.OnPropertyChanged("IsProcessing");
                this.OnPropertyChanged("StateMessage");
            }
        }
        private bool _isProcessing;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Also has no equality check, so each assignment notifies and marks the entity
                // Modified.
                _isSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }
        private bool _isSelected;

        public string StateMessage
        {
            get 
            {
                // The checks run in priority order: explicit override, then CanPost, then
                // processing, then the stored or overridden state. A row that cannot post shows
                // the cannot-process text even while processing or completed, and a state other
                // than Declined, Completed or Active yields an empty string.
                if (_stateMessage.HasContent()) { return _stateMessage; }
                if (!this.CanPost) { return "Cannot process."; }
                if (this.IsProcessing) { return "Processing..."; }
                if (this.AutoReceiptDetailState == AutoReceiptState.Declined) { return "Previously Declined."; }
                if (this.AutoReceiptDetailState == AutoReceiptState.Completed) { return "Completed."; }
                if (this.AutoReceiptDetailState == AutoReceiptState.Active) { return "Ready."; }
                return string.Empty;
            }
            set { _stateMessage = value; this.OnPropertyChanged("StateMessage"); }
        }
        private string _stateMessage;
        
        public string StatusMessage
        {
            get
            {
                // The order matters. IsExpiring is false for expired dates, and the deleted
                // warning is reached only when the date is neither expired nor expiring, so a
                // deleted payment that is also expiring shows only the expiry warning.
                if (_statusMessage.HasContent()) { return _statusMessage; }
                if (this.IsExpired) { return "Payment on file is expired.  Cannot process auto receipt."; }
                if (this.IsExpiring) { return "Warning: Payment on file expires soon."; }
                if (this.PaymentOnFileIsDeleted.GetValueOrDefault()) { return "Payment on file is deleted.  A new form of payment must be selected."; }
                return string.Empty;
            }
            set
            {
                _statusMessage = value;
                this.OnPropertyChanged("StatusMessage");
            }
        }
        private string _statusMessage;

        public string PatientLastName
        {
            get
            {
                // Null, empty or whitespace-only names return an empty string before any index
                // arithmetic.
                if (string.IsNullOrWhiteSpace(this.PatientFullName)) { return string.Empty; }
                // A person's FirstName can change at will but their LastName is unlikely to be changed more than three times throughout their life.
                // Therefore it is safer to return the last name to show in summary screens than it is to display the full name.
                int lastSpace = Math.Max(0, this.PatientFullName.LastIndexOf(' '));
                // For Ann Marie Lee the last space is at index 9, so Substring(9, 4) gives a space
                // plus Lee, trimmed to Lee. With no space, LastIndexOf returns -1, which is
                // clamped to 0, so the whole name comes back trimmed. A trailing space leaves an
                // empty last word.
                return this.PatientFullName.Substring(lastSpace, this.PatientFullName.Length - lastSpace).Trim();
            }
        }

        #endregion
    }
}
