/*
 * Holds one insurance detail record as a serializable entity that tracks its own changes. It
 * carries scalar columns, foreign keys, and navigation references and collections that are kept
 * consistent with each other. Every mapped scalar setter ignores an equal value and otherwise ends
 * in OnPropertyChanged, which marks the change tracker Modified unless the object is Added or
 * Deleted. Foreign-key setters also pass the old key to the tracker and drop a loaded navigation
 * whose Id no longer matches. Reference setters call a Fixup method that moves this object between
 * the old and new parent's inverse collection, copies the parent's Id into the key and records
 * original values while tracking is on. Serialization callbacks suspend all fixup while a graph is
 * read and switch tracking on afterwards, and the last section turns internal columns into Money,
 * enum, zero-for-none and form-schedule values.
 */
namespace Dorvolor.DataTypes.DataModel {
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.ExtensionMethods;
    using Dorvolor.DataTypes.Enumerations;
    
    /// <summary>
    /// The KnownType list lets the data contract serializer accept every related entity type that
    /// can appear in this object's graph through its navigation references and collections,
    /// including InsuranceDetail itself for the self-referencing links.
    /// </summary>
    [KnownType(typeof(ElectronicClaim))]
    [KnownType(typeof(Employer))]
    [KnownType(typeof(Phase))]
    [KnownType(typeof(PatientModel))]
    [KnownType(typeof(ResponsiblePartyModel))]
    [KnownType(typeof(Insurance))]
    [KnownType(typeof(Contract))]
    [KnownType(typeof(InsuranceCode))]
    [KnownType(typeof(ResponsibleParty2Insurance))]
    [KnownType(typeof(InsuranceDetail))]
    [KnownType(typeof(InsuranceDetailServiceRecord))]
    [KnownType(typeof(Transaction))]
    [DataContract(IsReference=true)]
    public class InsuranceDetail : IObjectWithChangeTracker, INotifyPropertyChanged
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
                    // A different key is refused on an object whose tracker is enabled and in any
                    // state other than Added. With tracking off, or for a new Added object, the
                    // assignment goes through and is reported like any other scalar. Assigning the
                    // current value is skipped by the outer check and never throws.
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
        public System.Nullable<System.DateTime> OperatorEntryDate
        {
            get { return _operatorEntryDate; }
            set
            {
                // Nullable comparison is lifted. Null against null counts as equal, so assigning
                // null again raises nothing and leaves the tracker state alone, while null against
                // a date counts as a change.
                if (_operatorEntryDate != value)
                {
                    _operatorEntryDate = value;
                    OnPropertyChanged("OperatorEntryDate");
                }
            }
        }
        private System.Nullable<System.DateTime> _operatorEntryDate;
    
        [DataMember]
        public System.Nullable<int> OperatorEntryId
        {
            get { return _operatorEntryId; }
            set
            {
                if (_operatorEntryId != value)
                {
                    _operatorEntryId = value;
                    OnPropertyChanged("OperatorEntryId");
                }
            }
        }
        private System.Nullable<int> _operatorEntryId;
    
        [DataMember]
        public System.Nullable<System.DateTime> OperatorChangeDate
        {
            get { return _operatorChangeDate; }
            set
            {
                if (_operatorChangeDate != value)
                {
                    _operatorChangeDate = value;
                    OnPropertyChanged("OperatorChangeDate");
                }
            }
        }
        private System.Nullable<System.DateTime> _operatorChangeDate;
    
        [DataMember]
        public System.Nullable<int> OperatorChangeId
        {
            get { return _operatorChangeId; }
            set
            {
                if (_operatorChangeId != value)
                {
                    _operatorChangeId = value;
                    OnPropertyChanged("OperatorChangeId");
                }
            }
        }
        private System.Nullable<int> _operatorChangeId;
    
        [DataMember]
        public System.Nullable<int> PhaseId
        {
            get { return _phaseId; }
            set
            {
                if (_phaseId != value)
                {
                    // The key is handed to RecordOriginalValue before the field is overwritten, so
                    // the old value is still available to the tracker; after the assignment below
                    // it would be gone.
                    ChangeTracker.RecordOriginalValue("PhaseId", _phaseId);
                    // While the serializer is filling this object, the Phase reference and this
                    // key may arrive in either order. The consistency check is therefore skipped
                    // and both values are stored as they come.
                    if (!IsDeserializing)
                    {
                        // A loaded Phase whose Id differs no longer matches the key, so it is
                        // dropped. With Phase.Id 3 and a new value of 5, Phase = null runs
                        // FixupPhase, which removes this object from that phase's InsuranceDetails
                        // and sets PhaseId to null through this same setter. The outer call then
                        // resumes and stores 5, so the key ends as 5 with no Phase loaded.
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
        private System.Nullable<int> _phaseId;
    
        [DataMember]
        public System.Nullable<int> ContractId
        {
            get { return _contractId; }
            set
            {
                if (_contractId != value)
                {
                    ChangeTracker.RecordOriginalValue("ContractId", _contractId);
                    if (!IsDeserializing)
                    {
                        // Same pattern as PhaseId. A Contract with another Id is cleared, which
                        // also removes this object from that contract's InsuranceDetails and
                        // briefly sets the key to null before the new value is stored.
                        if (Contract != null && Contract.Id != value)
                        {
                            Contract = null;
                        }
                    }
                    _contractId = value;
                    OnPropertyChanged("ContractId");
                }
            }
        }
        private System.Nullable<int> _contractId;
    
        [DataMember]
        public System.Nullable<int> InsuranceId
        {
            get { return _insuranceId; }
            set
            {
                if (_insuranceId != value)
                {
                    ChangeTracker.RecordOriginalValue("InsuranceId", _insuranceId);
                    if (!IsDeserializing)
                    {
                        // Dropping a mismatched Insurance goes through FixupInsurance, so this
                        // detail leaves the old insurance's InsuranceDetails collection before the
                        // new key is stored.
                        if (Insurance != null && Insurance.Id != value)
                        {
                            Insurance = null;
                        }
                    }
                    _insuranceId = value;
                    OnPropertyChanged("InsuranceId");
                }
            }
        }
        private System.Nullable<int> _insuranceId;
    
        /// <summary>
        /// Unlike the other keys this one is a non-nullable int, so the record carries a
        /// responsible party id even with no ResponsibleParty loaded. FixupResponsibleParty never
        /// resets it, and only an assignment here changes it.
        /// </summary>
        [DataMember]
        public int ResponsiblePartyId
        {
            get { return _responsiblePartyId; }
            set
            {
                if (_responsiblePartyId != value)
                {
                    ChangeTracker.RecordOriginalValue("ResponsiblePartyId", _responsiblePartyId);
                    if (!IsDeserializing)
                    {
                        // A loaded ResponsibleParty with another Id is dropped. Its fixup has no
                        // branch for a null reference, so unlike PhaseId there is no nested reset
                        // of the key before the new id is stored.
                        if (ResponsibleParty != null && ResponsibleParty.Id != value)
                        {
                            ResponsibleParty = null;
                        }
                    }
                    _responsiblePartyId = value;
                    OnPropertyChanged("ResponsiblePartyId");
                }
            }
        }
        private int _responsiblePartyId;
    
        [DataMember]
        public System.Nullable<int> PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientId", _patientId);
                    if (!IsDeserializing)
                    {
                        // A mismatched Patient is cleared through FixupPatient, which removes this
                        // detail from that patient's InsuranceDetails and resets the key before
                        // the new value lands.
                        if (Patient != null && Patient.Id != value)
                        {
                            Patient = null;
                        }
                    }
                    _patientId = value;
                    OnPropertyChanged("PatientId");
                }
            }
        }
        private System.Nullable<int> _patientId;
    
        [DataMember]
        public System.Nullable<int> EmployerId
        {
            get { return _employerId; }
            set
            {
                if (_employerId != value)
                {
                    ChangeTracker.RecordOriginalValue("EmployerId", _employerId);
                    if (!IsDeserializing)
                    {
                        // The same reset applies to Employer. Its inverse collection is
                        // Employer.InsuranceDetails, and the nested null assignment to EmployerId
                        // is overwritten when this setter resumes.
                        if (Employer != null && Employer.Id != value)
                        {
                            Employer = null;
                        }
                    }
                    _employerId = value;
                    OnPropertyChanged("EmployerId");
                }
            }
        }
        private System.Nullable<int> _employerId;
    
        [DataMember]
        public System.Nullable<int> idIDUD1id
        {
            get { return _idIDUD1id; }
            set
            {
                // This int is stored and reported without original-value recording or any
                // navigation check, unlike the key properties around it.
                if (_idIDUD1id != value)
                {
                    _idIDUD1id = value;
                    OnPropertyChanged("idIDUD1id");
                }
            }
        }
        private System.Nullable<int> _idIDUD1id;
    
        [DataMember]
        public string Subscriber
        {
            get { return _subscriber; }
            set
            {
                // String comparison here is by value, so assigning an equal string from a
                // different instance does not mark the object Modified. Null and the empty string
                // count as different values, so switching between them is a change.
                if (_subscriber != value)
                {
                    _subscriber = value;
                    OnPropertyChanged("Subscriber");
                }
            }
        }
        private string _subscriber;
    
        [DataMember]
        public string SubscriberId
        {
            get { return _subscriberId; }
            set
            {
                if (_subscriberId != value)
                {
                    _subscriberId = value;
                    OnPropertyChanged("SubscriberId");
                }
            }
        }
        private string _subscriberId;
    
        [DataMember]
        public string SubscriberTitle
        {
            get { return _subscriberTitle; }
            set
            {
                if (_subscriberTitle != value)
                {
                    _subscriberTitle = value;
                    OnPropertyChanged("SubscriberTitle");
                }
            }
        }
        private string _subscriberTitle;
    
        /// <summary>
        /// The subscriber name parts are filled by SetSubscriber and joined by SubscriberFullName.
        /// The full name is computed on read and gets no notification of its own when one of these
        /// parts changes.
        /// </summary>
        [DataMember]
        public string SubscriberFirstName
        {
            get { return _subscriberFirstName; }
            set
            {
                if (_subscriberFirstName != value)
                {
                    _subscriberFirstName = value;
                    OnPropertyChanged("SubscriberFirstName");
                }
            }
        }
        private string _subscriberFirstName;
    
        [DataMember]
        public string SubscriberMiddleInitial
        {
            get { return _subscriberMiddleInitial; }
            set
            {
                if (_subscriberMiddleInitial != value)
                {
                    _subscriberMiddleInitial = value;
                    OnPropertyChanged("SubscriberMiddleInitial");
                }
            }
        }
        private string _subscriberMiddleInitial;
    
        [DataMember]
        public string SubscriberLastName
        {
            get { return _subscriberLastName; }
            set
            {
                if (_subscriberLastName != value)
                {
                    _subscriberLastName = value;
                    OnPropertyChanged("SubscriberLastName");
                }
            }
        }
        private string _subscriberLastName;
    
        [DataMember]
        public string GroupNumber
        {
            get { return _groupNumber; }
            set
            {
                // GroupNumber and GroupName are written together by SetInsurancePlan from an
                // InsurancePlan. Edits made here directly are reported like any other scalar.
                if (_groupNumber != value)
                {
                    _groupNumber = value;
                    OnPropertyChanged("GroupNumber");
                }
            }
        }
        private string _groupNumber;
    
        [DataMember]
        public System.Nullable<System.DateTime> BirthDate
        {
            get { return _birthDate; }
            set
            {
                // SetSubscriber copies this value from the subscriber. When the subscriber has no
                // birthdate, another detail's BirthDate for the same responsible party can supply
                // it first.
                if (_birthDate != value)
                {
                    _birthDate = value;
                    OnPropertyChanged("BirthDate");
                }
            }
        }
        private System.Nullable<System.DateTime> _birthDate;
    
        [DataMember]
        public System.Nullable<System.DateTime> StartDate
        {
            get { return _startDate; }
            set
            {
                if (_startDate != value)
                {
                    _startDate = value;
                    OnPropertyChanged("StartDate");
                }
            }
        }
        private System.Nullable<System.DateTime> _startDate;
    
        /// <summary>
        /// Internal storage for the treatment fee. Code outside the assembly goes through
        /// TreatmentFee, which reads null as zero Money and stores only Money.Amount back.
        /// </summary>
        [DataMember]
        internal System.Nullable<decimal> idTxFee
        {
            get { return _idTxFee; }
            set
            {
                if (_idTxFee != value)
                {
                    _idTxFee = value;
                    OnPropertyChanged("idTxFee");
                }
            }
        }
        private System.Nullable<decimal> _idTxFee;
    
        /// <summary>
        /// Backs InitialFeeTotal, which reads null as 0. A value written here directly raises only
        /// this internal name, not InitialFeeTotal.
        /// </summary>
        [DataMember]
        internal System.Nullable<decimal> idInitialFee
        {
            get { return _idInitialFee; }
            set
            {
                if (_idInitialFee != value)
                {
                    _idInitialFee = value;
                    OnPropertyChanged("idInitialFee");
                }
            }
        }
        private System.Nullable<decimal> _idInitialFee;
    
        /// <summary>
        /// Backs RetentionFeeTotal. The same null-as-zero rule applies, and writes through the
        /// wrapper store the Money amount.
        /// </summary>
        [DataMember]
        internal System.Nullable<decimal> idRetentionFee
        {
            get { return _idRetentionFee; }
            set
            {
                if (_idRetentionFee != value)
                {
                    _idRetentionFee = value;
                    OnPropertyChanged("idRetentionFee");
                }
            }
        }
        private System.Nullable<decimal> _idRetentionFee;
    
        /// <summary>
        /// Backs PeriodFeeAmount, which reads null as 0.
        /// </summary>
        [DataMember]
        internal System.Nullable<decimal> idPeriodFee
        {
            get { return _idPeriodFee; }
            set
            {
                if (_idPeriodFee != value)
                {
                    _idPeriodFee = value;
                    OnPropertyChanged("idPeriodFee");
                }
            }
        }
        private System.Nullable<decimal> _idPeriodFee;
    
        [DataMember]
        public System.Nullable<int> PeriodNumber
        {
            get { return _periodNumber; }
            set
            {
                if (_periodNumber != value)
                {
                    _periodNumber = value;
                    OnPropertyChanged("PeriodNumber");
                }
            }
        }
        private System.Nullable<int> _periodNumber;
    
        /// <summary>
        /// Backs FirstFormDate. Writing this field directly raises only its own name, so the
        /// schedule values that FirstFormDate refreshes (LastFormDate, NextFormDate and the others)
        /// would not be re-announced.
        /// </summary>
        [DataMember]
        internal System.Nullable<System.DateTime> idFirstForm
        {
            get { return _idFirstForm; }
            set
            {
                if (_idFirstForm != value)
                {
                    _idFirstForm = value;
                    OnPropertyChanged("idFirstForm");
                }
            }
        }
        private System.Nullable<System.DateTime> _idFirstForm;
    
        /// <summary>
        /// Backs FormCount, where null reads as one form. The wrapper stores null for any count of
        /// zero or less.
        /// </summary>
        [DataMember]
        internal System.Nullable<short> idFormNumber
        {
            get { return _idFormNumber; }
            set
            {
                if (_idFormNumber != value)
                {
                    _idFormNumber = value;
                    OnPropertyChanged("idFormNumber");
                }
            }
        }
        private System.Nullable<short> _idFormNumber;
    
        /// <summary>
        /// Backs SuppressForms, where only a stored 1 reads as true. NewInsuranceDetail starts new
        /// records at 0.
        /// </summary>
        [DataMember]
        internal System.Nullable<byte> idSuppressForm
        {
            get { return _idSuppressForm; }
            set
            {
                if (_idSuppressForm != value)
                {
                    _idSuppressForm = value;
                    OnPropertyChanged("idSuppressForm");
                }
            }
        }
        private System.Nullable<byte> _idSuppressForm;
    
        [DataMember]
        public System.Nullable<System.DateTime> FirstVisit
        {
            get { return _firstVisit; }
            set
            {
                if (_firstVisit != value)
                {
                    _firstVisit = value;
                    OnPropertyChanged("FirstVisit");
                }
            }
        }
        private System.Nullable<System.DateTime> _firstVisit;
    
        [DataMember]
        public string SchoolName
        {
            get { return _schoolName; }
            set
            {
                if (_schoolName != value)
                {
                    _schoolName = value;
                    OnPropertyChanged("SchoolName");
                }
            }
        }
        private string _schoolName;
    
        [DataMember]
        public string SchoolCity
        {
            get { return _schoolCity; }
            set
            {
                if (_schoolCity != value)
                {
                    _schoolCity = value;
                    OnPropertyChanged("SchoolCity");
                }
            }
        }
        private string _schoolCity;
    
        [DataMember]
        public int StudentStatus
        {
            get { return _studentStatus; }
            set
            {
                if (_studentStatus != value)
                {
                    _studentStatus = value;
                    OnPropertyChanged("StudentStatus");
                }
            }
        }
        private int _studentStatus;
    
        [DataMember]
        public int PlaceOfTreatment
        {
            get { return _placeOfTreatment; }
            set
            {
                if (_placeOfTreatment != value)
                {
                    _placeOfTreatment = value;
                    OnPropertyChanged("PlaceOfTreatment");
                }
            }
        }
        private int _placeOfTreatment;
    
        [DataMember]
        public System.Nullable<short> Miscellaneous6
        {
            get { return _miscellaneous6; }
            set
            {
                if (_miscellaneous6 != value)
                {
                    _miscellaneous6 = value;
                    OnPropertyChanged("Miscellaneous6");
                }
            }
        }
        private System.Nullable<short> _miscellaneous6;
    
        /// <summary>
        /// Backs FormInterval, the month step between scheduled forms. Null reads as 1, and
        /// NewInsuranceDetail sets it to 1 through the wrapper.
        /// </summary>
        [DataMember]
        internal System.Nullable<byte> idFormCycle2
        {
            get { return _idFormCycle2; }
            set
            {
                if (_idFormCycle2 != value)
                {
                    _idFormCycle2 = value;
                    OnPropertyChanged("idFormCycle2");
                }
            }
        }
        private System.Nullable<byte> _idFormCycle2;
    
        [DataMember]
        public string GroupName
        {
            get { return _groupName; }
            set
            {
                if (_groupName != value)
                {
                    _groupName = value;
                    OnPropertyChanged("GroupName");
                }
            }
        }
        private string _groupName;
    
        [DataMember]
        internal System.Nullable<int> idICid
        {
            get { return _idICid; }
            set
            {
                if (_idICid != value)
                {
                    ChangeTracker.RecordOriginalValue("idICid", _idICid);
                    if (!IsDeserializing)
                    {
                        // This internal key belongs to the InsuranceCode navigation. A loaded code
                        // with another Id is dropped through FixupInsuranceCode before the new key
                        // is stored, and InsuranceCodeId exposes the key with 0 for none.
                        if (InsuranceCode != null && InsuranceCode.Id != value)
                        {
                            InsuranceCode = null;
                        }
                    }
                    _idICid = value;
                    OnPropertyChanged("idICid");
                }
            }
        }
        private System.Nullable<int> _idICid;
    
        [DataMember]
        public string Location
        {
            get { return _location; }
            set
            {
                if (_location != value)
                {
                    _location = value;
                    OnPropertyChanged("Location");
                }
            }
        }
        private string _location;
    
        [DataMember]
        public string LocationIdNumber
        {
            get { return _locationIdNumber; }
            set
            {
                if (_locationIdNumber != value)
                {
                    _locationIdNumber = value;
                    OnPropertyChanged("LocationIdNumber");
                }
            }
        }
        private string _locationIdNumber;
    
        [DataMember]
        public System.Nullable<System.DateTime> AppliancePlacedDate
        {
            get { return _appliancePlacedDate; }
            set
            {
                if (_appliancePlacedDate != value)
                {
                    _appliancePlacedDate = value;
                    OnPropertyChanged("AppliancePlacedDate");
                }
            }
        }
        private System.Nullable<System.DateTime> _appliancePlacedDate;
    
        [DataMember]
        public short RadioModelNumber
        {
            get { return _radioModelNumber; }
            set
            {
                if (_radioModelNumber != value)
                {
                    _radioModelNumber = value;
                    OnPropertyChanged("RadioModelNumber");
                }
            }
        }
        private short _radioModelNumber;
    
        [DataMember]
        public string DentalPlanName
        {
            get { return _dentalPlanName; }
            set
            {
                if (_dentalPlanName != value)
                {
                    _dentalPlanName = value;
                    OnPropertyChanged("DentalPlanName");
                }
            }
        }
        private string _dentalPlanName;
    
        [DataMember]
        public string UnionLocal
        {
            get { return _unionLocal; }
            set
            {
                if (_unionLocal != value)
                {
                    _unionLocal = value;
                    OnPropertyChanged("UnionLocal");
                }
            }
        }
        private string _unionLocal;
    
        /// <summary>
        /// Category1 to Category14 are found by reflection in GetCategoryProperties through their
        /// name prefix and string type. Renaming one or changing its type removes it from
        /// CategoryResponsesExist, and any new public string property whose name starts with
        /// Category is picked up automatically.
        /// </summary>
        [DataMember]
        public string Category1
        {
            get { return _category1; }
            set
            {
                if (_category1 != value)
                {
                    _category1 = value;
                    OnPropertyChanged("Category1");
                }
            }
        }
        private string _category1;
    
        [DataMember]
        public string Category2
        {
            get { return _category2; }
            set
            {
                if (_category2 != value)
                {
                    _category2 = value;
                    OnPropertyChanged("Category2");
                }
            }
        }
        private string _category2;
    
        [DataMember]
        public string Category3
        {
            get { return _category3; }
            set
            {
                if (_category3 != value)
                {
                    _category3 = value;
                    OnPropertyChanged("Category3");
                }
            }
        }
        private string _category3;
    
        [DataMember]
        public string Category4
        {
            get { return _category4; }
            set
            {
                if (_category4 != value)
                {
                    _category4 = value;
                    OnPropertyChanged("Category4");
                }
            }
        }
        private string _category4;
    
        [DataMember]
        public string Category5
        {
            get { return _category5; }
            set
            {
                if (_category5 != value)
                {
                    _category5 = value;
                    OnPropertyChanged("Category5");
                }
            }
        }
        private string _category5;
    
        [DataMember]
        public string Category6
        {
            get { return _category6; }
            set
            {
                if (_category6 != value)
                {
                    _category6 = value;
                    OnPropertyChanged("Category6");
                }
            }
        }
        private string _category6;
    
        [DataMember]
        public string Category7
        {
            get { return _category7; }
            set
            {
                if (_category7 != value)
                {
                    _category7 = value;
                    OnPropertyChanged("Category7");
                }
            }
        }
        private string _category7;
    
        [DataMember]
        public string Category8
        {
            get { return _category8; }
            set
            {
                if (_category8 != value)
                {
                    _category8 = value;
                    OnPropertyChanged("Category8");
                }
            }
        }
        private string _category8;
    
        [DataMember]
        public string Category9
        {
            get { return _category9; }
            set
            {
                if (_category9 != value)
                {
                    _category9 = value;
                    OnPropertyChanged("Category9");
                }
            }
        }
        private string _category9;
    
        [DataMember]
        public string Category10
        {
            get { return _category10; }
            set
            {
                if (_category10 != value)
                {
                    _category10 = value;
                    OnPropertyChanged("Category10");
                }
            }
        }
        private string _category10;
    
        [DataMember]
        public string Category11
        {
            get { return _category11; }
            set
            {
                if (_category11 != value)
                {
                    _category11 = value;
                    OnPropertyChanged("Category11");
                }
            }
        }
        private string _category11;
    
        [DataMember]
        public string Category12
        {
            get { return _category12; }
            set
            {
                if (_category12 != value)
                {
                    _category12 = value;
                    OnPropertyChanged("Category12");
                }
            }
        }
        private string _category12;
    
        [DataMember]
        public string Category13
        {
            get { return _category13; }
            set
            {
                if (_category13 != value)
                {
                    _category13 = value;
                    OnPropertyChanged("Category13");
                }
            }
        }
        private string _category13;
    
        [DataMember]
        public string Category14
        {
            get { return _category14; }
            set
            {
                if (_category14 != value)
                {
                    _category14 = value;
                    OnPropertyChanged("Category14");
                }
            }
        }
        private string _category14;
    
        /// <summary>
        /// Self-referencing key that points to another InsuranceDetail held in
        /// AdditionalInsuranceDetail, whose InsuranceDetail1 collection lists this object in
        /// return. OtherCoverageId exposes it publicly with 0 for null.
        /// </summary>
        [DataMember]
        internal System.Nullable<int> OtherInsuranceDetailId
        {
            get { return _otherInsuranceDetailId; }
            set
            {
                if (_otherInsuranceDetailId != value)
                {
                    ChangeTracker.RecordOriginalValue("OtherInsuranceDetailId", _otherInsuranceDetailId);
                    if (!IsDeserializing)
                    {
                        // Clearing a mismatched AdditionalInsuranceDetail runs
                        // FixupAdditionalInsuranceDetail. That removes this object from the other
                        // detail's InsuranceDetail1 and sets this key to null before the outer
                        // call stores the new value.
                        if (AdditionalInsuranceDetail != null && AdditionalInsuranceDetail.Id != value)
                        {
                            AdditionalInsuranceDetail = null;
                        }
                    }
                    _otherInsuranceDetailId = value;
                    OnPropertyChanged("OtherInsuranceDetailId");
                }
            }
        }
        private System.Nullable<int> _otherInsuranceDetailId;
    
        [DataMember]
        public System.Nullable<System.DateTime> AccidentDate
        {
            get { return _accidentDate; }
            set
            {
                if (_accidentDate != value)
                {
                    _accidentDate = value;
                    OnPropertyChanged("AccidentDate");
                }
            }
        }
        private System.Nullable<System.DateTime> _accidentDate;
    
        [DataMember]
        public string AccidentState
        {
            get { return _accidentState; }
            set
            {
                if (_accidentState != value)
                {
                    _accidentState = value;
                    OnPropertyChanged("AccidentState");
                }
            }
        }
        private string _accidentState;
    
        [DataMember]
        public bool HasAttachment
        {
            get { return _hasAttachment; }
            set
            {
                // Bool flags compare by value like the other scalars, so only an actual flip marks
                // the object Modified.
                if (_hasAttachment != value)
                {
                    _hasAttachment = value;
                    OnPropertyChanged("HasAttachment");
                }
            }
        }
        private bool _hasAttachment;
    
        [DataMember]
        public System.Nullable<byte> CcsIndicator
        {
            get { return _ccsIndicator; }
            set
            {
                if (_ccsIndicator != value)
                {
                    _ccsIndicator = value;
                    OnPropertyChanged("CcsIndicator");
                }
            }
        }
        private System.Nullable<byte> _ccsIndicator;
    
        [DataMember]
        public System.Nullable<byte> CHDPIndicator
        {
            get { return _cHDPIndicator; }
            set
            {
                if (_cHDPIndicator != value)
                {
                    _cHDPIndicator = value;
                    OnPropertyChanged("CHDPIndicator");
                }
            }
        }
        private System.Nullable<byte> _cHDPIndicator;
    
        [DataMember]
        public System.Nullable<byte> MedicareDentalCoverage
        {
            get { return _medicareDentalCoverage; }
            set
            {
                if (_medicareDentalCoverage != value)
                {
                    _medicareDentalCoverage = value;
                    OnPropertyChanged("MedicareDentalCoverage");
                }
            }
        }
        private System.Nullable<byte> _medicareDentalCoverage;
    
        [DataMember]
        public System.Nullable<byte> MFOIndicator
        {
            get { return _mFOIndicator; }
            set
            {
                if (_mFOIndicator != value)
                {
                    _mFOIndicator = value;
                    OnPropertyChanged("MFOIndicator");
                }
            }
        }
        private System.Nullable<byte> _mFOIndicator;
    
        [DataMember]
        public System.Nullable<byte> ReevaluationRequest
        {
            get { return _reevaluationRequest; }
            set
            {
                if (_reevaluationRequest != value)
                {
                    _reevaluationRequest = value;
                    OnPropertyChanged("ReevaluationRequest");
                }
            }
        }
        private System.Nullable<byte> _reevaluationRequest;
    
        [DataMember]
        public System.Nullable<short> AttachmentTransmissionType
        {
            get { return _attachmentTransmissionType; }
            set
            {
                if (_attachmentTransmissionType != value)
                {
                    _attachmentTransmissionType = value;
                    OnPropertyChanged("AttachmentTransmissionType");
                }
            }
        }
        private System.Nullable<short> _attachmentTransmissionType;
    
        [DataMember]
        public System.Nullable<short> AttachmentType
        {
            get { return _attachmentType; }
            set
            {
                if (_attachmentType != value)
                {
                    _attachmentType = value;
                    OnPropertyChanged("AttachmentType");
                }
            }
        }
        private System.Nullable<short> _attachmentType;
    
        [DataMember]
        public System.Nullable<short> ClaimSubmissionReason
        {
            get { return _claimSubmissionReason; }
            set
            {
                if (_claimSubmissionReason != value)
                {
                    _claimSubmissionReason = value;
                    OnPropertyChanged("ClaimSubmissionReason");
                }
            }
        }
        private System.Nullable<short> _claimSubmissionReason;
    
        [DataMember]
        public string PreAuthorization
        {
            get { return _preAuthorization; }
            set
            {
                if (_preAuthorization != value)
                {
                    _preAuthorization = value;
                    OnPropertyChanged("PreAuthorization");
                }
            }
        }
        private string _preAuthorization;
    
        [DataMember]
        public short OralImageNumber
        {
            get { return _oralImageNumber; }
            set
            {
                if (_oralImageNumber != value)
                {
                    _oralImageNumber = value;
                    OnPropertyChanged("OralImageNumber");
                }
            }
        }
        private short _oralImageNumber;
    
        [DataMember]
        public short ModelNumber
        {
            get { return _modelNumber; }
            set
            {
                if (_modelNumber != value)
                {
                    _modelNumber = value;
                    OnPropertyChanged("ModelNumber");
                }
            }
        }
        private short _modelNumber;
    
        [DataMember]
        public string RelationshipToPatient
        {
            get { return _relationshipToPatient; }
            set
            {
                if (_relationshipToPatient != value)
                {
                    _relationshipToPatient = value;
                    OnPropertyChanged("RelationshipToPatient");
                }
            }
        }
        private string _relationshipToPatient;
    
        [DataMember]
        public string SubscriberGender
        {
            get { return _subscriberGender; }
            set
            {
                if (_subscriberGender != value)
                {
                    _subscriberGender = value;
                    OnPropertyChanged("SubscriberGender");
                }
            }
        }
        private string _subscriberGender;
    
        [DataMember]
        public int PeriodFeeInterval
        {
            get { return _periodFeeInterval; }
            // NewInsuranceDetail starts this interval at 1. Unlike FormInterval it has no wrapper
            // and raises no schedule notifications.
            set
            {
                if (_periodFeeInterval != value)
                {
                    _periodFeeInterval = value;
                    OnPropertyChanged("PeriodFeeInterval");
                }
            }
        }
        private int _periodFeeInterval;
    
        /// <summary>
        /// Key of the ResponsibleParty2Insurance link. SetSubscriber matches other details on this
        /// key when it looks for a missing subscriber id.
        /// </summary>
        [DataMember]
        public System.Nullable<int> ResPartyLinkId
        {
            get { return _resPartyLinkId; }
            set
            {
                if (_resPartyLinkId != value)
                {
                    ChangeTracker.RecordOriginalValue("ResPartyLinkId", _resPartyLinkId);
                    if (!IsDeserializing)
                    {
                        // A link object with another Id is dropped through
                        // FixupResParty2Insurance, which also takes this detail out of the link's
                        // InsuranceDetails.
                        if (ResParty2Insurance != null && ResParty2Insurance.Id != value)
                        {
                            ResParty2Insurance = null;
                        }
                    }
                    _resPartyLinkId = value;
                    OnPropertyChanged("ResPartyLinkId");
                }
            }
        }
        private System.Nullable<int> _resPartyLinkId;
    
        [DataMember]
        public bool IsOccupationalInjury
        {
            get { return _isOccupationalInjury; }
            set
            {
                if (_isOccupationalInjury != value)
                {
                    _isOccupationalInjury = value;
                    OnPropertyChanged("IsOccupationalInjury");
                }
            }
        }
        private bool _isOccupationalInjury;
    
        [DataMember]
        public bool IsAutoAccident
        {
            get { return _isAutoAccident; }
            set
            {
                if (_isAutoAccident != value)
                {
                    _isAutoAccident = value;
                    OnPropertyChanged("IsAutoAccident");
                }
            }
        }
        private bool _isAutoAccident;
    
        [DataMember]
        public bool IsOtherAccident
        {
            get { return _isOtherAccident; }
            set
            {
                if (_isOtherAccident != value)
                {
                    _isOtherAccident = value;
                    OnPropertyChanged("IsOtherAccident");
                }
            }
        }
        private bool _isOtherAccident;
    
        [DataMember]
        public bool IsInitialProthesisPlacement
        {
            get { return _isInitialProthesisPlacement; }
            set
            {
                if (_isInitialProthesisPlacement != value)
                {
                    _isInitialProthesisPlacement = value;
                    OnPropertyChanged("IsInitialProthesisPlacement");
                }
            }
        }
        private bool _isInitialProthesisPlacement;
    
        [DataMember]
        public bool IsForOrthodontics
        {
            get { return _isForOrthodontics; }
            set
            {
                // NewInsuranceDetail sets this flag to true for every record it creates.
                if (_isForOrthodontics != value)
                {
                    _isForOrthodontics = value;
                    OnPropertyChanged("IsForOrthodontics");
                }
            }
        }
        private bool _isForOrthodontics;
    
        [DataMember]
        internal int HasOtherCoverage
        {
            get { return _hasOtherCoverage; }
            set
            {
                if (_hasOtherCoverage != value)
                {
                    _hasOtherCoverage = value;
                    OnPropertyChanged("HasOtherCoverage");
                }
            }
        }
        private int _hasOtherCoverage;
    
        [DataMember]
        internal System.Nullable<decimal> idExpectedBenefits
        {
            get { return _idExpectedBenefits; }
            set
            {
                // Read through ExpectedBenefits, which has no setter, so only code inside the
                // assembly can change the amount.
                if (_idExpectedBenefits != value)
                {
                    _idExpectedBenefits = value;
                    OnPropertyChanged("idExpectedBenefits");
                }
            }
        }
        private System.Nullable<decimal> _idExpectedBenefits;
    
        [DataMember]
        internal System.Nullable<decimal> idBenefitsReceived
        {
            get { return _idBenefitsReceived; }
            set
            {
                if (_idBenefitsReceived != value)
                {
                    _idBenefitsReceived = value;
                    OnPropertyChanged("idBenefitsReceived");
                }
            }
        }
        private System.Nullable<decimal> _idBenefitsReceived;
    
        [DataMember]
        internal int idAssignmentOfBenefits
        {
            get { return _idAssignmentOfBenefits; }
            set
            {
                // Stored as a plain int. BenefitsRecipient casts it to and from
                // InsuranceBenefitsRecipient.
                if (_idAssignmentOfBenefits != value)
                {
                    _idAssignmentOfBenefits = value;
                    OnPropertyChanged("idAssignmentOfBenefits");
                }
            }
        }
        private int _idAssignmentOfBenefits;
    
        [DataMember]
        public bool CanBeDeleted
        {
            get { return _canBeDeleted; }
            set
            {
                if (_canBeDeleted != value)
                {
                    _canBeDeleted = value;
                    OnPropertyChanged("CanBeDeleted");
                }
            }
        }
        private bool _canBeDeleted;
    
        [DataMember]
        public string Notes
        {
            get { return _notes; }
            set
            {
                if (_notes != value)
                {
                    _notes = value;
                    OnPropertyChanged("Notes");
                }
            }
        }
        private string _notes;
    
        [DataMember]
        public bool HasEnclosures
        {
            get { return _hasEnclosures; }
            set
            {
                if (_hasEnclosures != value)
                {
                    _hasEnclosures = value;
                    OnPropertyChanged("HasEnclosures");
                }
            }
        }
        private bool _hasEnclosures;
    
        [DataMember]
        public bool IsProthesisReplacement
        {
            get { return _isProthesisReplacement; }
            set
            {
                if (_isProthesisReplacement != value)
                {
                    _isProthesisReplacement = value;
                    OnPropertyChanged("IsProthesisReplacement");
                }
            }
        }
        private bool _isProthesisReplacement;
    
        [DataMember]
        public System.Nullable<System.DateTime> PriorProthesisPlacement
        {
            get { return _priorProthesisPlacement; }
            set
            {
                if (_priorProthesisPlacement != value)
                {
                    _priorProthesisPlacement = value;
                    OnPropertyChanged("PriorProthesisPlacement");
                }
            }
        }
        private System.Nullable<System.DateTime> _priorProthesisPlacement;
    
        [DataMember]
        public System.Nullable<int> InsuranceCodeRecurringId
        {
            get { return _insuranceCodeRecurringId; }
            set
            {
                if (_insuranceCodeRecurringId != value)
                {
                    ChangeTracker.RecordOriginalValue("InsuranceCodeRecurringId", _insuranceCodeRecurringId);
                    if (!IsDeserializing)
                    {
                        // InsuranceCode is referenced again here as a recurring code. The inverse
                        // collection is InsuranceCode.RecurringInsDetails, so this link is kept
                        // apart from the main InsuranceCode link.
                        if (InsuranceCodeRecurring != null && InsuranceCodeRecurring.Id != value)
                        {
                            InsuranceCodeRecurring = null;
                        }
                    }
                    _insuranceCodeRecurringId = value;
                    OnPropertyChanged("InsuranceCodeRecurringId");
                }
            }
        }
        private System.Nullable<int> _insuranceCodeRecurringId;
    
        [DataMember]
        public string Remarks
        {
            get { return _remarks; }
            set
            {
                if (_remarks != value)
                {
                    _remarks = value;
                    OnPropertyChanged("Remarks");
                }
            }
        }
        private string _remarks;
    
        [DataMember]
        public System.Nullable<int> DiagnosticCodeType
        {
            get { return _diagnosticCodeType; }
            set
            {
                if (_diagnosticCodeType != value)
                {
                    _diagnosticCodeType = value;
                    OnPropertyChanged("DiagnosticCodeType");
                }
            }
        }
        private System.Nullable<int> _diagnosticCodeType;
    
        /// <summary>
        /// The four diagnostic keys each point at an InsuranceCode and pair with their own inverse
        /// collection, DiagInsuranceDetails1 to 4, on that code. The same code can therefore sit in
        /// several slots without the slots disturbing each other, and the wrapper properties expose
        /// them with 0 for none.
        /// </summary>
        [DataMember]
        public System.Nullable<int> DiagnosticCode1Id
        {
            get { return _diagnosticCode1Id; }
            set
            {
                if (_diagnosticCode1Id != value)
                {
                    ChangeTracker.RecordOriginalValue("DiagnosticCode1Id", _diagnosticCode1Id);
                    if (!IsDeserializing)
                    {
                        // A mismatched DiagnosticCode1 is cleared through its fixup, which removes
                        // this detail from that code's DiagInsuranceDetails1 only.
                        if (DiagnosticCode1 != null && DiagnosticCode1.Id != value)
                        {
                            DiagnosticCode1 = null;
                        }
                    }
                    _diagnosticCode1Id = value;
                    OnPropertyChanged("DiagnosticCode1Id");
                }
            }
        }
        private System.Nullable<int> _diagnosticCode1Id;
    
        [DataMember]
        public System.Nullable<int> DiagnosticCode2Id
        {
            get { return _diagnosticCode2Id; }
            set
            {
                if (_diagnosticCode2Id != value)
                {
                    ChangeTracker.RecordOriginalValue("DiagnosticCode2Id", _diagnosticCode2Id);
                    if (!IsDeserializing)
                    {
                        if (DiagnosticCode2 != null && DiagnosticCode2.Id != value)
                        {
                            DiagnosticCode2 = null;
                        }
                    }
                    _diagnosticCode2Id = value;
                    OnPropertyChanged("DiagnosticCode2Id");
                }
            }
        }
        private System.Nullable<int> _diagnosticCode2Id;
    
        [DataMember]
        public System.Nullable<int> DiagnosticCode3Id
        {
            get { return _diagnosticCode3Id; }
            set
            {
                if (_diagnosticCode3Id != value)
                {
                    ChangeTracker.RecordOriginalValue("DiagnosticCode3Id", _diagnosticCode3Id);
                    if (!IsDeserializing)
                    {
                        if (DiagnosticCode3 != null && DiagnosticCode3.Id != value)
                        {
                            DiagnosticCode3 = null;
                        }
                    }
                    _diagnosticCode3Id = value;
                    OnPropertyChanged("DiagnosticCode3Id");
                }
            }
        }
        private System.Nullable<int> _diagnosticCode3Id;
    
        [DataMember]
        public System.Nullable<int> DiagnosticCode4Id
        {
            get { return _diagnosticCode4Id; }
            set
            {
                if (_diagnosticCode4Id != value)
                {
                    ChangeTracker.RecordOriginalValue("DiagnosticCode4Id", _diagnosticCode4Id);
                    if (!IsDeserializing)
                    {
                        if (DiagnosticCode4 != null && DiagnosticCode4.Id != value)
                        {
                            DiagnosticCode4 = null;
                        }
                    }
                    _diagnosticCode4Id = value;
                    OnPropertyChanged("DiagnosticCode4Id");
                }
            }
        }
        private System.Nullable<int> _diagnosticCode4Id;
    
        /// <summary>
        /// Children whose InsuranceDetail points back here. The getter creates an empty collection
        /// on first access and hooks FixupTranzactions, so reading it never returns null, and items
        /// added through it get their back reference set.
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
                    // Replacing the whole collection is refused while tracking is on, because the
                    // additions and removals recorded against the current instance would no longer
                    // match it.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // With tracking off, the handler is moved from the old collection to the new
                    // one, so only the collection currently held drives fixup. A null value is
                    // accepted, and the next read creates a fresh empty collection.
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged -= FixupTranzactions;
                    }
                    _tranzactions = value;
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged += FixupTranzactions;
                    }
                    // Navigation changes are reported without touching the tracker state. The
                    // per-item fixup records additions and removals instead.
                    OnNavigationPropertyChanged("Tranzactions");
                }
            }
        }
        private TrackableCollection<Transaction> _tranzactions;
    
        #endregion
        #region Navigation Properties
    
        [DataMember]
        public Contract Contract
        {
            get { return _contract; }
            set
            {
                // References are compared by identity, not by Id. Assigning a different Contract
                // object with the same Id still counts as a change and runs the fixup.
                if (!ReferenceEquals(_contract, value))
                {
                    var previousValue = _contract;
                    // The new value is stored before FixupContract runs, so the fixup sees the new
                    // contract through the property and the old one through its argument. That
                    // order is also what lets the nested ContractId assignment find matching Ids
                    // and keep the reference.
                    _contract = value;
                    FixupContract(previousValue);
                    OnNavigationPropertyChanged("Contract");
                }
            }
        }
        private Contract _contract;
    
        [DataMember]
        public Phase Phase
        {
            get { return _phase; }
            set
            {
                if (!ReferenceEquals(_phase, value))
                {
                    var previousValue = _phase;
                    _phase = value;
                    FixupPhase(previousValue);
                    OnNavigationPropertyChanged("Phase");
                }
            }
        }
        private Phase _phase;
    
        [DataMember]
        public PatientModel Patient
        {
            get { return _patient; }
            set
            {
                // The same store-then-fixup order as Contract. FixupPatient moves this detail
                // between the two patients' InsuranceDetails and syncs PatientId.
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private PatientModel _patient;
    
        [DataMember]
        public ResponsiblePartyModel ResponsibleParty
        {
            get { return _responsibleParty; }
            set
            {
                // Assigning null only removes this detail from the previous party's
                // InsuranceDetails. ResponsiblePartyId keeps the old party's id because
                // FixupResponsibleParty has no null branch.
                if (!ReferenceEquals(_responsibleParty, value))
                {
                    var previousValue = _responsibleParty;
                    _responsibleParty = value;
                    FixupResponsibleParty(previousValue);
                    OnNavigationPropertyChanged("ResponsibleParty");
                }
            }
        }
        private ResponsiblePartyModel _responsibleParty;
    
        [DataMember]
        public Insurance Insurance
        {
            get { return _insurance; }
            set
            {
                if (!ReferenceEquals(_insurance, value))
                {
                    var previousValue = _insurance;
                    _insurance = value;
                    FixupInsurance(previousValue);
                    OnNavigationPropertyChanged("Insurance");
                }
            }
        }
        private Insurance _insurance;
    
        [DataMember]
        public Employer Employer
        {
            get { return _employer; }
            set
            {
                if (!ReferenceEquals(_employer, value))
                {
                    var previousValue = _employer;
                    _employer = value;
                    FixupEmployer(previousValue);
                    OnNavigationPropertyChanged("Employer");
                }
            }
        }
        private Employer _employer;
    
        [DataMember]
        public InsuranceCode InsuranceCode
        {
            get { return _insuranceCode; }
            set
            {
                // Assigning a code here syncs the internal idICid key through FixupInsuranceCode.
                if (!ReferenceEquals(_insuranceCode, value))
                {
                    var previousValue = _insuranceCode;
                    _insuranceCode = value;
                    FixupInsuranceCode(previousValue);
                    OnNavigationPropertyChanged("InsuranceCode");
                }
            }
        }
        private InsuranceCode _insuranceCode;
    
        [DataMember]
        public ResponsibleParty2Insurance ResParty2Insurance
        {
            get { return _resParty2Insurance; }
            set
            {
                if (!ReferenceEquals(_resParty2Insurance, value))
                {
                    var previousValue = _resParty2Insurance;
                    _resParty2Insurance = value;
                    FixupResParty2Insurance(previousValue);
                    OnNavigationPropertyChanged("ResParty2Insurance");
                }
            }
        }
        private ResponsibleParty2Insurance _resParty2Insurance;
    
        /// <summary>
        /// Inverse side of AdditionalInsuranceDetail: the other InsuranceDetail objects whose
        /// AdditionalInsuranceDetail is this one. Adding an item sets its
        /// AdditionalInsuranceDetail, which in turn fills its OtherInsuranceDetailId with this
        /// object's Id.
        /// </summary>
        [DataMember]
        public TrackableCollection<InsuranceDetail> InsuranceDetail1
        {
            get
            {
                if (_insuranceDetail1 == null)
                {
                    _insuranceDetail1 = new TrackableCollection<InsuranceDetail>();
                    _insuranceDetail1.CollectionChanged += FixupInsuranceDetail1;
                }
                return _insuranceDetail1;
            }
            set
            {
                if (!ReferenceEquals(_insuranceDetail1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_insuranceDetail1 != null)
                    {
                        _insuranceDetail1.CollectionChanged -= FixupInsuranceDetail1;
                    }
                    _insuranceDetail1 = value;
                    if (_insuranceDetail1 != null)
                    {
                        _insuranceDetail1.CollectionChanged += FixupInsuranceDetail1;
                    }
                    OnNavigationPropertyChanged("InsuranceDetail1");
                }
            }
        }
        private TrackableCollection<InsuranceDetail> _insuranceDetail1;
    
        [DataMember]
        public InsuranceDetail AdditionalInsuranceDetail
        {
            get { return _additionalInsuranceDetail; }
            set
            {
                // Points to another InsuranceDetail, and the fixup keeps this object listed in
                // that detail's InsuranceDetail1. Assigning this object to itself is not prevented
                // here.
                if (!ReferenceEquals(_additionalInsuranceDetail, value))
                {
                    var previousValue = _additionalInsuranceDetail;
                    _additionalInsuranceDetail = value;
                    FixupAdditionalInsuranceDetail(previousValue);
                    OnNavigationPropertyChanged("AdditionalInsuranceDetail");
                }
            }
        }
        private InsuranceDetail _additionalInsuranceDetail;
    
        /// <summary>
        /// ElectronicClaim children, kept in step by FixupInsuranceElectronics, which sets each
        /// added claim's InsuranceDetail to this object.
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
        private TrackableCollection<ElectronicClaim> _insuranceElectronics;
    
        /// <summary>
        /// Service record children, handled by FixupServiceRecords in the same way as Tranzactions.
        /// </summary>
        [DataMember]
        public TrackableCollection<InsuranceDetailServiceRecord> ServiceRecords
        {
            get
            {
                if (_serviceRecords == null)
                {
                    _serviceRecords = new TrackableCollection<InsuranceDetailServiceRecord>();
                    _serviceRecords.CollectionChanged += FixupServiceRecords;
                }
                return _serviceRecords;
            }
            set
            {
                if (!ReferenceEquals(_serviceRecords, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_serviceRecords != null)
                    {
                        _serviceRecords.CollectionChanged -= FixupServiceRecords;
                    }
                    _serviceRecords = value;
                    if (_serviceRecords != null)
                    {
                        _serviceRecords.CollectionChanged += FixupServiceRecords;
                    }
                    OnNavigationPropertyChanged("ServiceRecords");
                }
            }
        }
        private TrackableCollection<InsuranceDetailServiceRecord> _serviceRecords;
    
        [DataMember]
        public InsuranceCode InsuranceCodeRecurring
        {
            get { return _insuranceCodeRecurring; }
            set
            {
                // Second InsuranceCode reference, kept separate from InsuranceCode by its own key
                // and its own inverse collection.
                if (!ReferenceEquals(_insuranceCodeRecurring, value))
                {
                    var previousValue = _insuranceCodeRecurring;
                    _insuranceCodeRecurring = value;
                    FixupInsuranceCodeRecurring(previousValue);
                    OnNavigationPropertyChanged("InsuranceCodeRecurring");
                }
            }
        }
        private InsuranceCode _insuranceCodeRecurring;
    
        [DataMember]
        public InsuranceCode DiagnosticCode1
        {
            get { return _diagnosticCode1; }
            set
            {
                // Slot 1 of the diagnostic codes. DiagnosticCode1Wrapper works through the key,
                // not this reference, so a code assigned here shows up in the wrapper once the
                // fixup has copied its Id.
                if (!ReferenceEquals(_diagnosticCode1, value))
                {
                    var previousValue = _diagnosticCode1;
                    _diagnosticCode1 = value;
                    FixupDiagnosticCode1(previousValue);
                    OnNavigationPropertyChanged("DiagnosticCode1");
                }
            }
        }
        private InsuranceCode _diagnosticCode1;
    
        [DataMember]
        public InsuranceCode DiagnosticCode2
        {
            get { return _diagnosticCode2; }
            set
            {
                if (!ReferenceEquals(_diagnosticCode2, value))
                {
                    var previousValue = _diagnosticCode2;
                    _diagnosticCode2 = value;
                    FixupDiagnosticCode2(previousValue);
                    OnNavigationPropertyChanged("DiagnosticCode2");
                }
            }
        }
        private InsuranceCode _diagnosticCode2;
    
        [DataMember]
        public InsuranceCode DiagnosticCode3
        {
            get { return _diagnosticCode3; }
            set
            {
                if (!ReferenceEquals(_diagnosticCode3, value))
                {
                    var previousValue = _diagnosticCode3;
                    _diagnosticCode3 = value;
                    FixupDiagnosticCode3(previousValue);
                    OnNavigationPropertyChanged("DiagnosticCode3");
                }
            }
        }
        private InsuranceCode _diagnosticCode3;
    
        [DataMember]
        public InsuranceCode DiagnosticCode4
        {
            get { return _diagnosticCode4; }
            set
            {
                if (!ReferenceEquals(_diagnosticCode4, value))
                {
                    var previousValue = _diagnosticCode4;
                    _diagnosticCode4 = value;
                    FixupDiagnosticCode4(previousValue);
                    OnNavigationPropertyChanged("DiagnosticCode4");
                }
            }
        }
        private InsuranceCode _diagnosticCode4;
    
        #endregion
    
        #region Change Tracking
    
        /// <summary>
        /// Every mapped scalar setter and most non-mapped setters end here. An Added object stays
        /// Added and a Deleted one stays Deleted, so editing a new or removed record does not turn
        /// it into an update, while any other state becomes Modified. This method does not check
        /// ChangeTrackingEnabled itself before setting the state.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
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
        /// Raises PropertyChanged without touching the tracker state. Reference and collection
        /// changes are instead recorded by the Fixup methods, as original values or as collection
        /// additions and removals.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Backing delegate for PropertyChanged. The add and remove accessors only forward to it,
        /// and both notification methods check it for null, so an object with no listeners raises
        /// nothing.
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
    	/// Created on first read, so the getter never returns null, and every tracker this object
    	/// holds gets HandleObjectStateChanging attached. The setter detaches the handler from the
    	/// old tracker first, so a replaced tracker can no longer clear this object's navigation
    	/// when it moves to Deleted. Assigning null leaves no tracker until the next read creates a
    	/// fresh one.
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
        
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only the move to Deleted triggers clearing. The handler runs as the state is
            // changing, so the navigation is taken apart while the object is being marked for
            // deletion.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. The key setters and
        /// all Fixup methods check it, so values arriving from the serializer are stored as they
        /// are, without removing, adding or nulling related objects in the middle of reading the
        /// graph.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // After a graph is read, tracking is switched on. A deserialized object therefore
            // guards its Id and refuses collection replacement from the moment callers receive it.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Called from HandleObjectStateChanging on delete. Each null assignment runs its Fixup
        /// method, which drops this object from the parent's inverse collection and sets the
        /// nullable key to null, while ResponsiblePartyId keeps its value because its fixup has no
        /// null branch. Collections are emptied through Clear, and their handlers react to whatever
        /// the collection reports.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Tranzactions.Clear();
            Contract = null;
            Phase = null;
            Patient = null;
            ResponsibleParty = null;
            Insurance = null;
            Employer = null;
            InsuranceCode = null;
            ResParty2Insurance = null;
            InsuranceDetail1.Clear();
            AdditionalInsuranceDetail = null;
            InsuranceElectronics.Clear();
            ServiceRecords.Clear();
            InsuranceCodeRecurring = null;
            DiagnosticCode1 = null;
            DiagnosticCode2 = null;
            DiagnosticCode3 = null;
            DiagnosticCode4 = null;
        }

        /// <summary>
        /// Pattern shared by the reference fixups: leave the previous parent's collection, join the
        /// new one, copy the parent's Id into the key, then record the change. skipKeys keeps the
        /// key when the reference becomes null, and every call in this class passes the default
        /// false.
        /// </summary>
        private void FixupContract(Contract previousValue, bool skipKeys = false)
        {
            // During deserialization both sides of each link are filled by the serializer, so
            // touching collections or keys here would duplicate or overwrite data that is still
            // arriving.
            if (IsDeserializing)
            {
                return;
            }
    
            // Checking Contains first means a collection that already lists, or no longer lists,
            // this object is left alone. That avoids a duplicate entry and an extra change on that
            // collection.
            if (previousValue != null && previousValue.InsuranceDetails.Contains(this))
            {
                previousValue.InsuranceDetails.Remove(this);
            }
    
            if (Contract != null)
            {
                if (!Contract.InsuranceDetails.Contains(this))
                {
                    Contract.InsuranceDetails.Add(this);
                }
                // Assigning ContractId runs its setter. Because Contract.Id now matches, that
                // setter keeps the reference and only records and stores the key.
                ContractId = Contract.Id;
            }
            else if (!skipKeys)
            {
                ContractId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original for this navigation is the reference now held, the entry
                // is removed, so a reference moved back to its original no longer shows as
                // changed. Otherwise the previous reference is passed to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("Contract")
                    && (ChangeTracker.OriginalValues["Contract"] == Contract))
                {
                    ChangeTracker.OriginalValues.Remove("Contract");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Contract", previousValue);
                }
                // A new parent that is not yet tracking is switched into tracking, so its own
                // later changes are captured together with this object's.
                if (Contract != null && !Contract.ChangeTracker.ChangeTrackingEnabled)
                {
                    Contract.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupContract, using Phase.InsuranceDetails and PhaseId, and the tracker
        /// entry named Phase.
        /// </summary>
        private void FixupPhase(Phase previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceDetails.Contains(this))
            {
                previousValue.InsuranceDetails.Remove(this);
            }
    
            if (Phase != null)
            {
                if (!Phase.InsuranceDetails.Contains(this))
                {
                    Phase.InsuranceDetails.Add(this);
                }
                PhaseId = Phase.Id;
            }
            else if (!skipKeys)
            {
                PhaseId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Phase")
                    && (ChangeTracker.OriginalValues["Phase"] == Phase))
                {
                    ChangeTracker.OriginalValues.Remove("Phase");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Phase", previousValue);
                }
                if (Phase != null && !Phase.ChangeTracker.ChangeTrackingEnabled)
                {
                    Phase.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps for the patient. Assigning a null Patient resets PatientId to null unless
        /// skipKeys is true.
        /// </summary>
        private void FixupPatient(PatientModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceDetails.Contains(this))
            {
                previousValue.InsuranceDetails.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.InsuranceDetails.Contains(this))
                {
                    Patient.InsuranceDetails.Add(this);
                }
                PatientId = Patient.Id;
            }
            else if (!skipKeys)
            {
                PatientId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && (ChangeTracker.OriginalValues["Patient"] == Patient))
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }

        /// <summary>
        /// Differs from the other reference fixups: it has no skipKeys parameter and no branch for
        /// a null reference. Clearing ResponsibleParty removes this object from the previous
        /// party's InsuranceDetails but leaves ResponsiblePartyId at the old party's id.
        /// </summary>
        private void FixupResponsibleParty(ResponsiblePartyModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceDetails.Contains(this))
            {
                previousValue.InsuranceDetails.Remove(this);
            }
    
            if (ResponsibleParty != null)
            {
                if (!ResponsibleParty.InsuranceDetails.Contains(this))
                {
                    ResponsibleParty.InsuranceDetails.Add(this);
                }
                ResponsiblePartyId = ResponsibleParty.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ResponsibleParty")
                    && (ChangeTracker.OriginalValues["ResponsibleParty"] == ResponsibleParty))
                {
                    ChangeTracker.OriginalValues.Remove("ResponsibleParty");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ResponsibleParty", previousValue);
                }
                if (ResponsibleParty != null && !ResponsibleParty.ChangeTracker.ChangeTrackingEnabled)
                {
                    ResponsibleParty.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps for Insurance. A null Insurance sets InsuranceId to null, and a new Insurance
        /// that is not yet tracking starts tracking.
        /// </summary>
        private void FixupInsurance(Insurance previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceDetails.Contains(this))
            {
                previousValue.InsuranceDetails.Remove(this);
            }
    
            if (Insurance != null)
            {
                if (!Insurance.InsuranceDetails.Contains(this))
                {
                    Insurance.InsuranceDetails.Add(this);
                }
                InsuranceId = Insurance.Id;
            }
            else if (!skipKeys)
            {
                InsuranceId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Insurance")
                    && (ChangeTracker.OriginalValues["Insurance"] == Insurance))
                {
                    ChangeTracker.OriginalValues.Remove("Insurance");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Insurance", previousValue);
                }
                if (Insurance != null && !Insurance.ChangeTracker.ChangeTrackingEnabled)
                {
                    Insurance.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps for Employer. With EmployerId nullable, removing the employer leaves the
        /// record with no employer key.
        /// </summary>
        private void FixupEmployer(Employer previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceDetails.Contains(this))
            {
                previousValue.InsuranceDetails.Remove(this);
            }
    
            if (Employer != null)
            {
                if (!Employer.InsuranceDetails.Contains(this))
                {
                    Employer.InsuranceDetails.Add(this);
                }
                EmployerId = Employer.Id;
            }
            else if (!skipKeys)
            {
                EmployerId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Employer")
                    && (ChangeTracker.OriginalValues["Employer"] == Employer))
                {
                    ChangeTracker.OriginalValues.Remove("Employer");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Employer", previousValue);
                }
                if (Employer != null && !Employer.ChangeTracker.ChangeTrackingEnabled)
                {
                    Employer.StartTracking();
                }
            }
        }

        /// <summary>
        /// The InsuranceCode navigation is stored under the internal idICid key, while the
        /// original-value entry still uses the navigation name InsuranceCode.
        /// </summary>
        private void FixupInsuranceCode(InsuranceCode previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceDetails.Contains(this))
            {
                previousValue.InsuranceDetails.Remove(this);
            }
    
            if (InsuranceCode != null)
            {
                if (!InsuranceCode.InsuranceDetails.Contains(this))
                {
                    InsuranceCode.InsuranceDetails.Add(this);
                }
                // Writing idICid runs its setter, which keeps the reference because the Ids now
                // agree. InsuranceCodeId reads this value.
                idICid = InsuranceCode.Id;
            }
            else if (!skipKeys)
            {
                idICid = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("InsuranceCode")
                    && (ChangeTracker.OriginalValues["InsuranceCode"] == InsuranceCode))
                {
                    ChangeTracker.OriginalValues.Remove("InsuranceCode");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("InsuranceCode", previousValue);
                }
                if (InsuranceCode != null && !InsuranceCode.ChangeTracker.ChangeTrackingEnabled)
                {
                    InsuranceCode.StartTracking();
                }
            }
        }

        /// <summary>
        /// The link's inverse collection is ResponsibleParty2Insurance.InsuranceDetails, and its
        /// key on this side is ResPartyLinkId.
        /// </summary>
        private void FixupResParty2Insurance(ResponsibleParty2Insurance previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceDetails.Contains(this))
            {
                previousValue.InsuranceDetails.Remove(this);
            }
    
            if (ResParty2Insurance != null)
            {
                if (!ResParty2Insurance.InsuranceDetails.Contains(this))
                {
                    ResParty2Insurance.InsuranceDetails.Add(this);
                }
                ResPartyLinkId = ResParty2Insurance.Id;
            }
            else if (!skipKeys)
            {
                ResPartyLinkId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ResParty2Insurance")
                    && (ChangeTracker.OriginalValues["ResParty2Insurance"] == ResParty2Insurance))
                {
                    ChangeTracker.OriginalValues.Remove("ResParty2Insurance");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ResParty2Insurance", previousValue);
                }
                if (ResParty2Insurance != null && !ResParty2Insurance.ChangeTracker.ChangeTrackingEnabled)
                {
                    ResParty2Insurance.StartTracking();
                }
            }
        }

        /// <summary>
        /// Self-reference: the previous and new values are other InsuranceDetail objects, and their
        /// InsuranceDetail1 collections are the inverse side. Adding this object there fires that
        /// object's FixupInsuranceDetail1, which assigns AdditionalInsuranceDetail on this object
        /// again; the setter sees the same reference and stops.
        /// </summary>
        private void FixupAdditionalInsuranceDetail(InsuranceDetail previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Removing this object from the previous detail's InsuranceDetail1 fires that detail's
            // handler. Its reference check finds that AdditionalInsuranceDetail already points
            // elsewhere, so the new link is not cleared.
            if (previousValue != null && previousValue.InsuranceDetail1.Contains(this))
            {
                previousValue.InsuranceDetail1.Remove(this);
            }
    
            if (AdditionalInsuranceDetail != null)
            {
                if (!AdditionalInsuranceDetail.InsuranceDetail1.Contains(this))
                {
                    AdditionalInsuranceDetail.InsuranceDetail1.Add(this);
                }
                OtherInsuranceDetailId = AdditionalInsuranceDetail.Id;
            }
            else if (!skipKeys)
            {
                OtherInsuranceDetailId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("AdditionalInsuranceDetail")
                    && (ChangeTracker.OriginalValues["AdditionalInsuranceDetail"] == AdditionalInsuranceDetail))
                {
                    ChangeTracker.OriginalValues.Remove("AdditionalInsuranceDetail");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("AdditionalInsuranceDetail", previousValue);
                }
                if (AdditionalInsuranceDetail != null && !AdditionalInsuranceDetail.ChangeTracker.ChangeTrackingEnabled)
                {
                    AdditionalInsuranceDetail.StartTracking();
                }
            }
        }

        /// <summary>
        /// Uses RecurringInsDetails as the inverse collection, so a code can be both the main and
        /// the recurring code of this record without the two links interfering.
        /// </summary>
        private void FixupInsuranceCodeRecurring(InsuranceCode previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.RecurringInsDetails.Contains(this))
            {
                previousValue.RecurringInsDetails.Remove(this);
            }
    
            if (InsuranceCodeRecurring != null)
            {
                if (!InsuranceCodeRecurring.RecurringInsDetails.Contains(this))
                {
                    InsuranceCodeRecurring.RecurringInsDetails.Add(this);
                }
                InsuranceCodeRecurringId = InsuranceCodeRecurring.Id;
            }
            else if (!skipKeys)
            {
                InsuranceCodeRecurringId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("InsuranceCodeRecurring")
                    && (ChangeTracker.OriginalValues["InsuranceCodeRecurring"] == InsuranceCodeRecurring))
                {
                    ChangeTracker.OriginalValues.Remove("InsuranceCodeRecurring");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("InsuranceCodeRecurring", previousValue);
                }
                if (InsuranceCodeRecurring != null && !InsuranceCodeRecurring.ChangeTracker.ChangeTrackingEnabled)
                {
                    InsuranceCodeRecurring.StartTracking();
                }
            }
        }

        /// <summary>
        /// Slot-specific fixup: only DiagInsuranceDetails1 on the code is touched, so the same code
        /// used in slot 2 stays listed in DiagInsuranceDetails2.
        /// </summary>
        private void FixupDiagnosticCode1(InsuranceCode previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.DiagInsuranceDetails1.Contains(this))
            {
                previousValue.DiagInsuranceDetails1.Remove(this);
            }
    
            if (DiagnosticCode1 != null)
            {
                if (!DiagnosticCode1.DiagInsuranceDetails1.Contains(this))
                {
                    DiagnosticCode1.DiagInsuranceDetails1.Add(this);
                }
                DiagnosticCode1Id = DiagnosticCode1.Id;
            }
            else if (!skipKeys)
            {
                DiagnosticCode1Id = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DiagnosticCode1")
                    && (ChangeTracker.OriginalValues["DiagnosticCode1"] == DiagnosticCode1))
                {
                    ChangeTracker.OriginalValues.Remove("DiagnosticCode1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DiagnosticCode1", previousValue);
                }
                if (DiagnosticCode1 != null && !DiagnosticCode1.ChangeTracker.ChangeTrackingEnabled)
                {
                    DiagnosticCode1.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps for slot 2, with DiagInsuranceDetails2 and DiagnosticCode2Id.
        /// </summary>
        private void FixupDiagnosticCode2(InsuranceCode previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.DiagInsuranceDetails2.Contains(this))
            {
                previousValue.DiagInsuranceDetails2.Remove(this);
            }
    
            if (DiagnosticCode2 != null)
            {
                if (!DiagnosticCode2.DiagInsuranceDetails2.Contains(this))
                {
                    DiagnosticCode2.DiagInsuranceDetails2.Add(this);
                }
                DiagnosticCode2Id = DiagnosticCode2.Id;
            }
            else if (!skipKeys)
            {
                DiagnosticCode2Id = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DiagnosticCode2")
                    && (ChangeTracker.OriginalValues["DiagnosticCode2"] == DiagnosticCode2))
                {
                    ChangeTracker.OriginalValues.Remove("DiagnosticCode2");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DiagnosticCode2", previousValue);
                }
                if (DiagnosticCode2 != null && !DiagnosticCode2.ChangeTracker.ChangeTrackingEnabled)
                {
                    DiagnosticCode2.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps for slot 3, with DiagInsuranceDetails3 and DiagnosticCode3Id.
        /// </summary>
        private void FixupDiagnosticCode3(InsuranceCode previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.DiagInsuranceDetails3.Contains(this))
            {
                previousValue.DiagInsuranceDetails3.Remove(this);
            }
    
            if (DiagnosticCode3 != null)
            {
                if (!DiagnosticCode3.DiagInsuranceDetails3.Contains(this))
                {
                    DiagnosticCode3.DiagInsuranceDetails3.Add(this);
                }
                DiagnosticCode3Id = DiagnosticCode3.Id;
            }
            else if (!skipKeys)
            {
                DiagnosticCode3Id = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DiagnosticCode3")
                    && (ChangeTracker.OriginalValues["DiagnosticCode3"] == DiagnosticCode3))
                {
                    ChangeTracker.OriginalValues.Remove("DiagnosticCode3");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DiagnosticCode3", previousValue);
                }
                if (DiagnosticCode3 != null && !DiagnosticCode3.ChangeTracker.ChangeTrackingEnabled)
                {
                    DiagnosticCode3.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps for slot 4, with DiagInsuranceDetails4 and DiagnosticCode4Id.
        /// </summary>
        private void FixupDiagnosticCode4(InsuranceCode previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.DiagInsuranceDetails4.Contains(this))
            {
                previousValue.DiagInsuranceDetails4.Remove(this);
            }
    
            if (DiagnosticCode4 != null)
            {
                if (!DiagnosticCode4.DiagInsuranceDetails4.Contains(this))
                {
                    DiagnosticCode4.DiagInsuranceDetails4.Add(this);
                }
                DiagnosticCode4Id = DiagnosticCode4.Id;
            }
            else if (!skipKeys)
            {
                DiagnosticCode4Id = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DiagnosticCode4")
                    && (ChangeTracker.OriginalValues["DiagnosticCode4"] == DiagnosticCode4))
                {
                    ChangeTracker.OriginalValues.Remove("DiagnosticCode4");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DiagnosticCode4", previousValue);
                }
                if (DiagnosticCode4 != null && !DiagnosticCode4.ChangeTracker.ChangeTrackingEnabled)
                {
                    DiagnosticCode4.StartTracking();
                }
            }
        }

        /// <summary>
        /// Handler for Tranzactions changes, which does nothing while deserializing. Added items
        /// get InsuranceDetail pointed here, and while this object is tracking, an item that is not
        /// yet tracking starts tracking and the addition is recorded under the collection name.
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
                    // Setting the item's back reference keeps both sides in step when code only
                    // adds to this collection, so the item's own key logic sees this detail as its
                    // parent.
                    item.InsuranceDetail = this;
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
                    // A removed item loses its back reference only if that reference still points
                    // here. A transaction that was already moved to another detail keeps its new
                    // parent.
                    if (ReferenceEquals(item.InsuranceDetail, this))
                    {
                        item.InsuranceDetail = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for the self-referencing collection. Adding an InsuranceDetail sets its
        /// AdditionalInsuranceDetail, and through FixupAdditionalInsuranceDetail its
        /// OtherInsuranceDetailId, to this object.
        /// </summary>
        private void FixupInsuranceDetail1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    item.AdditionalInsuranceDetail = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsuranceDetail1", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    // When a detail is moved to another parent, FixupAdditionalInsuranceDetail has
                    // already repointed it before removing it here. The check then fails and the
                    // move is not undone.
                    if (ReferenceEquals(item.AdditionalInsuranceDetail, this))
                    {
                        item.AdditionalInsuranceDetail = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceDetail1", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for ElectronicClaim children: the back reference is set on add and cleared
        /// on remove only if it still points here.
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
                    item.InsuranceDetail = this;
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
                    if (ReferenceEquals(item.InsuranceDetail, this))
                    {
                        item.InsuranceDetail = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceElectronics", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for service records. The addition and removal entries go under the name
        /// ServiceRecords.
        /// </summary>
        private void FixupServiceRecords(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (InsuranceDetailServiceRecord item in e.NewItems)
                {
                    item.InsuranceDetail = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ServiceRecords", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (InsuranceDetailServiceRecord item in e.OldItems)
                {
                    if (ReferenceEquals(item.InsuranceDetail, this))
                    {
                        item.InsuranceDetail = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ServiceRecords", item);
                    }
                }
            }
        }

        #endregion    
        #region Non-mapped Properties
    
        /// <summary>
        /// Read-only view of the internal amount. GetValueOrDefault turns null into 0 before the
        /// value becomes Money.
        /// </summary>
        public Money BenefitsReceived
        {
            get { return idBenefitsReceived.GetValueOrDefault(); }
        }
        
        /// <summary>
        /// Casts the stored int to the enum and back, with no range check, so a stored number with
        /// no matching member still reads back as that number. The setter always raises this name
        /// even when the stored int did not change.
        /// </summary>
        public InsuranceBenefitsRecipient BenefitsRecipient
        {
            get { return (InsuranceBenefitsRecipient)idAssignmentOfBenefits; }
            set
            {
                idAssignmentOfBenefits = (int)value;
                OnPropertyChanged("BenefitsRecipient");
            }
        }
    
        /// <summary>
        /// Static, so the list is shared by all instances. It is built on first read by
        /// GetCategoryProperties and reused after that.
        /// </summary>
        public static List<PropertyInfo> CategoryProperties
        {
            get
            {
                if (_categoryProperties == null)
                {
                    GetCategoryProperties();
                }
                return _categoryProperties;
            }
        }
        private static List<PropertyInfo> _categoryProperties;
    
        /// <summary>
        /// Returns true as soon as one Category string property has content according to
        /// HasContent, and stops at the first hit. It returns false when none does.
        /// </summary>
        public bool CategoryResponsesExist
        {
            get
            {
                foreach (var categoryProperty in CategoryProperties)
                {
                    if (((string)categoryProperty.GetValue(this, null)).HasContent())
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Takes the first entry of Contract.ContractGroups. The result is null when no contract is
        /// loaded or it has no groups; only the loaded Contract is consulted, not ContractId.
        /// </summary>
        public ContractGroup ContractGroup
        {
            get 
            {
                if(Contract == null){ return null;}
                if(Contract.ContractGroups.Count == 0) { return null; }
                return Contract.ContractGroups[0];
            }
        }

        /// <summary>
        /// Follows ContractGroup, so the answer is null whenever no contract or group is loaded,
        /// even if ContractId is set.
        /// </summary>
        public int? ContractGroupId
        {
            get
            {
                if (ContractGroup != null)
                {
                    return ContractGroup.Id;
                }
                return null;
            }
        }

        /// <summary>
        /// Exposes the key as an int with 0 for none. Setting 0 also clears slots 2 to 4, so codes
        /// stay packed from the first slot. Setting slot 1 to 0 calls slot 2's setter with 0, which
        /// clears 3 and 4, and then slot 1 clears 3 and 4 again. The repeats leave the keys null
        /// but raise each wrapper name again.
        /// </summary>
        public int DiagnosticCode1Wrapper
        {
            get { return DiagnosticCode1Id ?? 0; }
            set
            {
                // Assigning the key runs its setter, so a loaded DiagnosticCode1 with another Id
                // is dropped and the old key is recorded.
                DiagnosticCode1Id = (value == 0) ? null : (int?)value;
                if (value == 0)
                {
                    DiagnosticCode2Wrapper = 0;
                    DiagnosticCode3Wrapper = 0;
                    DiagnosticCode4Wrapper = 0;
                }
                OnPropertyChanged("DiagnosticCode1Wrapper");
            }
        }

        /// <summary>
        /// Clearing slot 2 clears slots 3 and 4 but leaves slot 1 as it is.
        /// </summary>
        public int DiagnosticCode2Wrapper
        {
            get { return DiagnosticCode2Id ?? 0; }
            set
            {
                DiagnosticCode2Id = (value == 0) ? null : (int?)value;
                if (value == 0)
                {
                    DiagnosticCode3Wrapper = 0;
                    DiagnosticCode4Wrapper = 0;
                }
                OnPropertyChanged("DiagnosticCode2Wrapper");
            }
        }

        /// <summary>
        /// Clearing slot 3 clears only slot 4.
        /// </summary>
        public int DiagnosticCode3Wrapper
        {
            get { return DiagnosticCode3Id ?? 0; }
            set
            {
                DiagnosticCode3Id = (value == 0) ? null : (int?)value;
                if (value == 0)
                {
                    DiagnosticCode4Wrapper = 0;
                }
                OnPropertyChanged("DiagnosticCode3Wrapper");
            }
        }

        /// <summary>
        /// Last slot, so nothing cascades. 0 still maps to a null key.
        /// </summary>
        public int DiagnosticCode4Wrapper
        {
            get { return DiagnosticCode4Id ?? 0; }
            set
            {
                DiagnosticCode4Id = (value == 0) ? null : (int?)value;
                OnPropertyChanged("DiagnosticCode4Wrapper");
            }
        }

        /// <summary>
        /// Null reads as a zero amount. There is no setter, so only the internal field can change
        /// it.
        /// </summary>
        public Money ExpectedBenefits
        {
            get { return idExpectedBenefits.GetValueOrDefault(); }
        }
    
        /// <summary>
        /// Public face of idFirstForm. Besides its own name it refreshes the five schedule values
        /// through ScheduledFormPropertyChanged, since all of them are computed from this date,
        /// FormCount and FormInterval.
        /// </summary>
        public DateTime? FirstFormDate
        {
            get { return idFirstForm; }
            set
            {
                idFirstForm = value;
                OnPropertyChanged("FirstFormDate");
                ScheduledFormPropertyChanged();
            }
        }
    
        /// <summary>
        /// Fraction of forms already past, from 0 to 1, and 1 when nothing is pending. Forms before
        /// the next one count as done, so FormCount 4 and NextFormNumber 3 give (3 - 1) / 4 = 0.5,
        /// and a first form still in the future gives NextFormNumber 1 and 0.
        /// </summary>
        public double FormCompletionPercentage
        {
            get
            {
                if (!PendingFormsExist)
                {
                    return 1;
                }
                // The cast to double keeps the division fractional. With two ints, 2 / 4 would
                // give 0.
                return (NextFormNumber - 1) / (double)(FormCount);
            }
        }
    
        /// <summary>
        /// Number of scheduled forms, where an unset count reads as 1. Assigning 0 or a negative
        /// number stores null, so it also reads back as 1: FormCount = 0 followed by a read gives
        /// 1.
        /// </summary>
        public int FormCount
        {  
            get { return idFormNumber ?? 1; }
            set
            {
                idFormNumber = (value > 0) ? (short?)value: null;
                OnPropertyChanged("FormCount");
                ScheduledFormPropertyChanged();
            }
        }
    
        /// <summary>
        /// Months between forms, since LastFormDate and NextFormDate step with AddMonths. Null
        /// reads as 1, and the setter stores the value as a byte and refreshes the schedule values.
        /// </summary>
        public int FormInterval
        {
            get { return idFormCycle2 ?? 1; }
            set
            {
                idFormCycle2 = (byte?)value;
                OnPropertyChanged("FormInterval");
                ScheduledFormPropertyChanged();
            }
        }
    
        /// <summary>
        /// Null reads as zero Money. The setter keeps only Money.Amount and reports this name
        /// whether or not the amount changed.
        /// </summary>
        public Money InitialFeeTotal
        {
            get { return idInitialFee ?? 0; }
            set
            {
                idInitialFee = value.Amount;
                OnPropertyChanged("InitialFeeTotal");
            }
        }

        /// <summary>
        /// Zero or a negative number means no code: both the navigation and the key are cleared,
        /// and the getter returns 0 again. A positive value only sets the key; the idICid setter
        /// then drops a loaded InsuranceCode whose Id differs, but nothing loads the new code here.
        /// </summary>
        public int InsuranceCodeId
        {
            get { return idICid ?? 0; }
            set
            {
                if (value <= 0)
                {
                    // Clearing a loaded navigation already sets idICid to null through
                    // FixupInsuranceCode, so the next line then finds the same value. The next
                    // line is still needed when no InsuranceCode was loaded, because assigning
                    // null to a null reference does nothing.
                    InsuranceCode = null;
                    idICid = null;
                }
                else
                {
                    idICid = (int?)value;
                }
                OnPropertyChanged("InsuranceCodeId");
            }
        }
    
        /// <summary>
        /// Date of the final scheduled form: the first form's date plus (FormCount - 1) *
        /// FormInterval months, with the time of day dropped. FormCount 4 and FormInterval 3 put
        /// the last form 9 months after the first. It returns DateTime.MinValue when there is no
        /// first date or when the count or interval is not positive.
        /// </summary>
        public DateTime LastFormDate
        {
            get
            {
                if (FormCount <= 0 || FirstFormDate == null || FormInterval <= 0)
                {
                    return DateTime.MinValue;
                }
                var firstFormDate = FirstFormDate.Value.Date;
                return firstFormDate.AddMonths((FormCount - 1) * FormInterval);
            }
        }
    
        /// <summary>
        /// Walks the schedule offsets 0, FormInterval, 2 * FormInterval and so on, FormCount steps
        /// in all, and returns the first scheduled date that is today or later. Interval 3 and
        /// count 4 test 0, 3, 6 and 9 months after the first form. The result is MinValue when
        /// nothing is pending or the inputs are unset.
        /// </summary>
        public DateTime NextFormDate
        {
            get
            {
                if (FormCount <= 0 || FirstFormDate == null || FormInterval <= 0 || !PendingFormsExist)
                {
                    return DateTime.MinValue;
                }
                for (int interval = 0; interval < FormInterval * FormCount; interval += FormInterval)
                {
                    var testDate = FirstFormDate.Value.AddMonths(interval);
                    // Only the date part is compared, so a form due today is still the next one
                    // whatever time is stored in FirstFormDate.
                    if (testDate.Date >= DateTime.Today)
                    {
                        return testDate.Date;
                    }
                }
                return DateTime.MinValue;
            }
        }
            
        /// <summary>
        /// 1-based position of the next form in the schedule. With nothing pending it is FormCount,
        /// a first form today or later gives 1, and a last form on or before today gives FormCount.
        /// Otherwise it is the month step of NextFormDate plus one: with interval 3 and the next
        /// form 6 months after the first, 6 / 3 + 1 = 3.
        /// </summary>
        public int NextFormNumber
        {
            get
            {
                if (!PendingFormsExist)
                {
                    return FormCount;
                }
                if (FirstFormDate == null)
                {
                    return 1;
                }
                if (FirstFormDate.Value >= DateTime.Today)
                {
                    return 1;
                }
                if (LastFormDate <= DateTime.Today)
                {
                    return FormCount;
                }
                // The difference of the two TotalMonths values is divided by FormInterval with
                // integer division. That gives a zero-based step index, which the next line turns
                // into a form number.
                var interval = (NextFormDate.TotalMonths() - FirstFormDate.Value.TotalMonths()) / FormInterval;
                return interval + 1;
            }
        }

        /// <summary>
        /// 0 stands for no other coverage and is stored as null in OtherInsuranceDetailId. That
        /// key's setter drops a loaded AdditionalInsuranceDetail with another Id.
        /// </summary>
        public int OtherCoverageId
        {
            get { return OtherInsuranceDetailId ?? 0; }
            set
            {
                OtherInsuranceDetailId = (value == 0) ? null : (int?)value;
                OnPropertyChanged("OtherCoverageId");
            }
        }
        
        /// <summary>
        /// True while the last scheduled form is today or later. LastFormDate is MinValue when the
        /// first date is unset, so a schedule without a first form date has no pending forms.
        /// </summary>
        public bool PendingFormsExist
        {
            get { return (FormCount > 0) && LastFormDate >= DateTime.Now.Date; }
        }
    
        /// <summary>
        /// Same null-as-zero and Amount-only rules as the other fee wrappers, here over
        /// idPeriodFee.
        /// </summary>
        public Money PeriodFeeAmount
        {
            get { return idPeriodFee ?? 0; }
            set
            {
                idPeriodFee = value.Amount;
                OnPropertyChanged("PeriodFeeAmount");
            }
        }
    
        /// <summary>
        /// Wraps idRetentionFee. Reading gives 0 for null, and writing stores the Money amount and
        /// raises this name.
        /// </summary>
        public Money RetentionFeeTotal
        {
            get { return idRetentionFee ?? 0; }
            set
            {
                idRetentionFee = value.Amount;
                OnPropertyChanged("RetentionFeeTotal");
            }                       
        }
    
        /// <summary>
        /// Only a stored 1 means true, and null, 0 or any other byte reads as false. The setter
        /// writes 1 or 0, so after any assignment the field is no longer null, and the schedule
        /// values are refreshed.
        /// </summary>
        public bool SuppressForms
        {
            get { return (idSuppressForm != null) ? (idSuppressForm == 1) : false; }
            set
            {
                idSuppressForm = (byte?)(value ? 1 : 0);
                OnPropertyChanged("SuppressForms");
                ScheduledFormPropertyChanged();
            }
        }
    
        /// <summary>
        /// Wraps idTxFee with the same rules as the other fee wrappers.
        /// </summary>
        public Money TreatmentFee
        {
            get { return idTxFee ?? 0; }
            set
            {
                idTxFee = value.Amount;
                OnPropertyChanged("TreatmentFee");
            }
        }

        /// <summary>
        /// Factory for a new detail with orthodontic coverage on, one-month form and period
        /// intervals, and forms not suppressed. The initializer goes through the setters, so these
        /// assignments raise change notifications as usual, and FormInterval = 1 also refreshes the
        /// schedule names.
        /// </summary>
        public static InsuranceDetail NewInsuranceDetail()
        {
            return new InsuranceDetail()
            {
                IsForOrthodontics = true,
                FormInterval = 1,
                idSuppressForm = 0,
                PeriodFeeInterval = 1
            };
        }
    
        /// <summary>
        /// A null plan leaves the record unchanged. Otherwise only GroupName and GroupNumber are
        /// copied, each through its setter, so an equal value marks nothing.
        /// </summary>
        public void SetInsurancePlan(InsurancePlan insurancePlan)
        {
            if (insurancePlan == null)
            {
                return;
            }
            GroupName = insurancePlan.GroupName;
            GroupNumber = insurancePlan.GroupNumber;
        }

        /// <summary>
        /// Copies a subscriber's details into this record. rpInsuranceLink must not be null, since
        /// its InsuranceSubscriber is read first, and a link without a subscriber gets a blank one
        /// that is used only for the copy and is not attached to the link. A missing birthdate or
        /// subscriber id is looked up among the InsuranceDetails in context and stored on the
        /// subscriber object before copying.
        /// </summary>
        public void SetSubscriber(ResponsibleParty2Insurance rpInsuranceLink, EdgeEntities context)
        {
            var insuranceSubscriber = rpInsuranceLink.InsuranceSubscriber;
            if (insuranceSubscriber == null)
            {
                insuranceSubscriber = new InsuranceSubscriber();
            }
            if (!insuranceSubscriber.Birthdate.HasValue)
            {
                // Any InsuranceDetail of the same responsible party with a birthdate will do. With
                // no ordering, which one is used when several match is left to the query, and the
                // value stays null when none matches.
                insuranceSubscriber.Birthdate = (from oDetail in context.InsuranceDetails
                                                 where oDetail.ResponsiblePartyId == rpInsuranceLink.ResponsiblePartyId
                                                    && oDetail.BirthDate != null
                                                 select oDetail.BirthDate).FirstOrDefault();
            }
            if(insuranceSubscriber.SubscriberId.IsEmpty())
            {
                // Only details attached to this same link and having a non-empty SubscriberId are
                // searched. FirstOrDefault gives null when none exists, and that null is then
                // copied.
                insuranceSubscriber.SubscriberId = (from oDetail in context.InsuranceDetails
                                                    where oDetail.ResPartyLinkId != null
                                                       && oDetail.ResPartyLinkId.Value == rpInsuranceLink.Id
                                                       && oDetail.SubscriberId != null
                                                       && oDetail.SubscriberId.Length > 0
                                                    select oDetail.SubscriberId).FirstOrDefault();
            }
            // Each assignment goes through its setter, so only fields whose value actually differs
            // mark the object Modified and raise a notification.
            BirthDate = insuranceSubscriber.Birthdate;
            SubscriberFirstName = insuranceSubscriber.FirstName;
            SubscriberGender = insuranceSubscriber.Gender;
            SubscriberLastName = insuranceSubscriber.LastName;
            SubscriberMiddleInitial = insuranceSubscriber.MiddleInitial;
            SubscriberTitle = insuranceSubscriber.Title;
            SubscriberId = insuranceSubscriber.SubscriberId;
        }
        
        /// <summary>
        /// GetProperties without binding flags returns only public properties, so the internal ones
        /// are not considered. Of those, string properties whose names start with Category are
        /// kept, which in this class are Category1 to Category14.
        /// </summary>
        private static void GetCategoryProperties()
        {
            var props = typeof(InsuranceDetail).GetProperties().AsQueryable();
            _categoryProperties = (from prop in props
                                   where prop.Name.StartsWith("Category")
                                   && prop.PropertyType == typeof(string)
                                   select prop).ToList();
        }

        /// <summary>
        /// Raises the names of the five computed schedule values so bindings read them again. Each
        /// goes through OnPropertyChanged, which marks the object Modified just like a real edit.
        /// </summary>
        private void ScheduledFormPropertyChanged()
        {
            OnPropertyChanged("PendingFormsExist");
            OnPropertyChanged("LastFormDate");
            OnPropertyChanged("NextFormDate");
            OnPropertyChanged("NextFormNumber");
            OnPropertyChanged("FormCompletionPercentage");
        }

        /// <summary>
        /// Joins title, first name, middle initial and last name with single spaces, leaving out
        /// any part that HasContent rejects. Title T, first F, no middle and last L give "T F L",
        /// while a missing last name leaves a trailing space. The setter ignores the value it is
        /// given and only raises this name, which marks the object Modified.
        /// </summary>
        public string SubscriberFullName
        {
            get
            {
                var title = SubscriberTitle.HasContent() ? SubscriberTitle + " " : String.Empty;
                var first = SubscriberFirstName.HasContent() ? SubscriberFirstName + " " : String.Empty;
                var middle = SubscriberMiddleInitial.HasContent() ? SubscriberMiddleInitial + " " : String.Empty;
                var last = SubscriberLastName.HasContent() ? SubscriberLastName : String.Empty;
                return String.Format("{0}{1}{2}{3}", title, first, middle, last);
            }
            set
            {
                OnPropertyChanged("SubscriberFullName");
            }
        }
    
        #endregion	
    }
}
