/*
 * Holds one pending electronic funds transfer as a serializable, self-tracking entity, with a
 * Money view of its amount. Each stored column is a property whose setter ignores unchanged values
 * and reports changes through OnPropertyChanged, which marks the tracker Modified unless the
 * entity is Added or Deleted and then raises PropertyChanged. Eight columns, among them the
 * amount, the responsible party and the processor id, are keys that may change while tracking is
 * enabled only in the Added state. Tracking is switched on once deserialization finishes, and a
 * tracker is created on first use when none was supplied.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference=true makes the data contract serializer keep object identity, so a shared
    /// instance is written once and restored as one object.
    /// </summary>
    [DataContract(IsReference=true)]
    public class PendingEftTransaction : IObjectWithChangeTracker, System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key column. An equal value returns early; a different value throws
        /// InvalidOperationException while tracking is enabled and the state is not Added, so ids
        /// must be assigned before tracking starts or on a newly added entity.
        /// </summary>
        [DataMember]
        public int TranzactionId
        {
            get
            {
                return _tranzactionId;
            }
            set
            {
                if (_tranzactionId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'TranzactionId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _tranzactionId = value;
                    OnPropertyChanged("TranzactionId");
                }
            }
        }
        private int _tranzactionId;
    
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
        /// Plain column with no key guard; any change marks the entity Modified.
        /// </summary>
        [DataMember]
        public string Description
        {
            get
            {
                return _description;
            }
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
        /// Raw amount exposed publicly as Money through Amount. Because this is a key column,
        /// setting Amount on a tracked entity outside the Added state throws from this setter.
        /// </summary>
        [DataMember]
        internal decimal trAmt
        {
            get
            {
                return _trAmt;
            }
            set
            {
                if (_trAmt != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'trAmt' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _trAmt = value;
                    OnPropertyChanged("trAmt");
                }
            }
        }
        private decimal _trAmt;
    
        [DataMember]
        public int EftDetailId
        {
            get
            {
                return _eftDetailId;
            }
            set
            {
                if (_eftDetailId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'EftDetailId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _eftDetailId = value;
                    OnPropertyChanged("EftDetailId");
                }
            }
        }
        private int _eftDetailId;
    
        /// <summary>
        /// Stored and returned exactly as given; this class applies no masking of its own.
        /// </summary>
        [DataMember]
        public string MaskedRoutingNumber
        {
            get
            {
                return _maskedRoutingNumber;
            }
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
    
        /// <summary>
        /// Free-form text; nothing in this class reads or checks its values.
        /// </summary>
        [DataMember]
        public string Status
        {
            get
            {
                return _status;
            }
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
    
        /// <summary>
        /// Compared with the lifted != operator. Null to null is no change and null to a value is a
        /// change. Two offsets for the same instant compare equal, so changing only the offset
        /// raises nothing.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTimeOffset> SettlementDate
        {
            get
            {
                return _settlementDate;
            }
            set
            {
                if (_settlementDate != value)
                {
                    _settlementDate = value;
                    OnPropertyChanged("SettlementDate");
                }
            }
        }
        private Nullable<System.DateTimeOffset> _settlementDate;
    
        /// <summary>
        /// A key column here, guarded like TranzactionId, unlike the unguarded ResponsiblePartyId
        /// on PendingAutoReceipt.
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
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'ResponsiblePartyId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _responsiblePartyId = value;
                    OnPropertyChanged("ResponsiblePartyId");
                }
            }
        }
        private int _responsiblePartyId;
    
        [DataMember]
        public string ResponsiblePartyFullName
        {
            get
            {
                return _responsiblePartyFullName;
            }
            set
            {
                if (_responsiblePartyFullName != value)
                {
                    _responsiblePartyFullName = value;
                    OnPropertyChanged("ResponsiblePartyFullName");
                }
            }
        }
        private string _responsiblePartyFullName;
    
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
        public string MaskedAccountNumber
        {
            get
            {
                return _maskedAccountNumber;
            }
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
        /// String key. The != check is ordinal, so a change in letter case alone counts as a change
        /// and is subject to the key guard, and null and an empty string are different values.
        /// </summary>
        [DataMember]
        public string ProcessorId
        {
            get
            {
                return _processorId;
            }
            set
            {
                if (_processorId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'ProcessorId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _processorId = value;
                    OnPropertyChanged("ProcessorId");
                }
            }
        }
        private string _processorId;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Called by every stored setter and by Amount; reading ChangeTracker here creates a
        /// tracker if none exists. Added and Deleted states are kept, any other state becomes
        /// Modified, and then subscribers receive the property name.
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
        /// Raises the event without changing the tracker state.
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
        /// Null until a handler subscribes, hence the null checks in both raise methods.
        /// </summary>
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        
        // IObjectWithChangeTracker Members
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first access and hooked to HandleObjectStateChanging at once, so
                // change tracking works even when no tracker was assigned or deserialized.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unhooks the old tracker before hooking the new one, so a replaced tracker no
                // longer calls back; after a null value the next get creates a fresh tracker.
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
        
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a move to Deleted triggers ClearNavigationProperties.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the two serialization callbacks below; protected so derived types can
        /// read it.
        /// </summary>
        protected bool IsDeserializing
        {
            get;
            private set;
        }

        /// <summary>
        /// Called by the data contract serializer before members are read.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // After all members are restored, tracking is enabled, and from then on key setters
            // throw unless the state is Added.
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

        public Money Amount
        {
            // trAmt converts to Money implicitly.
            get { return trAmt; }
            set
            {
                // Writes value.Amount through trAmt, so the key guard and the trAmt notification
                // apply. With 10.00 stored, assigning 10.00 skips the trAmt event, but the next
                // line still raises Amount and marks the entity Modified.
                trAmt = value.Amount;
                OnPropertyChanged("Amount");
            }
        }

        #endregion
    }
}
