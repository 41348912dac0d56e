namespace Dorvolor.DataTypes.DataModel
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(GridColumn))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Assistant))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Orthodontist))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(PatientModel))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(PaymentAccountModel))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(ElectronicClaim))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(OrthoBancCredential))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Appointment))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Transaction))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TransactionReportLog))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(GridColumnApplied))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TreatmentFeeTotalAdjustmentDetail))]
    public class Office : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> EntryDate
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
        private global::System.Nullable<global::System.DateTime> _entryDate;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> OperatorEntryId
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
        private global::System.Nullable<int> _operatorEntryId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> ChangeDate
        {
            get
            {
                return _changeDate;
            }
            set
            {
                if (_changeDate != value)
                {
                    _changeDate = value;
                    OnPropertyChanged("ChangeDate");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _changeDate;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> OperatorChangeId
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
        private global::System.Nullable<int> _operatorChangeId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Abbreviation
        {
            get
            {
                return _abbreviation;
            }
            set
            {
                if (_abbreviation != value)
                {
                    _abbreviation = value;
                    OnPropertyChanged("Abbreviation");
                }
            }
        }
        private string _abbreviation;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Address1
        {
            get
            {
                return _address1;
            }
            set
            {
                if (_address1 != value)
                {
                    _address1 = value;
                    OnPropertyChanged("Address1");
                }
            }
        }
        private string _address1;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Address2
        {
            get
            {
                return _address2;
            }
            set
            {
                if (_address2 != value)
                {
                    _address2 = value;
                    OnPropertyChanged("Address2");
                }
            }
        }
        private string _address2;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        private string _city;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        private string _state;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        private string _zip;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Phone
        {
            get
            {
                return _phone;
            }
            set
            {
                if (_phone != value)
                {
                    _phone = value;
                    OnPropertyChanged("Phone");
                }
            }
        }
        private string _phone;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    OnPropertyChanged("Email");
                }
            }
        }
        private string _email;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<byte> IsInactive
        {
            get
            {
                return _isInactive;
            }
            set
            {
                if (_isInactive != value)
                {
                    _isInactive = value;
                    OnPropertyChanged("IsInactive");
                }
            }
        }
        private global::System.Nullable<byte> _isInactive;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Npi
        {
            get
            {
                return _npi;
            }
            set
            {
                if (_npi != value)
                {
                    _npi = value;
                    OnPropertyChanged("Npi");
                }
            }
        }
        private string _npi;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ofXChargeMID
        {
            get
            {
                return _ofXChargeMID;
            }
            set
            {
                if (_ofXChargeMID != value)
                {
                    _ofXChargeMID = value;
                    OnPropertyChanged("ofXChargeMID");
                }
            }
        }
        private string _ofXChargeMID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ofXChargeMID2
        {
            get
            {
                return _ofXChargeMID2;
            }
            set
            {
                if (_ofXChargeMID2 != value)
                {
                    _ofXChargeMID2 = value;
                    OnPropertyChanged("ofXChargeMID2");
                }
            }
        }
        private string _ofXChargeMID2;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ofVancoClientID
        {
            get
            {
                return _ofVancoClientID;
            }
            set
            {
                if (_ofVancoClientID != value)
                {
                    _ofVancoClientID = value;
                    OnPropertyChanged("ofVancoClientID");
                }
            }
        }
        private string _ofVancoClientID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ofVancoUserID
        {
            get
            {
                return _ofVancoUserID;
            }
            set
            {
                if (_ofVancoUserID != value)
                {
                    _ofVancoUserID = value;
                    OnPropertyChanged("ofVancoUserID");
                }
            }
        }
        private string _ofVancoUserID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ofVancoPassword
        {
            get
            {
                return _ofVancoPassword;
            }
            set
            {
                if (_ofVancoPassword != value)
                {
                    _ofVancoPassword = value;
                    OnPropertyChanged("ofVancoPassword");
                }
            }
        }
        private string _ofVancoPassword;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ofVancoIFrameID
        {
            get
            {
                return _ofVancoIFrameID;
            }
            set
            {
                if (_ofVancoIFrameID != value)
                {
                    _ofVancoIFrameID = value;
                    OnPropertyChanged("ofVancoIFrameID");
                }
            }
        }
        private string _ofVancoIFrameID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ClaimConnectId
        {
            get
            {
                return _claimConnectId;
            }
            set
            {
                if (_claimConnectId != value)
                {
                    _claimConnectId = value;
                    OnPropertyChanged("ClaimConnectId");
                }
            }
        }
        private string _claimConnectId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ClaimConnectPassword
        {
            get
            {
                return _claimConnectPassword;
            }
            set
            {
                if (_claimConnectPassword != value)
                {
                    _claimConnectPassword = value;
                    OnPropertyChanged("ClaimConnectPassword");
                }
            }
        }
        private string _claimConnectPassword;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string License
        {
            get
            {
                return _license;
            }
            set
            {
                if (_license != value)
                {
                    _license = value;
                    OnPropertyChanged("License");
                }
            }
        }
        private string _license;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SocialTin
        {
            get
            {
                return _socialTin;
            }
            set
            {
                if (_socialTin != value)
                {
                    _socialTin = value;
                    OnPropertyChanged("SocialTin");
                }
            }
        }
        private string _socialTin;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FoursquareId
        {
            get
            {
                return _foursquareId;
            }
            set
            {
                if (_foursquareId != value)
                {
                    _foursquareId = value;
                    OnPropertyChanged("FoursquareId");
                }
            }
        }
        private string _foursquareId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FinancialEmail
        {
            get
            {
                return _financialEmail;
            }
            set
            {
                if (_financialEmail != value)
                {
                    _financialEmail = value;
                    OnPropertyChanged("FinancialEmail");
                }
            }
        }
        private string _financialEmail;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TreatmentEmail
        {
            get
            {
                return _treatmentEmail;
            }
            set
            {
                if (_treatmentEmail != value)
                {
                    _treatmentEmail = value;
                    OnPropertyChanged("TreatmentEmail");
                }
            }
        }
        private string _treatmentEmail;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SchedulingEmail
        {
            get
            {
                return _schedulingEmail;
            }
            set
            {
                if (_schedulingEmail != value)
                {
                    _schedulingEmail = value;
                    OnPropertyChanged("SchedulingEmail");
                }
            }
        }
        private string _schedulingEmail;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> Latitude
        {
            get
            {
                return _latitude;
            }
            set
            {
                if (_latitude != value)
                {
                    _latitude = value;
                    OnPropertyChanged("Latitude");
                }
            }
        }
        private global::System.Nullable<decimal> _latitude;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> Longitude
        {
            get
            {
                return _longitude;
            }
            set
            {
                if (_longitude != value)
                {
                    _longitude = value;
                    OnPropertyChanged("Longitude");
                }
            }
        }
        private global::System.Nullable<decimal> _longitude;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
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
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private TrackableCollection<Transaction> _tranzactions;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        private TrackableCollection<Appointment> _appointments;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<TransactionReportLog> TranzactionReportLogs
        {
            get
            {
                if (_tranzactionReportLogs == null)
                {
                    _tranzactionReportLogs = new TrackableCollection<TransactionReportLog>();
                    _tranzactionReportLogs.CollectionChanged += FixupTranzactionReportLogs;
                }
                return _tranzactionReportLogs;
            }
            set
            {
                if (!ReferenceEquals(_tranzactionReportLogs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_tranzactionReportLogs != null)
                    {
                        _tranzactionReportLogs.CollectionChanged -= FixupTranzactionReportLogs;
                    }
                    _tranzactionReportLogs = value;
                    if (_tranzactionReportLogs != null)
                    {
                        _tranzactionReportLogs.CollectionChanged += FixupTranzactionReportLogs;
                    }
                    OnNavigationPropertyChanged("TranzactionReportLogs");
                }
            }
        }
        private TrackableCollection<TransactionReportLog> _tranzactionReportLogs;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<GridColumnApplied> GridColumnApplieds
        {
            get
            {
                if (_gridColumnApplieds == null)
                {
                    _gridColumnApplieds = new TrackableCollection<GridColumnApplied>();
                    _gridColumnApplieds.CollectionChanged += FixupGridColumnApplieds;
                }
                return _gridColumnApplieds;
            }
            set
            {
                if (!ReferenceEquals(_gridColumnApplieds, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_gridColumnApplieds != null)
                    {
                        _gridColumnApplieds.CollectionChanged -= FixupGridColumnApplieds;
                    }
                    _gridColumnApplieds = value;
                    if (_gridColumnApplieds != null)
                    {
                        _gridColumnApplieds.CollectionChanged += FixupGridColumnApplieds;
                    }
                    OnNavigationPropertyChanged("GridColumnApplieds");
                }
            }
        }
        private TrackableCollection<GridColumnApplied> _gridColumnApplieds;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<PaymentAccountModel> TranzactionAccounts
        {
            get
            {
                if (_tranzactionAccounts == null)
                {
                    _tranzactionAccounts = new TrackableCollection<PaymentAccountModel>();
                    _tranzactionAccounts.CollectionChanged += FixupTranzactionAccounts;
                }
                return _tranzactionAccounts;
            }
            set
            {
                if (!ReferenceEquals(_tranzactionAccounts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_tranzactionAccounts != null)
                    {
                        _tranzactionAccounts.CollectionChanged -= FixupTranzactionAccounts;
                    }
                    _tranzactionAccounts = value;
                    if (_tranzactionAccounts != null)
                    {
                        _tranzactionAccounts.CollectionChanged += FixupTranzactionAccounts;
                    }
                    OnNavigationPropertyChanged("TranzactionAccounts");
                }
            }
        }
        private TrackableCollection<PaymentAccountModel> _tranzactionAccounts;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<GridColumn> GridColumns
        {
            get
            {
                if (_gridColumns == null)
                {
                    _gridColumns = new TrackableCollection<GridColumn>();
                    _gridColumns.CollectionChanged += FixupGridColumns;
                }
                return _gridColumns;
            }
            set
            {
                if (!ReferenceEquals(_gridColumns, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_gridColumns != null)
                    {
                        _gridColumns.CollectionChanged -= FixupGridColumns;
                    }
                    _gridColumns = value;
                    if (_gridColumns != null)
                    {
                        _gridColumns.CollectionChanged += FixupGridColumns;
                    }
                    OnNavigationPropertyChanged("GridColumns");
                }
            }
        }
        private TrackableCollection<GridColumn> _gridColumns;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<OrthoBancCredential> OrthoBancCredentials
        {
            get
            {
                if (_orthoBancCredentials == null)
                {
                    _orthoBancCredentials = new TrackableCollection<OrthoBancCredential>();
                    _orthoBancCredentials.CollectionChanged += FixupOrthoBancCredentials;
                }
                return _orthoBancCredentials;
            }
            set
            {
                if (!ReferenceEquals(_orthoBancCredentials, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orthoBancCredentials != null)
                    {
                        _orthoBancCredentials.CollectionChanged -= FixupOrthoBancCredentials;
                    }
                    _orthoBancCredentials = value;
                    if (_orthoBancCredentials != null)
                    {
                        _orthoBancCredentials.CollectionChanged += FixupOrthoBancCredentials;
                    }
                    OnNavigationPropertyChanged("OrthoBancCredentials");
                }
            }
        }
        private TrackableCollection<OrthoBancCredential> _orthoBancCredentials;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<TreatmentFeeTotalAdjustmentDetail> TreatmentFeeTotalAdjustmentDetails
        {
            get
            {
                if (_treatmentFeeTotalAdjustmentDetails == null)
                {
                    _treatmentFeeTotalAdjustmentDetails = new TrackableCollection<TreatmentFeeTotalAdjustmentDetail>();
                    _treatmentFeeTotalAdjustmentDetails.CollectionChanged += FixupTreatmentFeeTotalAdjustmentDetails;
                }
                return _treatmentFeeTotalAdjustmentDetails;
            }
            set
            {
                if (!ReferenceEquals(_treatmentFeeTotalAdjustmentDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_treatmentFeeTotalAdjustmentDetails != null)
                    {
                        _treatmentFeeTotalAdjustmentDetails.CollectionChanged -= FixupTreatmentFeeTotalAdjustmentDetails;
                    }
                    _treatmentFeeTotalAdjustmentDetails = value;
                    if (_treatmentFeeTotalAdjustmentDetails != null)
                    {
                        _treatmentFeeTotalAdjustmentDetails.CollectionChanged += FixupTreatmentFeeTotalAdjustmentDetails;
                    }
                    OnNavigationPropertyChanged("TreatmentFeeTotalAdjustmentDetails");
                }
            }
        }
        private TrackableCollection<TreatmentFeeTotalAdjustmentDetail> _treatmentFeeTotalAdjustmentDetails;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Assistant> Assistants
        {
            get
            {
                if (_assistants == null)
                {
                    _assistants = new TrackableCollection<Assistant>();
                    _assistants.CollectionChanged += FixupAssistants;
                }
                return _assistants;
            }
            set
            {
                if (!ReferenceEquals(_assistants, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_assistants != null)
                    {
                        _assistants.CollectionChanged -= FixupAssistants;
                    }
                    _assistants = value;
                    if (_assistants != null)
                    {
                        _assistants.CollectionChanged += FixupAssistants;
                    }
                    OnNavigationPropertyChanged("Assistants");
                }
            }
        }
        private TrackableCollection<Assistant> _assistants;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Orthodontist> Orthodontists
        {
            get
            {
                if (_orthodontists == null)
                {
                    _orthodontists = new TrackableCollection<Orthodontist>();
                    _orthodontists.CollectionChanged += FixupOrthodontists;
                }
                return _orthodontists;
            }
            set
            {
                if (!ReferenceEquals(_orthodontists, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orthodontists != null)
                    {
                        _orthodontists.CollectionChanged -= FixupOrthodontists;
                    }
                    _orthodontists = value;
                    if (_orthodontists != null)
                    {
                        _orthodontists.CollectionChanged += FixupOrthodontists;
                    }
                    OnNavigationPropertyChanged("Orthodontists");
                }
            }
        }
        private TrackableCollection<Orthodontist> _orthodontists;

        #endregion
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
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
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
    
        // This method is called every time object state is set to Deleted.
        // Its purpose is to perform any cleanup related to relationship handling.
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // When entire graph is deleted separately take care about the dependent entities,
            // since they could not be deleted by the store using cascade.
            if (e.NewState == ObjectState.Deleted)
            {
                 ClearNavigationProperties();
            }
        }
    
        protected bool IsDeserializing { get; private set; }
    
        [global::System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [global::System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            Patients.Clear();
            Tranzactions.Clear();
            Appointments.Clear();
            TranzactionReportLogs.Clear();
            GridColumnApplieds.Clear();
            TranzactionAccounts.Clear();
            InsuranceElectronics.Clear();
            GridColumns.Clear();
            OrthoBancCredentials.Clear();
            TreatmentFeeTotalAdjustmentDetails.Clear();
            Assistants.Clear();
            Orthodontists.Clear();
        }

        #endregion
        #region Association Fixup
        private void FixupPatients(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (PatientModel item in e.NewItems)
                {
                    item.Office = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patients", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (PatientModel item in e.OldItems)
                {
                    if (ReferenceEquals(item.Office, this))
                    {
                        item.Office = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }
        private void FixupTranzactions(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Transaction item in e.NewItems)
                {
                    item.Office = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Tranzactions", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Transaction item in e.OldItems)
                {
                    if (ReferenceEquals(item.Office, this))
                    {
                        item.Office = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }
        private void FixupAppointments(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Appointment item in e.NewItems)
                {
                    item.Office = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Appointments", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Appointment item in e.OldItems)
                {
                    if (ReferenceEquals(item.Office, this))
                    {
                        item.Office = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Appointments", item);
                    }
                }
            }
        }
        private void FixupTranzactionReportLogs(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (TransactionReportLog item in e.NewItems)
                {
                    item.Office = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TranzactionReportLogs", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TransactionReportLog item in e.OldItems)
                {
                    if (ReferenceEquals(item.Office, this))
                    {
                        item.Office = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TranzactionReportLogs", item);
                    }
                }
            }
        }
        private void FixupGridColumnApplieds(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (GridColumnApplied item in e.NewItems)
                {
                    item.Office = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("GridColumnApplieds", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (GridColumnApplied item in e.OldItems)
                {
                    if (ReferenceEquals(item.Office, this))
                    {
                        item.Office = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridColumnApplieds", item);
                    }
                }
            }
        }
        private void FixupTranzactionAccounts(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (PaymentAccountModel item in e.NewItems)
                {
                    item.Office = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TranzactionAccounts", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (PaymentAccountModel item in e.OldItems)
                {
                    if (ReferenceEquals(item.Office, this))
                    {
                        item.Office = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TranzactionAccounts", item);
                    }
                }
            }
        }
        private void FixupInsuranceElectronics(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ElectronicClaim item in e.NewItems)
                {
                    item.Office = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsuranceElectronics", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ElectronicClaim item in e.OldItems)
                {
                    if (ReferenceEquals(item.Office, this))
                    {
                        item.Office = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceElectronics", item);
                    }
                }
            }
        }
        private void FixupGridColumns(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (GridColumn item in e.NewItems)
                {
                    item.Office = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("GridColumns", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (GridColumn item in e.OldItems)
                {
                    if (ReferenceEquals(item.Office, this))
                    {
                        item.Office = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridColumns", item);
                    }
                }
            }
        }
        private void FixupOrthoBancCredentials(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (OrthoBancCredential item in e.NewItems)
                {
                    item.Office = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrthoBancCredentials", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (OrthoBancCredential item in e.OldItems)
                {
                    if (ReferenceEquals(item.Office, this))
                    {
                        item.Office = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrthoBancCredentials", item);
                    }
                }
            }
        }
        private void FixupTreatmentFeeTotalAdjustmentDetails(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (TreatmentFeeTotalAdjustmentDetail item in e.NewItems)
                {
                    item.Office = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TreatmentFeeTotalAdjustmentDetails", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TreatmentFeeTotalAdjustmentDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.Office, this))
                    {
                        item.Office = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentFeeTotalAdjustmentDetails", item);
                    }
                }
            }
        }
        private void FixupAssistants(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Assistant item in e.NewItems)
                {
                    if (!item.Offices.Contains(this))
                    {
                        item.Offices.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Assistants", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Assistant item in e.OldItems)
                {
                    if (item.Offices.Contains(this))
                    {
                        item.Offices.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Assistants", item);
                    }
                }
            }
        }
        private void FixupOrthodontists(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Orthodontist item in e.NewItems)
                {
                    if (!item.Offices.Contains(this))
                    {
                        item.Offices.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            ((IObjectWithChangeTracker)item).StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Orthodontists", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Orthodontist item in e.OldItems)
                {
                    if (item.Offices.Contains(this))
                    {
                        item.Offices.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Orthodontists", item);
                    }
                }
            }
        }
        #endregion
    }

    #endregion
    
}
