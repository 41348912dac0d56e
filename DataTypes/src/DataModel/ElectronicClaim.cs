/*
 * Holds one electronic insurance claim as a self-tracking data-contract entity whose scalar
 * setters raise PropertyChanged and mark the ChangeTracker Modified. Each navigation reference
 * (InsuranceDetail, Office, Orthodontist, Patient, Tranzaction, InsuranceCode) has a matching key
 * property. Setting a reference runs a Fixup method that moves this claim between the related
 * objects' InsuranceElectronics collections, copies the related Id into the key and passes the old
 * reference to the tracker. Setting a key to a different Id drops a loaded reference that no
 * longer matches. While deserializing, both kinds of sync are suspended, and tracking is switched
 * on once deserialization ends. The computed members at the end derive the billed amount, the
 * insurance code and a length-capped remarks text from the claim type and the linked records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Dorvolor.DataTypes.Enumerations;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.DataModel
{
    #region Entity Class
    
    /// <summary>
    /// KnownType lists the related entity types the DataContractSerializer may meet in this object
    /// graph. IsReference=true makes it serialize shared objects once and refer back to them. That
    /// matters because each related object also holds this claim in its InsuranceElectronics
    /// collection, so the graph has cycles.
    /// </summary>
    [KnownType(typeof(Transaction))]
    [KnownType(typeof(InsuranceDetail))]
    [KnownType(typeof(Orthodontist))]
    [KnownType(typeof(PatientModel))]
    [KnownType(typeof(InsuranceCode))]
    [DataContract(IsReference=true)]
    [KnownType(typeof(Office))]
    public class ElectronicClaim : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is the entity key. A change is refused once tracking is enabled unless the claim is
        /// still Added, so a tracked Unchanged claim with Id 5 throws when set to 6. Assigning the
        /// same value is a no-op and never throws. Unlike the foreign keys, no original value is
        /// passed to the tracker.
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
        /// Setters of this shape do nothing when the value is equal, so rebinding an unchanged
        /// value neither raises PropertyChanged nor moves the tracker to Modified.
        /// </summary>
        [DataMember]
        public Nullable<global::System.DateTime> Date
        {
            get { return _date; }
            set
            {
                if (_date != value)
                {
                    _date = value;
                    OnPropertyChanged("Date");
                }
            }
        }
        private Nullable<global::System.DateTime> _date;
    
        /// <summary>
        /// Foreign key for InsuranceDetail. The old value goes to the tracker before anything
        /// changes. A loaded InsuranceDetail with a different Id is then cleared, so the reference
        /// and the key never disagree. For example, with detail Id 7 loaded, setting this to 9
        /// nulls the reference, removes the claim from detail 7's InsuranceElectronics and then
        /// stores 9. The fixup for a null reference leaves this non-nullable key untouched, so the
        /// new value survives.
        /// </summary>
        [DataMember]
        public int InsuranceDetailId
        {
            get { return _insuranceDetailId; }
            set
            {
                if (_insuranceDetailId != value)
                {
                    ChangeTracker.RecordOriginalValue("InsuranceDetailId", _insuranceDetailId);
                    // Skipped during deserialization because the key and the reference arrive
                    // separately and must both be kept as serialized, whatever order they are read
                    // in.
                    if (!IsDeserializing)
                    {
                        if (InsuranceDetail != null && InsuranceDetail.Id != value)
                        {
                            InsuranceDetail = null;
                        }
                    }
                    _insuranceDetailId = value;
                    OnPropertyChanged("InsuranceDetailId");
                }
            }
        }
        private int _insuranceDetailId;
    
        /// <summary>
        /// Same key and reference sync as InsuranceDetailId, applied to Office.
        /// </summary>
        [DataMember]
        public int OfficeId
        {
            get { return _officeId; }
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
        private int _officeId;
    
        /// <summary>
        /// Same key and reference sync as InsuranceDetailId, applied to Orthodontist.
        /// </summary>
        [DataMember]
        public int OrthodontistId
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
        private int _orthodontistId;
    
        /// <summary>
        /// Same key and reference sync as InsuranceDetailId, applied to Patient.
        /// </summary>
        [DataMember]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientId", _patientId);
                    if (!IsDeserializing)
                    {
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
        private int _patientId;

        /// <summary>
        /// Raw storage for ClaimType. It is internal, but DataMember still serializes it. A null
        /// value is read by ClaimType as ScheduledForm.
        /// </summary>
        [DataMember]
        internal Nullable<int> ieFormType
        {
            get { return _ieFormType; }
            set
            {
                if (_ieFormType != value)
                {
                    _ieFormType = value;
                    OnPropertyChanged("ieFormType");
                }
            }
        }
        private Nullable<int> _ieFormType;
    
        [DataMember]
        public bool IsCurrentPhase
        {
            get { return _isCurrentPhase; }
            set
            {
                if (_isCurrentPhase != value)
                {
                    _isCurrentPhase = value;
                    OnPropertyChanged("IsCurrentPhase");
                }
            }
        }
        private bool _isCurrentPhase;
    
        [DataMember]
        public Nullable<global::System.DateTime> ieMCFirstDate
        {
            get { return _ieMCFirstDate; }
            set
            {
                if (_ieMCFirstDate != value)
                {
                    _ieMCFirstDate = value;
                    OnPropertyChanged("ieMCFirstDate");
                }
            }
        }
        private Nullable<global::System.DateTime> _ieMCFirstDate;
    
        [DataMember]
        public Nullable<global::System.DateTime> ieMCLastDate
        {
            get { return _ieMCLastDate; }
            set
            {
                if (_ieMCLastDate != value)
                {
                    _ieMCLastDate = value;
                    OnPropertyChanged("ieMCLastDate");
                }
            }
        }
        private Nullable<global::System.DateTime> _ieMCLastDate;
    
        [DataMember]
        public bool IsCurrentMonth
        {
            get { return _isCurrentMonth; }
            set
            {
                if (_isCurrentMonth != value)
                {
                    _isCurrentMonth = value;
                    OnPropertyChanged("IsCurrentMonth");
                }
            }
        }
        private bool _isCurrentMonth;
    
        [DataMember]
        public bool PatientSignatureOnFile
        {
            get { return _patientSignatureOnFile; }
            set
            {
                if (_patientSignatureOnFile != value)
                {
                    _patientSignatureOnFile = value;
                    OnPropertyChanged("PatientSignatureOnFile");
                }
            }
        }
        private bool _patientSignatureOnFile;
    
        [DataMember]
        public bool InsuredSignatureOnFile
        {
            get { return _insuredSignatureOnFile; }
            set
            {
                if (_insuredSignatureOnFile != value)
                {
                    _insuredSignatureOnFile = value;
                    OnPropertyChanged("InsuredSignatureOnFile");
                }
            }
        }
        private bool _insuredSignatureOnFile;
    
        /// <summary>
        /// Nullable foreign key for Tranzaction. Clearing a mismatched reference here re-enters
        /// this setter, because FixupTranzaction nulls the key when the reference becomes null.
        /// With transaction 7 loaded and 9 assigned, the key passes through null (raising a change)
        /// before the outer setter stores 9. Assigning null with a transaction loaded also clears
        /// the reference, since an int Id never equals null.
        /// </summary>
        [DataMember]
        public Nullable<int> TranzactionId
        {
            get { return _tranzactionId; }
            set
            {
                if (_tranzactionId != value)
                {
                    ChangeTracker.RecordOriginalValue("TranzactionId", _tranzactionId);
                    if (!IsDeserializing)
                    {
                        if (Tranzaction != null && Tranzaction.Id != value)
                        {
                            Tranzaction = null;
                        }
                    }
                    _tranzactionId = value;
                    OnPropertyChanged("TranzactionId");
                }
            }
        }
        private Nullable<int> _tranzactionId;
    
        [DataMember]
        public Nullable<global::System.DateTime> ieProcDate
        {
            get { return _ieProcDate; }
            set
            {
                if (_ieProcDate != value)
                {
                    _ieProcDate = value;
                    OnPropertyChanged("ieProcDate");
                }
            }
        }
        private Nullable<global::System.DateTime> _ieProcDate;
    
        [DataMember]
        public Nullable<int> ieProcCode
        {
            get { return _ieProcCode; }
            set
            {
                if (_ieProcCode != value)
                {
                    _ieProcCode = value;
                    OnPropertyChanged("ieProcCode");
                }
            }
        }
        private Nullable<int> _ieProcCode;
    
        [DataMember]
        public bool UsePatientOfficeInfo
        {
            get { return _usePatientOfficeInfo; }
            set
            {
                if (_usePatientOfficeInfo != value)
                {
                    _usePatientOfficeInfo = value;
                    OnPropertyChanged("UsePatientOfficeInfo");
                }
            }
        }
        private bool _usePatientOfficeInfo;
    
        [DataMember]
        public Nullable<int> SubmissionOperatorId
        {
            get { return _submissionOperatorId; }
            set
            {
                if (_submissionOperatorId != value)
                {
                    _submissionOperatorId = value;
                    OnPropertyChanged("SubmissionOperatorId");
                }
            }
        }
        private Nullable<int> _submissionOperatorId;
    
        [DataMember]
        public Nullable<global::System.DateTimeOffset> SubmissionDate
        {
            get { return _submissionDate; }
            set
            {
                if (_submissionDate != value)
                {
                    _submissionDate = value;
                    OnPropertyChanged("SubmissionDate");
                }
            }
        }
        private Nullable<global::System.DateTimeOffset> _submissionDate;
    
        /// <summary>
        /// The private setter keeps other code from changing this flag. The DataContractSerializer
        /// can still assign it when a claim is deserialized.
        /// </summary>
        [DataMember]
        public bool IsSubmitted
        {
            get { return _isSubmitted; }
            private set
            {
                if (_isSubmitted != value)
                {
                    _isSubmitted = value;
                    OnPropertyChanged("IsSubmitted");
                }
            }
        }
        private bool _isSubmitted;
    
        [DataMember]
        public string ClaimConnectFileName
        {
            get { return _claimConnectFileName; }
            set
            {
                if (_claimConnectFileName != value)
                {
                    _claimConnectFileName = value;
                    OnPropertyChanged("ClaimConnectFileName");
                }
            }
        }
        private string _claimConnectFileName;
    
        [DataMember]
        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set
            {
                if (_referenceNumber != value)
                {
                    _referenceNumber = value;
                    OnPropertyChanged("ReferenceNumber");
                }
            }
        }
        private string _referenceNumber;
    
        /// <summary>
        /// Nullable foreign key for InsuranceCode. It behaves like TranzactionId, including the
        /// re-entry through FixupInsuranceCode when a mismatched reference is cleared.
        /// </summary>
        [DataMember]
        public Nullable<int> InsuranceCodeId
        {
            get { return _insuranceCodeId; }
            set
            {
                if (_insuranceCodeId != value)
                {
                    ChangeTracker.RecordOriginalValue("InsuranceCodeId", _insuranceCodeId);
                    if (!IsDeserializing)
                    {
                        if (InsuranceCode != null && InsuranceCode.Id != value)
                        {
                            InsuranceCode = null;
                        }
                    }
                    _insuranceCodeId = value;
                    OnPropertyChanged("InsuranceCodeId");
                }
            }
        }
        private Nullable<int> _insuranceCodeId;
    
        [DataMember]
        public System.DateTimeOffset CreationDate
        {
            get { return _creationDate; }
            set
            {
                if (_creationDate != value)
                {
                    _creationDate = value;
                    OnPropertyChanged("CreationDate");
                }
            }
        }
        private System.DateTimeOffset _creationDate;
    
        /// <summary>
        /// Read only by ClaimAmount for MiscCharge claims. True selects the transaction's raw
        /// amount, and false selects its adjusted amount.
        /// </summary>
        [DataMember]
        public bool IgnoreMiscChargeAdjustments
        {
            get { return _ignoreMiscChargeAdjustments; }
            set
            {
                if (_ignoreMiscChargeAdjustments != value)
                {
                    _ignoreMiscChargeAdjustments = value;
                    OnPropertyChanged("IgnoreMiscChargeAdjustments");
                }
            }
        }
        private bool _ignoreMiscChargeAdjustments;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// ReferenceEquals means only a different object instance triggers fixup, even if it
        /// carries the same Id. The field is assigned before FixupInsuranceDetail runs, so the
        /// fixup reads the new value through the property and gets the old one as a parameter. When
        /// the fixup then sets InsuranceDetailId to the new Id, the key setter sees a matching
        /// reference and does not clear it. The navigation event itself does not mark the claim
        /// Modified, though a key change inside the fixup does.
        /// </summary>
        [DataMember]
        public InsuranceDetail InsuranceDetail
        {
            get { return _insuranceDetail; }
            set
            {
                if (!ReferenceEquals(_insuranceDetail, value))
                {
                    var previousValue = _insuranceDetail;
                    _insuranceDetail = value;
                    FixupInsuranceDetail(previousValue);
                    OnNavigationPropertyChanged("InsuranceDetail");
                }
            }
        }
        private InsuranceDetail _insuranceDetail;
    
        /// <summary>
        /// Same store-then-fixup order as InsuranceDetail, for Office.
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
                    OnNavigationPropertyChanged("Office");
                }
            }
        }
        private Office _office;
    
        /// <summary>
        /// Same store-then-fixup order as InsuranceDetail, for Orthodontist.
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
        /// Same store-then-fixup order as InsuranceDetail, for Patient. The property type is
        /// PatientModel.
        /// </summary>
        [DataMember]
        public PatientModel Patient
        {
            get { return _patient; }
            set
            {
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
    
        /// <summary>
        /// Same store-then-fixup order as InsuranceDetail. Setting null here also nulls
        /// TranzactionId through the fixup.
        /// </summary>
        [DataMember]
        public Transaction Tranzaction
        {
            get { return _tranzaction; }
            set
            {
                if (!ReferenceEquals(_tranzaction, value))
                {
                    var previousValue = _tranzaction;
                    _tranzaction = value;
                    FixupTranzaction(previousValue);
                    OnNavigationPropertyChanged("Tranzaction");
                }
            }
        }
        private Transaction _tranzaction;
    
        /// <summary>
        /// Same store-then-fixup order as InsuranceDetail. Setting null here also nulls
        /// InsuranceCodeId through the fixup.
        /// </summary>
        [DataMember]
        public InsuranceCode InsuranceCode
        {
            get { return _insuranceCode; }
            set
            {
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

        #endregion
    
        #region Change Tracking
    
        /// <summary>
        /// Moves an Unchanged or Modified claim to Modified, but leaves Added and Deleted as they
        /// are so an insert or delete is not turned into an update. Every scalar setter routes
        /// through here, including IsSelected and ValidationMessages. Changing either of those on a
        /// tracked claim therefore also marks it Modified.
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
        /// Raises the event only, so swapping a reference alone leaves the tracker state to
        /// whatever the fixup's key assignment does.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The public event forwards to a private event field. That field has no DataMember, so
        /// subscribers are never serialized with the claim.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
    
        /// <summary>
        /// The getter creates a tracker on first use, so it never returns null, even after null has
        /// been assigned. The setter unhooks ObjectStateChanging from the old tracker and hooks the
        /// new one. This way only the current tracker can clear the navigation properties on
        /// delete, including a tracker assigned while the claim is deserialized.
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
    
        /// <summary>
        /// When the tracker is about to move to Deleted, all six references are cleared. Through
        /// the fixups, this removes the claim from each related object's InsuranceElectronics
        /// collection and nulls TranzactionId and InsuranceCodeId. The four non-nullable keys keep
        /// their values.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between OnDeserializingMethod and OnDeserializedMethod. Every Fixup method and
        /// every key setter checks it to avoid rewriting half-read state.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Tracking is switched on unconditionally, so every claim that comes out of
        /// deserialization starts tracking changes, whatever its setting was before serialization.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each assignment goes through the property setter and its fixup rather than the field.
        /// This keeps the related collections and the original-value entries consistent.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            InsuranceDetail = null;
            Office = null;
            Orthodontist = null;
            Patient = null;
            Tranzaction = null;
            InsuranceCode = null;
        }

        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// First removes the claim from the previous detail's collection, then adds it to the new
        /// one unless it is already there, and copies the new Id into InsuranceDetailId. If the
        /// tracker already holds an original for this reference equal to the current one, the
        /// change is a revert and the entry is removed. Otherwise the previous reference is passed
        /// to RecordOriginalValue. For example, A to B records A, and B back to A drops the entry.
        /// A newly attached detail that is not tracking has StartTracking called on it.
        /// </summary>
        private void FixupInsuranceDetail(InsuranceDetail previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceElectronics.Contains(this))
            {
                previousValue.InsuranceElectronics.Remove(this);
            }
    
            if (InsuranceDetail != null)
            {
                if (!InsuranceDetail.InsuranceElectronics.Contains(this))
                {
                    InsuranceDetail.InsuranceElectronics.Add(this);
                }
                InsuranceDetailId = InsuranceDetail.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("InsuranceDetail")
                    && ChangeTracker.OriginalValues["InsuranceDetail"] == InsuranceDetail)
                {
                    ChangeTracker.OriginalValues.Remove("InsuranceDetail");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("InsuranceDetail", previousValue);
                }
                if (InsuranceDetail != null && !InsuranceDetail.ChangeTracker.ChangeTrackingEnabled)
                {
                    InsuranceDetail.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupInsuranceDetail, applied to Office and OfficeId.
        /// </summary>
        private void FixupOffice(Office previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceElectronics.Contains(this))
            {
                previousValue.InsuranceElectronics.Remove(this);
            }
    
            if (Office != null)
            {
                if (!Office.InsuranceElectronics.Contains(this))
                {
                    Office.InsuranceElectronics.Add(this);
                }
                OfficeId = Office.Id;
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
        /// Same steps as FixupInsuranceDetail, applied to Orthodontist and OrthodontistId.
        /// </summary>
        private void FixupOrthodontist(Orthodontist previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceElectronics.Contains(this))
            {
                previousValue.InsuranceElectronics.Remove(this);
            }
    
            if (Orthodontist != null)
            {
                if (!Orthodontist.InsuranceElectronics.Contains(this))
                {
                    Orthodontist.InsuranceElectronics.Add(this);
                }
                OrthodontistId = Orthodontist.Id;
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
        /// Same steps as FixupInsuranceDetail, applied to Patient and PatientId.
        /// </summary>
        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceElectronics.Contains(this))
            {
                previousValue.InsuranceElectronics.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.InsuranceElectronics.Contains(this))
                {
                    Patient.InsuranceElectronics.Add(this);
                }
                PatientId = Patient.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && ChangeTracker.OriginalValues["Patient"] == Patient)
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
        /// Follows FixupInsuranceDetail, but because TranzactionId is nullable it also clears the
        /// key when the reference becomes null, unless skipKeys is true. For example, removing
        /// transaction 12 changes TranzactionId from 12 to null.
        /// </summary>
        private void FixupTranzaction(Transaction previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceElectronics.Contains(this))
            {
                previousValue.InsuranceElectronics.Remove(this);
            }
    
            if (Tranzaction != null)
            {
                if (!Tranzaction.InsuranceElectronics.Contains(this))
                {
                    Tranzaction.InsuranceElectronics.Add(this);
                }
                TranzactionId = Tranzaction.Id;
            }
            else if (!skipKeys)
            {
                TranzactionId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Tranzaction")
                    && ChangeTracker.OriginalValues["Tranzaction"] == Tranzaction)
                {
                    ChangeTracker.OriginalValues.Remove("Tranzaction");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Tranzaction", previousValue);
                }
                if (Tranzaction != null && !Tranzaction.ChangeTracker.ChangeTrackingEnabled)
                {
                    Tranzaction.StartTracking();
                }
            }
        }

        /// <summary>
        /// Follows FixupTranzaction. A null reference nulls InsuranceCodeId unless skipKeys is
        /// true.
        /// </summary>
        private void FixupInsuranceCode(InsuranceCode previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.InsuranceElectronics.Contains(this))
            {
                previousValue.InsuranceElectronics.Remove(this);
            }
    
            if (InsuranceCode != null)
            {
                if (!InsuranceCode.InsuranceElectronics.Contains(this))
                {
                    InsuranceCode.InsuranceElectronics.Add(this);
                }
                InsuranceCodeId = InsuranceCode.Id;
            }
            else if (!skipKeys)
            {
                InsuranceCodeId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("InsuranceCode")
                    && ChangeTracker.OriginalValues["InsuranceCode"] == InsuranceCode)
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

        #endregion

        /// <summary>
        /// The amount depends on ClaimType. MiscCharge uses the linked transaction, taking its
        /// Amount.Amount when IgnoreMiscChargeAdjustments is true and its AdjustedAmount otherwise.
        /// RecurringDebit uses the detail's PeriodFeeAmount. Every other type uses the detail's
        /// TreatmentFee. A missing transaction or detail yields 0 instead of throwing.
        /// </summary>
        public Money ClaimAmount
        {
            get
            {
                if (this.ClaimType == ElectronicClaimType.MiscCharge)
                {
                    return Tranzaction == null ? 0 : IgnoreMiscChargeAdjustments ? Tranzaction.Amount.Amount : Tranzaction.AdjustedAmount;
                }

                if (this.ClaimType == ElectronicClaimType.RecurringDebit)
                {
                    return InsuranceDetail == null ? 0 : InsuranceDetail.PeriodFeeAmount.Amount;
                }

                return InsuranceDetail == null ? 0 : InsuranceDetail.TreatmentFee.Amount;
            }
        }

        /// <summary>
        /// Starts from the description string of ClaimType. Whenever the linked transaction has a
        /// MiscCharge, whatever the claim type, it appends that charge's description in
        /// parentheses, as in "Type (Charge)".
        /// </summary>
        public string ClaimTypeDescription
        {
            get
            {
                string result = ClaimType.ToDescriptionString();

                if (Tranzaction != null && Tranzaction.MiscCharge != null)
                {
                    result = string.Format("{0} ({1})", result, Tranzaction.MiscCharge.Description);
                }

                return result;
            }
        }

        /// <summary>
        /// Builds a summary by appending each non-empty piece followed by ", ". It then strips the
        /// final separator, trims and caps the result. For example, Category1 "A" and Remarks "B"
        /// give "A, B, " and then "A, B". With no InsuranceDetail the result is an empty string.
        /// </summary>
        public string FormText
        {
            get {
                StringBuilder result = new StringBuilder();
                var spacer = ", ";
                

                if (InsuranceDetail != null)
                {
                    // The fee summary appears only for claim types other than MiscCharge, and only
                    // when the detail has no service records. Each fee is listed only when it is
                    // above zero.
                    if (ClaimType != ElectronicClaimType.MiscCharge)
                    {
                        if (InsuranceDetail.ServiceRecords == null || InsuranceDetail.ServiceRecords.Count == 0)
                        {
                            if (InsuranceDetail.PeriodNumber > 0)
                                result.AppendFormat("Tx. Months: {0}{1}", InsuranceDetail.PeriodNumber, spacer);

                            if (InsuranceDetail.PeriodFeeAmount > 0)
                                result.AppendFormat("Period Fee: {0:C}{1}", InsuranceDetail.PeriodFeeAmount, spacer);

                            if (InsuranceDetail.InitialFeeTotal > 0)
                                result.AppendFormat("Initial Fee: {0:C}{1}", InsuranceDetail.InitialFeeTotal, spacer);

                            if (InsuranceDetail.TreatmentFee > 0)
                                result.AppendFormat("Total Fee: {0:C}{1}", InsuranceDetail.TreatmentFee, spacer);
                        }
                    }

                    // Maps PeriodFeeInterval to a label: 0 or 1 gives Monthly, 3 Quarterly, 6
                    // Semi-Annual and 12 Yearly. For example, interval 3, NextFormNumber 4 and
                    // FormCount 12 give "Quarterly submission 4 of 12". Any other interval leaves
                    // the label empty, so the piece starts with a space, which the final Trim
                    // removes only if it is first. This runs only when FormCount is above zero.
                    if (ClaimType == ElectronicClaimType.RecurringDebit && InsuranceDetail.FormCount > 0)
                    {
                        string frequency = (InsuranceDetail.PeriodFeeInterval == 1
                                            || InsuranceDetail.PeriodFeeInterval == 0
                                                ? "Monthly"
                                                : InsuranceDetail.PeriodFeeInterval == 3
                                                    ? "Quarterly"
                                                    : InsuranceDetail.PeriodFeeInterval == 6
                                                        ? "Semi-Annual"
                                                        : InsuranceDetail.PeriodFeeInterval == 12
                                                            ? "Yearly"
                                                            : string.Empty);

                        result.AppendFormat("{0} submission {1} of {2}{3}", frequency, InsuranceDetail.NextFormNumber, InsuranceDetail.FormCount, spacer);

                    }
                    // The diagnostic block is added for StatementOfActualServices and
                    // ScheduledForm claims that have at least one of the four codes. The type
                    // label is ICD-9 only when DiagnosticCodeType equals the ICD9 value; any other
                    // value shows ICD-10. Codes are then listed in slot order, and null slots are
                    // skipped.
                    if (ClaimType == ElectronicClaimType.StatementOfActualServices || ClaimType == ElectronicClaimType.ScheduledForm)
                    {
                        if (InsuranceDetail.DiagnosticCode1 != null || InsuranceDetail.DiagnosticCode2 != null || InsuranceDetail.DiagnosticCode3 != null || InsuranceDetail.DiagnosticCode4 != null)
                        {
                            result.AppendFormat("Diag Code Type: {0}{1}", InsuranceDetail.DiagnosticCodeType == (int)DiagnosticCodeType.ICD9 ? "ICD-9" : "ICD-10", spacer);
                            if (InsuranceDetail.DiagnosticCode1 != null)
                                result.AppendFormat("Diag Code 1: {0}{1}", InsuranceDetail.DiagnosticCode1.Code, spacer);
                            if (InsuranceDetail.DiagnosticCode2 != null)
                                result.AppendFormat("Diag Code 2: {0}{1}", InsuranceDetail.DiagnosticCode2.Code, spacer);
                            if (InsuranceDetail.DiagnosticCode3 != null)
                                result.AppendFormat("Diag Code 3: {0}{1}", InsuranceDetail.DiagnosticCode3.Code, spacer);
                            if (InsuranceDetail.DiagnosticCode4 != null)
                                result.AppendFormat("Diag Code 4: {0}{1}", InsuranceDetail.DiagnosticCode4.Code, spacer);
                        }
                    }
                    // The fourteen categories and then Remarks are appended in fixed order for
                    // every claim type. Null, empty and whitespace-only values are skipped so they
                    // add no empty segments.
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category1))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category1, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category2))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category2, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category3))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category3, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category4))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category4, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category5))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category5, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category6))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category6, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category7))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category7, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category8))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category8, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category9))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category9, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category10))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category10, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category11))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category11, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category12))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category12, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category13))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category13, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Category14))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Category14, spacer);
                    }
                    if (!string.IsNullOrWhiteSpace(InsuranceDetail.Remarks))
                    {
                        result.AppendFormat("{0}{1}", InsuranceDetail.Remarks, spacer);
                    }
                }

                // Every piece ends with the separator, so dropping its length once removes exactly
                // the trailing ", ". An empty builder is left as is to avoid a negative Substring
                // length.
                string fullText = result.ToString();
                if (fullText.Length > 0)
                {
                    fullText = fullText.Substring(0, fullText.Length - spacer.Length);
                }
                fullText = fullText.Trim();

                // ClaimConnect limits remarks to 240 chars
                if (fullText.Length >= 240)
                {
                    // The cut is at a fixed character count, so it can end in the middle of a
                    // segment. A result of exactly 240 characters is left unchanged.
                    fullText = fullText.Substring(0, 240);
                }
                return fullText;

            }
        }

        /// <summary>
        /// A missing InsuranceDetail or ResponsibleParty counts as unsigned, so the result is false
        /// instead of an exception.
        /// </summary>
        public bool HasSignedReleaseForm
        {
            get
            {
                if (InsuranceDetail == null)
                    return false;

                if (InsuranceDetail.ResponsibleParty == null)
                    return false;

                return InsuranceDetail.ResponsibleParty.SignedInsuranceReleaseForm;

            }
        }

        /// <summary>
        /// MiscCharge claims use only the code on the transaction's MiscCharge and return null
        /// without it, never falling back to the claim's own code. Otherwise, a RecurringDebit with
        /// a recurring code on its detail uses that code. Failing that, any type uses the claim's
        /// InsuranceCode, then the detail's InsuranceCode, then null. A RecurringDebit without a
        /// recurring code therefore falls through to the same fallbacks as other types.
        /// </summary>
        public string InsuranceCodeWrapper
        {
            get
            {
                if (ClaimType == ElectronicClaimType.MiscCharge)
                {
                    if (Tranzaction != null
                    && Tranzaction.MiscCharge != null
                    && Tranzaction.MiscCharge.InsuranceCode != null)
                    {
                        return Tranzaction.MiscCharge.InsuranceCode.Code;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (ClaimType == ElectronicClaimType.RecurringDebit
                    && InsuranceDetail != null
                    && InsuranceDetail.InsuranceCodeRecurring != null)
                {
                    return InsuranceDetail.InsuranceCodeRecurring.Code;
                }
                else if (InsuranceCode != null)
                {
                    return InsuranceCode.Code;
                }
                else if (InsuranceDetail != null
                    && InsuranceDetail.InsuranceCode != null)
                {
                    return InsuranceDetail.InsuranceCode.Code;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Valid means the message list is empty. Because the getter creates an empty list, a claim
        /// that was never validated is valid. Adding to the list does not raise an IsValid change;
        /// only assigning a new list does.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return this.ValidationMessages.Count == 0;
            }
        }

        /// <summary>
        /// Not a DataMember, so messages do not travel with the claim. Assigning null is allowed:
        /// the next read replaces it with an empty list. The setter raises both ValidationMessages
        /// and IsValid changes, and marks a tracked claim Modified.
        /// </summary>
        public List<string> ValidationMessages
        {
            get
            {
                if (_validationMessages == null)
                    _validationMessages = new List<string>();
                return _validationMessages;
            }
            set
            {
                _validationMessages = value;
                OnPropertyChanged("ValidationMessages");
                OnPropertyChanged("IsValid");
            }
        }

        private List<string> _validationMessages;

        /// <summary>
        /// Not serialized. The setter always raises the change, even when the value is unchanged,
        /// and each call goes through OnPropertyChanged.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        private bool _isSelected;

        /// <summary>
        /// Backed by ieFormType, with null read as ScheduledForm. The cast accepts any int,
        /// including ones with no named enum value. The setter always writes ieFormType, so setting
        /// ScheduledForm on a null field changes it to that value's int. The change notification is
        /// raised as "ieFormType", not "ClaimType".
        /// </summary>
        public ElectronicClaimType ClaimType
        {
            get {
                if (this.ieFormType != null)
                    return (ElectronicClaimType)this.ieFormType;
                return ElectronicClaimType.ScheduledForm;
                
            }
            set { this.ieFormType = (int)value; }
        }

        /// <summary>
        /// A plain auto-property without DataMember, change notification or fixup. It is not
        /// serialized, and assigning it neither touches the detail's collections nor marks the
        /// claim Modified.
        /// </summary>
        public InsuranceDetail AdditionalCoverageDetail { get; set; }
    }

    #endregion
}
