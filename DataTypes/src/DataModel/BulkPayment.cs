/*
 * Holds one bulk payment record for data contract serialization, with self-tracking change support
 * and UI change notification. Scalar key fields pair with navigation references (CreditCardDetail,
 * EftDetail, TranzactionAccount, ResParty), and the Fixup methods keep each pair and the related
 * object's BulkPayments collection in step. Changes go through the ObjectChangeTracker, which
 * records original values and collection edits and moves the object to Modified. While
 * IsDeserializing is set, the fixups and key checks are skipped so members can arrive in any
 * order. Amount and AmountRemaining expose the stored decimal as Money, net of unfrozen
 * transactions.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(CreditCardDetail))]
    [KnownType(typeof(Transaction))]
    [KnownType(typeof(PaymentAccountModel))]
    [KnownType(typeof(EftDetail))]
    [KnownType(typeof(ResponsiblePartyModel))]
    public class BulkPayment : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        private int _id;
        private DateTime? _operatorEntryDate;
        private int? _operatorEntryId;
        private DateTime? _date;
        private string _description;
        private decimal? _bpAmt;
        private int? _reportNumber;
        private int? _deletedReportNumber;
        private byte? _deleted;
        private int? _creditCardDetailId;
        private int? _eftDetailId;
        private int? _tranzactionAccountId;
        private int _depositReportNumber;
        private int? _resPartyId;
        private int? _depositOfficeId;
        private string _batchNumber;
        /// <summary>
        /// Created on first read of Tranzactions, which also subscribes FixupTranzactions, so the
        /// field can be null until then.
        /// </summary>
        private TrackableCollection<Transaction> _tranzactions;
        /// <summary>
        /// Each of these references pairs with an Id field above; the setters and fixups keep
        /// reference and key in agreement.
        /// </summary>
        private CreditCardDetail _creditCardDetail;
        private EftDetail _eftDetail;
        private PaymentAccountModel _tranzactionAccount;
        private ResponsiblePartyModel _resParty;

        [DataMember]
        public int Id
        {
            get
            {
                return this._id;
            }
            set
            {
                // Changing the key is allowed freely while tracking is off, but once tracking is
                // on only an Added object may change it, since a tracked existing row is
                // identified by this value.
                if (this._id != value)
                {
                    if (this.ChangeTracker.ChangeTrackingEnabled && this.ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    this._id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }

        [DataMember]
        public DateTime? OperatorEntryDate
        {
            get
            {
                return this._operatorEntryDate;
            }
            set
            {
                if (this._operatorEntryDate != value)
                {
                    this._operatorEntryDate = value;
                    this.OnPropertyChanged("OperatorEntryDate");
                }
            }
        }

        [DataMember]
        public int? OperatorEntryId
        {
            get
            {
                return this._operatorEntryId;
            }
            set
            {
                if (this._operatorEntryId != value)
                {
                    this._operatorEntryId = value;
                    this.OnPropertyChanged("OperatorEntryId");
                }
            }
        }

        [DataMember]
        public DateTime? Date
        {
            get
            {
                return this._date;
            }
            set
            {
                if (this._date != value)
                {
                    this._date = value;
                    this.OnPropertyChanged("Date");
                }
            }
        }

        [DataMember]
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string in a new
                // instance raises no change and leaves the state as is.
                if (this._description != value)
                {
                    this._description = value;
                    this.OnPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public decimal? bpAmt
        {
            get
            {
                return this._bpAmt;
            }
            set
            {
                // The lifted comparison treats null and 0 as different, so setting 0 over null
                // counts as a change and marks the object Modified.
                if (this._bpAmt != value)
                {
                    this._bpAmt = value;
                    this.OnPropertyChanged("bpAmt");
                }
            }
        }

        [DataMember]
        public int? ReportNumber
        {
            get
            {
                return this._reportNumber;
            }
            set
            {
                if (this._reportNumber != value)
                {
                    this._reportNumber = value;
                    this.OnPropertyChanged("ReportNumber");
                }
            }
        }

        [DataMember]
        public int? DeletedReportNumber
        {
            get
            {
                return this._deletedReportNumber;
            }
            set
            {
                if (this._deletedReportNumber != value)
                {
                    this._deletedReportNumber = value;
                    this.OnPropertyChanged("DeletedReportNumber");
                }
            }
        }

        [DataMember]
        public byte? Deleted
        {
            get
            {
                return this._deleted;
            }
            set
            {
                if (this._deleted != value)
                {
                    this._deleted = value;
                    this.OnPropertyChanged("Deleted");
                }
            }
        }

        [DataMember]
        public int? CreditCardDetailId
        {
            get
            {
                return this._creditCardDetailId;
            }
            set
            {
                if (this._creditCardDetailId != value)
                {
                    // The old key is recorded before anything else changes, so the tracker holds
                    // the value as it stood before this assignment.
                    this.ChangeTracker.RecordOriginalValue("CreditCardDetailId", this._creditCardDetailId);
                    if (!this.IsDeserializing)
                    {
                        if (this.CreditCardDetail != null && this.CreditCardDetail.Id != value)
                        {
                            this.CreditCardDetail = null;
                        }
                    }
                    this._creditCardDetailId = value;
                    this.OnPropertyChanged("CreditCardDetailId");
                }
            }
        }

        [DataMember]
        public int? EftDetailId
        {
            get
            {
                return this._eftDetailId;
            }
            set
            {
                if (this._eftDetailId != value)
                {
                    // Same order as CreditCardDetailId: record the old key, drop a mismatched
                    // EftDetail (which briefly nulls the key through its fixup), then store the
                    // new key.
                    this.ChangeTracker.RecordOriginalValue("EftDetailId", this._eftDetailId);
                    if (!this.IsDeserializing)
                    {
                        if (this.EftDetail != null && this.EftDetail.Id != value)
                        {
                            this.EftDetail = null;
                        }
                    }
                    this._eftDetailId = value;
                    this.OnPropertyChanged("EftDetailId");
                }
            }
        }

        [DataMember]
        public int? TranzactionAccountId
        {
            get
            {
                return this._tranzactionAccountId;
            }
            set
            {
                if (this._tranzactionAccountId != value)
                {
                    // Same order as the other keyed properties: record, clear a TranzactionAccount
                    // whose Id differs, then assign, so the clear's nested null is overwritten.
                    this.ChangeTracker.RecordOriginalValue("TranzactionAccountId", this._tranzactionAccountId);
                    if (!this.IsDeserializing)
                    {
                        if (this.TranzactionAccount != null && this.TranzactionAccount.Id != value)
                        {
                            this.TranzactionAccount = null;
                        }
                    }
                    this._tranzactionAccountId = value;
                    this.OnPropertyChanged("TranzactionAccountId");
                }
            }
        }

        [DataMember]
        public int DepositReportNumber
        {
            get
            {
                return this._depositReportNumber;
            }
            set
            {
                if (this._depositReportNumber != value)
                {
                    this._depositReportNumber = value;
                    this.OnPropertyChanged("DepositReportNumber");
                }
            }
        }

        [DataMember]
        public int? ResPartyId
        {
            get
            {
                return this._resPartyId;
            }
            set
            {
                if (this._resPartyId != value)
                {
                    // Same pattern for ResParty; the final assignment must come after the clear,
                    // since clearing the reference sets this key to null.
                    this.ChangeTracker.RecordOriginalValue("ResPartyId", this._resPartyId);
                    if (!this.IsDeserializing)
                    {
                        if (this.ResParty != null && this.ResParty.Id != value)
                        {
                            this.ResParty = null;
                        }
                    }
                    this._resPartyId = value;
                    this.OnPropertyChanged("ResPartyId");
                }
            }
        }

        [DataMember]
        public int? DepositOfficeId
        {
            get
            {
                return this._depositOfficeId;
            }
            set
            {
                if (this._depositOfficeId != value)
                {
                    this._depositOfficeId = value;
                    this.OnPropertyChanged("DepositOfficeId");
                }
            }
        }

        [DataMember]
        public string BatchNumber
        {
            get
            {
                return this._batchNumber;
            }
            set
            {
                if (this._batchNumber != value)
                {
                    this._batchNumber = value;
                    this.OnPropertyChanged("BatchNumber");
                }
            }
        }

        [DataMember]
        public TrackableCollection<Transaction> Tranzactions
        {
            get
            {
                // Lazy creation means reading Tranzactions never returns null, and the handler is
                // attached exactly where the collection is made.
                if (this._tranzactions == null)
                {
                    this._tranzactions = new TrackableCollection<Transaction>();
                    this._tranzactions.CollectionChanged += FixupTranzactions;
                }
                return this._tranzactions;
            }
            set
            {
                if (!ReferenceEquals(this._tranzactions, value))
                {
                    // Replacing the whole collection is refused while tracking is on, because the
                    // tracker has recorded additions and removals against the current instance.
                    if (this.ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (this._tranzactions != null)
                    {
                        // The handler moves from the old collection to the new one, so edits to a
                        // detached collection no longer touch this object.
                        this._tranzactions.CollectionChanged -= FixupTranzactions;
                    }
                    this._tranzactions = value;
                    if (this._tranzactions != null)
                    {
                        this._tranzactions.CollectionChanged += FixupTranzactions;
                    }
                    // Navigation changes only notify listeners; they do not move the object to
                    // Modified.
                    this.OnNavigationPropertyChanged("Tranzactions");
                }
            }
        }

        [DataMember]
        public CreditCardDetail CreditCardDetail
        {
            get
            {
                return this._creditCardDetail;
            }
            set
            {
                if (!ReferenceEquals(this._creditCardDetail, value))
                {
                    // The field is assigned before the fixup runs because the fixup reads
                    // CreditCardDetail to link the new value and set the key.
                    var previousValue = this._creditCardDetail;
                    this._creditCardDetail = value;
                    this.FixupCreditCardDetail(previousValue);
                    this.OnNavigationPropertyChanged("CreditCardDetail");
                }
            }
        }

        [DataMember]
        public EftDetail EftDetail
        {
            get
            {
                return this._eftDetail;
            }
            set
            {
                if (!ReferenceEquals(this._eftDetail, value))
                {
                    // Same order as CreditCardDetail: keep the old value, assign, then let
                    // FixupEftDetail unlink the old one and link the new one.
                    var previousValue = this._eftDetail;
                    this._eftDetail = value;
                    this.FixupEftDetail(previousValue);
                    this.OnNavigationPropertyChanged("EftDetail");
                }
            }
        }

        [DataMember]
        public PaymentAccountModel TranzactionAccount
        {
            get
            {
                return this._tranzactionAccount;
            }
            set
            {
                if (!ReferenceEquals(this._tranzactionAccount, value))
                {
                    // FixupTranzactionAccount needs both the previous value and the already
                    // assigned field to update both sides.
                    var previousValue = this._tranzactionAccount;
                    this._tranzactionAccount = value;
                    this.FixupTranzactionAccount(previousValue);
                    this.OnNavigationPropertyChanged("TranzactionAccount");
                }
            }
        }

        [DataMember]
        public ResponsiblePartyModel ResParty
        {
            get
            {
                return this._resParty;
            }
            set
            {
                if (!ReferenceEquals(this._resParty, value))
                {
                    // FixupResParty takes the old party to remove this payment from its
                    // BulkPayments.
                    var previousValue = this._resParty;
                    this._resParty = value;
                    this.FixupResParty(previousValue);
                    this.OnNavigationPropertyChanged("ResParty");
                }
            }
        }

        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Unchanged objects become Modified; Added and Deleted keep their state so inserts and
            // deletes are not downgraded. This method itself does not check ChangeTrackingEnabled.
            if (this.ChangeTracker.State != ObjectState.Added && this.ChangeTracker.State != ObjectState.Deleted)
            {
                this.ChangeTracker.State = ObjectState.Modified;
            }
            if (null != this._propertyChanged)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Unlike OnPropertyChanged this leaves ChangeTracker.State alone; reference changes are
        /// tracked through the original values recorded in the fixups.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (null != this._propertyChanged)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The public event forwards to the private _propertyChanged event so both notification
        /// methods can raise it directly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this._propertyChanged += value;
            }
            remove
            {
                this._propertyChanged -= value;
            }
        }

        private event PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Created lazily by the ChangeTracker getter, so any access, including from
        /// OnPropertyChanged, yields a tracker.
        /// </summary>
        private ObjectChangeTracker _changeTracker;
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
            // Swapping trackers moves the ObjectStateChanging subscription, so only the current
            // tracker can trigger ClearNavigationProperties.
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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Marking the object Deleted detaches every related object and transaction, removing
            // this payment from their collections.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks; fixups and key
        /// mismatch checks return early while it is set.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [global::System.Runtime.Serialization.OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            this.IsDeserializing = true;
        }

        /// <summary>
        /// Tracking is switched on once deserialization finishes, so after that Id can only change
        /// in the Added state and Tranzactions cannot be replaced.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            this.IsDeserializing = false;
            this.ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Each null assignment runs its fixup, which removes this payment from the related
        /// object's BulkPayments and nulls the matching key.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            this.Tranzactions.Clear();
            this.CreditCardDetail = null;
            this.EftDetail = null;
            this.TranzactionAccount = null;
            this.ResParty = null;
        }

        /// <summary>
        /// Keeps CreditCardDetail, CreditCardDetailId and the related BulkPayments collection
        /// consistent after the reference changes. skipKeys leaves the key untouched when the
        /// reference is null; callers in this file use the default, so clearing the reference also
        /// clears the key.
        /// </summary>
        private void FixupCreditCardDetail(CreditCardDetail previousValue, Boolean skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            // Contains checks avoid removing an absent item or adding a duplicate. If the other
            // side responds by assigning this reference back, the ReferenceEquals check in the
            // setter makes that a no-op.
            if (previousValue != null && previousValue.BulkPayments.Contains(this))
            {
                previousValue.BulkPayments.Remove(this);
            }
            if (this.CreditCardDetail != null)
            {
                if (!this.CreditCardDetail.BulkPayments.Contains(this))
                {
                    this.CreditCardDetail.BulkPayments.Add(this);
                }
                // The key setter sees equal Ids here, so it keeps the reference just set.
                this.CreditCardDetailId = this.CreditCardDetail.Id;
            }
            else if (!skipKeys)
            {
                this.CreditCardDetailId = null;
            }
            if (this.ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the recorded original drops the entry, so a round trip leaves no
                // pending change. Example: A to B records A; B back to A removes the entry.
                if (this.ChangeTracker.OriginalValues.ContainsKey("CreditCardDetail")
                    && this.ChangeTracker.OriginalValues["CreditCardDetail"] == this.CreditCardDetail)
                {
                    this.ChangeTracker.OriginalValues.Remove("CreditCardDetail");
                }
                else
                {
                    this.ChangeTracker.RecordOriginalValue("CreditCardDetail", previousValue);
                }
                // A related object attached to a tracked payment is put under tracking too, so its
                // own changes are recorded.
                if (this.CreditCardDetail != null && !this.CreditCardDetail.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.CreditCardDetail.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupCreditCardDetail for EftDetail: unlink the old detail, link the new
        /// one and copy its Id, or null the key unless skipKeys, then record or cancel the original
        /// value.
        /// </summary>
        private void FixupEftDetail(EftDetail previousValue, Boolean skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.BulkPayments.Contains(this))
            {
                previousValue.BulkPayments.Remove(this);
            }
            if (this.EftDetail != null)
            {
                if (!this.EftDetail.BulkPayments.Contains(this))
                {
                    this.EftDetail.BulkPayments.Add(this);
                }
                this.EftDetailId = this.EftDetail.Id;
            }
            else if (!skipKeys)
            {
                this.EftDetailId = null;
            }
            if (this.ChangeTracker.ChangeTrackingEnabled)
            {
                if (this.ChangeTracker.OriginalValues.ContainsKey("EftDetail")
                    && this.ChangeTracker.OriginalValues["EftDetail"] == this.EftDetail)
                {
                    this.ChangeTracker.OriginalValues.Remove("EftDetail");
                }
                else
                {
                    this.ChangeTracker.RecordOriginalValue("EftDetail", previousValue);
                }
                if (this.EftDetail != null && !this.EftDetail.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.EftDetail.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps for TranzactionAccount and TranzactionAccountId, using the account's
        /// BulkPayments collection.
        /// </summary>
        private void FixupTranzactionAccount(PaymentAccountModel previousValue, Boolean skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.BulkPayments.Contains(this))
            {
                previousValue.BulkPayments.Remove(this);
            }
            if (this.TranzactionAccount != null)
            {
                if (!this.TranzactionAccount.BulkPayments.Contains(this))
                {
                    this.TranzactionAccount.BulkPayments.Add(this);
                }
                this.TranzactionAccountId = this.TranzactionAccount.Id;
            }
            else if (!skipKeys)
            {
                this.TranzactionAccountId = null;
            }
            if (this.ChangeTracker.ChangeTrackingEnabled)
            {
                if (this.ChangeTracker.OriginalValues.ContainsKey("TranzactionAccount")
                    && this.ChangeTracker.OriginalValues["TranzactionAccount"] == this.TranzactionAccount)
                {
                    this.ChangeTracker.OriginalValues.Remove("TranzactionAccount");
                }
                else
                {
                    this.ChangeTracker.RecordOriginalValue("TranzactionAccount", previousValue);
                }
                if (this.TranzactionAccount != null && !this.TranzactionAccount.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.TranzactionAccount.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps for ResParty and ResPartyId, using the party's BulkPayments collection.
        /// </summary>
        private void FixupResParty(ResponsiblePartyModel previousValue, Boolean skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.BulkPayments.Contains(this))
            {
                previousValue.BulkPayments.Remove(this);
            }
            if (this.ResParty != null)
            {
                if (!this.ResParty.BulkPayments.Contains(this))
                {
                    this.ResParty.BulkPayments.Add(this);
                }
                this.ResPartyId = this.ResParty.Id;
            }
            else if (!skipKeys)
            {
                this.ResPartyId = null;
            }
            if (this.ChangeTracker.ChangeTrackingEnabled)
            {
                if (this.ChangeTracker.OriginalValues.ContainsKey("ResParty")
                    && this.ChangeTracker.OriginalValues["ResParty"] == this.ResParty)
                {
                    this.ChangeTracker.OriginalValues.Remove("ResParty");
                }
                else
                {
                    this.ChangeTracker.RecordOriginalValue("ResParty", previousValue);
                }
                if (this.ResParty != null && !this.ResParty.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.ResParty.StartTracking();
                }
            }
        }

        /// <summary>
        /// Runs on every change to the Tranzactions collection. Added items point back to this
        /// payment and are recorded as additions; removed items are unlinked and recorded as
        /// removals while tracking is on.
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
                    item.BulkPayment = this;
                    if (this.ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // A new transaction not yet tracked is started before the addition is
                            // recorded, so its own later changes are captured.
                            item.StartTracking();
                        }
                        this.ChangeTracker.RecordAdditionToCollectionProperties("Tranzactions", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Transaction item in e.OldItems)
                {
                    // A removed item is unlinked only if it still points here, so a transaction
                    // already moved to another bulk payment keeps its new link.
                    if (ReferenceEquals(item.BulkPayment, this))
                    {
                        item.BulkPayment = null;
                    }
                    if (this.ChangeTracker.ChangeTrackingEnabled)
                    {
                        this.ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }

        /// <summary>
        /// Frozen transactions are left out, and the absolute value is taken of their total rather
        /// than of each amount. Example: Amount 100 with unfrozen amounts -30 and -20 sums to -50,
        /// giving 100 - 50 = 50; amounts +30 and -30 net to 0 and leave 100.
        /// </summary>
        public Money AmountRemaining
        {
            get
            {
                return this.Amount -
                Math.Abs(this.Tranzactions.Where(tran => !tran.IsFrozen).Sum(tran => tran.Amount.Amount));
            }
        }

        /// <summary>
        /// Not marked DataMember, so these two are not serialized with the contract and raise no
        /// change notification.
        /// </summary>
        public string PaymentAccountName { get; set; }
        public bool WasAdjusted { get; set; }

        /// <summary>
        /// A null bpAmt reads as zero. The setter raises "bpAmt" only if the value changed, then
        /// always raises "Amount", which marks the object Modified even when the value is
        /// unchanged.
        /// </summary>
        public Money Amount
        {
            get
            {
                return bpAmt.GetValueOrDefault();
            }
            set
            {
                bpAmt = value.Amount;
                this.OnPropertyChanged("Amount");
            }
        }


        private PaymentOnFile _paymentOnFile;
        /// <summary>
        /// Not a DataMember. The setter has no equality check, so every assignment notifies and
        /// marks the object Modified.
        /// </summary>
        public PaymentOnFile PaymentOnFile
        {
            get { return _paymentOnFile; }
            set
            {
                _paymentOnFile = value;
                this.OnPropertyChanged("PaymentOnFile");
            }
        }

        /// <summary>
        /// The collection's CollectionChanged handler links the transaction; the extra
        /// notifications tell listeners that the collection and AmountRemaining changed, and also
        /// mark the object Modified, which a direct Tranzactions.Add does not.
        /// </summary>
        public void AddTransaction (Transaction transaction)
        {
            this.Tranzactions.Add(transaction);
            this.OnPropertyChanged("Tranzactions");
            this.OnPropertyChanged("AmountRemaining");
        }
        /// <summary>
        /// Removal goes through FixupTranzactions to unlink the item, then raises the same two
        /// notifications as AddTransaction.
        /// </summary>
        public void RemoveTransaction(Transaction transaction)
        {
            this.Tranzactions.Remove(transaction);
            this.OnPropertyChanged("Tranzactions");
            this.OnPropertyChanged("AmountRemaining");
        }
    }
}
