/*
 * Defines two change-tracked entities, OrthoBancDeposit and OrthoBancLink, that are serialized as
 * data contracts with object references kept. Every property setter acts only when the new value
 * differs from the stored one. It then calls OnPropertyChanged, which marks the entity's
 * ObjectChangeTracker as Modified unless the entity is Added or Deleted, and raises
 * PropertyChanged. Each nullable foreign key is paired with a navigation property. Changing the
 * key drops a loaded navigation whose Id no longer matches, and changing the navigation runs a
 * Fixup method that moves this entity between the related objects' collections, copies the related
 * Id into the key and updates the tracker's original values. Deserialization callbacks suspend
 * that fixup while members are being filled in and then switch tracking on. A tracker moving to
 * Deleted clears every navigation.
 */
namespace Dorvolor.DataTypes.DataModel
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.Transaction))]
    public class OrthoBancDeposit : global::System.ComponentModel.INotifyPropertyChanged, global::Dorvolor.DataTypes.DataModel.IObjectWithChangeTracker
    {
    #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            // Id is the deposit's key. The class is a data contract with IsReference=true, so an
            // instance reached both through Tranzaction and through that Transaction's
            // OrthoBancDeposits_1 collection is written once and then referenced. This lets the
            // two-way link serialize without endless recursion.
            get
            {
                return _id;
            }
            set
            {
                // Assigning the value already held returns here, before the key guard, so
                // re-setting the same Id never throws, even on a tracked entity.
                if (_id != value)
                {
                    // A key may change only while tracking is off or the entity is Added. Example:
                    // a loaded, tracked deposit in Unchanged state with Id 12 throws when given
                    // 13, while a new Added one can take 13. OnDeserializedMethod turns tracking
                    // on, so a received entity that is not Added cannot get a new key.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != global::Dorvolor.DataTypes.DataModel.ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    // The field is written before OnPropertyChanged, so handlers of
                    // PropertyChanged read the new Id.
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AccountNumber
        {
            get
            {
                return _accountNumber;
            }
            set
            {
                // Strings compare by content, so assigning an equal string, even a different
                // instance, raises nothing and leaves the tracker state alone. Null and "" count
                // as different values.
                if (_accountNumber != value)
                {
                    _accountNumber = value;
                    OnPropertyChanged("AccountNumber");
                }
            }
        }
        private string _accountNumber;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                // Decimal equality is numeric. With 10.5 stored, assigning 10.50 counts as equal,
                // so the stored value keeps its original scale and no change is reported.
                if (_amount != value)
                {
                    _amount = value;
                    OnPropertyChanged("Amount");
                }
            }
        }
        private decimal _amount;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string OrthoBancReferenceNumber
        {
            get
            {
                return _orthoBancReferenceNumber;
            }
            set
            {
                // Unlike Id, this is not part of the key and can be changed on a tracked,
                // Unchanged entity, which then becomes Modified.
                if (_orthoBancReferenceNumber != value)
                {
                    _orthoBancReferenceNumber = value;
                    OnPropertyChanged("OrthoBancReferenceNumber");
                }
            }
        }
        private string _orthoBancReferenceNumber;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProviderId
        {
            get
            {
                return _providerId;
            }
            set
            {
                // ProviderId is a string with no navigation behind it, so changing it touches no
                // related collection and records no original value.
                if (_providerId != value)
                {
                    _providerId = value;
                    OnPropertyChanged("ProviderId");
                }
            }
        }
        private string _providerId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientAccountNumber
        {
            get
            {
                return _patientAccountNumber;
            }
            set
            {
                // Patient and responsible-party fields are stored exactly as given. No trimming,
                // length or format check happens here.
                if (_patientAccountNumber != value)
                {
                    _patientAccountNumber = value;
                    OnPropertyChanged("PatientAccountNumber");
                }
            }
        }
        private string _patientAccountNumber;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientFirstName
        {
            get
            {
                return _patientFirstName;
            }
            set
            {
                // Like the other plain properties, this one gives the tracker no original value.
                // Only the state flips to Modified, through OnPropertyChanged.
                if (_patientFirstName != value)
                {
                    _patientFirstName = value;
                    OnPropertyChanged("PatientFirstName");
                }
            }
        }
        private string _patientFirstName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PatientLastName
        {
            get
            {
                return _patientLastName;
            }
            set
            {
                if (_patientLastName != value)
                {
                    _patientLastName = value;
                    OnPropertyChanged("PatientLastName");
                }
            }
        }
        private string _patientLastName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentMethod
        {
            get
            {
                return _paymentMethod;
            }
            set
            {
                // PaymentMethod is free text. No check limits it to any set of values.
                if (_paymentMethod != value)
                {
                    _paymentMethod = value;
                    OnPropertyChanged("PaymentMethod");
                }
            }
        }
        private string _paymentMethod;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int PaymentReferenceId
        {
            get
            {
                return _paymentReferenceId;
            }
            set
            {
                // On a new instance the field holds 0, so assigning 0 is ignored: no event fires
                // and the state is unchanged.
                if (_paymentReferenceId != value)
                {
                    _paymentReferenceId = value;
                    OnPropertyChanged("PaymentReferenceId");
                }
            }
        }
        private int _paymentReferenceId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ResponsiblePartyFirstName
        {
            get
            {
                return _responsiblePartyFirstName;
            }
            set
            {
                // Each plain property follows the same order: compare, store, then notify.
                if (_responsiblePartyFirstName != value)
                {
                    _responsiblePartyFirstName = value;
                    OnPropertyChanged("ResponsiblePartyFirstName");
                }
            }
        }
        private string _responsiblePartyFirstName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int TransactionStatusId
        {
            get
            {
                return _transactionStatusId;
            }
            set
            {
                // TransactionStatusId is a plain int with no navigation, so any int is accepted,
                // including 0 and negatives.
                if (_transactionStatusId != value)
                {
                    _transactionStatusId = value;
                    OnPropertyChanged("TransactionStatusId");
                }
            }
        }
        private int _transactionStatusId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CurrentBalance
        {
            get
            {
                return _currentBalance;
            }
            set
            {
                // No range check applies: zero, negative or very large balances are stored as
                // given.
                if (_currentBalance != value)
                {
                    _currentBalance = value;
                    OnPropertyChanged("CurrentBalance");
                }
            }
        }
        private decimal _currentBalance;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ResponsiblePartyAccountNumber
        {
            get
            {
                return _responsiblePartyAccountNumber;
            }
            set
            {
                // A null value is stored and reported like any other change when the field was
                // non-null.
                if (_responsiblePartyAccountNumber != value)
                {
                    _responsiblePartyAccountNumber = value;
                    OnPropertyChanged("ResponsiblePartyAccountNumber");
                }
            }
        }
        private string _responsiblePartyAccountNumber;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ResponsiblePartyLastName
        {
            get
            {
                return _responsiblePartyLastName;
            }
            set
            {
                // Changing the same property twice to different values raises two PropertyChanged
                // events. The state moves to Modified on the first and stays there.
                if (_responsiblePartyLastName != value)
                {
                    _responsiblePartyLastName = value;
                    OnPropertyChanged("ResponsiblePartyLastName");
                }
            }
        }
        private string _responsiblePartyLastName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int OrthoBancResponsibleId
        {
            get
            {
                return _orthoBancResponsibleId;
            }
            set
            {
                // OrthoBancResponsibleId is an int with no navigation attached. Changing it does
                // not affect the key or any collection.
                if (_orthoBancResponsibleId != value)
                {
                    _orthoBancResponsibleId = value;
                    OnPropertyChanged("OrthoBancResponsibleId");
                }
            }
        }
        private int _orthoBancResponsibleId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime StatementDate
        {
            get
            {
                return _statementDate;
            }
            set
            {
                // DateTime != compares ticks only and ignores Kind. A Utc value and a Local value
                // with the same ticks count as equal, so the stored Kind is kept and nothing is
                // reported.
                if (_statementDate != value)
                {
                    _statementDate = value;
                    OnPropertyChanged("StatementDate");
                }
            }
        }
        private global::System.DateTime _statementDate;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime TransactionDate
        {
            get
            {
                return _transactionDate;
            }
            set
            {
                // On a new instance the field is default(DateTime), that is DateTime.MinValue,
                // until a value is assigned.
                if (_transactionDate != value)
                {
                    _transactionDate = value;
                    OnPropertyChanged("TransactionDate");
                }
            }
        }
        private global::System.DateTime _transactionDate;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int TransactionTypeId
        {
            get
            {
                return _transactionTypeId;
            }
            set
            {
                // TransactionTypeId is a plain int with no navigation. 0 is its default and is
                // treated like any other value.
                if (_transactionTypeId != value)
                {
                    _transactionTypeId = value;
                    OnPropertyChanged("TransactionTypeId");
                }
            }
        }
        private int _transactionTypeId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> TranzactionId
        {
            get
            {
                return _tranzactionId;
            }
            set
            {
                // This foreign key is kept in step with the Tranzaction navigation. Unlike plain
                // properties, its old value is handed to the tracker before anything else changes.
                if (_tranzactionId != value)
                {
                    ChangeTracker.RecordOriginalValue("TranzactionId", _tranzactionId);
                    // During deserialization, key and navigation arrive separately from the
                    // stream. Skipping the check keeps one restored value from clearing the other.
                    if (!IsDeserializing)
                    {
                        // A loaded Transaction whose Id no longer matches is dropped. Example:
                        // Tranzaction.Id is 7 and TranzactionId is set to 9. Clearing Tranzaction
                        // runs FixupTranzaction, which sets TranzactionId to null through this
                        // setter. This line then stores 9, leaving key 9 with no loaded
                        // navigation. Setting null also clears it, since 7 != null.
                        if (Tranzaction != null && Tranzaction.Id != value)
                        {
                            Tranzaction = null;
                        }
                    }
                    // This is written after the possible clearing above, so the caller's value
                    // overrides the null that the fixup stored.
                    _tranzactionId = value;
                    OnPropertyChanged("TranzactionId");
                }
            }
        }
        /// <summary>
        /// The key is held apart from _tranzaction. After fixup the two agree, but the key can be
        /// set with no Transaction loaded.
        /// </summary>
        private global::System.Nullable<int> _tranzactionId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int EntryOperator
        {
            get
            {
                return _entryOperator;
            }
            set
            {
                // EntryOperator is a plain int. Nothing here ties it to Id or to the tracker
                // beyond the Modified state change.
                if (_entryOperator != value)
                {
                    _entryOperator = value;
                    OnPropertyChanged("EntryOperator");
                }
            }
        }
        private int _entryOperator;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTimeOffset EntryDate
        {
            get
            {
                return _entryDate;
            }
            set
            {
                // DateTimeOffset equality compares UTC instants. With 10:00+00:00 stored,
                // assigning 12:00+02:00 counts as equal, so the stored offset is kept and nothing
                // is reported.
                if (_entryDate != value)
                {
                    _entryDate = value;
                    OnPropertyChanged("EntryDate");
                }
            }
        }
        private global::System.DateTimeOffset _entryDate;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> ChangeOperator
        {
            get
            {
                return _changeOperator;
            }
            set
            {
                // For nullable ints, null and 0 differ. Moving from null to 0 is a change and
                // raises the event.
                if (_changeOperator != value)
                {
                    _changeOperator = value;
                    OnPropertyChanged("ChangeOperator");
                }
            }
        }
        private global::System.Nullable<int> _changeOperator;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTimeOffset> ChangeDate
        {
            get
            {
                return _changeDate;
            }
            set
            {
                // Comparison is lifted over the nullable: null equals only null, and two values
                // are compared by UTC instant as for EntryDate.
                if (_changeDate != value)
                {
                    _changeDate = value;
                    OnPropertyChanged("ChangeDate");
                }
            }
        }
        private global::System.Nullable<global::System.DateTimeOffset> _changeDate;

    #endregion

    #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dorvolor.DataTypes.DataModel.Transaction Tranzaction
        {
            get
            {
                return _tranzaction;
            }
            set
            {
                // Reference comparison: assigning a different Transaction object with the same Id
                // still counts as a change and runs the fixup.
                if (!global::System.Object.ReferenceEquals(_tranzaction, value))
                {
                    // The old reference is kept so the fixup can remove this deposit from its
                    // collection.
                    var previousValue = _tranzaction;
                    // The field is set before the fixup so that the fixup, and the TranzactionId
                    // setter it calls, see the new Transaction. The key setter then finds matching
                    // Ids and does not clear it again.
                    _tranzaction = value;
                    FixupTranzaction(previousValue);
                    // Only the event is raised here. The move to Modified comes from the fixup
                    // writing a different key. Swapping in another Transaction with the same Id
                    // leaves the key equal and the state untouched.
                    OnNavigationPropertyChanged("Tranzaction");
                }
            }
        }
        private global::Dorvolor.DataTypes.DataModel.Transaction _tranzaction;
        /// <summary>
        /// Called when a property of the current object is changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept because the entity is already pending insert or removal.
            // Unchanged and Modified both end as Modified.
            if (ChangeTracker.State != global::Dorvolor.DataTypes.DataModel.ObjectState.Added && ChangeTracker.State != global::Dorvolor.DataTypes.DataModel.ObjectState.Deleted)
            {
                ChangeTracker.State = global::Dorvolor.DataTypes.DataModel.ObjectState.Modified;
            }

            if (_propertyChanged != null)
            {
                // The event fires after the state update, so a handler reading ChangeTracker.State
                // sees Modified.
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Called when a navigation property is changed.
        /// This method is invoked after the actual value change.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            // Unlike OnPropertyChanged, this does not touch the tracker state.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Event to implement INotifyPropertyChanged interface.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // The public event forwards to a private one. That private field is not a data member,
            // so subscribers are not serialized with the entity.
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;

    #endregion

    #region ChangeTracking

        /// <summary>
        /// Change tracker for this object instance.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created on first access, so reading ChangeTracker never returns
                // null.
                if (_changeTracker == null)
                {
                    _changeTracker = new global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker();
                    // Subscribing at creation makes a later transition to Deleted clear the
                    // navigation properties.
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is detached from a replaced tracker, so that tracker no longer
                // clears this entity's navigations.
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                // Null may be assigned. The next read then builds a fresh tracker. Because the
                // property is a data member, a deserialized tracker arrives through this setter
                // and gets the handler attached.
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker _changeTracker;

        private void HandleObjectStateChanging(object sender, global::Dorvolor.DataTypes.DataModel.ObjectStateChangingEventArgs e)
        {
            // Only the move to Deleted acts. Every other new state is ignored here.
            if (e.NewState == global::Dorvolor.DataTypes.DataModel.ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Property that returns whether the entity is currently being deserialized (for change tracking).
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// Runs before any member is read from the stream. It makes the key setters skip navigation
        /// clearing and the fixups return early.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }

        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Runs after all members are restored, so fixups apply again from here on.
            IsDeserializing = false;
            // Tracking is on for every deserialized entity. If no tracker came with the stream,
            // the getter creates one first.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Method provided to clear the values of all navigation properties
        /// (i.e. related entities in other relationships).  This method is
        /// used during change tracking when an entity is deleted.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // Clearing goes through the setter, so FixupTranzaction removes this deposit from the
            // old Transaction's OrthoBancDeposits_1 and sets TranzactionId to null.
            Tranzaction = null;
        }

    #endregion

    #region Association Fixup

        /// <summary>
        /// Brings the other side and the key in line with the Tranzaction field after it changes.
        /// skipKeys is false for every call in this file, so clearing the navigation also nulls the
        /// key.
        /// </summary>
        private void FixupTranzaction(Transaction previousValue, bool skipKeys = false)
        {
            // While deserializing, both sides of the link and the key come from the stream, so
            // nothing is synchronized.
            if (IsDeserializing)
            {
                return;
            }

            // The Contains check means Remove is asked for only when this deposit is actually
            // listed.
            if (previousValue != null && previousValue.OrthoBancDeposits_1.Contains(this))
            {
                previousValue.OrthoBancDeposits_1.Remove(this);
            }

            if (Tranzaction != null)
            {
                // The Contains check keeps this deposit from being added twice to the same
                // Transaction.
                if (!Tranzaction.OrthoBancDeposits_1.Contains(this))
                {
                    Tranzaction.OrthoBancDeposits_1.Add(this);
                }
                // This goes through the TranzactionId setter. Since Tranzaction.Id equals the new
                // key, the navigation is kept. If the key differs, the entity is marked Modified.
                TranzactionId = Tranzaction.Id;
            }
            else if (!skipKeys)
            {
                // A cleared navigation also clears the key, so no stale Id remains.
                TranzactionId = null;
            }

            // Original-value bookkeeping happens only while tracking is on. An untracked entity
            // changes its navigation without any record.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // When the entry stored for Tranzaction is the Transaction now assigned, the
                // navigation is back at its original value and the entry is dropped. Example: if
                // the first move from A to B left A as the entry, moving back to A removes it.
                if (ChangeTracker.OriginalValues.ContainsKey("Tranzaction")
                    && (ChangeTracker.OriginalValues["Tranzaction"] == Tranzaction))
                {
                    ChangeTracker.OriginalValues.Remove("Tranzaction");
                }
                else
                {
                    // Otherwise the replaced Transaction, possibly null, is passed to the tracker
                    // as the original value.
                    ChangeTracker.RecordOriginalValue("Tranzaction", previousValue);
                }
                if (Tranzaction != null && !Tranzaction.ChangeTracker.ChangeTrackingEnabled)
                {
                    // A newly attached Transaction that is not yet tracking starts tracking, so it
                    // is tracked together with this deposit.
                    Tranzaction.StartTracking();
                }
            }
        }

    #endregion

    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.ResponsiblePartyModel))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.Contract))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.PaymentAccountModel))]
    public class OrthoBancLink : global::System.ComponentModel.INotifyPropertyChanged, global::Dorvolor.DataTypes.DataModel.IObjectWithChangeTracker
    {
    #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            // Id is the key of OrthoBancLink. The class pairs three nullable keys with navigations
            // to Contract, ResponsiblePartyModel and PaymentAccountModel. Each of those types has
            // an OrthoBancLinks collection, which the fixups below keep in step.
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    // This is the same key guard as on the deposit: a change throws while tracking
                    // is on and the state is not Added.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != global::Dorvolor.DataTypes.DataModel.ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> ContractId
        {
            get
            {
                return _contractId;
            }
            set
            {
                if (_contractId != value)
                {
                    // The old ContractId goes to the tracker before the navigation is checked.
                    ChangeTracker.RecordOriginalValue("ContractId", _contractId);
                    if (!IsDeserializing)
                    {
                        // Example: Contract with Id 4 is loaded and ContractId is set to null.
                        // Since 4 != null, Contract is cleared, FixupContract removes this link
                        // from that contract's OrthoBancLinks, and the null is then stored.
                        if (this.Contract != null && this.Contract.Id != value)
                        {
                            this.Contract = null;
                        }
                    }
                    _contractId = value;
                    OnPropertyChanged("ContractId");
                }
            }
        }
        private global::System.Nullable<int> _contractId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> ResponsiblePartyId
        {
            get
            {
                return _responsiblePartyId;
            }
            set
            {
                if (_responsiblePartyId != value)
                {
                    // The same key and navigation handling applies to ResponsiblePartyId and
                    // ResParty.
                    ChangeTracker.RecordOriginalValue("ResponsiblePartyId", _responsiblePartyId);
                    if (!IsDeserializing)
                    {
                        // A ResParty whose Id differs from the new value, including null, is
                        // dropped. Clearing it removes this link from its OrthoBancLinks and
                        // briefly nulls the key before the new value is stored below.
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
        private global::System.Nullable<int> _responsiblePartyId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> TranzactionAccountId
        {
            get
            {
                return _tranzactionAccountId;
            }
            set
            {
                if (_tranzactionAccountId != value)
                {
                    // TranzactionAccountId is kept in step with TranzactionAccount, a
                    // PaymentAccountModel.
                    ChangeTracker.RecordOriginalValue("TranzactionAccountId", _tranzactionAccountId);
                    if (!IsDeserializing)
                    {
                        // The navigation stays only when its Id equals the new key. Assigning the
                        // account's own Id keeps it.
                        if (TranzactionAccount != null && TranzactionAccount.Id != value)
                        {
                            TranzactionAccount = null;
                        }
                    }
                    _tranzactionAccountId = value;
                    OnPropertyChanged("TranzactionAccountId");
                }
            }
        }
        private global::System.Nullable<int> _tranzactionAccountId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string OrthoBancReferenceNumber
        {
            get
            {
                return _orthoBancReferenceNumber;
            }
            set
            {
                // Nothing in this file ties this value to the deposit's property of the same name.
                // Each one is stored on its own.
                if (_orthoBancReferenceNumber != value)
                {
                    _orthoBancReferenceNumber = value;
                    OnPropertyChanged("OrthoBancReferenceNumber");
                }
            }
        }
        private string _orthoBancReferenceNumber;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int OrthoBancResponsibleId
        {
            get
            {
                return _orthoBancResponsibleId;
            }
            set
            {
                // This is a plain int with no navigation. Changing it records no original value.
                if (_orthoBancResponsibleId != value)
                {
                    _orthoBancResponsibleId = value;
                    OnPropertyChanged("OrthoBancResponsibleId");
                }
            }
        }
        private int _orthoBancResponsibleId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasCreditAuthorization
        {
            get
            {
                return _hasCreditAuthorization;
            }
            set
            {
                // A new link holds false, so assigning false there raises nothing and leaves the
                // state alone.
                if (_hasCreditAuthorization != value)
                {
                    _hasCreditAuthorization = value;
                    OnPropertyChanged("HasCreditAuthorization");
                }
            }
        }
        private bool _hasCreditAuthorization;

    #endregion

    #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dorvolor.DataTypes.DataModel.Contract Contract
        {
            get
            {
                return _contract;
            }
            set
            {
                // A different instance with the same Id still runs FixupContract. The key then
                // stays equal, so only the collections and the original-value record change.
                if (!global::System.Object.ReferenceEquals(_contract, value))
                {
                    var previousValue = _contract;
                    // The field is set first, so the ContractId setter called from the fixup sees
                    // a matching Contract and does not clear it.
                    _contract = value;
                    FixupContract(previousValue);
                    OnNavigationPropertyChanged("Contract");
                }
            }
        }
        private global::Dorvolor.DataTypes.DataModel.Contract _contract;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dorvolor.DataTypes.DataModel.ResponsiblePartyModel ResParty
        {
            get
            {
                return _resParty;
            }
            set
            {
                // Assigning null runs FixupResParty, which takes this link out of the old party's
                // OrthoBancLinks and sets ResponsiblePartyId to null.
                if (!global::System.Object.ReferenceEquals(_resParty, value))
                {
                    var previousValue = _resParty;
                    _resParty = value;
                    FixupResParty(previousValue);
                    OnNavigationPropertyChanged("ResParty");
                }
            }
        }
        private global::Dorvolor.DataTypes.DataModel.ResponsiblePartyModel _resParty;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dorvolor.DataTypes.DataModel.PaymentAccountModel TranzactionAccount
        {
            get
            {
                return _tranzactionAccount;
            }
            set
            {
                // Assigning an account adds this link to its OrthoBancLinks if absent and copies
                // its Id into TranzactionAccountId.
                if (!global::System.Object.ReferenceEquals(_tranzactionAccount, value))
                {
                    var previousValue = _tranzactionAccount;
                    _tranzactionAccount = value;
                    FixupTranzactionAccount(previousValue);
                    OnNavigationPropertyChanged("TranzactionAccount");
                }
            }
        }
        private global::Dorvolor.DataTypes.DataModel.PaymentAccountModel _tranzactionAccount;
        /// <summary>
        /// Called when a property of the current object is changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted links keep their state. Any other state becomes Modified before
            // the event fires.
            if (ChangeTracker.State != global::Dorvolor.DataTypes.DataModel.ObjectState.Added && ChangeTracker.State != global::Dorvolor.DataTypes.DataModel.ObjectState.Deleted)
            {
                ChangeTracker.State = global::Dorvolor.DataTypes.DataModel.ObjectState.Modified;
            }

            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Called when a navigation property is changed.
        /// This method is invoked after the actual value change.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            // This raises the event only. The tracker state is left as it is.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Event to implement INotifyPropertyChanged interface.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Subscribers go to a private event that is not a data member, so they are not carried
            // through serialization.
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;

    #endregion

    #region ChangeTracking

        /// <summary>
        /// Change tracker for this object instance.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created lazily and subscribed at once, so deletion always reaches
                // HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Detaching from the old tracker first stops a replaced tracker from clearing this
                // link's navigations on deletion.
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
        private global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker _changeTracker;

        private void HandleObjectStateChanging(object sender, global::Dorvolor.DataTypes.DataModel.ObjectStateChangingEventArgs e)
        {
            // Only a move to Deleted clears the navigations.
            if (e.NewState == global::Dorvolor.DataTypes.DataModel.ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Property that returns whether the entity is currently being deserialized (for change tracking).
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Set before members are read, so key setters keep restored navigations and fixups
            // return early.
            IsDeserializing = true;
        }

        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // After restoration, fixups resume and tracking is switched on, creating a tracker if
            // the stream carried none.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Method provided to clear the values of all navigation properties
        /// (i.e. related entities in other relationships).  This method is
        /// used during change tracking when an entity is deleted.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // Each assignment goes through its setter. A deleted link therefore leaves all three
            // related collections and ends with ContractId, ResponsiblePartyId and
            // TranzactionAccountId all null.
            this.Contract = null;
            ResParty = null;
            TranzactionAccount = null;
        }

    #endregion

    #region Association Fixup

        /// <summary>
        /// FixupContract works like the deposit's fixup, on the Contract side and its
        /// OrthoBancLinks collection.
        /// </summary>
        private void FixupContract(Contract previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.OrthoBancLinks.Contains(this))
            {
                previousValue.OrthoBancLinks.Remove(this);
            }

            if (this.Contract != null)
            {
                if (!this.Contract.OrthoBancLinks.Contains(this))
                {
                    this.Contract.OrthoBancLinks.Add(this);
                }
                // The copy passes through the ContractId setter. The Ids match, so Contract is
                // kept, and a differing key marks the link Modified.
                ContractId = this.Contract.Id;
            }
            else if (!skipKeys)
            {
                ContractId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning Contract to the instance recorded as original drops the entry. Any
                // other change passes the replaced Contract to the tracker.
                if (ChangeTracker.OriginalValues.ContainsKey("Contract")
                    && (ChangeTracker.OriginalValues["Contract"] == this.Contract))
                {
                    ChangeTracker.OriginalValues.Remove("Contract");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Contract", previousValue);
                }
                if (this.Contract != null && !this.Contract.ChangeTracker.ChangeTrackingEnabled)
                {
                    // A newly attached Contract that is not yet tracking is started, so it is
                    // tracked together with this link.
                    this.Contract.StartTracking();
                }
            }
        }

        /// <summary>
        /// FixupResParty keeps ResParty, its OrthoBancLinks collection and ResponsiblePartyId
        /// consistent after ResParty changes.
        /// </summary>
        private void FixupResParty(ResponsiblePartyModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.OrthoBancLinks.Contains(this))
            {
                previousValue.OrthoBancLinks.Remove(this);
            }

            if (ResParty != null)
            {
                if (!ResParty.OrthoBancLinks.Contains(this))
                {
                    ResParty.OrthoBancLinks.Add(this);
                }
                // Through the ResponsiblePartyId setter, matching Ids keep ResParty in place.
                ResponsiblePartyId = ResParty.Id;
            }
            else if (!skipKeys)
            {
                // With skipKeys false, as in every call here, clearing ResParty nulls
                // ResponsiblePartyId.
                ResponsiblePartyId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Moving back to the ResParty recorded as original removes the entry. Any other
                // move records the previous party.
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

        /// <summary>
        /// FixupTranzactionAccount does the same for TranzactionAccount and TranzactionAccountId.
        /// </summary>
        private void FixupTranzactionAccount(PaymentAccountModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.OrthoBancLinks.Contains(this))
            {
                previousValue.OrthoBancLinks.Remove(this);
            }

            if (TranzactionAccount != null)
            {
                if (!TranzactionAccount.OrthoBancLinks.Contains(this))
                {
                    TranzactionAccount.OrthoBancLinks.Add(this);
                }
                // Through the key setter, the equal Id keeps the account attached and marks the
                // link Modified only when the key changed.
                TranzactionAccountId = TranzactionAccount.Id;
            }
            else if (!skipKeys)
            {
                TranzactionAccountId = null;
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
                    // The replaced account, possibly null, is passed to the tracker unless the
                    // link has returned to its recorded original.
                    ChangeTracker.RecordOriginalValue("TranzactionAccount", previousValue);
                }
                if (TranzactionAccount != null && !TranzactionAccount.ChangeTracker.ChangeTrackingEnabled)
                {
                    // A newly attached account that is not tracking starts tracking here.
                    TranzactionAccount.StartTracking();
                }
            }
        }

    #endregion

    }

    #endregion

}
