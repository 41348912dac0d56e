/*
 * Holds one patient record for DataContract serialization, along with its links to related
 * entities, and keeps those links and a per-object change tracker consistent as values change.
 * Scalar setters raise PropertyChanged after marking the tracker Modified. Each foreign-key
 * property is paired with a navigation reference, and setting either side runs a Fixup method that
 * updates the other side, moves this patient between the referenced objects' inverse collections
 * and records original values. Child collections are created on first read and wired to handlers
 * that point each added item back at this patient. Deserialization callbacks suspend all fixup and
 * then enable tracking, and a move to Deleted clears every navigation property.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <summary>
    /// The KnownType list tells the DataContractSerializer which related entity types may appear in
    /// the serialized graph, so a new navigation type needs an entry here. IsReference=true on the
    /// contract makes the serializer keep object identity. A patient reached again through an
    /// office's or family's Patients collection is written once and read back as the same instance,
    /// instead of being duplicated or looping.
    /// </summary>
    [KnownType(typeof(Appointment))]
    [KnownType(typeof(Assistant))]
    [KnownType(typeof(Contract))]
    [KnownType(typeof(ContactDetail))]
    [KnownType(typeof(ContractGroup))]
    [KnownType(typeof(EventLog))]
    [KnownType(typeof(Family))]
    [KnownType(typeof(FindingsDetail))]
    [KnownType(typeof(ElectronicClaim))]
    [KnownType(typeof(InsuranceDetail))] 
    [KnownType(typeof(OnlineForm))]
    [KnownType(typeof(Office))]
    [KnownType(typeof(OrthoBancCredential))]
    [KnownType(typeof(Orthodontist))]
    [KnownType(typeof(Patient2Patient))]
    [KnownType(typeof(Patient2Professional))]
    [KnownType(typeof(Patient2ResponsibleParty))]
    [KnownType(typeof(PatientCustomItem))]
    [KnownType(typeof(PatientRewardCard))]
    [KnownType(typeof(PatientRewardPrizeRequest))]
    [KnownType(typeof(PatientRewardTracking))]
    [KnownType(typeof(Phase))]
    [KnownType(typeof(PhaseDate))]
    [KnownType(typeof(Referral))]
    [KnownType(typeof(School))]
    [KnownType(typeof(Transaction))]
    [KnownType(typeof(TreatmentPlanDetail))]   
    [KnownType(typeof(TxCell))]
    [KnownType(typeof(TxPhaseStyle))]    

    [DataContract(IsReference=true)]
    public class PatientModel: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the scalar and key properties. Each is read and written only by its
        /// own property. Nullable ones use null for no value, so the setters' comparisons treat two
        /// nulls as equal and raise nothing.
        /// </summary>
        private int _id;
        private System.Nullable<System.DateTime> _operatorEntryDate;
        private System.Nullable<int> _operatorEntryId;
        private System.Nullable<System.DateTime> _operatorChangeDate;
        private System.Nullable<int> _operatorChangeId;
        private System.Nullable<int> _familyId;
        private System.Nullable<int> _phaseId;
        private System.Nullable<int> _paDFid;
        private System.Nullable<int> _orthodontistId;
        private System.Nullable<int> _officeId;
        private System.Nullable<int> _statusId;
        private System.Nullable<int> _paSLid;
        private System.Nullable<int> _paDTid;
        private System.Nullable<int> _paACid;
        private System.Nullable<int> _paPAUD1id;
        private string _primaryCode;
        private string _secondaryCode;
        private string _title;
        private string _nickName;
        private string _firstName;
        private string _middleInitial;
        private string _lastName;
        private string _addressLine1;
        private string _addressLine2;
        private string _city;
        private string _state;
        private string _zip;
        private string _gender;
        private System.Nullable<System.DateTime> _birthDate;
        private string _socialSecurity;
        private string _paUserDefText1;
        private System.Nullable<System.DateTime> _paTransferInDate;
        private System.Nullable<System.DateTime> _paTransferOutDate;
        private System.Nullable<System.DateTime> _dismissalDate;
        private System.Nullable<System.DateTime> _entryDate;
        private System.Nullable<System.DateTime> _lastDentalVisit;
        private System.Nullable<System.DateTime> _nextDentalVisit;
        private System.Nullable<short> _dentalVisitCycle;
        private System.Nullable<System.DateTime> _lastEvaluation;
        private System.Nullable<System.DateTime> _nextEvaluation;
        private System.Nullable<short> _evaluationCycle;
        private System.Nullable<System.DateTime> _paApplianceSent;
        private System.Nullable<System.DateTime> _paApplianceExpected;
        private System.Nullable<System.DateTime> _paApplianceCompleted;
        private string _tag;
        private System.Nullable<int> _assistantId;
        private string _paPassword;
        private string _paPhonetic;
        private string _orthoBancReferenceNumber;
        private string _paClinCheckID;
        private string _fullName;
        private string _paEmail;
        private string _paPhone;
        private System.Nullable<int> _lastReceiptTranzactionId;
        private string _paASAbbr;
        private string _paSocialSecurityMasked;
        private System.Nullable<int> _paAgeYears;
        private System.Nullable<int> _paAgeMonthsFromYearBoundary;
        private string _paOFAbbr;
        private string _paORAbbr;
        private string _paSTAbbr;
        private System.Nullable<int> _nextAppointmentId;
        private string _paDefaultImageFile;
        private System.Nullable<System.DateTimeOffset> _paDefaultImageChangeDate;
        private bool _paHasFingerprintStored;
        private string _paORName;
        private System.Nullable<int> _paIVid;
        private System.Nullable<int> _orthoBancCredentialId;
        private System.Nullable<int> _lastKeptAppointmentId;
        private int _rewardPointBalance;
        private System.Nullable<System.DateTime> _firstStartAppointmentDate;
        private System.Nullable<int> _lastMissedAppointmentId;
    	/// <summary>
    	/// Navigation fields. Collection fields stay null until their getter first runs. Reference
    	/// fields change only through their setters, so the matching Fixup method keeps the foreign
    	/// key and the inverse collection in step.
    	/// </summary>
    	private TrackableCollection<Contract> _contracts;
    	private TrackableCollection<InsuranceDetail> _insuranceDetails;
    	private Phase _phase;
    	private TrackableCollection<Transaction> _tranzactions;
    	private TrackableCollection<Patient2ResponsibleParty> _patient2ResParty;
    	private TrackableCollection<ContractGroup> _contractGroups;
    	private TrackableCollection<FindingsDetail> _treatmentDetails;
    	private Orthodontist _orthodontist;
    	private Office _office;
    	private PatientCustomItem _patientUserDef1;
    	private TrackableCollection<Appointment> _appointments;
    	private TrackableCollection<Patient2Patient> _patient2Patient;
    	private TrackableCollection<Patient2Patient> _patient2Patient1;
    	private School _school;
    	private Family _family;
    	private TrackableCollection<EventLog> _eventLogs;
    	private TrackableCollection<TxCell> _txCells;
    	private TrackableCollection<TxPhaseStyle> _txPhaseStyles;
    	private TrackableCollection<TreatmentPlanDetail> _treatmentPlanDetails;
    	private TrackableCollection<ElectronicClaim> _insuranceElectronics;
    	private TrackableCollection<PhaseDate> _phaseDates;
    	private TrackableCollection<OnlineForm> _onlineForms;
    	private TrackableCollection<ContactDetail> _contactDetails;
    	private Assistant _assistant;
    	private TrackableCollection<Patient2Professional> _patient2Professional;
    	private OrthoBancCredential _orthoBancCredential;
    	private TrackableCollection<Referral> _referrals;
    	private TrackableCollection<Referral> _referrals1;
    	private TrackableCollection<PatientRewardCard> _patientRewardCards;
    	private TrackableCollection<PatientRewardTracking> _patientRewardTrackings;
    	private TrackableCollection<PatientRewardTracking> _patientRewardTrackings1;
    	private TrackableCollection<PatientRewardPrizeRequest> _patientRewardPrizeRequests;
    	/// <summary>
    	/// These are three separate Appointment references. Each pairs with its own key field and
    	/// with a different inverse collection on Appointment: Patients, Patients1 and Patients2 in
    	/// the fixups below.
    	/// </summary>
    	private Appointment _lastKeptAppointment;
    	private Appointment _lastMissedAppointment;
    	private Appointment _nextAppointment;
    	private Transaction _lastReceiptTranzaction;

        /// <summary>
        /// Primary key. While tracking is enabled it may change only in the Added state. With
        /// tracking off, as during deserialization before OnDeserializedMethod runs, any value is
        /// accepted.
        /// </summary>
        [DataMember]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                // Assigning the value already held is a no-op, so re-assigning an unchanged key
                // never throws, even on a tracked object that is not Added.
                if (_id != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Example: an object loaded with Id 12, with tracking enabled and a state
                        // other than Added, throws here if set to 13. A new object still in Added
                        // can be renumbered freely.
                        if (ChangeTracker.State != ObjectState.Added)
                        {
                            throw new System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                        }
                    }
                    _id = value;
                    // In the allowed tracked case the state is Added, so OnPropertyChanged leaves
                    // it Added rather than turning it into Modified.
                    OnPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// The plain scalar setters all follow this shape: compare with the old value, assign, then
        /// call OnPropertyChanged. DateTime equality compares ticks and ignores Kind, so a
        /// replacement that differs only in Kind is treated as no change and the old Kind is kept.
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTime> OperatorEntryDate
        {
            get
            {
                return _operatorEntryDate;
            }
            set
            {
                if (_operatorEntryDate != value)
                {
                    _operatorEntryDate = value;
                    OnPropertyChanged("OperatorEntryDate");
                }
            }
        }
        /// <summary>
        /// Nothing in this class fills the operator entry and change fields, and OnPropertyChanged
        /// does not stamp them, so any values here come from outside this class.
        /// </summary>
        [DataMember]
        public System.Nullable<int> OperatorEntryId
        {
            get
            {
                return _operatorEntryId;
            }
            set
            {
                if (_operatorEntryId != value)
                {
                    _operatorEntryId = value;
                    OnPropertyChanged("OperatorEntryId");
                }
            }
        }
        /// <summary>
        /// Like OperatorEntryDate, this is not updated automatically when other properties change.
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTime> OperatorChangeDate
        {
            get
            {
                return _operatorChangeDate;
            }
            set
            {
                if (_operatorChangeDate != value)
                {
                    _operatorChangeDate = value;
                    OnPropertyChanged("OperatorChangeDate");
                }
            }
        }
        [DataMember]
        public System.Nullable<int> OperatorChangeId
        {
            get
            {
                return _operatorChangeId;
            }
            set
            {
                if (_operatorChangeId != value)
                {
                    _operatorChangeId = value;
                    OnPropertyChanged("OperatorChangeId");
                }
            }
        }
        /// <summary>
        /// Foreign key paired with Family. Example with Family loaded as Id 5 and FamilyId 5,
        /// setting FamilyId to 7: the old 5 goes to RecordOriginalValue, and Family.Id 5 differs
        /// from 7 so Family is set to null. That fixup removes this patient from the old family's
        /// Patients and re-enters this setter with null. The nested call stores null and raises
        /// FamilyId, then this call stores 7 and raises FamilyId again. Family stays null until a
        /// Family object is assigned.
        /// </summary>
        [DataMember]
        public System.Nullable<int> FamilyId
        {
            get
            {
                return _familyId;
            }
            set
            {
                if (_familyId != value)
                {
                    // The old key is handed to RecordOriginalValue before any field changes, so
                    // the tracker receives the value the object had before this assignment.
                    ChangeTracker.RecordOriginalValue("FamilyId", _familyId);
                    // Skipped while deserializing, because the Family reference and this key
                    // arrive separately from the stream and must not clear each other.
                    if (!IsDeserializing)
                    {
                        // When this setter is reached from FixupFamily, Family already holds the
                        // new object and its Id equals value, so this check does not undo that
                        // assignment. A null value against a loaded Family counts as different and
                        // drops the reference.
                        if (Family != null && Family.Id != value)
                        {
                            Family = null;
                        }
                    }
                    // The field is written only after the reference has been dealt with. A nested
                    // null assignment from FixupFamily is therefore overwritten here with the
                    // requested value.
                    _familyId = value;
                    OnPropertyChanged("FamilyId");
                }
            }
        }
        /// <summary>
        /// Key for Phase. It follows the same sequence as FamilyId: record the old key, drop a
        /// Phase whose Id no longer matches, then store and notify.
        /// </summary>
        [DataMember]
        public System.Nullable<int> PhaseId
        {
            get
            {
                return _phaseId;
            }
            set
            {
                if (_phaseId != value)
                {
                    ChangeTracker.RecordOriginalValue("PhaseId", _phaseId);
                    if (!IsDeserializing)
                    {
                        if (Phase != null && Phase.Id != value)
                        {
                            Phase = null;
                        }
                    }
                    _phaseId = value;
                    OnPropertyChanged("PhaseId");
                }
            }
        }
        /// <summary>
        /// No navigation property is paired with this key, so the value is only stored and
        /// announced and is not checked against related data.
        /// </summary>
        [DataMember]
        public System.Nullable<int> paDFid
        {
            get
            {
                return _paDFid;
            }
            set
            {
                if (_paDFid != value)
                {
                    _paDFid = value;
                    OnPropertyChanged("paDFid");
                }
            }
        }
        /// <summary>
        /// Key for Orthodontist, kept in step the same way as FamilyId.
        /// </summary>
        [DataMember]
        public System.Nullable<int> OrthodontistId
        {
            get
            {
                return _orthodontistId;
            }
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
        /// <summary>
        /// Key for Office, kept in step the same way as FamilyId. A mismatched Office is dropped,
        /// which through FixupOffice also removes this patient from that office's Patients
        /// collection.
        /// </summary>
        [DataMember]
        public System.Nullable<int> OfficeId
        {
            get
            {
                return _officeId;
            }
            set
            {
                if (_officeId != value)
                {
                    ChangeTracker.RecordOriginalValue("OfficeId", _officeId);
                    if (!IsDeserializing)
                    {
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
        /// <summary>
        /// Stored value only. Like paDFid, it has no navigation property in this class.
        /// </summary>
        [DataMember]
        public System.Nullable<int> StatusId
        {
            get
            {
                return _statusId;
            }
            set
            {
                if (_statusId != value)
                {
                    _statusId = value;
                    OnPropertyChanged("StatusId");
                }
            }
        }
        /// <summary>
        /// Key paired with the School reference: FixupSchool writes School.Id here, and a value
        /// that no longer matches School.Id drops School.
        /// </summary>
        [DataMember]
        public System.Nullable<int> paSLid
        {
            get
            {
                return _paSLid;
            }
            set
            {
                if (_paSLid != value)
                {
                    ChangeTracker.RecordOriginalValue("paSLid", _paSLid);
                    if (!IsDeserializing)
                    {
                        if (School != null && School.Id != value)
                        {
                            School = null;
                        }
                    }
                    _paSLid = value;
                    OnPropertyChanged("paSLid");
                }
            }
        }
        /// <summary>
        /// Stored value only, with no paired reference in this class.
        /// </summary>
        [DataMember]
        public System.Nullable<int> paDTid
        {
            get
            {
                return _paDTid;
            }
            set
            {
                if (_paDTid != value)
                {
                    _paDTid = value;
                    OnPropertyChanged("paDTid");
                }
            }
        }
        /// <summary>
        /// Stored value only, with no paired reference in this class.
        /// </summary>
        [DataMember]
        public System.Nullable<int> paACid
        {
            get
            {
                return _paACid;
            }
            set
            {
                if (_paACid != value)
                {
                    _paACid = value;
                    OnPropertyChanged("paACid");
                }
            }
        }
        /// <summary>
        /// Key paired with PatientUserDef1: FixupPatientUserDef1 writes that object's Id here, and
        /// a value that no longer matches drops the reference.
        /// </summary>
        [DataMember]
        public System.Nullable<int> paPAUD1id
        {
            get
            {
                return _paPAUD1id;
            }
            set
            {
                if (_paPAUD1id != value)
                {
                    ChangeTracker.RecordOriginalValue("paPAUD1id", _paPAUD1id);
                    if (!IsDeserializing)
                    {
                        if (this.PatientUserDef1 != null && this.PatientUserDef1.Id != value)
                        {
                            this.PatientUserDef1 = null;
                        }
                    }
                    _paPAUD1id = value;
                    OnPropertyChanged("paPAUD1id");
                }
            }
        }
        /// <summary>
        /// String setters use the string equality operator, which is ordinal and case-sensitive.
        /// Changing "abc" to "ABC" raises a change, and so does replacing null with the empty
        /// string, since those are not equal.
        /// </summary>
        [DataMember]
        public string PrimaryCode
        {
            get
            {
                return _primaryCode;
            }
            set
            {
                if (_primaryCode != value)
                {
                    _primaryCode = value;
                    OnPropertyChanged("PrimaryCode");
                }
            }
        }
        [DataMember]
        public string SecondaryCode
        {
            get
            {
                return _secondaryCode;
            }
            set
            {
                if (_secondaryCode != value)
                {
                    _secondaryCode = value;
                    OnPropertyChanged("SecondaryCode");
                }
            }
        }
        [DataMember]
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }
        /// <summary>
        /// Read by ListName, where a non-blank NickName replaces FirstName. ListName raises no
        /// change event of its own when this changes.
        /// </summary>
        [DataMember]
        public string NickName
        {
            get
            {
                return _nickName;
            }
            set
            {
                if (_nickName != value)
                {
                    _nickName = value;
                    OnPropertyChanged("NickName");
                }
            }
        }
        /// <summary>
        /// ListName uses this only when NickName is null, empty or whitespace.
        /// </summary>
        [DataMember]
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                if (_firstName != value)
                {
                    _firstName = value;
                    OnPropertyChanged("FirstName");
                }
            }
        }
        /// <summary>
        /// ListName puts a period after this unless it is blank or already ends with one, so "Q"
        /// and "Q." both show as "Q.".
        /// </summary>
        [DataMember]
        public string MiddleInitial
        {
            get
            {
                return _middleInitial;
            }
            set
            {
                if (_middleInitial != value)
                {
                    _middleInitial = value;
                    OnPropertyChanged("MiddleInitial");
                }
            }
        }
        /// <summary>
        /// ListName starts with this value, untrimmed, whenever it is not blank.
        /// </summary>
        [DataMember]
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    OnPropertyChanged("LastName");
                }
            }
        }
        [DataMember]
        public string AddressLine1
        {
            get
            {
                return _addressLine1;
            }
            set
            {
                if (_addressLine1 != value)
                {
                    _addressLine1 = value;
                    OnPropertyChanged("AddressLine1");
                }
            }
        }
        [DataMember]
        public string AddressLine2
        {
            get
            {
                return _addressLine2;
            }
            set
            {
                if (_addressLine2 != value)
                {
                    _addressLine2 = value;
                    OnPropertyChanged("AddressLine2");
                }
            }
        }
        [DataMember]
        public string City
        {
            get
            {
                return _city;
            }
            set
            {
                if (_city != value)
                {
                    _city = value;
                    OnPropertyChanged("City");
                }
            }
        }
        [DataMember]
        public string State
        {
            get
            {
                return _state;
            }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    OnPropertyChanged("State");
                }
            }
        }
        [DataMember]
        public string Zip
        {
            get
            {
                return _zip;
            }
            set
            {
                if (_zip != value)
                {
                    _zip = value;
                    OnPropertyChanged("Zip");
                }
            }
        }
        [DataMember]
        public string Gender
        {
            get
            {
                return _gender;
            }
            set
            {
                if (_gender != value)
                {
                    _gender = value;
                    OnPropertyChanged("Gender");
                }
            }
        }
        /// <summary>
        /// paAgeYears and paAgeMonthsFromYearBoundary are separate stored fields, and changing
        /// BirthDate does not recompute them here.
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTime> BirthDate
        {
            get
            {
                return _birthDate;
            }
            set
            {
                if (_birthDate != value)
                {
                    _birthDate = value;
                    OnPropertyChanged("BirthDate");
                }
            }
        }
        /// <summary>
        /// Kept independently of paSocialSecurityMasked; setting one does not update the other in
        /// this class.
        /// </summary>
        [DataMember]
        public string SocialSecurity
        {
            get
            {
                return _socialSecurity;
            }
            set
            {
                if (_socialSecurity != value)
                {
                    _socialSecurity = value;
                    OnPropertyChanged("SocialSecurity");
                }
            }
        }
        [DataMember]
        public string paUserDefText1
        {
            get
            {
                return _paUserDefText1;
            }
            set
            {
                if (_paUserDefText1 != value)
                {
                    _paUserDefText1 = value;
                    OnPropertyChanged("paUserDefText1");
                }
            }
        }
        [DataMember]
        public System.Nullable<System.DateTime> paTransferInDate
        {
            get
            {
                return _paTransferInDate;
            }
            set
            {
                if (_paTransferInDate != value)
                {
                    _paTransferInDate = value;
                    OnPropertyChanged("paTransferInDate");
                }
            }
        }
        [DataMember]
        public System.Nullable<System.DateTime> paTransferOutDate
        {
            get
            {
                return _paTransferOutDate;
            }
            set
            {
                if (_paTransferOutDate != value)
                {
                    _paTransferOutDate = value;
                    OnPropertyChanged("paTransferOutDate");
                }
            }
        }
        [DataMember]
        public System.Nullable<System.DateTime> DismissalDate
        {
            get
            {
                return _dismissalDate;
            }
            set
            {
                if (_dismissalDate != value)
                {
                    _dismissalDate = value;
                    OnPropertyChanged("DismissalDate");
                }
            }
        }
        [DataMember]
        public System.Nullable<System.DateTime> EntryDate
        {
            get
            {
                return _entryDate;
            }
            set
            {
                if (_entryDate != value)
                {
                    _entryDate = value;
                    OnPropertyChanged("EntryDate");
                }
            }
        }
        /// <summary>
        /// The last and next dental-visit dates and DentalVisitCycle are independent fields. No
        /// code here derives NextDentalVisit from the other two or checks their order.
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTime> LastDentalVisit
        {
            get
            {
                return _lastDentalVisit;
            }
            set
            {
                if (_lastDentalVisit != value)
                {
                    _lastDentalVisit = value;
                    OnPropertyChanged("LastDentalVisit");
                }
            }
        }
        [DataMember]
        public System.Nullable<System.DateTime> NextDentalVisit
        {
            get
            {
                return _nextDentalVisit;
            }
            set
            {
                if (_nextDentalVisit != value)
                {
                    _nextDentalVisit = value;
                    OnPropertyChanged("NextDentalVisit");
                }
            }
        }
        /// <summary>
        /// Nullable short, so an int value needs an explicit cast before it can be assigned.
        /// </summary>
        [DataMember]
        public System.Nullable<short> DentalVisitCycle
        {
            get
            {
                return _dentalVisitCycle;
            }
            set
            {
                if (_dentalVisitCycle != value)
                {
                    _dentalVisitCycle = value;
                    OnPropertyChanged("DentalVisitCycle");
                }
            }
        }
        /// <summary>
        /// Same independent trio as the dental-visit fields: LastEvaluation, NextEvaluation and
        /// EvaluationCycle are not derived from one another here.
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTime> LastEvaluation
        {
            get
            {
                return _lastEvaluation;
            }
            set
            {
                if (_lastEvaluation != value)
                {
                    _lastEvaluation = value;
                    OnPropertyChanged("LastEvaluation");
                }
            }
        }
        [DataMember]
        public System.Nullable<System.DateTime> NextEvaluation
        {
            get
            {
                return _nextEvaluation;
            }
            set
            {
                if (_nextEvaluation != value)
                {
                    _nextEvaluation = value;
                    OnPropertyChanged("NextEvaluation");
                }
            }
        }
        [DataMember]
        public System.Nullable<short> EvaluationCycle
        {
            get
            {
                return _evaluationCycle;
            }
            set
            {
                if (_evaluationCycle != value)
                {
                    _evaluationCycle = value;
                    OnPropertyChanged("EvaluationCycle");
                }
            }
        }
        /// <summary>
        /// The three appliance dates are set independently, and nothing enforces that sent comes
        /// before expected or expected before completed.
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTime> paApplianceSent
        {
            get
            {
                return _paApplianceSent;
            }
            set
            {
                if (_paApplianceSent != value)
                {
                    _paApplianceSent = value;
                    OnPropertyChanged("paApplianceSent");
                }
            }
        }
        [DataMember]
        public System.Nullable<System.DateTime> paApplianceExpected
        {
            get
            {
                return _paApplianceExpected;
            }
            set
            {
                if (_paApplianceExpected != value)
                {
                    _paApplianceExpected = value;
                    OnPropertyChanged("paApplianceExpected");
                }
            }
        }
        [DataMember]
        public System.Nullable<System.DateTime> paApplianceCompleted
        {
            get
            {
                return _paApplianceCompleted;
            }
            set
            {
                if (_paApplianceCompleted != value)
                {
                    _paApplianceCompleted = value;
                    OnPropertyChanged("paApplianceCompleted");
                }
            }
        }
        /// <summary>
        /// Free-form stored text with the standard compare, assign and notify setter.
        /// </summary>
        [DataMember]
        public string Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                if (_tag != value)
                {
                    _tag = value;
                    OnPropertyChanged("Tag");
                }
            }
        }
        /// <summary>
        /// Key for Assistant, kept in step the way FamilyId is.
        /// </summary>
        [DataMember]
        public System.Nullable<int> AssistantId
        {
            get
            {
                return _assistantId;
            }
            set
            {
                if (_assistantId != value)
                {
                    ChangeTracker.RecordOriginalValue("AssistantId", _assistantId);
                    if (!IsDeserializing)
                    {
                        if (Assistant != null && Assistant.Id != value)
                        {
                            Assistant = null;
                        }
                    }
                    _assistantId = value;
                    OnPropertyChanged("AssistantId");
                }
            }
        }
        /// <summary>
        /// Stored and compared as the exact string given; the setter applies no transformation.
        /// </summary>
        [DataMember]
        public string paPassword
        {
            get
            {
                return _paPassword;
            }
            set
            {
                if (_paPassword != value)
                {
                    _paPassword = value;
                    OnPropertyChanged("paPassword");
                }
            }
        }
        /// <summary>
        /// Stored as given; this class does not derive it from the name fields.
        /// </summary>
        [DataMember]
        public string paPhonetic
        {
            get
            {
                return _paPhonetic;
            }
            set
            {
                if (_paPhonetic != value)
                {
                    _paPhonetic = value;
                    OnPropertyChanged("paPhonetic");
                }
            }
        }
        /// <summary>
        /// Independent of OrthoBancCredential and OrthoBancCredentialId; setting one changes
        /// neither of the others here.
        /// </summary>
        [DataMember]
        public string OrthoBancReferenceNumber
        {
            get
            {
                return _orthoBancReferenceNumber;
            }
            set
            {
                if (_orthoBancReferenceNumber != value)
                {
                    _orthoBancReferenceNumber = value;
                    OnPropertyChanged("OrthoBancReferenceNumber");
                }
            }
        }
        /// <summary>
        /// Stored text with the standard setter.
        /// </summary>
        [DataMember]
        public string paClinCheckID
        {
            get
            {
                return _paClinCheckID;
            }
            set
            {
                if (_paClinCheckID != value)
                {
                    _paClinCheckID = value;
                    OnPropertyChanged("paClinCheckID");
                }
            }
        }
        /// <summary>
        /// Auto-property without DataMember. DataContract serialization is opt-in, so the
        /// serializer neither writes nor reads this value. Changing it raises no PropertyChanged
        /// and leaves the tracker state alone.
        /// </summary>
        public bool HasSignedReleaseForm { get; set; }
        /// <summary>
        /// Stored separately from the name parts and from ListName. Assigning FirstName or LastName
        /// does not update it.
        /// </summary>
        [DataMember]
        public string FullName
        {
            get
            {
                return _fullName;
            }
            set
            {
                if (_fullName != value)
                {
                    _fullName = value;
                    OnPropertyChanged("FullName");
                }
            }
        }
        /// <summary>
        /// A single address stored on the patient itself, separate from anything in ContactDetails.
        /// </summary>
        [DataMember]
        public string paEmail
        {
            get
            {
                return _paEmail;
            }
            set
            {
                if (_paEmail != value)
                {
                    _paEmail = value;
                    OnPropertyChanged("paEmail");
                }
            }
        }
        /// <summary>
        /// Like paEmail, a single stored value independent of ContactDetails.
        /// </summary>
        [DataMember]
        public string paPhone
        {
            get
            {
                return _paPhone;
            }
            set
            {
                if (_paPhone != value)
                {
                    _paPhone = value;
                    OnPropertyChanged("paPhone");
                }
            } 
        }
        /// <summary>
        /// Key for LastReceiptTranzaction. A transaction object whose Id no longer matches is
        /// dropped before the new key is stored, as with FamilyId.
        /// </summary>
        [DataMember]
        public System.Nullable<int> LastReceiptTranzactionId
        {
            get
            {
                return _lastReceiptTranzactionId;
            }
            set
            {
                if (_lastReceiptTranzactionId != value)
                {
                    ChangeTracker.RecordOriginalValue("LastReceiptTranzactionId", _lastReceiptTranzactionId);
                    if (!IsDeserializing)
                    {
                        if (LastReceiptTranzaction != null && LastReceiptTranzaction.Id != value)
                        {
                            LastReceiptTranzaction = null;
                        }
                    }
                    _lastReceiptTranzactionId = value;
                    OnPropertyChanged("LastReceiptTranzactionId");
                }
            }
        }
        /// <summary>
        /// Stored display value; nothing in this class copies it from a navigation property.
        /// </summary>
        [DataMember]
        public string paASAbbr
        {
            get
            {
                return _paASAbbr;
            }
            set
            {
                if (_paASAbbr != value)
                {
                    _paASAbbr = value;
                    OnPropertyChanged("paASAbbr");
                }
            }
        }
        /// <summary>
        /// Kept as its own field, not computed from SocialSecurity here.
        /// </summary>
        [DataMember]
        public string paSocialSecurityMasked
        {
            get
            {
                return _paSocialSecurityMasked;
            }
            set
            {
                if (_paSocialSecurityMasked != value)
                {
                    _paSocialSecurityMasked = value;
                    OnPropertyChanged("paSocialSecurityMasked");
                }
            }
        }
        /// <summary>
        /// Whole years as stored, not recalculated from BirthDate.
        /// </summary>
        [DataMember]
        public System.Nullable<int> paAgeYears
        {
            get
            {
                return _paAgeYears;
            }
            set
            {
                if (_paAgeYears != value)
                {
                    _paAgeYears = value;
                    OnPropertyChanged("paAgeYears");
                }
            }
        }
        /// <summary>
        /// Stored alongside paAgeYears. Neither setter checks the two against each other or against
        /// BirthDate.
        /// </summary>
        [DataMember]
        public System.Nullable<int> paAgeMonthsFromYearBoundary
        {
            get
            {
                return _paAgeMonthsFromYearBoundary;
            }
            set
            {
                if (_paAgeMonthsFromYearBoundary != value)
                {
                    _paAgeMonthsFromYearBoundary = value;
                    OnPropertyChanged("paAgeMonthsFromYearBoundary");
                }
            }
        }
        /// <summary>
        /// Stored text that no navigation property fills in this class.
        /// </summary>
        [DataMember]
        public string paOFAbbr
        {
            get
            {
                return _paOFAbbr;
            }
            set
            {
                if (_paOFAbbr != value)
                {
                    _paOFAbbr = value;
                    OnPropertyChanged("paOFAbbr");
                }
            }
        }
        /// <summary>
        /// Stored text that no navigation property fills in this class.
        /// </summary>
        [DataMember]
        public string paORAbbr
        {
            get
            {
                return _paORAbbr;
            }
            set
            {
                if (_paORAbbr != value)
                {
                    _paORAbbr = value;
                    OnPropertyChanged("paORAbbr");
                }
            }
        }
        /// <summary>
        /// Stored text that no navigation property fills in this class.
        /// </summary>
        [DataMember]
        public string paSTAbbr
        {
            get
            {
                return _paSTAbbr;
            }
            set
            {
                if (_paSTAbbr != value)
                {
                    _paSTAbbr = value;
                    OnPropertyChanged("paSTAbbr");
                }
            }
        }
        /// <summary>
        /// Key for NextAppointment, whose inverse collection on Appointment is Patients2.
        /// </summary>
        [DataMember]
        public System.Nullable<int> NextAppointmentId
        {
            get
            {
                return _nextAppointmentId;
            }
            set
            {
                if (_nextAppointmentId != value)
                {
                    ChangeTracker.RecordOriginalValue("NextAppointmentId", _nextAppointmentId);
                    if (!IsDeserializing)
                    {
                        if (NextAppointment != null && NextAppointment.Id != value)
                        {
                            NextAppointment = null;
                        }
                    }
                    _nextAppointmentId = value;
                    OnPropertyChanged("NextAppointmentId");
                }
            }
        }
        /// <summary>
        /// Stored file reference. paDefaultImageChangeDate is not updated when this changes.
        /// </summary>
        [DataMember]
        public string paDefaultImageFile
        {
            get
            {
                return _paDefaultImageFile;
            }
            set
            {
                if (_paDefaultImageFile != value)
                {
                    _paDefaultImageFile = value;
                    OnPropertyChanged("paDefaultImageFile");
                }
            }
        }
        /// <summary>
        /// DateTimeOffset equality compares the UTC instant. Assigning the same instant with a
        /// different offset counts as no change, and the old offset is kept.
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTimeOffset> paDefaultImageChangeDate
        {
            get
            {
                return _paDefaultImageChangeDate;
            }
            set
            {
                if (_paDefaultImageChangeDate != value)
                {
                    _paDefaultImageChangeDate = value;
                    OnPropertyChanged("paDefaultImageChangeDate");
                }
            }
        }
        /// <summary>
        /// Non-nullable flag, so false is both the default and a real value.
        /// </summary>
        [DataMember]
        public bool paHasFingerprintStored
        {
            get
            {
                return _paHasFingerprintStored;
            }
            set
            {
                if (_paHasFingerprintStored != value)
                {
                    _paHasFingerprintStored = value;
                    OnPropertyChanged("paHasFingerprintStored");
                }
            }
        }
        /// <summary>
        /// Stored name text, not filled from the Orthodontist reference in this class.
        /// </summary>
        [DataMember]
        public string paORName
        {
            get
            {
                return _paORName;
            }
            set
            {
                if (_paORName != value)
                {
                    _paORName = value;
                    OnPropertyChanged("paORName");
                }
            }
        }
        /// <summary>
        /// Stored key with no paired reference in this class.
        /// </summary>
        [DataMember]
        public System.Nullable<int> paIVid
        {
            get
            {
                return _paIVid;
            }
            set
            {
                if (_paIVid != value)
                {
                    _paIVid = value;
                    OnPropertyChanged("paIVid");
                }
            }
        }
        /// <summary>
        /// Key for OrthoBancCredential, kept in step the way FamilyId is.
        /// </summary>
        [DataMember]
        public System.Nullable<int> OrthoBancCredentialId
        {
            get
            {
                return _orthoBancCredentialId;
            }
            set
            {
                if (_orthoBancCredentialId != value)
                {
                    ChangeTracker.RecordOriginalValue("OrthoBancCredentialId", _orthoBancCredentialId);
                    if (!IsDeserializing)
                    {
                        if (this.OrthoBancCredential != null && this.OrthoBancCredential.Id != value)
                        {
                            this.OrthoBancCredential = null;
                        }
                    }
                    _orthoBancCredentialId = value;
                    OnPropertyChanged("OrthoBancCredentialId");
                }
            }
        }
        /// <summary>
        /// Key for LastKeptAppointment, whose inverse collection on Appointment is Patients.
        /// </summary>
        [DataMember]
        public System.Nullable<int> LastKeptAppointmentId
        {
            get
            {
                return _lastKeptAppointmentId;
            }
            set
            {
                if (_lastKeptAppointmentId != value)
                {
                    ChangeTracker.RecordOriginalValue("LastKeptAppointmentId", _lastKeptAppointmentId);
                    if (!IsDeserializing)
                    {
                        if (LastKeptAppointment != null && LastKeptAppointment.Id != value)
                        {
                            LastKeptAppointment = null;
                        }
                    }
                    _lastKeptAppointmentId = value;
                    OnPropertyChanged("LastKeptAppointmentId");
                }
            }
        }
        /// <summary>
        /// Plain int balance with no range check, so negative values are accepted. It is not
        /// recomputed from the reward tracking or prize-request collections.
        /// </summary>
        [DataMember]
        public int RewardPointBalance
        {
            get
            {
                return _rewardPointBalance;
            }
            set
            {
                if (_rewardPointBalance != value)
                {
                    _rewardPointBalance = value;
                    OnPropertyChanged("RewardPointBalance");
                }
            }
        }
        /// <summary>
        /// Stored date, not derived from Appointments here.
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTime> FirstStartAppointmentDate
        {
            get
            {
                return _firstStartAppointmentDate;
            }
            set
            {
                if (_firstStartAppointmentDate != value)
                {
                    _firstStartAppointmentDate = value;
                    OnPropertyChanged("FirstStartAppointmentDate");
                }
            }
        }
        /// <summary>
        /// Key for LastMissedAppointment, whose inverse collection on Appointment is Patients1.
        /// </summary>
        [DataMember]
        public System.Nullable<int> LastMissedAppointmentId
        {
            get
            {
                return _lastMissedAppointmentId;
            }
            set
            {
                if (_lastMissedAppointmentId != value)
                {
                    ChangeTracker.RecordOriginalValue("LastMissedAppointmentId", _lastMissedAppointmentId);
                    if (!IsDeserializing)
                    {
                        if (LastMissedAppointment != null && LastMissedAppointment.Id != value)
                        {
                            LastMissedAppointment = null;
                        }
                    }
                    _lastMissedAppointmentId = value;
                    OnPropertyChanged("LastMissedAppointmentId");
                }
            }
        }

        /// <summary>
        /// Pattern shared by the collection properties below. The getter creates an empty
        /// collection on first read and subscribes FixupContracts, so callers can Add without a
        /// null check. The setter moves that handler from the old instance to the new one and is
        /// refused once tracking is on.
        /// </summary>
        [DataMember]
        public TrackableCollection<Contract> Contracts
        {
            get
            {
                if (_contracts == null)
                {
                    // Creating the collection here means a read never returns null, and any later
                    // Add is routed through FixupContracts.
                    _contracts = new TrackableCollection<Contract>();
                    _contracts.CollectionChanged += FixupContracts;
                }
                return _contracts;
            }
            set
            {
                // Assigning the instance already held is a no-op, so it never throws, even with
                // tracking enabled.
                if (!ReferenceEquals(_contracts, value))
                {
                    // With tracking enabled, changes must go through Add and Remove on the
                    // existing collection so FixupContracts records them; replacing the whole
                    // instance would bypass that.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // Unsubscribing first stops a detached collection from still editing this
                    // patient's contracts through the handler.
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged -= FixupContracts;
                    }
                    _contracts = value;
                    // Items already inside the new collection raise no CollectionChanged, so
                    // FixupContracts does not run for them and this assignment does not set their
                    // Patient.
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged += FixupContracts;
                    }
                    // Navigation changes notify without touching the tracker state.
                    OnNavigationPropertyChanged("Contracts");
                }
            }
        }

        /// <summary>
        /// InsuranceDetail items, each pointed back at this patient through item.Patient by
        /// FixupInsuranceDetails.
        /// </summary>
        [DataMember]
        public TrackableCollection<InsuranceDetail> InsuranceDetails
        {
            get
            {
                if (_insuranceDetails == null)
                {
                    _insuranceDetails = new TrackableCollection<InsuranceDetail>();
                    _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                }
                return _insuranceDetails;
            }
            set
            {
                if (!ReferenceEquals(_insuranceDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged -= FixupInsuranceDetails;
                    }
                    _insuranceDetails = value;
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                    }
                    OnNavigationPropertyChanged("InsuranceDetails");
                }
            }
        }

        /// <summary>
        /// Pattern shared by each single-object navigation. The field is assigned before FixupPhase
        /// runs, so the fixup reads the new Phase. The old object is passed in so this patient can
        /// be taken out of its Patients collection.
        /// </summary>
        [DataMember]
        public Phase Phase
        {
            get
            {
                return _phase;
            }
            set
            {
                // Reference comparison: assigning the same Phase again does nothing. This also
                // ends any loop in which adding this patient to Phase.Patients leads back into
                // this setter.
                if (!ReferenceEquals(_phase, value))
                {
                    var previousValue = _phase;
                    _phase = value;
                    // FixupPhase also writes PhaseId, so a reference change normally reaches
                    // OnPropertyChanged through the key and marks the tracker Modified.
                    FixupPhase(previousValue);
                    OnNavigationPropertyChanged("Phase");
                }
            }
        }

        /// <summary>
        /// Transactions owned by this patient, linked back through item.Patient by
        /// FixupTranzactions.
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

        /// <summary>
        /// Patient2ResponsibleParty rows for this patient, linked back through item.Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<Patient2ResponsibleParty> Patient2ResParty
        {
            get
            {
                if (_patient2ResParty == null)
                {
                    _patient2ResParty = new TrackableCollection<Patient2ResponsibleParty>();
                    _patient2ResParty.CollectionChanged += FixupPatient2ResParty;
                }
                return _patient2ResParty;
            }
            set
            {
                if (!ReferenceEquals(_patient2ResParty, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_patient2ResParty != null)
                    {
                        _patient2ResParty.CollectionChanged -= FixupPatient2ResParty;
                    }
                    _patient2ResParty = value;
                    if (_patient2ResParty != null)
                    {
                        _patient2ResParty.CollectionChanged += FixupPatient2ResParty;
                    }
                    OnNavigationPropertyChanged("Patient2ResParty");
                }
            }
        }

        /// <summary>
        /// ContractGroup items, linked back through item.Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<ContractGroup> ContractGroups
        {
            get
            {
                if (_contractGroups == null)
                {
                    _contractGroups = new TrackableCollection<ContractGroup>();
                    _contractGroups.CollectionChanged += FixupContractGroups;
                }
                return _contractGroups;
            }
            set
            {
                if (!ReferenceEquals(_contractGroups, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_contractGroups != null)
                    {
                        _contractGroups.CollectionChanged -= FixupContractGroups;
                    }
                    _contractGroups = value;
                    if (_contractGroups != null)
                    {
                        _contractGroups.CollectionChanged += FixupContractGroups;
                    }
                    OnNavigationPropertyChanged("ContractGroups");
                }
            }
        }

        /// <summary>
        /// Holds FindingsDetail items; FixupTreatmentDetails sets item.Patient on each one added.
        /// </summary>
        [DataMember]
        public TrackableCollection<FindingsDetail> TreatmentDetails
        {
            get
            {
                if (_treatmentDetails == null)
                {
                    _treatmentDetails = new TrackableCollection<FindingsDetail>();
                    _treatmentDetails.CollectionChanged += FixupTreatmentDetails;
                }
                return _treatmentDetails;
            }
            set
            {
                if (!ReferenceEquals(_treatmentDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_treatmentDetails != null)
                    {
                        _treatmentDetails.CollectionChanged -= FixupTreatmentDetails;
                    }
                    _treatmentDetails = value;
                    if (_treatmentDetails != null)
                    {
                        _treatmentDetails.CollectionChanged += FixupTreatmentDetails;
                    }
                    OnNavigationPropertyChanged("TreatmentDetails");
                }
            }
        }

        /// <summary>
        /// Orthodontist reference. FixupOrthodontist keeps OrthodontistId and Orthodontist.Patients
        /// in step with it.
        /// </summary>
        [DataMember]
        public Orthodontist Orthodontist
        {
            get
            {
                return _orthodontist;
            }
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

        /// <summary>
        /// Office reference. FixupOffice keeps OfficeId and Office.Patients in step with it.
        /// </summary>
        [DataMember]
        public Office Office
        {
            get
            {
                return _office;
            }
            set
            {
                if (!ReferenceEquals(_office, value))
                {
                    var previousValue = _office;
                    _office = value;
                    FixupOffice(previousValue);
                    OnNavigationPropertyChanged("Office");
                }
            }
        }

        /// <summary>
        /// PatientCustomItem reference whose key is paPAUD1id.
        /// </summary>
        [DataMember]
        public PatientCustomItem PatientUserDef1
        {
            get
            {
                return _patientUserDef1;
            }
            set
            {
                if (!ReferenceEquals(_patientUserDef1, value))
                {
                    var previousValue = _patientUserDef1;
                    _patientUserDef1 = value;
                    FixupPatientUserDef1(previousValue);
                    OnNavigationPropertyChanged("PatientUserDef1");
                }
            }
        }

        /// <summary>
        /// Appointments owned by this patient through item.Patient. These are separate from the
        /// three single Appointment references near the end, which use other inverse collections.
        /// </summary>
        [DataMember]
        public TrackableCollection<Appointment> Appointments
        {
            get
            {
                if (_appointments == null)
                {
                    _appointments = new TrackableCollection<Appointment>();
                    _appointments.CollectionChanged += FixupAppointments;
                }
                return _appointments;
            }
            set
            {
                if (!ReferenceEquals(_appointments, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_appointments != null)
                    {
                        _appointments.CollectionChanged -= FixupAppointments;
                    }
                    _appointments = value;
                    if (_appointments != null)
                    {
                        _appointments.CollectionChanged += FixupAppointments;
                    }
                    OnNavigationPropertyChanged("Appointments");
                }
            }
        }

        /// <summary>
        /// Works like the other collections, but each item's HandleCascadeDelete is also subscribed
        /// to this patient's ObjectStateChanging event. The setter moves those subscriptions with
        /// the collection: handlers for items in the old instance are removed and handlers for
        /// items in the new one are added.
        /// </summary>
        [DataMember]
        public TrackableCollection<Patient2Patient> Patient2Patient
        {
            get
            {
                if (_patient2Patient == null)
                {
                    _patient2Patient = new TrackableCollection<Patient2Patient>();
                    _patient2Patient.CollectionChanged += FixupPatient2Patient;
                }
                return _patient2Patient;
            }
            set
            {
                if (!ReferenceEquals(_patient2Patient, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_patient2Patient != null)
                    {
                        _patient2Patient.CollectionChanged -= FixupPatient2Patient;
                        // Without this loop, items in the detached collection would keep reacting
                        // to this patient's state changes.
                        foreach (var item in _patient2Patient)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _patient2Patient = value;
                    if (_patient2Patient != null)
                    {
                        _patient2Patient.CollectionChanged += FixupPatient2Patient;
                        // Unlike Contracts, items already inside the assigned collection do get a
                        // handler here, even though FixupPatient2Patient does not run for them.
                        foreach (var item in _patient2Patient)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Patient2Patient");
                }
            }
        }

        /// <summary>
        /// Second Patient2Patient collection. Its items point back through item.LinkedPatient
        /// rather than item.Patient, and get the same HandleCascadeDelete subscription handling.
        /// </summary>
        [DataMember]
        public TrackableCollection<Patient2Patient> Patient2Patient1
        {
            get
            {
                if (_patient2Patient1 == null)
                {
                    _patient2Patient1 = new TrackableCollection<Patient2Patient>();
                    _patient2Patient1.CollectionChanged += FixupPatient2Patient1;
                }
                return _patient2Patient1;
            }
            set
            {
                if (!ReferenceEquals(_patient2Patient1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_patient2Patient1 != null)
                    {
                        _patient2Patient1.CollectionChanged -= FixupPatient2Patient1;
                        foreach (var item in _patient2Patient1)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _patient2Patient1 = value;
                    if (_patient2Patient1 != null)
                    {
                        _patient2Patient1.CollectionChanged += FixupPatient2Patient1;
                        foreach (var item in _patient2Patient1)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Patient2Patient1");
                }
            }
        }

        /// <summary>
        /// School reference; its key is paSLid.
        /// </summary>
        [DataMember]
        public School School
        {
            get
            {
                return _school;
            }
            set
            {
                if (!ReferenceEquals(_school, value))
                {
                    var previousValue = _school;
                    _school = value;
                    FixupSchool(previousValue);
                    OnNavigationPropertyChanged("School");
                }
            }
        }

        /// <summary>
        /// Family reference. FixupFamily keeps FamilyId and Family.Patients in step with it.
        /// </summary>
        [DataMember]
        public Family Family
        {
            get
            {
                return _family;
            }
            set
            {
                if (!ReferenceEquals(_family, value))
                {
                    var previousValue = _family;
                    _family = value;
                    FixupFamily(previousValue);
                    OnNavigationPropertyChanged("Family");
                }
            }
        }

        /// <summary>
        /// EventLog items, linked back through item.Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<EventLog> EventLogs
        {
            get
            {
                if (_eventLogs == null)
                {
                    _eventLogs = new TrackableCollection<EventLog>();
                    _eventLogs.CollectionChanged += FixupEventLogs;
                }
                return _eventLogs;
            }
            set
            {
                if (!ReferenceEquals(_eventLogs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_eventLogs != null)
                    {
                        _eventLogs.CollectionChanged -= FixupEventLogs;
                    }
                    _eventLogs = value;
                    if (_eventLogs != null)
                    {
                        _eventLogs.CollectionChanged += FixupEventLogs;
                    }
                    OnNavigationPropertyChanged("EventLogs");
                }
            }
        }

        /// <summary>
        /// TxCell items, linked back through item.Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<TxCell> TxCells
        {
            get
            {
                if (_txCells == null)
                {
                    _txCells = new TrackableCollection<TxCell>();
                    _txCells.CollectionChanged += FixupTxCells;
                }
                return _txCells;
            }
            set
            {
                if (!ReferenceEquals(_txCells, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_txCells != null)
                    {
                        _txCells.CollectionChanged -= FixupTxCells;
                    }
                    _txCells = value;
                    if (_txCells != null)
                    {
                        _txCells.CollectionChanged += FixupTxCells;
                    }
                    OnNavigationPropertyChanged("TxCells");
                }
            }
        }

        /// <summary>
        /// TxPhaseStyle items, linked back through item.Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<TxPhaseStyle> TxPhaseStyles
        {
            get
            {
                if (_txPhaseStyles == null)
                {
                    _txPhaseStyles = new TrackableCollection<TxPhaseStyle>();
                    _txPhaseStyles.CollectionChanged += FixupTxPhaseStyles;
                }
                return _txPhaseStyles;
            }
            set
            {
                if (!ReferenceEquals(_txPhaseStyles, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_txPhaseStyles != null)
                    {
                        _txPhaseStyles.CollectionChanged -= FixupTxPhaseStyles;
                    }
                    _txPhaseStyles = value;
                    if (_txPhaseStyles != null)
                    {
                        _txPhaseStyles.CollectionChanged += FixupTxPhaseStyles;
                    }
                    OnNavigationPropertyChanged("TxPhaseStyles");
                }
            }
        }
        /// <summary>
        /// TreatmentPlanDetail items, linked back through item.Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<TreatmentPlanDetail> TreatmentPlanDetails
        {
            get
            {
                if (_treatmentPlanDetails == null)
                {
                    _treatmentPlanDetails = new TrackableCollection<TreatmentPlanDetail>();
                    _treatmentPlanDetails.CollectionChanged += FixupTreatmentPlanDetails;
                }
                return _treatmentPlanDetails;
            }
            set
            {
                if (!ReferenceEquals(_treatmentPlanDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_treatmentPlanDetails != null)
                    {
                        _treatmentPlanDetails.CollectionChanged -= FixupTreatmentPlanDetails;
                    }
                    _treatmentPlanDetails = value;
                    if (_treatmentPlanDetails != null)
                    {
                        _treatmentPlanDetails.CollectionChanged += FixupTreatmentPlanDetails;
                    }
                    OnNavigationPropertyChanged("TreatmentPlanDetails");
                }
            }
        }

        /// <summary>
        /// Holds ElectronicClaim items; FixupInsuranceElectronics sets item.Patient on each one
        /// added.
        /// </summary>
        [DataMember]
        public TrackableCollection<ElectronicClaim> InsuranceElectronics
        {
            get
            {
                if (_insuranceElectronics == null)
                {
                    _insuranceElectronics = new TrackableCollection<ElectronicClaim>();
                    _insuranceElectronics.CollectionChanged += FixupInsuranceElectronics;
                }
                return _insuranceElectronics;
            }
            set
            {
                if (!ReferenceEquals(_insuranceElectronics, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_insuranceElectronics != null)
                    {
                        _insuranceElectronics.CollectionChanged -= FixupInsuranceElectronics;
                    }
                    _insuranceElectronics = value;
                    if (_insuranceElectronics != null)
                    {
                        _insuranceElectronics.CollectionChanged += FixupInsuranceElectronics;
                    }
                    OnNavigationPropertyChanged("InsuranceElectronics");
                }
            }
        }

        /// <summary>
        /// PhaseDate items linked back through item.Patient, separate from the single Phase
        /// reference.
        /// </summary>
        [DataMember]
        public TrackableCollection<PhaseDate> PhaseDates
        {
            get
            {
                if (_phaseDates == null)
                {
                    _phaseDates = new TrackableCollection<PhaseDate>();
                    _phaseDates.CollectionChanged += FixupPhaseDates;
                }
                return _phaseDates;
            }
            set
            {
                if (!ReferenceEquals(_phaseDates, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_phaseDates != null)
                    {
                        _phaseDates.CollectionChanged -= FixupPhaseDates;
                    }
                    _phaseDates = value;
                    if (_phaseDates != null)
                    {
                        _phaseDates.CollectionChanged += FixupPhaseDates;
                    }
                    OnNavigationPropertyChanged("PhaseDates");
                }
            }
        }

        /// <summary>
        /// OnlineForm items, linked back through item.Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<OnlineForm> OnlineForms
        {
            get
            {
                if (_onlineForms == null)
                {
                    _onlineForms = new TrackableCollection<OnlineForm>();
                    _onlineForms.CollectionChanged += FixupOnlineForms;
                }
                return _onlineForms;
            }
            set
            {
                if (!ReferenceEquals(_onlineForms, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_onlineForms != null)
                    {
                        _onlineForms.CollectionChanged -= FixupOnlineForms;
                    }
                    _onlineForms = value;
                    if (_onlineForms != null)
                    {
                        _onlineForms.CollectionChanged += FixupOnlineForms;
                    }
                    OnNavigationPropertyChanged("OnlineForms");
                }
            }
        }

        /// <summary>
        /// ContactDetail items, linked back through item.Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<ContactDetail> ContactDetails
        {
            get
            {
                if (_contactDetails == null)
                {
                    _contactDetails = new TrackableCollection<ContactDetail>();
                    _contactDetails.CollectionChanged += FixupContactDetails;
                }
                return _contactDetails;
            }
            set
            {
                if (!ReferenceEquals(_contactDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_contactDetails != null)
                    {
                        _contactDetails.CollectionChanged -= FixupContactDetails;
                    }
                    _contactDetails = value;
                    if (_contactDetails != null)
                    {
                        _contactDetails.CollectionChanged += FixupContactDetails;
                    }
                    OnNavigationPropertyChanged("ContactDetails");
                }
            }
        }

        /// <summary>
        /// Assistant reference; its key is AssistantId.
        /// </summary>
        [DataMember]
        public Assistant Assistant
        {
            get
            {
                return _assistant;
            }
            set
            {
                if (!ReferenceEquals(_assistant, value))
                {
                    var previousValue = _assistant;
                    _assistant = value;
                    FixupAssistant(previousValue);
                    OnNavigationPropertyChanged("Assistant");
                }
            }
        }

        /// <summary>
        /// Third collection with cascade-delete wiring. Item handlers move with the collection, as
        /// in Patient2Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<Patient2Professional> Patient2Professional
        {
            get
            {
                if (_patient2Professional == null)
                {
                    _patient2Professional = new TrackableCollection<Patient2Professional>();
                    _patient2Professional.CollectionChanged += FixupPatient2Professional;
                }
                return _patient2Professional;
            }
            set
            {
                if (!ReferenceEquals(_patient2Professional, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_patient2Professional != null)
                    {
                        _patient2Professional.CollectionChanged -= FixupPatient2Professional;
                        foreach (var item in _patient2Professional)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _patient2Professional = value;
                    if (_patient2Professional != null)
                    {
                        _patient2Professional.CollectionChanged += FixupPatient2Professional;
                        foreach (var item in _patient2Professional)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Patient2Professional");
                }
            }
        }

        /// <summary>
        /// OrthoBancCredential reference; its key is OrthoBancCredentialId.
        /// </summary>
        [DataMember]
        public OrthoBancCredential OrthoBancCredential
        {
            get
            {
                return _orthoBancCredential;
            }
            set
            {
                if (!ReferenceEquals(_orthoBancCredential, value))
                {
                    var previousValue = _orthoBancCredential;
                    _orthoBancCredential = value;
                    FixupOrthoBancCredential(previousValue);
                    OnNavigationPropertyChanged("OrthoBancCredential");
                }
            }
        }

        /// <summary>
        /// Referrals in which this patient is item.ReferringPatient.
        /// </summary>
        [DataMember]
        public TrackableCollection<Referral> Referrals
        {
            get
            {
                if (_referrals == null)
                {
                    _referrals = new TrackableCollection<Referral>();
                    _referrals.CollectionChanged += FixupReferrals;
                }
                return _referrals;
            }
            set
            {
                if (!ReferenceEquals(_referrals, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_referrals != null)
                    {
                        _referrals.CollectionChanged -= FixupReferrals;
                    }
                    _referrals = value;
                    if (_referrals != null)
                    {
                        _referrals.CollectionChanged += FixupReferrals;
                    }
                    OnNavigationPropertyChanged("Referrals");
                }
            }
        }

        /// <summary>
        /// Referrals in which this patient is item.Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<Referral> Referrals1
        {
            get
            {
                if (_referrals1 == null)
                {
                    _referrals1 = new TrackableCollection<Referral>();
                    _referrals1.CollectionChanged += FixupReferrals1;
                }
                return _referrals1;
            }
            set
            {
                if (!ReferenceEquals(_referrals1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_referrals1 != null)
                    {
                        _referrals1.CollectionChanged -= FixupReferrals1;
                    }
                    _referrals1 = value;
                    if (_referrals1 != null)
                    {
                        _referrals1.CollectionChanged += FixupReferrals1;
                    }
                    OnNavigationPropertyChanged("Referrals1");
                }
            }
        }

        /// <summary>
        /// PatientRewardCard items, linked back through item.Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<PatientRewardCard> PatientRewardCards
        {
            get
            {
                if (_patientRewardCards == null)
                {
                    _patientRewardCards = new TrackableCollection<PatientRewardCard>();
                    _patientRewardCards.CollectionChanged += FixupPatientRewardCards;
                }
                return _patientRewardCards;
            }
            set
            {
                if (!ReferenceEquals(_patientRewardCards, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_patientRewardCards != null)
                    {
                        _patientRewardCards.CollectionChanged -= FixupPatientRewardCards;
                    }
                    _patientRewardCards = value;
                    if (_patientRewardCards != null)
                    {
                        _patientRewardCards.CollectionChanged += FixupPatientRewardCards;
                    }
                    OnNavigationPropertyChanged("PatientRewardCards");
                }
            }
        }

        /// <summary>
        /// PatientRewardTracking items in which this patient is item.Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<PatientRewardTracking> PatientRewardTrackings
        {
            get
            {
                if (_patientRewardTrackings == null)
                {
                    _patientRewardTrackings = new TrackableCollection<PatientRewardTracking>();
                    _patientRewardTrackings.CollectionChanged += FixupPatientRewardTrackings;
                }
                return _patientRewardTrackings;
            }
            set
            {
                if (!ReferenceEquals(_patientRewardTrackings, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_patientRewardTrackings != null)
                    {
                        _patientRewardTrackings.CollectionChanged -= FixupPatientRewardTrackings;
                    }
                    _patientRewardTrackings = value;
                    if (_patientRewardTrackings != null)
                    {
                        _patientRewardTrackings.CollectionChanged += FixupPatientRewardTrackings;
                    }
                    OnNavigationPropertyChanged("PatientRewardTrackings");
                }
            }
        }

        /// <summary>
        /// PatientRewardTracking items in which this patient is item.Patient1.
        /// </summary>
        [DataMember]
        public TrackableCollection<PatientRewardTracking> PatientRewardTrackings1
        {
            get
            {
                if (_patientRewardTrackings1 == null)
                {
                    _patientRewardTrackings1 = new TrackableCollection<PatientRewardTracking>();
                    _patientRewardTrackings1.CollectionChanged += FixupPatientRewardTrackings1;
                }
                return _patientRewardTrackings1;
            }
            set
            {
                if (!ReferenceEquals(_patientRewardTrackings1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_patientRewardTrackings1 != null)
                    {
                        _patientRewardTrackings1.CollectionChanged -= FixupPatientRewardTrackings1;
                    }
                    _patientRewardTrackings1 = value;
                    if (_patientRewardTrackings1 != null)
                    {
                        _patientRewardTrackings1.CollectionChanged += FixupPatientRewardTrackings1;
                    }
                    OnNavigationPropertyChanged("PatientRewardTrackings1");
                }
            }
        }

        /// <summary>
        /// PatientRewardPrizeRequest items, linked back through item.Patient.
        /// </summary>
        [DataMember]
        public TrackableCollection<PatientRewardPrizeRequest> PatientRewardPrizeRequests
        {
            get
            {
                if (_patientRewardPrizeRequests == null)
                {
                    _patientRewardPrizeRequests = new TrackableCollection<PatientRewardPrizeRequest>();
                    _patientRewardPrizeRequests.CollectionChanged += FixupPatientRewardPrizeRequests;
                }
                return _patientRewardPrizeRequests;
            }
            set
            {
                if (!ReferenceEquals(_patientRewardPrizeRequests, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_patientRewardPrizeRequests != null)
                    {
                        _patientRewardPrizeRequests.CollectionChanged -= FixupPatientRewardPrizeRequests;
                    }
                    _patientRewardPrizeRequests = value;
                    if (_patientRewardPrizeRequests != null)
                    {
                        _patientRewardPrizeRequests.CollectionChanged += FixupPatientRewardPrizeRequests;
                    }
                    OnNavigationPropertyChanged("PatientRewardPrizeRequests");
                }
            }
        }

        /// <summary>
        /// Single Appointment reference with inverse Appointment.Patients and key
        /// LastKeptAppointmentId. It is not taken from the Appointments collection.
        /// </summary>
        [DataMember]
        public Appointment LastKeptAppointment
        {
            get
            {
                return _lastKeptAppointment;
            }
            set
            {
                if (!ReferenceEquals(_lastKeptAppointment, value))
                {
                    var previousValue = _lastKeptAppointment;
                    _lastKeptAppointment = value;
                    FixupLastKeptAppointment(previousValue);
                    OnNavigationPropertyChanged("LastKeptAppointment");
                }
            }
        }

        /// <summary>
        /// Single Appointment reference with inverse Appointment.Patients1 and key
        /// LastMissedAppointmentId.
        /// </summary>
        [DataMember]
        public Appointment LastMissedAppointment
        {
            get
            {
                return _lastMissedAppointment;
            }
            set
            {
                if (!ReferenceEquals(_lastMissedAppointment, value))
                {
                    var previousValue = _lastMissedAppointment;
                    _lastMissedAppointment = value;
                    FixupLastMissedAppointment(previousValue);
                    OnNavigationPropertyChanged("LastMissedAppointment");
                }
            }
        }

        /// <summary>
        /// Single Appointment reference with inverse Appointment.Patients2 and key
        /// NextAppointmentId.
        /// </summary>
        [DataMember]
        public Appointment NextAppointment
        {
            get
            {
                return _nextAppointment;
            }
            set
            {
                if (!ReferenceEquals(_nextAppointment, value))
                {
                    var previousValue = _nextAppointment;
                    _nextAppointment = value;
                    FixupNextAppointment(previousValue);
                    OnNavigationPropertyChanged("NextAppointment");
                }
            }
        }

        /// <summary>
        /// Transaction reference with inverse Transaction.Patients and key
        /// LastReceiptTranzactionId, independent of the Tranzactions collection.
        /// </summary>
        [DataMember]
        public Transaction LastReceiptTranzaction
        {
            get
            {
                return _lastReceiptTranzaction;
            }
            set
            {
                if (!ReferenceEquals(_lastReceiptTranzaction, value))
                {
                    var previousValue = _lastReceiptTranzaction;
                    _lastReceiptTranzaction = value;
                    FixupLastReceiptTranzaction(previousValue);
                    OnNavigationPropertyChanged("LastReceiptTranzaction");
                }
            }
        }

        /// <summary>
        /// Display name built on each read; it is neither serialized nor announced. LastName
        /// "Smith", FirstName "John" and MiddleInitial "Q" give "Smith, John Q.". Adding NickName
        /// "Jack" gives "Smith, Jack Q.". With no last name the result is "John Q.", and with every
        /// part blank it is the empty string.
        /// </summary>
        public string ListName
        {
            get
            {
                string Result = string.Empty;

                if (!string.IsNullOrWhiteSpace(this.LastName))
                {
                    Result = this.LastName;
                }

                // string.Format renders null as empty, and Trim removes the gap left by a blank
                // initial. FirstName "John" with MiddleInitial null formats to "John " and trims
                // to "John". A whitespace initial gets no period and trims away.
                string givenNamePart = string.Format("{0} {1}{2}", string.IsNullOrWhiteSpace(this.NickName) ? this.FirstName : this.NickName, this.MiddleInitial, string.IsNullOrWhiteSpace(this.MiddleInitial) || this.MiddleInitial.EndsWith(".") ? string.Empty : ".").Trim();

                // With no usable last name the given part stands alone; if that is empty too,
                // Result stays string.Empty.
                if (string.IsNullOrWhiteSpace(Result))
                {
                    Result = givenNamePart;
                }
                else if (!string.IsNullOrWhiteSpace(givenNamePart))
                {
                    // The comma is added only when both parts are present, so a last name alone
                    // comes back without a trailing comma.
                    Result = string.Format("{0}, {1}", Result, givenNamePart);
                }

                return Result;
            }
        }

        /// <summary>
        /// Called by every scalar and key setter. It moves the tracker from any state other than
        /// Added or Deleted to Modified, then raises PropertyChanged. It does not check
        /// ChangeTrackingEnabled itself, and reading ChangeTracker creates a tracker if none exists
        /// yet.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are left as they are, so editing a new or deleted object does not
            // turn it into a Modified one.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // With no subscribers the delegate is null and nothing is raised.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises PropertyChanged without touching the tracker state. Any state change from a
        /// reference assignment comes from the key setter that the fixup calls.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Private backing delegate for the explicit PropertyChanged accessors, which combine
        /// handlers onto it and remove them from it.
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
        /// Created lazily by the getter, or replaced through the setter, for example when a
        /// serialized tracker is read back.
        /// </summary>
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Serialized with the entity, so the tracking state travels with it. Both accessors keep
        /// HandleObjectStateChanging subscribed to whichever tracker is current. The
        /// HandleCascadeDelete handlers of the link collections stay on the tracker instance that
        /// was current when they were added.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    // This subscription is what lets a move to Deleted clear the navigation
                    // properties.
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // After unsubscribing, state changes on the old tracker no longer clear this
                // patient's navigation properties.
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

        /// <summary>
        /// When the tracker reports a change to Deleted, every navigation reference and collection
        /// of this patient is emptied. Other new states are ignored.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. While it is set,
        /// every Fixup method returns at once and the key setters leave navigation properties
        /// alone.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        /// <summary>
        /// The serializer calls this before reading members, so relationship fixup stays off while
        /// fields are filled one at a time.
        /// </summary>
        [OnDeserializing]
		public void OnDeserializingMethod(StreamingContext context)
		{
			IsDeserializing = true;
		}
	
		/// <summary>
		/// The serializer calls this after reading members. Fixup resumes, and tracking is switched
		/// on, so from then on Id changes outside the Added state and collection replacement throw.
		/// </summary>
		[OnDeserialized]
		public void OnDeserializedMethod(StreamingContext context)
		{
			IsDeserializing = false;
			ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        /// <summary>
        /// Empties every collection and nulls every reference, so each Clear goes through the
        /// collection's change notification and each null goes through the setter and its Fixup. A
        /// reference that is already null is skipped by its setter's ReferenceEquals check, so its
        /// key keeps whatever value it had. A loaded reference is cleared together with its key:
        /// setting Family to null also sets FamilyId to null.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // Reading each collection property here creates it if it was never used, so the Clear
            // calls never see null.
            Contracts.Clear();
            InsuranceDetails.Clear();
            // Nulling the reference goes through FixupPhase, which removes this patient from the
            // old Phase.Patients and sets PhaseId to null.
            Phase = null;
            Tranzactions.Clear();
            Patient2ResParty.Clear();
            ContractGroups.Clear();
            TreatmentDetails.Clear();
            Orthodontist = null;
            Office = null;
            PatientUserDef1 = null;
            Appointments.Clear();
            Patient2Patient.Clear();
            Patient2Patient1.Clear();
            School = null;
            Family = null;
            EventLogs.Clear();
            TxCells.Clear();
            TxPhaseStyles.Clear();
            TreatmentPlanDetails.Clear();
            InsuranceElectronics.Clear();
            PhaseDates.Clear();
            OnlineForms.Clear();
            ContactDetails.Clear();
            Assistant = null;
            Patient2Professional.Clear();
            OrthoBancCredential = null;
            Referrals.Clear();
            Referrals1.Clear();
            PatientRewardCards.Clear();
            PatientRewardTrackings.Clear();
            PatientRewardTrackings1.Clear();
            PatientRewardPrizeRequests.Clear();
            LastKeptAppointment = null;
            LastMissedAppointment = null;
            NextAppointment = null;
            LastReceiptTranzaction = null;
        }

        /// <summary>
        /// Runs after Phase has been assigned, with the previous object as argument. It takes this
        /// patient out of the old Phase.Patients, adds it to the new one if missing, copies the new
        /// Id into PhaseId or clears PhaseId when Phase is null, then adjusts original values. The
        /// only caller passes previousValue alone, so skipKeys is false and a null Phase always
        /// clears PhaseId.
        /// </summary>
        private void FixupPhase(Phase previousValue, bool skipKeys = false)
        {
            // During deserialization both ends of the link and the inverse collections come from
            // the stream, so nothing is adjusted.
            if (IsDeserializing)
            {
                return;
            }

            // Contains guards the Remove, so an old Phase whose collection no longer holds this
            // patient is left untouched.
            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (Phase != null)
            {
                // Contains prevents a duplicate entry when the patient is already listed, for
                // example when the assignment started from that collection's own handling.
                if (!Phase.Patients.Contains(this))
                {
                    Phase.Patients.Add(this);
                }
                // The key goes through the PhaseId setter. Because the new Phase.Id equals the
                // value, that setter's mismatch check keeps Phase instead of clearing it. Example:
                // a Phase with Id 4 replacing one with Id 2 moves PhaseId from 2 to 4.
                PhaseId = Phase.Id;
            }
            else if (!skipKeys)
            {
                // When Phase becomes null, the key follows, so PhaseId never keeps pointing at a
                // phase that is no longer referenced.
                PhaseId = null;
            }

            // Original-value bookkeeping runs only while tracking is on. If the stored original
            // for Phase is the object now assigned, the change has been undone and the entry is
            // removed; otherwise the previous object goes to RecordOriginalValue. Example:
            // replacing Phase A with B records A, and putting A back removes the entry.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Phase")
                    && ChangeTracker.OriginalValues["Phase"] == Phase)
                {
                    ChangeTracker.OriginalValues.Remove("Phase");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Phase", previousValue);
                }
                // A newly referenced Phase that is not yet tracking is started, so it joins the
                // tracked graph alongside this patient.
                if (Phase != null && !Phase.ChangeTracker.ChangeTrackingEnabled)
                {
                    Phase.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupPhase, applied to Orthodontist, Orthodontist.Patients and
        /// OrthodontistId.
        /// </summary>
        private void FixupOrthodontist(Orthodontist previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (Orthodontist != null)
            {
                if (!Orthodontist.Patients.Contains(this))
                {
                    Orthodontist.Patients.Add(this);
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
        /// Same steps as FixupPhase, applied to Office, Office.Patients and OfficeId.
        /// </summary>
        private void FixupOffice(Office previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (Office != null)
            {
                if (!Office.Patients.Contains(this))
                {
                    Office.Patients.Add(this);
                }
                OfficeId = Office.Id;
            }
            else if (!skipKeys)
            {
                OfficeId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Office")
                    && ChangeTracker.OriginalValues["Office"] == Office)
                {
                    ChangeTracker.OriginalValues.Remove("Office");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Office", previousValue);
                }
                if (Office != null && !Office.ChangeTracker.ChangeTrackingEnabled)
                {
                    Office.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupPhase. The inverse collection is PatientCustomItem.Patients and the
        /// key written is paPAUD1id.
        /// </summary>
        private void FixupPatientUserDef1(PatientCustomItem previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (PatientUserDef1 != null)
            {
                if (!PatientUserDef1.Patients.Contains(this))
                {
                    PatientUserDef1.Patients.Add(this);
                }
                paPAUD1id = PatientUserDef1.Id;
            }
            else if (!skipKeys)
            {
                paPAUD1id = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientUserDef1")
                    && ChangeTracker.OriginalValues["PatientUserDef1"] == PatientUserDef1)
                {
                    ChangeTracker.OriginalValues.Remove("PatientUserDef1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientUserDef1", previousValue);
                }
                if (PatientUserDef1 != null && !PatientUserDef1.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientUserDef1.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupPhase. The key written is paSLid.
        /// </summary>
        private void FixupSchool(School previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (School != null)
            {
                if (!School.Patients.Contains(this))
                {
                    School.Patients.Add(this);
                }
                paSLid = School.Id;
            }
            else if (!skipKeys)
            {
                paSLid = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("School")
                    && ChangeTracker.OriginalValues["School"] == School)
                {
                    ChangeTracker.OriginalValues.Remove("School");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("School", previousValue);
                }
                if (School != null && !School.ChangeTracker.ChangeTrackingEnabled)
                {
                    School.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupPhase, applied to Family. Writing FamilyId here is what lets a
        /// reference assignment reach the tracker state through OnPropertyChanged.
        /// </summary>
        private void FixupFamily(Family previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (Family != null)
            {
                if (!Family.Patients.Contains(this))
                {
                    Family.Patients.Add(this);
                }
                FamilyId = Family.Id;
            }
            else if (!skipKeys)
            {
                FamilyId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Family")
                    && ChangeTracker.OriginalValues["Family"] == Family)
                {
                    ChangeTracker.OriginalValues.Remove("Family");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Family", previousValue);
                }
                if (Family != null && !Family.ChangeTracker.ChangeTrackingEnabled)
                {
                    Family.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupPhase, applied to Assistant and AssistantId.
        /// </summary>
        private void FixupAssistant(Assistant previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (Assistant != null)
            {
                if (!Assistant.Patients.Contains(this))
                {
                    Assistant.Patients.Add(this);
                }
                AssistantId = Assistant.Id;
            }
            else if (!skipKeys)
            {
                AssistantId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Assistant")
                    && ChangeTracker.OriginalValues["Assistant"] == Assistant)
                {
                    ChangeTracker.OriginalValues.Remove("Assistant");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Assistant", previousValue);
                }
                if (Assistant != null && !Assistant.ChangeTracker.ChangeTrackingEnabled)
                {
                    Assistant.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupPhase, applied to OrthoBancCredential and OrthoBancCredentialId.
        /// </summary>
        private void FixupOrthoBancCredential(OrthoBancCredential previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (OrthoBancCredential != null)
            {
                if (!OrthoBancCredential.Patients.Contains(this))
                {
                    OrthoBancCredential.Patients.Add(this);
                }
                OrthoBancCredentialId = OrthoBancCredential.Id;
            }
            else if (!skipKeys)
            {
                OrthoBancCredentialId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("OrthoBancCredential")
                    && ChangeTracker.OriginalValues["OrthoBancCredential"] == OrthoBancCredential)
                {
                    ChangeTracker.OriginalValues.Remove("OrthoBancCredential");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OrthoBancCredential", previousValue);
                }
                if (OrthoBancCredential != null && !OrthoBancCredential.ChangeTracker.ChangeTrackingEnabled)
                {
                    OrthoBancCredential.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupPhase. The inverse collection is Appointment.Patients.
        /// </summary>
        private void FixupLastKeptAppointment(Appointment previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (LastKeptAppointment != null)
            {
                if (!LastKeptAppointment.Patients.Contains(this))
                {
                    LastKeptAppointment.Patients.Add(this);
                }
                LastKeptAppointmentId = LastKeptAppointment.Id;
            }
            else if (!skipKeys)
            {
                LastKeptAppointmentId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("LastKeptAppointment")
                    && ChangeTracker.OriginalValues["LastKeptAppointment"] == LastKeptAppointment)
                {
                    ChangeTracker.OriginalValues.Remove("LastKeptAppointment");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("LastKeptAppointment", previousValue);
                }
                if (LastKeptAppointment != null && !LastKeptAppointment.ChangeTracker.ChangeTrackingEnabled)
                {
                    LastKeptAppointment.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupPhase, but against Appointment.Patients1, which keeps the
        /// missed-appointment link apart from the kept and next links on the same Appointment type.
        /// </summary>
        private void FixupLastMissedAppointment(Appointment previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients1.Contains(this))
            {
                previousValue.Patients1.Remove(this);
            }
    
            if (LastMissedAppointment != null)
            {
                if (!LastMissedAppointment.Patients1.Contains(this))
                {
                    LastMissedAppointment.Patients1.Add(this);
                }
                LastMissedAppointmentId = LastMissedAppointment.Id;
            }
            else if (!skipKeys)
            {
                LastMissedAppointmentId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("LastMissedAppointment")
                    && ChangeTracker.OriginalValues["LastMissedAppointment"] == LastMissedAppointment)
                {
                    ChangeTracker.OriginalValues.Remove("LastMissedAppointment");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("LastMissedAppointment", previousValue);
                }
                if (LastMissedAppointment != null && !LastMissedAppointment.ChangeTracker.ChangeTrackingEnabled)
                {
                    LastMissedAppointment.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupPhase against Appointment.Patients2. Because the three collections
        /// are maintained independently, one Appointment can hold this patient in more than one of
        /// them if it fills more than one role.
        /// </summary>
        private void FixupNextAppointment(Appointment previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients2.Contains(this))
            {
                previousValue.Patients2.Remove(this);
            }
    
            if (NextAppointment != null)
            {
                if (!NextAppointment.Patients2.Contains(this))
                {
                    NextAppointment.Patients2.Add(this);
                }
                NextAppointmentId = NextAppointment.Id;
            }
            else if (!skipKeys)
            {
                NextAppointmentId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("NextAppointment")
                    && ChangeTracker.OriginalValues["NextAppointment"] == NextAppointment)
                {
                    ChangeTracker.OriginalValues.Remove("NextAppointment");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("NextAppointment", previousValue);
                }
                if (NextAppointment != null && !NextAppointment.ChangeTracker.ChangeTrackingEnabled)
                {
                    NextAppointment.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupPhase for the single Transaction reference, using
        /// Transaction.Patients and LastReceiptTranzactionId; the Tranzactions collection is not
        /// involved.
        /// </summary>
        private void FixupLastReceiptTranzaction(Transaction previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Patients.Contains(this))
            {
                previousValue.Patients.Remove(this);
            }
    
            if (LastReceiptTranzaction != null)
            {
                if (!LastReceiptTranzaction.Patients.Contains(this))
                {
                    LastReceiptTranzaction.Patients.Add(this);
                }
                LastReceiptTranzactionId = LastReceiptTranzaction.Id;
            }
            else if (!skipKeys)
            {
                LastReceiptTranzactionId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("LastReceiptTranzaction")
                    && ChangeTracker.OriginalValues["LastReceiptTranzaction"] == LastReceiptTranzaction)
                {
                    ChangeTracker.OriginalValues.Remove("LastReceiptTranzaction");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("LastReceiptTranzaction", previousValue);
                }
                if (LastReceiptTranzaction != null && !LastReceiptTranzaction.ChangeTracker.ChangeTrackingEnabled)
                {
                    LastReceiptTranzaction.StartTracking();
                }
            }
        }

        /// <summary>
        /// Handles CollectionChanged for Contracts. Added items are pointed at this patient and,
        /// while tracking, started and recorded as additions. Removed items are unlinked only if
        /// they still point here and, while tracking, recorded as removals. A Replace event carries
        /// both NewItems and OldItems, so both blocks run for it.
        /// </summary>
        private void FixupContracts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            // NewItems is null for events that add nothing, such as a plain removal.
            if (e.NewItems != null)
            {
                foreach (Contract item in e.NewItems)
                {
                    // Each added contract is pointed at this patient, even if it pointed at
                    // another patient before.
                    item.Patient = this;
                    // A child joins tracking only while this patient is tracking. With tracking
                    // off, additions are linked but not recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // Recorded under the property name "Contracts", which must match the
                        // property for the tracker's collection bookkeeping.
                        ChangeTracker.RecordAdditionToCollectionProperties("Contracts", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Contract item in e.OldItems)
                {
                    // An item moved to another patient may already point there, and this check
                    // keeps its removal from here from breaking that newer link.
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    // Removals are recorded only while tracking; with tracking off the item is
                    // just unlinked.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Contracts", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for InsuranceDetails.
        /// </summary>
        private void FixupInsuranceDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsuranceDetails", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceDetails", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for Tranzactions.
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
                    item.Patient = this;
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
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for Patient2ResParty.
        /// </summary>
        private void FixupPatient2ResParty(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Patient2ResponsibleParty item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patient2ResParty", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Patient2ResponsibleParty item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patient2ResParty", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for ContractGroups.
        /// </summary>
        private void FixupContractGroups(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ContractGroup item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ContractGroups", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (ContractGroup item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ContractGroups", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for the FindingsDetail items in TreatmentDetails.
        /// </summary>
        private void FixupTreatmentDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (FindingsDetail item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TreatmentDetails", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (FindingsDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentDetails", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for Appointments. It sets Appointment.Patient, which is
        /// separate from the Patients, Patients1 and Patients2 collections used by the single
        /// Appointment references.
        /// </summary>
        private void FixupAppointments(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Appointment item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Appointments", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Appointment item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Appointments", item);
                    }
                }
            }
        }

        /// <summary>
        /// Like FixupContracts, plus cascade wiring. Each added item's HandleCascadeDelete is
        /// subscribed to this patient's ObjectStateChanging, whether or not tracking is on. A
        /// removed item is marked deleted while tracking unless it is still Added, and is then
        /// unsubscribed.
        /// </summary>
        private void FixupPatient2Patient(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Patient2Patient item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patient2Patient", item); 
                    }
                    // Subscribed outside the tracking check, so untracked additions also react to
                    // this patient's later state changes.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }
            if (e.OldItems != null)
            {
                foreach (Patient2Patient item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patient2Patient", item);
                        // An item still in Added state is simply dropped from the collection. Any
                        // other state goes to MarkAsDeleted, so removing a link from this
                        // collection deletes the link object rather than only detaching it.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // Removing the handler stops a removed item from reacting to this patient's
                    // later state changes.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        /// <summary>
        /// Same cascade handling as FixupPatient2Patient, except that the back link set and cleared
        /// is item.LinkedPatient.
        /// </summary>
        private void FixupPatient2Patient1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Patient2Patient item in e.NewItems)
                {
                    item.LinkedPatient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patient2Patient1", item); 
                    }
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }
            if (e.OldItems != null)
            {
                foreach (Patient2Patient item in e.OldItems)
                {
                    if (ReferenceEquals(item.LinkedPatient, this))
                    {
                        item.LinkedPatient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patient2Patient1", item);
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for EventLogs.
        /// </summary>
        private void FixupEventLogs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (EventLog item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("EventLogs", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (EventLog item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("EventLogs", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for TxCells.
        /// </summary>
        private void FixupTxCells(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TxCell item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TxCells", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (TxCell item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TxCells", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for TxPhaseStyles.
        /// </summary>
        private void FixupTxPhaseStyles(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TxPhaseStyle item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TxPhaseStyles", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (TxPhaseStyle item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TxPhaseStyles", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for TreatmentPlanDetails.
        /// </summary>
        private void FixupTreatmentPlanDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TreatmentPlanDetail item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TreatmentPlanDetails", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (TreatmentPlanDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentPlanDetails", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for the ElectronicClaim items in InsuranceElectronics.
        /// </summary>
        private void FixupInsuranceElectronics(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ElectronicClaim item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsuranceElectronics", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (ElectronicClaim item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceElectronics", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for PhaseDates.
        /// </summary>
        private void FixupPhaseDates(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PhaseDate item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PhaseDates", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (PhaseDate item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PhaseDates", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for OnlineForms.
        /// </summary>
        private void FixupOnlineForms(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (OnlineForm item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OnlineForms", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (OnlineForm item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OnlineForms", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for ContactDetails.
        /// </summary>
        private void FixupContactDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ContactDetail item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ContactDetails", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (ContactDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ContactDetails", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same cascade handling as FixupPatient2Patient, for Patient2Professional items. Removing
        /// a tracked, non-Added item marks it deleted.
        /// </summary>
        private void FixupPatient2Professional(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Patient2Professional item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patient2Professional", item); 
                    }
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }
            if (e.OldItems != null)
            {
                foreach (Patient2Professional item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patient2Professional", item);
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        /// <summary>
        /// Same as FixupContracts, except that the back link is item.ReferringPatient, so this
        /// collection holds referrals whose ReferringPatient is this patient.
        /// </summary>
        private void FixupReferrals(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Referral item in e.NewItems)
                {
                    item.ReferringPatient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Referrals", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Referral item in e.OldItems)
                {
                    if (ReferenceEquals(item.ReferringPatient, this))
                    {
                        item.ReferringPatient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Referrals", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same as FixupContracts for Referrals1, whose back link is item.Patient.
        /// </summary>
        private void FixupReferrals1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Referral item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Referrals1", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Referral item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Referrals1", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for PatientRewardCards.
        /// </summary>
        private void FixupPatientRewardCards(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PatientRewardCard item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PatientRewardCards", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (PatientRewardCard item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientRewardCards", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for PatientRewardTrackings, using item.Patient.
        /// </summary>
        private void FixupPatientRewardTrackings(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PatientRewardTracking item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PatientRewardTrackings", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (PatientRewardTracking item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientRewardTrackings", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling for PatientRewardTrackings1, but the back link is item.Patient1, the
        /// second patient reference on PatientRewardTracking.
        /// </summary>
        private void FixupPatientRewardTrackings1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PatientRewardTracking item in e.NewItems)
                {
                    item.Patient1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PatientRewardTrackings1", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (PatientRewardTracking item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient1, this))
                    {
                        item.Patient1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientRewardTrackings1", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handling as FixupContracts, for PatientRewardPrizeRequests.
        /// </summary>
        private void FixupPatientRewardPrizeRequests(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PatientRewardPrizeRequest item in e.NewItems)
                {
                    item.Patient = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PatientRewardPrizeRequests", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (PatientRewardPrizeRequest item in e.OldItems)
                {
                    if (ReferenceEquals(item.Patient, this))
                    {
                        item.Patient = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientRewardPrizeRequests", item);
                    }
                }
            }
        }
    }
}
