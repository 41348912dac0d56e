/*
 * Implements a data-contract entity holding one OrthoBanc login: credentials, provider id, the
 * office and orthodontist it applies to, and the default credit card and EFT payment accounts. The
 * class tracks its own changes. Each scalar setter raises PropertyChanged and asks the shared
 * ObjectChangeTracker to mark the object Modified. Each nullable foreign key is kept in step with
 * its navigation reference through a Fixup method. That method also keeps the other side's inverse
 * collection in step and records original values while tracking is on. Fixup is suspended while
 * IsDeserializing is true, and when the tracker moves to Deleted all navigation links are cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// The KnownType attributes list the related entity types the data contract serializer must
    /// accept through the navigation properties. IsReference keeps shared references and cycles
    /// between these objects intact when serialized.
    /// </summary>
    [KnownType(typeof(PatientModel))]
    [KnownType(typeof(PaymentAccountModel))]
    [DataContract(IsReference = true)]
    [KnownType(typeof(Office))]
    [KnownType(typeof(Orthodontist))]
    public class OrthoBancCredential : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is the key, so it may change only while tracking is off or the object is still Added;
        /// otherwise the setter throws before any assignment or notification.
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
        /// LoginId, Password, ProviderId, the abbreviations, Inactive and LastDepositDate all
        /// follow one pattern. They assign and notify only when the value differs, and no original
        /// value is recorded for them.
        /// </summary>
        [DataMember]
        public string LoginId
        {
            get { return _loginId; }
            set
            {
                if (_loginId != value)
                {
                    _loginId = value;
                    OnPropertyChanged("LoginId");
                }
            }
        }
        private string _loginId;
    
        [DataMember]
        public string Password
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged("Password");
                }
            }
        }
        private string _password;
    
        [DataMember]
        public string ProviderId
        {
            get { return _providerId; }
            set
            {
                if (_providerId != value)
                {
                    _providerId = value;
                    OnPropertyChanged("ProviderId");
                }
            }
        }
        private string _providerId;
    
        /// <summary>
        /// OfficeId is the foreign key behind Office. Changing it records the old key as an
        /// original value and, outside deserialization, drops an Office reference whose Id no
        /// longer matches.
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
                    if (!IsDeserializing)
                    {
                        // Worked case: Office has Id 3 and OfficeId is set to 5. Office is set to
                        // null, which runs FixupOffice and nests a set of OfficeId to null. The
                        // outer setter then stores 5, leaving OfficeId 5 and no Office.
                        if (Office != null && Office.Id != value)
                        {
                            Office = null;
                        }
                    }
                    // Assigned after the possible Office reset, so the nested null set made by
                    // FixupOffice is overwritten with the requested value.
                    _officeId = value;
                    OnPropertyChanged("OfficeId");
                }
            }
        }
        private Nullable<int> _officeId;
    
        /// <summary>
        /// Same key-to-reference pattern as OfficeId, paired with the Orthodontist navigation
        /// property and FixupOrthodontist.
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
    
        [DataMember]
        public string OfficeAbbreviation
        {
            get { return _officeAbbreviation; }
            set
            {
                if (_officeAbbreviation != value)
                {
                    _officeAbbreviation = value;
                    OnPropertyChanged("OfficeAbbreviation");
                }
            }
        }
        private string _officeAbbreviation;
    
        [DataMember]
        public string OrthodontistAbbreviation
        {
            get { return _orthodontistAbbreviation; }
            set
            {
                if (_orthodontistAbbreviation != value)
                {
                    _orthodontistAbbreviation = value;
                    OnPropertyChanged("OrthodontistAbbreviation");
                }
            }
        }
        private string _orthodontistAbbreviation;
    
        [DataMember]
        public bool Inactive
        {
            get { return _inactive; }
            set
            {
                if (_inactive != value)
                {
                    _inactive = value;
                    OnPropertyChanged("Inactive");
                }
            }
        }
        private bool _inactive;
    
        [DataMember]
        public Nullable<System.DateTime> LastDepositDate
        {
            get { return _lastDepositDate; }
            set
            {
                if (_lastDepositDate != value)
                {
                    _lastDepositDate = value;
                    OnPropertyChanged("LastDepositDate");
                }
            }
        }
        private Nullable<System.DateTime> _lastDepositDate;

        /// <summary>
        /// Foreign key paired with the TranzactionAccount navigation property;
        /// FixupTranzactionAccount writes it from that account's Id.
        /// </summary>
        [DataMember]
        public Nullable<int> DefaultCreditCardTransactionAccountId
        {
            get { return _defaultCreditCardTransactionAccountId; }
            set
            {
                if (_defaultCreditCardTransactionAccountId != value)
                {
                    ChangeTracker.RecordOriginalValue("DefaultCreditCardTransactionAccountId", _defaultCreditCardTransactionAccountId);
                    if (!IsDeserializing)
                    {
                        if (TranzactionAccount != null && TranzactionAccount.Id != value)
                        {
                            TranzactionAccount = null;
                        }
                    }
                    _defaultCreditCardTransactionAccountId = value;
                    OnPropertyChanged("DefaultCreditCardTransactionAccountId");
                }
            }
        }
        private Nullable<int> _defaultCreditCardTransactionAccountId;

        /// <summary>
        /// Foreign key paired with TranzactionAccount1. Both account keys point to
        /// PaymentAccountModel, and each is kept in step with its own reference and inverse
        /// collection.
        /// </summary>
        [DataMember]
        public Nullable<int> DefaultEftTransactionAccountId
        {
            get { return _defaultEftTransactionAccountId; }
            set
            {
                if (_defaultEftTransactionAccountId != value)
                {
                    ChangeTracker.RecordOriginalValue("DefaultEftTransactionAccountId", _defaultEftTransactionAccountId);
                    if (!IsDeserializing)
                    {
                        if (TranzactionAccount1 != null && TranzactionAccount1.Id != value)
                        {
                            TranzactionAccount1 = null;
                        }
                    }
                    _defaultEftTransactionAccountId = value;
                    OnPropertyChanged("DefaultEftTransactionAccountId");
                }
            }
        }
        private Nullable<int> _defaultEftTransactionAccountId;
    
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Compared by reference, so assigning a different Office instance with the same Id still
        /// counts as a change and runs fixup.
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
                    // FixupOffice needs the old value to remove this credential from that office's
                    // OrthoBancCredentials collection.
                    FixupOffice(previousValue);
                    OnNavigationPropertyChanged("Office");
                }
            }
        }
        private Office _office;
    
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
        /// The getter never returns null: it creates an empty collection on first read and hooks
        /// FixupPatients so added or removed patients get their back-reference updated.
        /// </summary>
        [DataMember]
        public TrackableCollection<PatientModel> Patients
        {
            get
            {
                if (_patients == null)
                {
                    _patients = new TrackableCollection<PatientModel>();
                    _patients.CollectionChanged += FixupPatients;
                }
                return _patients;
            }
            set
            {
                if (!ReferenceEquals(_patients, value))
                {
                    // Replacing the whole collection is refused while tracking is on, because the
                    // swap itself would not be recorded as additions or removals.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so edits to a
                    // detached collection no longer affect this object.
                    if (_patients != null)
                    {
                        _patients.CollectionChanged -= FixupPatients;
                    }
                    _patients = value;
                    if (_patients != null)
                    {
                        _patients.CollectionChanged += FixupPatients;
                    }
                    OnNavigationPropertyChanged("Patients");
                }
            }
        }
        private TrackableCollection<PatientModel> _patients;
    
        /// <summary>
        /// Credit card default account, set through FixupTranzactionAccount and linked via the
        /// account's OrthoBancCredentials collection.
        /// </summary>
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
    
        /// <summary>
        /// EFT default account, linked via the account's separate OrthoBancCredentials1 collection.
        /// </summary>
        [DataMember]
        public PaymentAccountModel TranzactionAccount1
        {
            get { return _tranzactionAccount1; }
            set
            {
                if (!ReferenceEquals(_tranzactionAccount1, value))
                {
                    var previousValue = _tranzactionAccount1;
                    _tranzactionAccount1 = value;
                    FixupTranzactionAccount1(previousValue);
                    OnNavigationPropertyChanged("TranzactionAccount1");
                }
            }
        }
        private PaymentAccountModel _tranzactionAccount1;
    
        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Used for scalar changes. An Added or Deleted state is left alone so a new or removed
        /// object is not downgraded to Modified.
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
        /// Navigation changes only notify listeners; their state effect is handled through original
        /// values recorded in the Fixup methods.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Private backing delegate behind the explicit add/remove accessors of PropertyChanged.
        /// </summary>
        event PropertyChangedEventHandler _propertyChanged;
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
    
    	/// <summary>
    	/// Serialized with the entity so state and original values travel with it.
    	/// </summary>
    	[DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazily created, so any property setter can consult it; the state-change handler
                // is attached at creation.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Swapping trackers moves the Deleted handler, so only the current tracker can
                // trigger ClearNavigationProperties.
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
    
        /// <summary>
        /// Runs before the state becomes Deleted and detaches the object from all its related
        /// entities.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// True if this object is deserializing the first time.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// Called during deserialization.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Set before the serializer fills members, so the key setters and Fixup methods skip
            // reference and collection syncing while members arrive in arbitrary order.
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Called when deserialization is complete.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking is switched on only after all members are restored, so deserialization
            // itself is not recorded as changes.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Clears the navigation properties when this object is marked for Deletion.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // Each null assignment runs its Fixup, which removes this object from the related
            // entity's inverse collection and clears the matching foreign key.
            Office = null;
            Orthodontist = null;
            // Clearing goes through the collection's change event, so FixupPatients detaches each
            // patient that still points here.
            Patients.Clear();
            TranzactionAccount = null;
            TranzactionAccount1 = null;
        }
    
        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Keeps Office, OfficeId and the office's OrthoBancCredentials collection consistent after
        /// the reference changes. skipKeys, when true, leaves OfficeId untouched if Office became
        /// null.
        /// </summary>
        private void FixupOffice(Office previousValue, bool skipKeys = false)
        {
            // During deserialization both sides of the association are already present in the
            // payload, so nothing is synced.
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.OrthoBancCredentials.Contains(this))
            {
                previousValue.OrthoBancCredentials.Remove(this);
            }
            if (Office != null)
            {
                if (!Office.OrthoBancCredentials.Contains(this))
                {
                    Office.OrthoBancCredentials.Add(this);
                }
                // If OfficeId already equals Office.Id the key setter does nothing; otherwise it
                // stores the new key and notifies.
                OfficeId = Office.Id;
            }
            else if (!skipKeys)
            {
                // Clearing the reference also clears the key unless skipKeys is set.
                OfficeId = null;
            }
            // Original values are kept only while tracking is on.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting the reference back to the recorded original cancels the change, so the
                // entry is removed. For example, office A to B records A, and B back to A removes
                // the record.
                if (ChangeTracker.OriginalValues.ContainsKey("Office")
                    && ChangeTracker.OriginalValues["Office"] == Office)
                {
                    ChangeTracker.OriginalValues.Remove("Office");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Office", previousValue);
                }
                // A newly linked office is put under tracking too, so later edits to it are
                // recorded.
                if (Office != null && !Office.ChangeTracker.ChangeTrackingEnabled)
                {
                    Office.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same sequence as FixupOffice, applied to Orthodontist, OrthodontistId and the
        /// orthodontist's OrthoBancCredentials collection.
        /// </summary>
        private void FixupOrthodontist(Orthodontist previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.OrthoBancCredentials.Contains(this))
            {
                previousValue.OrthoBancCredentials.Remove(this);
            }
            if (Orthodontist != null)
            {
                if (!Orthodontist.OrthoBancCredentials.Contains(this))
                {
                    Orthodontist.OrthoBancCredentials.Add(this);
                }
                OrthodontistId = Orthodontist.Id;
            }
            else if (!skipKeys)
            {
                OrthodontistId = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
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
        /// Same sequence as FixupOffice for the credit card account: inverse collection
        /// OrthoBancCredentials, key DefaultCreditCardTransactionAccountId and original-value entry
        /// "TranzactionAccount".
        /// </summary>
        private void FixupTranzactionAccount(PaymentAccountModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.OrthoBancCredentials.Contains(this))
            {
                previousValue.OrthoBancCredentials.Remove(this);
            }
            if (TranzactionAccount != null)
            {
                if (!TranzactionAccount.OrthoBancCredentials.Contains(this))
                {
                    TranzactionAccount.OrthoBancCredentials.Add(this);
                }
                DefaultCreditCardTransactionAccountId = TranzactionAccount.Id;
            }
            else if (!skipKeys)
            {
                DefaultCreditCardTransactionAccountId = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TranzactionAccount")
                    && ChangeTracker.OriginalValues["TranzactionAccount"] == TranzactionAccount)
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
        /// EFT counterpart of FixupTranzactionAccount, using the key DefaultEftTransactionAccountId
        /// and the original-value entry "TranzactionAccount1".
        /// </summary>
        private void FixupTranzactionAccount1(PaymentAccountModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            // Uses OrthoBancCredentials1 rather than OrthoBancCredentials, so a credential can sit
            // in one account's credit card list and another account's EFT list independently.
            if (previousValue != null && previousValue.OrthoBancCredentials1.Contains(this))
            {
                previousValue.OrthoBancCredentials1.Remove(this);
            }
            if (TranzactionAccount1 != null)
            {
                if (!TranzactionAccount1.OrthoBancCredentials1.Contains(this))
                {
                    TranzactionAccount1.OrthoBancCredentials1.Add(this);
                }
                DefaultEftTransactionAccountId = TranzactionAccount1.Id;
            }
            else if (!skipKeys)
            {
                DefaultEftTransactionAccountId = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TranzactionAccount1")
                    && ChangeTracker.OriginalValues["TranzactionAccount1"] == TranzactionAccount1)
                {
                    ChangeTracker.OriginalValues.Remove("TranzactionAccount1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TranzactionAccount1", previousValue);
                }
                if (TranzactionAccount1 != null && !TranzactionAccount1.ChangeTracker.ChangeTrackingEnabled)
                {
                    TranzactionAccount1.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Handles CollectionChanged on Patients, pointing added patients at this credential and
        /// detaching removed ones.
        /// </summary>
        private void FixupPatients(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (PatientModel item in e.NewItems)
                {
                    // Setting the patient's back-reference keeps both sides of the association in
                    // agreement.
                    item.OrthoBancCredential = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The addition is recorded under "Patients" only while tracking is on,
                        // after the patient itself starts tracking.
                        ChangeTracker.RecordAdditionToCollectionProperties("Patients", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (PatientModel item in e.OldItems)
                {
                    // A removed patient is detached only if it still points here; one already
                    // reassigned to another credential keeps its new link.
                    if (ReferenceEquals(item.OrthoBancCredential, this))
                    {
                        item.OrthoBancCredential = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }
    
        #endregion
        /// <summary>
        /// Builds a display string. Example: ProviderId "P1", empty OfficeAbbreviation and
        /// OrthodontistAbbreviation "DR" give "ID: P1 - Office: &lt;All&gt; - Dr: DR".
        /// </summary>
        public override string ToString()
        {
            // A null, empty or whitespace abbreviation is shown as "<All>" instead.
            string officeAbbreviation = string.IsNullOrWhiteSpace(OfficeAbbreviation)
                                            ? "<All>"
                                            : string.Format("{0}", OfficeAbbreviation);
            string doctorAbbreviation = string.IsNullOrWhiteSpace(OrthodontistAbbreviation)
                                            ? "<All>"
                                            : string.Format("{0}", OrthodontistAbbreviation);
            return string.Format("ID: {0} - Office: {1} - Dr: {2}", ProviderId, officeAbbreviation, doctorAbbreviation);
        }

        /// <summary>
        /// Presents the nullable OfficeId as a plain int, with 0 standing for null in both
        /// directions. For example, null reads as 0, and writing 0 stores null.
        /// </summary>
        public int OfficeIdWrapper
        {
            get
            {
                return OfficeId ?? 0;
            }
            set
            {
                // Goes through the OfficeId setter, so a mismatched Office reference is reset and
                // the original value is recorded.
                OfficeId = value != 0 ? value : (int?)null;
                // Raised on every set, even when the value is unchanged, so scalar state is
                // requested as Modified in that case too.
                OnPropertyChanged("OfficeIdWrapper");
            }
        }

        /// <summary>
        /// Same 0-for-null mapping over DefaultCreditCardTransactionAccountId.
        /// </summary>
        public int DefaultCreditCardAccountIdWrapper
        {
            get
            {
                return DefaultCreditCardTransactionAccountId ?? 0;
            }
            set
            {
                DefaultCreditCardTransactionAccountId = value != 0 ? value : (int?)null;
                OnPropertyChanged("DefaultCreditCardAccountIdWrapper");
            }
        }

        /// <summary>
        /// Same 0-for-null mapping over DefaultEftTransactionAccountId.
        /// </summary>
        public int DefaultEftAccountIdWrapper
        {
            get
            {
                return DefaultEftTransactionAccountId ?? 0;
            }
            set
            {
                DefaultEftTransactionAccountId = value != 0 ? value : (int?)null;
                OnPropertyChanged("DefaultEftAccountIdWrapper");
            }
        }

        /// <summary>
        /// Same 0-for-null mapping over OrthodontistId.
        /// </summary>
        public int OrthodontistIdWrapper
        {
            get
            {
                return OrthodontistId ?? 0;
            }
            set
            {
                OrthodontistId = value != 0 ? value : (int?) null;
                OnPropertyChanged("OrthodontistIdWrapper");
            }
        }
    }
}
