/*
 * Holds one flat record of patient, responsible party, credential and contract values that
 * DataContractSerializer can carry across a service boundary, and records edits through a
 * self-tracking state object. Each property setter ignores an assignment of an equal value.
 * Otherwise it stores the value and calls OnPropertyChanged, which moves the shared ChangeTracker
 * to Modified and then raises PropertyChanged. Five setters guard their values as key parts and
 * refuse changes once tracking is enabled on an object that is not Added. The tracker is created
 * lazily, re-hooked whenever it is replaced, and switched on only after deserialization finishes.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference = true makes the serializer write each instance once and point back to it by id
    /// afterwards. An account reached twice in one graph therefore comes back as a single instance,
    /// and reference cycles do not recurse without end.
    /// </summary>
    [DataContract(IsReference = true)]
    public class OrthoBancAccount : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
        /// <summary>
        /// PatientId is one of five key parts, alongside ResponsiblePartyId,
        /// OrthoBancResponsibleId, HasCreditCheckAuthorization and OrthoBancLinkId. A new value is
        /// refused whenever tracking is enabled and the state is anything but Added. Example: after
        /// deserialization OnDeserializedMethod turns tracking on, so changing PatientId from 7 to
        /// 8 on a non-Added object throws, while assigning 7 again does nothing.
        /// </summary>
        [DataMember]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                // Because equality is tested before the guard, re-assigning the current value
                // never throws, raises no event and leaves the tracker state untouched.
                if (_patientId != value)
                {
                    // Reading ChangeTracker here creates a tracker if none exists yet, so this
                    // check never sees a null tracker.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'PatientId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    // The value is stored only after the guard passes, so a rejected change keeps
                    // the old value and raises no PropertyChanged.
                    _patientId = value;
                    OnPropertyChanged("PatientId");
                }
            }
        }
        private int _patientId;
    
        [DataMember]
        public string PatientFullName
        {
            get { return _patientFullName; }
            set
            {
                // String != compares contents ordinally. Null and the empty string therefore count
                // as different values, and switching between them marks the object Modified. A
                // separate string instance holding the same characters does not.
                if (_patientFullName != value)
                {
                    _patientFullName = value;
                    OnPropertyChanged("PatientFullName");
                }
            }
        }
        private string _patientFullName;
    
        [DataMember]
        public string PatientFirstName
        {
            get { return _patientFirstName; }
            set
            {
                if (_patientFirstName != value)
                {
                    _patientFirstName = value;
                    OnPropertyChanged("PatientFirstName");
                }
            }
        }
        private string _patientFirstName;
    
        [DataMember]
        public string PatientLastName
        {
            get { return _patientLastName; }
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
    
        [DataMember]
        public string PatientMiddleInitial
        {
            get { return _patientMiddleInitial; }
            set
            {
                if (_patientMiddleInitial != value)
                {
                    _patientMiddleInitial = value;
                    OnPropertyChanged("PatientMiddleInitial");
                }
            }
        }
        private string _patientMiddleInitial;
    
        [DataMember]
        public string PatientPrimaryCode
        {
            get { return _patientPrimaryCode; }
            set
            {
                if (_patientPrimaryCode != value)
                {
                    _patientPrimaryCode = value;
                    OnPropertyChanged("PatientPrimaryCode");
                }
            }
        }
        private string _patientPrimaryCode;
    
        /// <summary>
        /// The birth date is kept as text, so nothing here parses or validates it. Any string is
        /// accepted, and a change is detected by text comparison alone.
        /// </summary>
        [DataMember]
        public string PatientBirthDate
        {
            get { return _patientBirthDate; }
            set
            {
                if (_patientBirthDate != value)
                {
                    _patientBirthDate = value;
                    OnPropertyChanged("PatientBirthDate");
                }
            }
        }
        private string _patientBirthDate;
    
        [DataMember]
        public string OrthoBancReferenceNumber
        {
            get { return _orthoBancReferenceNumber; }
            set
            {
                if (_orthoBancReferenceNumber != value)
                {
                    _orthoBancReferenceNumber = value;
                    OnPropertyChanged("OrthoBancReferenceNumber");
                }
            }
        }
        private string _orthoBancReferenceNumber;
    
        /// <summary>
        /// The lifted != on Nullable&lt;int&gt; treats two nulls as equal and null versus a number
        /// as different. Clearing 5 to null is a change; null to null is not.
        /// </summary>
        [DataMember]
        public Nullable<int> OrthoBancCredentialId
        {
            get { return _orthoBancCredentialId; }
            set
            {
                if (_orthoBancCredentialId != value)
                {
                    _orthoBancCredentialId = value;
                    OnPropertyChanged("OrthoBancCredentialId");
                }
            }
        }
        private Nullable<int> _orthoBancCredentialId;
    
        [DataMember]
        public string PatientEmail
        {
            get { return _patientEmail; }
            set
            {
                if (_patientEmail != value)
                {
                    _patientEmail = value;
                    OnPropertyChanged("PatientEmail");
                }
            }
        }
        private string _patientEmail;
    
        [DataMember]
        public string PatientPhone
        {
            get { return _patientPhone; }
            set
            {
                if (_patientPhone != value)
                {
                    _patientPhone = value;
                    OnPropertyChanged("PatientPhone");
                }
            }
        }
        private string _patientPhone;
    
        /// <summary>
        /// This is a key part with the same rule as PatientId. Once tracking is on it can be
        /// changed only while the object is Added.
        /// </summary>
        [DataMember]
        public int ResponsiblePartyId
        {
            get { return _responsiblePartyId; }
            set
            {
                if (_responsiblePartyId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ResponsiblePartyId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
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
            get { return _responsiblePartyFullName; }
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
        public string ResponsiblePartyLastName
        {
            get { return _responsiblePartyLastName; }
            set
            {
                if (_responsiblePartyLastName != value)
                {
                    _responsiblePartyLastName = value;
                    OnPropertyChanged("ResponsiblePartyLastName");
                }
            }
        }
        private string _responsiblePartyLastName;
    
        [DataMember]
        public string ResponsiblePartySocialSecurity
        {
            get { return _responsiblePartySocialSecurity; }
            set
            {
                if (_responsiblePartySocialSecurity != value)
                {
                    _responsiblePartySocialSecurity = value;
                    OnPropertyChanged("ResponsiblePartySocialSecurity");
                }
            }
        }
        private string _responsiblePartySocialSecurity;
    
        [DataMember]
        public string ResponsiblePartyMiddleInitial
        {
            get { return _responsiblePartyMiddleInitial; }
            set
            {
                if (_responsiblePartyMiddleInitial != value)
                {
                    _responsiblePartyMiddleInitial = value;
                    OnPropertyChanged("ResponsiblePartyMiddleInitial");
                }
            }
        }
        private string _responsiblePartyMiddleInitial;
    
        [DataMember]
        public string ResponsiblePartyAddressLine1
        {
            get { return _responsiblePartyAddressLine1; }
            set
            {
                if (_responsiblePartyAddressLine1 != value)
                {
                    _responsiblePartyAddressLine1 = value;
                    OnPropertyChanged("ResponsiblePartyAddressLine1");
                }
            }
        }
        private string _responsiblePartyAddressLine1;
    
        [DataMember]
        public string ResponsiblePartyAddressLine2
        {
            get { return _responsiblePartyAddressLine2; }
            set
            {
                if (_responsiblePartyAddressLine2 != value)
                {
                    _responsiblePartyAddressLine2 = value;
                    OnPropertyChanged("ResponsiblePartyAddressLine2");
                }
            }
        }
        private string _responsiblePartyAddressLine2;
    
        [DataMember]
        public string ResponsiblePartyCity
        {
            get { return _responsiblePartyCity; }
            set
            {
                if (_responsiblePartyCity != value)
                {
                    _responsiblePartyCity = value;
                    OnPropertyChanged("ResponsiblePartyCity");
                }
            }
        }
        private string _responsiblePartyCity;
    
        [DataMember]
        public string ResponsiblePartyState
        {
            get { return _responsiblePartyState; }
            set
            {
                if (_responsiblePartyState != value)
                {
                    _responsiblePartyState = value;
                    OnPropertyChanged("ResponsiblePartyState");
                }
            }
        }
        private string _responsiblePartyState;
    
        [DataMember]
        public string ResponsiblePartyZip
        {
            get { return _responsiblePartyZip; }
            set
            {
                if (_responsiblePartyZip != value)
                {
                    _responsiblePartyZip = value;
                    OnPropertyChanged("ResponsiblePartyZip");
                }
            }
        }
        private string _responsiblePartyZip;
    
        [DataMember]
        public string ResponsiblePartyCellPhone
        {
            get { return _responsiblePartyCellPhone; }
            set
            {
                if (_responsiblePartyCellPhone != value)
                {
                    _responsiblePartyCellPhone = value;
                    OnPropertyChanged("ResponsiblePartyCellPhone");
                }
            }
        }
        private string _responsiblePartyCellPhone;
    
        [DataMember]
        public string ResponsiblePartyWorkPhone
        {
            get { return _responsiblePartyWorkPhone; }
            set
            {
                if (_responsiblePartyWorkPhone != value)
                {
                    _responsiblePartyWorkPhone = value;
                    OnPropertyChanged("ResponsiblePartyWorkPhone");
                }
            }
        }
        private string _responsiblePartyWorkPhone;
    
        [DataMember]
        public string ResponsiblePartyPhone
        {
            get { return _responsiblePartyPhone; }
            set
            {
                if (_responsiblePartyPhone != value)
                {
                    _responsiblePartyPhone = value;
                    OnPropertyChanged("ResponsiblePartyPhone");
                }
            }
        }
        private string _responsiblePartyPhone;
    
        [DataMember]
        public string ResponsiblePartyEmail
        {
            get { return _responsiblePartyEmail; }
            set
            {
                if (_responsiblePartyEmail != value)
                {
                    _responsiblePartyEmail = value;
                    OnPropertyChanged("ResponsiblePartyEmail");
                }
            }
        }
        private string _responsiblePartyEmail;
    
        /// <summary>
        /// TranzactionAccountId is a plain nullable value, not a key part, so it can change in any
        /// state. Doing so marks a non-Added, non-Deleted object Modified.
        /// </summary>
        [DataMember]
        public Nullable<int> TranzactionAccountId
        {
            get { return _tranzactionAccountId; }
            set
            {
                if (_tranzactionAccountId != value)
                {
                    _tranzactionAccountId = value;
                    OnPropertyChanged("TranzactionAccountId");
                }
            }
        }
        private Nullable<int> _tranzactionAccountId;
    
        [DataMember]
        public Nullable<int> TranzactionReceiptTypeId
        {
            get { return _tranzactionReceiptTypeId; }
            set
            {
                if (_tranzactionReceiptTypeId != value)
                {
                    _tranzactionReceiptTypeId = value;
                    OnPropertyChanged("TranzactionReceiptTypeId");
                }
            }
        }
        private Nullable<int> _tranzactionReceiptTypeId;
    
        /// <summary>
        /// This is a key part guarded like PatientId. A tracked, non-Added object throws
        /// InvalidOperationException on any different value.
        /// </summary>
        [DataMember]
        public int OrthoBancResponsibleId
        {
            get { return _orthoBancResponsibleId; }
            set
            {
                if (_orthoBancResponsibleId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'OrthoBancResponsibleId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _orthoBancResponsibleId = value;
                    OnPropertyChanged("OrthoBancResponsibleId");
                }
            }
        }
        private int _orthoBancResponsibleId;
    
        /// <summary>
        /// This bool is guarded as a key part. Flipping it from false to true on a tracked object
        /// that is not Added throws, instead of marking the object Modified.
        /// </summary>
        [DataMember]
        public bool HasCreditCheckAuthorization
        {
            get { return _hasCreditCheckAuthorization; }
            set
            {
                if (_hasCreditCheckAuthorization != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'HasCreditCheckAuthorization' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _hasCreditCheckAuthorization = value;
                    OnPropertyChanged("HasCreditCheckAuthorization");
                }
            }
        }
        private bool _hasCreditCheckAuthorization;
    
        [DataMember]
        public Nullable<int> ContractId
        {
            get { return _contractId; }
            set
            {
                if (_contractId != value)
                {
                    _contractId = value;
                    OnPropertyChanged("ContractId");
                }
            }
        }
        private Nullable<int> _contractId;
    
        /// <summary>
        /// Decimal equality compares numeric value and ignores scale, so 10.0m and 10.00m are
        /// equal. Swapping one for the other raises no change.
        /// </summary>
        [DataMember]
        public Nullable<decimal> ContractAmountDue
        {
            get { return _contractAmountDue; }
            set
            {
                if (_contractAmountDue != value)
                {
                    _contractAmountDue = value;
                    OnPropertyChanged("ContractAmountDue");
                }
            }
        }
        private Nullable<decimal> _contractAmountDue;
    
        [DataMember]
        public Nullable<decimal> ContractBalance
        {
            get { return _contractBalance; }
            set
            {
                if (_contractBalance != value)
                {
                    _contractBalance = value;
                    OnPropertyChanged("ContractBalance");
                }
            }
        }
        private Nullable<decimal> _contractBalance;
    
        [DataMember]
        public Nullable<decimal> ContractLastReceiptAmount
        {
            get { return _contractLastReceiptAmount; }
            set
            {
                if (_contractLastReceiptAmount != value)
                {
                    _contractLastReceiptAmount = value;
                    OnPropertyChanged("ContractLastReceiptAmount");
                }
            }
        }
        private Nullable<decimal> _contractLastReceiptAmount;
    
        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. The same clock time given as
        /// Local instead of Unspecified is therefore not treated as a change.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> ContractLastReceiptDate
        {
            get { return _contractLastReceiptDate; }
            set
            {
                if (_contractLastReceiptDate != value)
                {
                    _contractLastReceiptDate = value;
                    OnPropertyChanged("ContractLastReceiptDate");
                }
            }
        }
        private Nullable<System.DateTime> _contractLastReceiptDate;
    
        [DataMember]
        public Nullable<decimal> ContractFeeTotal
        {
            get { return _contractFeeTotal; }
            set
            {
                if (_contractFeeTotal != value)
                {
                    _contractFeeTotal = value;
                    OnPropertyChanged("ContractFeeTotal");
                }
            }
        }
        private Nullable<decimal> _contractFeeTotal;
    
        /// <summary>
        /// The lifted comparison on Nullable&lt;short&gt; works like the other nullable setters:
        /// null to 3 is a change, and 3 to 3 is not.
        /// </summary>
        [DataMember]
        public Nullable<short> ContractPeriodFeeNumber
        {
            get { return _contractPeriodFeeNumber; }
            set
            {
                if (_contractPeriodFeeNumber != value)
                {
                    _contractPeriodFeeNumber = value;
                    OnPropertyChanged("ContractPeriodFeeNumber");
                }
            }
        }
        private Nullable<short> _contractPeriodFeeNumber;
    
        [DataMember]
        public Nullable<decimal> ContractPeriodFeeTotal
        {
            get { return _contractPeriodFeeTotal; }
            set
            {
                if (_contractPeriodFeeTotal != value)
                {
                    _contractPeriodFeeTotal = value;
                    OnPropertyChanged("ContractPeriodFeeTotal");
                }
            }
        }
        private Nullable<decimal> _contractPeriodFeeTotal;
    
        [DataMember]
        public string ContractDescription
        {
            get { return _contractDescription; }
            set
            {
                if (_contractDescription != value)
                {
                    _contractDescription = value;
                    OnPropertyChanged("ContractDescription");
                }
            }
        }
        private string _contractDescription;
    
        /// <summary>
        /// OrthoBancLinkId is a key part with the same guard. The message text names this property
        /// so the caller can see which key was touched.
        /// </summary>
        [DataMember]
        public int OrthoBancLinkId
        {
            get { return _orthoBancLinkId; }
            set
            {
                if (_orthoBancLinkId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'OrthoBancLinkId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _orthoBancLinkId = value;
                    OnPropertyChanged("OrthoBancLinkId");
                }
            }
        }
        private int _orthoBancLinkId;
    
        /// <summary>
        /// This is a nullable date compared by ticks as described above. Setting it to the same
        /// instant raises nothing.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> LastCreditCheckDate
        {
            get { return _lastCreditCheckDate; }
            set
            {
                if (_lastCreditCheckDate != value)
                {
                    _lastCreditCheckDate = value;
                    OnPropertyChanged("LastCreditCheckDate");
                }
            }
        }
        private Nullable<System.DateTime> _lastCreditCheckDate;

        /// <summary>
        /// Declaring this last has no effect on the wire. DataContractSerializer orders members
        /// without an explicit Order alphabetically, not by position in the class.
        /// </summary>
        [DataMember]
        public string ResponsiblePartyFirstName
        {
            get { return _responsiblePartyFirstName; }
            set
            {
                if (_responsiblePartyFirstName != value)
                {
                    _responsiblePartyFirstName = value;
                    OnPropertyChanged("ResponsiblePartyFirstName");
                }
            }
        }
        private string _responsiblePartyFirstName;
    
        #endregion
    
        #region Change Tracking
    
        /// <summary>
        /// The state is updated before the event fires, so handlers reading ChangeTracker.State
        /// already see Modified. Added and Deleted are left as they are, so an Added object stays
        /// Added and a Deleted one stays Deleted instead of becoming Modified. Example: editing
        /// PatientEmail on a Deleted object changes the value and raises the event, but the state
        /// remains Deleted.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // A field-like event is null while nothing is subscribed, and invoking it then would
            // throw NullReferenceException.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// This raises PropertyChanged like OnPropertyChanged but never touches
        /// ChangeTracker.State. A change reported through it does not mark the object Modified.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The private event holds the subscriber list. The public event forwards add and remove to
        /// it so the raise methods can invoke the delegate directly. Neither carries DataMember, so
        /// subscribers are never serialized and a deserialized copy starts with none.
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
        /// ChangeTracker is itself a DataMember, so its data travels with the account. On
        /// deserialization the serializer assigns it through the setter below, which wires
        /// HandleObjectStateChanging onto the received tracker.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazy creation covers objects built without running constructors or field
                // initializers, which is how DataContractSerializer creates them. The new tracker
                // is hooked to the handler at once, so no tracker used by this object lacks the
                // subscription.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is unhooked from the old tracker first. Otherwise a later move of
                // that tracker to Deleted would still clear this object's navigation properties.
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                // Null may be assigned. The next read of ChangeTracker, including the one in any
                // setter, then creates and hooks a fresh tracker.
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Only a transition whose new state is Deleted is acted on; every other new state is
        /// ignored. On delete it calls ClearNavigationProperties so a derived class can drop its
        /// references.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// This is true only between the two serialization callbacks. The private setter means only
        /// those callbacks change it, and derived classes can read it.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        
        /// <summary>
        /// The serializer calls this before assigning any DataMember, so the flag is already set
        /// while property setters run during deserialization.
        /// </summary>
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        /// <summary>
        /// The serializer calls this after every member, including ChangeTracker, has been
        /// assigned.
        /// </summary>
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is enabled only after all values are in place. From then on key-part
            // setters throw unless the object is Added, and other edits move the state as
            // OnPropertyChanged does. The getter also guarantees a tracker exists even if the
            // serialized data carried none.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        #endregion
        #region Navigation Properties
        /// <summary>
        /// This is empty here and virtual so a derived class can override it. It runs whenever the
        /// tracker moves to Deleted, through HandleObjectStateChanging.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }
    
        #endregion
    }
}
