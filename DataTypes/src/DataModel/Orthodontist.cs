/*
 * Defines the Orthodontist entity as a self-tracking data contract: scalar properties, navigation
 * collections of related entities, and the bookkeeping that keeps both ends of each relationship
 * in step. Every scalar setter raises PropertyChanged through OnPropertyChanged, which also moves
 * the shared ObjectChangeTracker to Modified unless the entity is Added or Deleted. Each
 * navigation collection is created lazily and wired to a Fixup handler, so adding or removing an
 * item sets or clears that item's back-reference and, when tracking is on, records the change in
 * the tracker. Deserialization suspends the fixups and turns tracking on once the object graph is
 * rebuilt. When the tracker moves to Deleted, the entity empties every navigation collection.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    
    /// <summary>
    /// IsReference=true makes the data contract serializer write each instance once and refer back
    /// to it afterwards, which the graph needs because related entities point back at this
    /// orthodontist; the KnownType list lets those related types appear in the serialized graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Office))]
    [KnownType(typeof(PatientModel))]
    [KnownType(typeof(Appointment))]
    [KnownType(typeof(GridColumn))]
    [KnownType(typeof(TreatmentFeeTotalAdjustmentDetail))]
    [KnownType(typeof(GridColumnApplied))]
    [KnownType(typeof(PaymentAccountModel))]
    [KnownType(typeof(ElectronicClaim))]
    [KnownType(typeof(Transaction))]
    [KnownType(typeof(OrthoBancCredential))]
    public class Orthodontist : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Part of the entity key, so it is the one scalar property that refuses changes once
        /// tracking has begun, unless the entity is still in the Added state.
        /// </summary>
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                // The equality test comes first, so assigning the current value never throws. For
                // example, on a tracked Unchanged entity with Id 5, setting 5 again is a no-op,
                // while setting 6 throws.
                if (_id != value)
                {
                    // Both conditions must hold to throw: while tracking is disabled, or while the
                    // entity is Added, the key may be changed freely.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    // Raising the change also marks a tracked, non-new entity as Modified; see
                    // OnPropertyChanged.
                    OnPropertyChanged("Id");
        		}
            }
        }
        private int _id;
    
        /// <summary>
        /// This and the other nullable setters compare with lifted equality, so null to null counts
        /// as no change and null to a value counts as a change.
        /// </summary>
        [DataMember]
        public Nullable<global::System.DateTime> EntryDate
        {
            get { return _entryDate; }
            set
            {
                // Nothing is raised and no state changes when the incoming value equals the stored
                // one.
                if (_entryDate != value)
                {
                    _entryDate = value;
                    OnPropertyChanged("EntryDate");
        		}
            }
        }
        private Nullable<global::System.DateTime> _entryDate;
    
        /// <summary>
        /// Holds an operator id as a plain nullable int; the class keeps no reference to an
        /// operator object for it.
        /// </summary>
        [DataMember]
        public Nullable<int> OperatorEntryId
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
        private Nullable<int> _operatorEntryId;
    
        [DataMember]
        public Nullable<global::System.DateTime> ChangeDate
        {
            get { return _changeDate; }
            set
            {
                if (_changeDate != value)
                {
                    _changeDate = value;
                    OnPropertyChanged("ChangeDate");
        		}
            }
        }
        private Nullable<global::System.DateTime> _changeDate;
    
        [DataMember]
        public Nullable<int> OperatorChangeId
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
        private Nullable<int> _operatorChangeId;
    
        /// <summary>
        /// String setters compare with the string equality operator, which tests content rather
        /// than reference, so assigning an equal but separately built string raises nothing.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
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
    
        /// <summary>
        /// Like every setter in this region, this takes any value, including null or empty, without
        /// validation; only the change check and notification apply.
        /// </summary>
        [DataMember]
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
        		}
            }
        }
        private string _title;
    
        [DataMember]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (_firstName != value)
                {
                    _firstName = value;
                    OnPropertyChanged("FirstName");
        		}
            }
        }
        private string _firstName;
    
        [DataMember]
        public string MiddleInitial
        {
            get { return _middleInitial; }
            set
            {
                if (_middleInitial != value)
                {
                    _middleInitial = value;
                    OnPropertyChanged("MiddleInitial");
        		}
            }
        }
        private string _middleInitial;
    
        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    OnPropertyChanged("LastName");
        		}
            }
        }
        private string _lastName;
    
        [DataMember]
        public string Greeting
        {
            get { return _greeting; }
            set
            {
                if (_greeting != value)
                {
                    _greeting = value;
                    OnPropertyChanged("Greeting");
        		}
            }
        }
        private string _greeting;
    
        [DataMember]
        public string Abbreviation
        {
            get { return _abbreviation; }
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
    
        /// <summary>
        /// Stored as free text alongside TaxIdType below; this class does not check that the two
        /// are consistent.
        /// </summary>
        [DataMember]
        public string TaxId
        {
            get { return _taxId; }
            set
            {
                if (_taxId != value)
                {
                    _taxId = value;
                    OnPropertyChanged("TaxId");
        		}
            }
        }
        private string _taxId;
    
        /// <summary>
        /// A nullable byte code whose meaning is not interpreted anywhere in this class; null and 0
        /// are distinct values here.
        /// </summary>
        [DataMember]
        public Nullable<byte> TaxIdType
        {
            get { return _taxIdType; }
            set
            {
                if (_taxIdType != value)
                {
                    _taxIdType = value;
                    OnPropertyChanged("TaxIdType");
        		}
            }
        }
        private Nullable<byte> _taxIdType;
    
        [DataMember]
        public string License
        {
            get { return _license; }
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
    
        /// <summary>
        /// Another nullable byte code kept as raw data, with no mapping to names in this class.
        /// </summary>
        [DataMember]
        public Nullable<byte> SpecialtyType
        {
            get { return _specialtyType; }
            set
            {
                if (_specialtyType != value)
                {
                    _specialtyType = value;
                    OnPropertyChanged("SpecialtyType");
        		}
            }
        }
        private Nullable<byte> _specialtyType;
    
        /// <summary>
        /// A non-nullable bool, so it defaults to false when the entity is constructed and every
        /// toggle raises a change.
        /// </summary>
        [DataMember]
        public bool IsInactive
        {
            get { return _isInactive; }
            set
            {
                if (_isInactive != value)
                {
                    _isInactive = value;
                    OnPropertyChanged("IsInactive");
        		}
            }
        }
        private bool _isInactive;
    
        [DataMember]
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                if (_emailAddress != value)
                {
                    _emailAddress = value;
                    OnPropertyChanged("EmailAddress");
        		}
            }
        }
        private string _emailAddress;
    
        /// <summary>
        /// Stored exactly as given; no format or length check is applied before the change is
        /// raised.
        /// </summary>
        [DataMember]
        public string Npi
        {
            get { return _npi; }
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
    
        [DataMember]
        public string orXChargeMID2
        {
            get { return _orXChargeMID2; }
            set
            {
                if (_orXChargeMID2 != value)
                {
                    _orXChargeMID2 = value;
                    OnPropertyChanged("orXChargeMID2");
        		}
            }
        }
        private string _orXChargeMID2;
    
        [DataMember]
        public string orVancoIFrameID
        {
            get { return _orVancoIFrameID; }
            set
            {
                if (_orVancoIFrameID != value)
                {
                    _orVancoIFrameID = value;
                    OnPropertyChanged("orVancoIFrameID");
        		}
            }
        }
        private string _orVancoIFrameID;
    
        /// <summary>
        /// A non-nullable bool that defaults to false, like IsInactive.
        /// </summary>
        [DataMember]
        public bool IsSignatureOnFile
        {
            get { return _isSignatureOnFile; }
            set
            {
                if (_isSignatureOnFile != value)
                {
                    _isSignatureOnFile = value;
                    OnPropertyChanged("IsSignatureOnFile");
        		}
            }
        }
        private bool _isSignatureOnFile;
    
        [DataMember]
        public string BlueShieldIdNumber
        {
            get { return _blueShieldIdNumber; }
            set
            {
                if (_blueShieldIdNumber != value)
                {
                    _blueShieldIdNumber = value;
                    OnPropertyChanged("BlueShieldIdNumber");
        		}
            }
        }
        private string _blueShieldIdNumber;
    
        [DataMember]
        public string DeltaIdNumber
        {
            get { return _deltaIdNumber; }
            set
            {
                if (_deltaIdNumber != value)
                {
                    _deltaIdNumber = value;
                    OnPropertyChanged("DeltaIdNumber");
        		}
            }
        }
        private string _deltaIdNumber;
    
        [DataMember]
        public string MedicaidNumber
        {
            get { return _medicaidNumber; }
            set
            {
                if (_medicaidNumber != value)
                {
                    _medicaidNumber = value;
                    OnPropertyChanged("MedicaidNumber");
        		}
            }
        }
        private string _medicaidNumber;
    
        [DataMember]
        public string MedicaidSpecialtyCode
        {
            get { return _medicaidSpecialtyCode; }
            set
            {
                if (_medicaidSpecialtyCode != value)
                {
                    _medicaidSpecialtyCode = value;
                    OnPropertyChanged("MedicaidSpecialtyCode");
        		}
            }
        }
        private string _medicaidSpecialtyCode;
    
        [DataMember]
        public string MedicaidLocatorCode
        {
            get { return _medicaidLocatorCode; }
            set
            {
                if (_medicaidLocatorCode != value)
                {
                    _medicaidLocatorCode = value;
                    OnPropertyChanged("MedicaidLocatorCode");
        		}
            }
        }
        private string _medicaidLocatorCode;
    
        [DataMember]
        public string MedicaidGroupNumber
        {
            get { return _medicaidGroupNumber; }
            set
            {
                if (_medicaidGroupNumber != value)
                {
                    _medicaidGroupNumber = value;
                    OnPropertyChanged("MedicaidGroupNumber");
        		}
            }
        }
        private string _medicaidGroupNumber;
    
        [DataMember]
        public string MedicareNumber
        {
            get { return _medicareNumber; }
            set
            {
                if (_medicareNumber != value)
                {
                    _medicareNumber = value;
                    OnPropertyChanged("MedicareNumber");
        		}
            }
        }
        private string _medicareNumber;
    
        /// <summary>
        /// Last scalar property; everything after it is a navigation collection, and those raise
        /// PropertyChanged through OnNavigationPropertyChanged instead of OnPropertyChanged.
        /// </summary>
        [DataMember]
        public string ProviderNetworkId
        {
            get { return _providerNetworkId; }
            set
            {
                if (_providerNetworkId != value)
                {
                    _providerNetworkId = value;
                    OnPropertyChanged("ProviderNetworkId");
        		}
            }
        }
        private string _providerNetworkId;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// One-to-many link whose items each carry an Orthodontist back-reference; FixupPatients
        /// keeps that reference in step with membership here.
        /// </summary>
        [DataMember]
        public TrackableCollection<PatientModel> Patients
        {
            get
            {
                // Lazy creation means reading the property never returns null, and the fixup
                // handler is attached at the moment the collection first exists.
                if (_patients == null)
                {
                    _patients = new TrackableCollection<PatientModel>();
                    _patients.CollectionChanged += FixupPatients;
                }
                return _patients;
            }
            set
            {
                // Reference comparison, so assigning the same collection instance is a no-op,
                // while a different instance with identical contents still goes through the swap.
                if (!ReferenceEquals(_patients, value))
                {
                    // Replacing the whole collection is refused while tracking is on, because the
                    // tracker records additions and removals only through the collection's change
                    // events, and a swap raises none of them.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The old collection is detached first so its later edits no longer reach
                    // FixupPatients and cannot alter items that now belong elsewhere.
                    if (_patients != null)
                    {
                        _patients.CollectionChanged -= FixupPatients;
                    }
                    // Null is accepted; the next read of Patients then builds a fresh empty
                    // collection through the getter.
                    _patients = value;
                    if (_patients != null)
                    {
                        _patients.CollectionChanged += FixupPatients;
                    }
                    // Raises PropertyChanged without touching the tracker's state, so swapping a
                    // collection on an untracked entity does not mark it Modified.
                    OnNavigationPropertyChanged("Patients");
                }
            }
        }
        private TrackableCollection<PatientModel> _patients;
    
        /// <summary>
        /// Same lazy pattern as Patients; items get their Orthodontist back-reference set by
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
                    // Same rule as for Patients: whole-collection replacement is allowed only
                    // while tracking is off.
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
        private TrackableCollection<Transaction> _tranzactions;
    
        /// <summary>
        /// Appointment collection; creation, swapping and fixup follow the same rules as Patients.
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
                    // Throws when tracking is on, even if the new collection is null.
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
        private TrackableCollection<Appointment> _appointments;
    
        /// <summary>
        /// GridColumnApplied collection, linked back through each item's Orthodontist property by
        /// FixupGridColumnApplieds.
        /// </summary>
        [DataMember]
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
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // Unhooking before reassigning keeps a single handler per collection; without
                    // it the old instance would keep calling FixupGridColumnApplieds.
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
        /// PaymentAccountModel collection, exposed under the name TranzactionAccounts; the string
        /// passed to the tracker in its fixup matches this property name.
        /// </summary>
        [DataMember]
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
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        /// ElectronicClaim collection, exposed under the name InsuranceElectronics and fixed up by
        /// FixupInsuranceElectronics.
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
        /// GridColumn collection; same lazy-create and guarded-swap pattern.
        /// </summary>
        [DataMember]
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
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        /// OrthoBancCredential collection; same lazy-create and guarded-swap pattern.
        /// </summary>
        [DataMember]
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
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        /// TreatmentFeeTotalAdjustmentDetail collection; same lazy-create and guarded-swap pattern.
        /// </summary>
        [DataMember]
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
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        /// Office collection; unlike the others this link is many-to-many, so FixupOffices edits
        /// each office's Orthodontists list instead of setting a single back-reference.
        /// </summary>
        [DataMember]
        public TrackableCollection<Office> Offices
        {
            get
            {
                if (_offices == null)
                {
                    _offices = new TrackableCollection<Office>();
                    _offices.CollectionChanged += FixupOffices;
                }
                return _offices;
            }
            set
            {
                if (!ReferenceEquals(_offices, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_offices != null)
                    {
                        _offices.CollectionChanged -= FixupOffices;
                    }
                    _offices = value;
                    if (_offices != null)
                    {
                        _offices.CollectionChanged += FixupOffices;
                    }
                    OnNavigationPropertyChanged("Offices");
                }
            }
        }
        private TrackableCollection<Office> _offices;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Used by every scalar setter. State moves from Unchanged or Modified to Modified, while
        /// Added and Deleted are kept, so a new entity is still inserted as new and a deleted one
        /// stays deleted. It reads ChangeTrackingEnabled nowhere, so the state can change even
        /// while tracking is off.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
    		// Reads the private event field, so handlers attached through the public
    		// PropertyChanged event are the ones invoked.
    		if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Only notifies listeners; collection membership changes are recorded separately by the
        /// fixup handlers, so the entity's own state is left alone here.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Explicit accessors forward to the private event so this class can invoke it directly in
        /// the two notification methods.
        /// </summary>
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
    	private event PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Backing field for ChangeTracker; it may stay null until the property is first read, and
        /// it is shared by every setter and fixup handler in this class.
        /// </summary>
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// A data member, so the tracker's state and records travel with the entity when it is
        /// serialized.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first read, so calls such as ChangeTracker.State in the setters never
                // see null, and the deletion hook is attached as soon as the tracker exists.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Unlike the collection setters, this one has no equality check and no tracking guard;
            // assigning the same tracker unhooks and rehooks the handler, leaving exactly one
            // subscription.
            set
            {
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                // Null is accepted here; the next read of ChangeTracker then creates a new tracker
                // through the getter.
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
    
        /// <summary>
        /// Runs before the tracker's state changes; on a move to Deleted it empties every
        /// navigation collection so related entities lose their links to this one.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    	/// <summary>
    	/// Set only by the two serialization callbacks below; every fixup handler checks it and
    	/// does nothing while it is true.
    	/// </summary>
    	protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// The serializer calls this before restoring members, so collection contents read from the
        /// stream do not trigger back-reference writes or change records.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        /// <summary>
        /// Runs after all members are restored. Tracking is turned on only after IsDeserializing is
        /// cleared, so edits made after deserialization go through the fixups and are recorded.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion
        #region ClearNavigationProperties
    
        /// <summary>
        /// Each collection is reached through its getter, so a collection that was never created is
        /// built empty and clearing it does nothing. Items the collection reports as removed pass
        /// through the matching fixup handler, which clears back-references that point here and
        /// records removals when tracking is on.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Patients.Clear();
            Tranzactions.Clear();
            Appointments.Clear();
            GridColumnApplieds.Clear();
            TranzactionAccounts.Clear();
            InsuranceElectronics.Clear();
            GridColumns.Clear();
            OrthoBancCredentials.Clear();
            TreatmentFeeTotalAdjustmentDetails.Clear();
            // Offices is cleared last; its fixup removes this orthodontist from each office's
            // Orthodontists list instead of nulling a reference.
            Offices.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Keeps each PatientModel's Orthodontist reference consistent with membership in Patients
        /// and reports each membership change to the tracker while tracking is enabled.
        /// </summary>
        private void FixupPatients(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Skipped during deserialization, when items arrive with their references already
            // restored from the stream.
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                // The foreach casts each added item to PatientModel, so an item of another type
                // throws an InvalidCastException here.
                foreach (PatientModel item in e.NewItems)
                {
                    // The back-reference is set whether or not tracking is on; only the recording
                    // below depends on tracking.
                    item.Orthodontist = this;
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A new item that is not yet tracked starts tracking here, so the whole
                        // related graph becomes tracked together with this entity.
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The tracker records the item under the property name string, which must
                        // match the property name Patients.
                        ChangeTracker.RecordAdditionToCollectionProperties("Patients", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (PatientModel item in e.OldItems)
                {
                    // The reference is cleared only if it still points at this orthodontist; an
                    // item already moved to another orthodontist keeps its new owner.
                    if (ReferenceEquals(item.Orthodontist, this))
                    {
                        item.Orthodontist = null;
                    }
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Removals are recorded even when the back-reference was not cleared
                        // above, because this collection did lose the item.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupPatients for Transaction items: set the back-reference, start
        /// tracking if needed, and record additions and removals under the name Tranzactions.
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
                    // Adding a transaction here reassigns its Orthodontist even if it pointed at a
                    // different orthodontist before.
                    item.Orthodontist = this;
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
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
                    // Clears the reference only when it points at this instance, so a transaction
                    // already reassigned elsewhere keeps its new owner.
                    if (ReferenceEquals(item.Orthodontist, this))
                    {
                        item.Orthodontist = null;
                    }
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Fixup for Appointment items, with the same ordering: back-reference first, then tracking
        /// and recording.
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
                    item.Orthodontist = this;
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Tracking the item is started only when this entity itself is tracking;
                        // an untracked orthodontist leaves added appointments untracked.
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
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
                    // The reference-equality guard means removing an appointment that already
                    // points elsewhere leaves its Orthodontist untouched.
                    if (ReferenceEquals(item.Orthodontist, this))
                    {
                        item.Orthodontist = null;
                    }
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Appointments", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Fixup for GridColumnApplied items; the recorded name GridColumnApplieds must match the
        /// property name.
        /// </summary>
        private void FixupGridColumnApplieds(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (GridColumnApplied item in e.NewItems)
                {
                    item.Orthodontist = this;
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("GridColumnApplieds", item);
                    }
                }
            }

            // OldItems is null for change events that carry no removed items, and the null check
            // keeps those from reaching the loop.
            if (e.OldItems != null)
            {
                foreach (GridColumnApplied item in e.OldItems)
                {
                    if (ReferenceEquals(item.Orthodontist, this))
                    {
                        item.Orthodontist = null;
                    }
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridColumnApplieds", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Fixup for PaymentAccountModel items held in TranzactionAccounts; the recorded name is
        /// the property name, not the item type name.
        /// </summary>
        private void FixupTranzactionAccounts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PaymentAccountModel item in e.NewItems)
                {
                    item.Orthodontist = this;
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // StartTracking is called only for items not yet tracking, so an item
                            // that is already tracked keeps its tracker as it is.
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TranzactionAccounts", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (PaymentAccountModel item in e.OldItems)
                {
                    if (ReferenceEquals(item.Orthodontist, this))
                    {
                        item.Orthodontist = null;
                    }
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TranzactionAccounts", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Fixup for ElectronicClaim items held in InsuranceElectronics; same add and remove
        /// handling as the other one-to-many collections.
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
                    item.Orthodontist = this;
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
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
                    // Like the other one-to-many fixups, this clears the back-reference only when
                    // it still points at this instance.
                    if (ReferenceEquals(item.Orthodontist, this))
                    {
                        item.Orthodontist = null;
                    }
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceElectronics", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Fixup for GridColumn items; same add and remove handling as FixupGridColumnApplieds.
        /// </summary>
        private void FixupGridColumns(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (GridColumn item in e.NewItems)
                {
                    item.Orthodontist = this;
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("GridColumns", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (GridColumn item in e.OldItems)
                {
                    if (ReferenceEquals(item.Orthodontist, this))
                    {
                        item.Orthodontist = null;
                    }
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridColumns", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Fixup for OrthoBancCredential items; each added credential gets this orthodontist as its
        /// Orthodontist.
        /// </summary>
        private void FixupOrthoBancCredentials(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (OrthoBancCredential item in e.NewItems)
                {
                    item.Orthodontist = this;
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrthoBancCredentials", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (OrthoBancCredential item in e.OldItems)
                {
                    if (ReferenceEquals(item.Orthodontist, this))
                    {
                        item.Orthodontist = null;
                    }
                    // Removals are recorded only while tracking is enabled; with tracking off the
                    // removal changes the back-reference alone.
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrthoBancCredentials", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Fixup for TreatmentFeeTotalAdjustmentDetail items; the recorded name matches
        /// TreatmentFeeTotalAdjustmentDetails.
        /// </summary>
        private void FixupTreatmentFeeTotalAdjustmentDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TreatmentFeeTotalAdjustmentDetail item in e.NewItems)
                {
                    item.Orthodontist = this;
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TreatmentFeeTotalAdjustmentDetails", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (TreatmentFeeTotalAdjustmentDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.Orthodontist, this))
                    {
                        item.Orthodontist = null;
                    }
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentFeeTotalAdjustmentDetails", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// The many-to-many case: instead of a single back-reference, each office holds its own
        /// Orthodontists list, which this handler keeps in step with Offices.
        /// </summary>
        private void FixupOffices(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Office item in e.NewItems)
                {
                    // Checking Contains first keeps a single entry for this orthodontist in the
                    // office's list, so adding the same office twice, or a link already made from
                    // the office side, adds nothing further.
                    if (!item.Orthodontists.Contains(this))
                    {
                        item.Orthodontists.Add(this);
                    }
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        if(!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // As with the other collections, an untracked office starts tracking
                            // only when this orthodontist is tracking.
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Offices", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Office item in e.OldItems)
                {
                    // Removes this orthodontist from the office's list only when present, so an
                    // office already unlinked from the other side is left unchanged.
                    if (item.Orthodontists.Contains(this))
                    {
                        item.Orthodontists.Remove(this);
                    }
                    if(ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The removal is recorded under Offices whether or not the office still
                        // listed this orthodontist.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Offices", item);
                    }
                }
            }
        }

        #endregion
    }
}
