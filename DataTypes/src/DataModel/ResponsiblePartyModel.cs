/*
 * Holds one responsible party's fields and its links to related records as a serializable object
 * whose changes are tracked. Each scalar setter ignores a value equal to the stored one; otherwise
 * it stores the value and calls OnPropertyChanged, which marks ChangeTracker Modified and raises
 * PropertyChanged. Each collection property is built on first read and wired to a Fixup handler.
 * When an item is added or removed, that handler sets or clears the item's back-reference and,
 * once tracking is on, records the change in ChangeTracker. The Thumbnail reference and the
 * ThumbnailId key are kept in step through FixupThumbnail. During deserialization IsDeserializing
 * is raised so the fixups stand aside while the graph is rebuilt, and change tracking is switched
 * on when it ends.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using System.Xaml;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference = true makes the data contract serializer write each object once and refer back
    /// to it afterwards, so the cycles formed by child records pointing back to this party survive
    /// a round trip. The KnownType list names the types that may appear in the serialized graph
    /// through the navigation properties below.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Transaction))]
    [KnownType(typeof(Patient2ResponsibleParty))]
    [KnownType(typeof(OrthoBancLink))]
    [KnownType(typeof(Contract))]
    [KnownType(typeof(InsuranceDetail))]
    [KnownType(typeof(PaymentOnFile))]
    [KnownType(typeof(Thumbnail))]
    [KnownType(typeof(ResponsibleParty2Insurance))]
    [KnownType(typeof(AutoReceiptModel))]
    [KnownType(typeof(ContactDetail))]
    [KnownType(typeof(BulkPayment))]
    public class ResponsiblePartyModel : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is the key. It may change freely while tracking is off or while the object is still
        /// Added. Example: on a tracked object in any other state, setting Id from 12 to 13 throws,
        /// while setting it to 12 again does nothing because equal values return before the check.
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
                    // Even the key goes through OnPropertyChanged, so an accepted change on a
                    // non-Added object also moves its state to Modified.
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        /// <summary>
        /// Like every scalar property below, the setter returns early when the new value equals the
        /// stored one, so assigning the same date twice raises no event and does not mark the
        /// object Modified. Nullable comparison treats null and a value as different, so clearing a
        /// set date does count as a change.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> OperatorEntryDate
        {
            get { return _operatorEntryDate; }
            set
            {
                if (_operatorEntryDate != value)
                {
                    _operatorEntryDate = value;
                    OnPropertyChanged("OperatorEntryDate");
                }
            }
        }
        private Nullable<System.DateTime> _operatorEntryDate;
    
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
        public Nullable<System.DateTime> OperatorChangeDate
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
        private Nullable<System.DateTime> _operatorChangeDate;
    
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
        /// No navigation property is tied to this id here, so changing it touches only this field
        /// and the change event. Unlike ThumbnailId, no original value is recorded, and no related
        /// reference is dropped; the same holds for LateFeeId, rpRPUD1id, rpRXid and
        /// rpOBResponsibleID.
        /// </summary>
        [DataMember]
        public Nullable<int> EmployerId
        {
            get { return _employerId; }
            set
            {
                if (_employerId != value)
                {
                    _employerId = value;
                    OnPropertyChanged("EmployerId");
                }
            }
        }
        private Nullable<int> _employerId;
    
        [DataMember]
        public Nullable<int> LateFeeId
        {
            get { return _lateFeeId; }
            set
            {
                if (_lateFeeId != value)
                {
                    _lateFeeId = value;
                    OnPropertyChanged("LateFeeId");
                }
            }
        }
        private Nullable<int> _lateFeeId;
    
        [DataMember]
        public Nullable<int> rpRPUD1id
        {
            get { return _rpRPUD1id; }
            set
            {
                if (_rpRPUD1id != value)
                {
                    _rpRPUD1id = value;
                    OnPropertyChanged("rpRPUD1id");
                }
            }
        }
        private Nullable<int> _rpRPUD1id;
    
        /// <summary>
        /// For strings, != compares contents rather than references, so a different string instance
        /// with the same text is treated as unchanged and raises nothing.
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
        public string AddressLine1
        {
            get { return _addressLine1; }
            set
            {
                if (_addressLine1 != value)
                {
                    _addressLine1 = value;
                    OnPropertyChanged("AddressLine1");
                }
            }
        }
        private string _addressLine1;
    
        [DataMember]
        public string AddressLine2
        {
            get { return _addressLine2; }
            set
            {
                if (_addressLine2 != value)
                {
                    _addressLine2 = value;
                    OnPropertyChanged("AddressLine2");
                }
            }
        }
        private string _addressLine2;
    
        [DataMember]
        public string City
        {
            get { return _city; }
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
    
        [DataMember]
        public string State
        {
            get { return _state; }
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
    
        [DataMember]
        public string Zip
        {
            get { return _zip; }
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
    
        /// <summary>
        /// The setter stores the text exactly as given; no format or length is checked here.
        /// </summary>
        [DataMember]
        public string SocialSecurity
        {
            get { return _socialSecurity; }
            set
            {
                if (_socialSecurity != value)
                {
                    _socialSecurity = value;
                    OnPropertyChanged("SocialSecurity");
                }
            }
        }
        private string _socialSecurity;
    
        [DataMember]
        public string UserDefinedText1
        {
            get { return _userDefinedText1; }
            set
            {
                if (_userDefinedText1 != value)
                {
                    _userDefinedText1 = value;
                    OnPropertyChanged("UserDefinedText1");
                }
            }
        }
        private string _userDefinedText1;
    
        [DataMember]
        public Nullable<short> rpSendBills
        {
            get { return _rpSendBills; }
            set
            {
                if (_rpSendBills != value)
                {
                    _rpSendBills = value;
                    OnPropertyChanged("rpSendBills");
                }
            }
        }
        private Nullable<short> _rpSendBills;
    
        [DataMember]
        public Nullable<byte> rpOFP
        {
            get { return _rpOFP; }
            set
            {
                if (_rpOFP != value)
                {
                    _rpOFP = value;
                    OnPropertyChanged("rpOFP");
                }
            }
        }
        private Nullable<byte> _rpOFP;
    
        [DataMember]
        public string rpPassword
        {
            get { return _rpPassword; }
            set
            {
                if (_rpPassword != value)
                {
                    _rpPassword = value;
                    OnPropertyChanged("rpPassword");
                }
            }
        }
        private string _rpPassword;
    
        [DataMember]
        public Nullable<int> rpRXid
        {
            get { return _rpRXid; }
            set
            {
                if (_rpRXid != value)
                {
                    _rpRXid = value;
                    OnPropertyChanged("rpRXid");
                }
            }
        }
        private Nullable<int> _rpRXid;
    
        [DataMember]
        public Nullable<int> rpOBResponsibleID
        {
            get { return _rpOBResponsibleID; }
            set
            {
                if (_rpOBResponsibleID != value)
                {
                    _rpOBResponsibleID = value;
                    OnPropertyChanged("rpOBResponsibleID");
                }
            }
        }
        private Nullable<int> _rpOBResponsibleID;
    
        /// <summary>
        /// This is a non-nullable byte, so it is 0 on a new object and cannot be cleared to null.
        /// The type limits it to 0 through 255, and the setter adds no narrower check.
        /// </summary>
        [DataMember]
        public byte rpPaymentDay
        {
            get { return _rpPaymentDay; }
            set
            {
                if (_rpPaymentDay != value)
                {
                    _rpPaymentDay = value;
                    OnPropertyChanged("rpPaymentDay");
                }
            }
        }
        private byte _rpPaymentDay;
    
        /// <summary>
        /// Unlike the plain scalar setters, this key is paired with the Thumbnail navigation
        /// property below. Changing it hands the old key to the tracker and drops a Thumbnail that
        /// no longer matches.
        /// </summary>
        [DataMember]
        public Nullable<int> ThumbnailId
        {
            get { return _thumbnailId; }
            set
            {
                if (_thumbnailId != value)
                {
                    // The old key is recorded before the field is overwritten and before the
                    // Thumbnail reference is dropped, and this happens whether or not the object
                    // is deserializing.
                    ChangeTracker.RecordOriginalValue("ThumbnailId", _thumbnailId);
                    // A Thumbnail whose Id differs from the new key is dropped so that the
                    // reference and the key cannot disagree. Example: with ThumbnailId 5 and a
                    // Thumbnail whose Id is 5, setting 7 runs the Thumbnail setter. That setter
                    // calls FixupThumbnail, which briefly sets ThumbnailId to null through this
                    // same setter and raises one extra change event. This call then stores 7. The
                    // check is skipped while deserializing, so the order in which members arrive
                    // cannot break the pair.
                    if (!IsDeserializing && Thumbnail != null && Thumbnail.Id != value)
                    {
                        Thumbnail = null;
                    }
                    _thumbnailId = value;
                    OnPropertyChanged("ThumbnailId");
                }
            }
        }
        private Nullable<int> _thumbnailId;
    
        [DataMember]
        public string Email
        {
            get { return _email; }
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
    
        [DataMember]
        public string Phone
        {
            get { return _phone; }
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
    
        [DataMember]
        public string WorkPhone
        {
            get { return _workPhone; }
            set
            {
                if (_workPhone != value)
                {
                    _workPhone = value;
                    OnPropertyChanged("WorkPhone");
                }
            }
        }
        private string _workPhone;
    
        [DataMember]
        public string CellPhone
        {
            get { return _cellPhone; }
            set
            {
                if (_cellPhone != value)
                {
                    _cellPhone = value;
                    OnPropertyChanged("CellPhone");
                }
            }
        }
        private string _cellPhone;
    
        /// <summary>
        /// FullName is stored on its own, not built from the name parts: setting FirstName,
        /// MiddleInitial or LastName leaves FullName as it was.
        /// </summary>
        [DataMember]
        public string FullName
        {
            get { return _fullName; }
            set
            {
                if (_fullName != value)
                {
                    _fullName = value;
                    OnPropertyChanged("FullName");
                }
            }
        }
        private string _fullName;
    
        /// <summary>
        /// A plain bool, so a new object starts at false and the property cannot hold an unknown
        /// state.
        /// </summary>
        [DataMember]
        public bool SignedInsuranceReleaseForm
        {
            get { return _signedInsuranceReleaseForm; }
            set
            {
                if (_signedInsuranceReleaseForm != value)
                {
                    _signedInsuranceReleaseForm = value;
                    OnPropertyChanged("SignedInsuranceReleaseForm");
                }
            }
        }
        private bool _signedInsuranceReleaseForm;
    
        /// <summary>
        /// Kept as a separate stored value; setting SocialSecurity does not update it, and setting
        /// this does not update SocialSecurity.
        /// </summary>
        [DataMember]
        public string rpSocialSecurityMasked
        {
            get { return _rpSocialSecurityMasked; }
            set
            {
                if (_rpSocialSecurityMasked != value)
                {
                    _rpSocialSecurityMasked = value;
                    OnPropertyChanged("rpSocialSecurityMasked");
                }
            }
        }
        private string _rpSocialSecurityMasked;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Reading never returns null. The first read creates an empty collection and subscribes
        /// FixupContracts, so items added through the returned collection get their back-reference
        /// set. Every collection property below follows this pattern with its own Fixup handler.
        /// </summary>
        [DataMember]
        public TrackableCollection<Contract> Contracts
        {
            get
            {
                if (_contracts == null)
                {
                    _contracts = new TrackableCollection<Contract>();
                    _contracts.CollectionChanged += FixupContracts;
                }
                return _contracts;
            }
            // Replacing the whole collection is only allowed while
            // ChangeTracker.ChangeTrackingEnabled is false; with tracking on, callers must use Add
            // and Remove instead. The handler moves from the old instance to the new one, so the
            // old collection stops fixing up its items. Items already in the new collection are
            // not fixed up, because the handler only sees later changes. Null is accepted, and the
            // next read then builds a fresh empty collection.
            set
            {
                if (!ReferenceEquals(_contracts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged -= FixupContracts;
                    }
                    _contracts = value;
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged += FixupContracts;
                    }
                    // OnNavigationPropertyChanged only raises PropertyChanged, so swapping a
                    // collection does not mark the object Modified the way a scalar change does.
                    OnNavigationPropertyChanged("Contracts");
                }
            }
        }
        private TrackableCollection<Contract> _contracts;
    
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
        private TrackableCollection<InsuranceDetail> _insuranceDetails;
    
        [DataMember]
        public TrackableCollection<PaymentOnFile> PaymentOnFiles
        {
            get
            {
                if (_paymentOnFiles == null)
                {
                    _paymentOnFiles = new TrackableCollection<PaymentOnFile>();
                    _paymentOnFiles.CollectionChanged += FixupPaymentOnFiles;
                }
                return _paymentOnFiles;
            }
            set
            {
                if (!ReferenceEquals(_paymentOnFiles, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_paymentOnFiles != null)
                    {
                        _paymentOnFiles.CollectionChanged -= FixupPaymentOnFiles;
                    }
                    _paymentOnFiles = value;
                    if (_paymentOnFiles != null)
                    {
                        _paymentOnFiles.CollectionChanged += FixupPaymentOnFiles;
                    }
                    OnNavigationPropertyChanged("PaymentOnFiles");
                }
            }
        }
        private TrackableCollection<PaymentOnFile> _paymentOnFiles;
    
        /// <summary>
        /// Setting the same reference again does nothing. For a new reference, the field is written
        /// first so that FixupThumbnail, which reads Thumbnail, sees the new value while receiving
        /// the old one as previousValue.
        /// </summary>
        [DataMember]
        public Thumbnail Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                if (!ReferenceEquals(_thumbnail, value))
                {
                    var previousValue = _thumbnail;
                    _thumbnail = value;
                    FixupThumbnail(previousValue);
                    OnNavigationPropertyChanged("Thumbnail");
                }
            }
        }
        private Thumbnail _thumbnail;
    
        /// <summary>
        /// Changes to this collection are recorded by FixupTranzactions under the literal key
        /// "Tranzactions", which matches the property name as spelled here.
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
        private TrackableCollection<Transaction> _tranzactions;
    
        /// <summary>
        /// Items here are linked back through their ResParty property by FixupPatient2ResParty.
        /// Like the other collections, this one cannot be replaced once tracking is on.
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
        private TrackableCollection<Patient2ResponsibleParty> _patient2ResParty;
    
        /// <summary>
        /// Items in this collection point back through ResponsibleParty rather than ResParty.
        /// ActiveResponsibleParty2Insurance reads this collection to build its filtered list.
        /// </summary>
        [DataMember]
        public TrackableCollection<ResponsibleParty2Insurance> ResponsibleParty2Insurance
        {
            get
            {
                if (_responsibleParty2Insurance == null)
                {
                    _responsibleParty2Insurance = new TrackableCollection<ResponsibleParty2Insurance>();
                    _responsibleParty2Insurance.CollectionChanged += FixupResponsibleParty2Insurance;
                }
                return _responsibleParty2Insurance;
            }
            set
            {
                if (!ReferenceEquals(_responsibleParty2Insurance, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_responsibleParty2Insurance != null)
                    {
                        _responsibleParty2Insurance.CollectionChanged -= FixupResponsibleParty2Insurance;
                    }
                    _responsibleParty2Insurance = value;
                    if (_responsibleParty2Insurance != null)
                    {
                        _responsibleParty2Insurance.CollectionChanged += FixupResponsibleParty2Insurance;
                    }
                    OnNavigationPropertyChanged("ResponsibleParty2Insurance");
                }
            }
        }
        private TrackableCollection<ResponsibleParty2Insurance> _responsibleParty2Insurance;
    
        [DataMember]
        public TrackableCollection<AutoReceiptModel> AutoReceipts
        {
            get
            {
                if (_autoReceipts == null)
                {
                    _autoReceipts = new TrackableCollection<AutoReceiptModel>();
                    _autoReceipts.CollectionChanged += FixupAutoReceipts;
                }
                return _autoReceipts;
            }
            set
            {
                if (!ReferenceEquals(_autoReceipts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_autoReceipts != null)
                    {
                        _autoReceipts.CollectionChanged -= FixupAutoReceipts;
                    }
                    _autoReceipts = value;
                    if (_autoReceipts != null)
                    {
                        _autoReceipts.CollectionChanged += FixupAutoReceipts;
                    }
                    OnNavigationPropertyChanged("AutoReceipts");
                }
            }
        }
        private TrackableCollection<AutoReceiptModel> _autoReceipts;
    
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
        private TrackableCollection<ContactDetail> _contactDetails;
    
        [DataMember]
        public TrackableCollection<BulkPayment> BulkPayments
        {
            get
            {
                if (_bulkPayments == null)
                {
                    _bulkPayments = new TrackableCollection<BulkPayment>();
                    _bulkPayments.CollectionChanged += FixupBulkPayments;
                }
                return _bulkPayments;
            }
            set
            {
                if (!ReferenceEquals(_bulkPayments, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_bulkPayments != null)
                    {
                        _bulkPayments.CollectionChanged -= FixupBulkPayments;
                    }
                    _bulkPayments = value;
                    if (_bulkPayments != null)
                    {
                        _bulkPayments.CollectionChanged += FixupBulkPayments;
                    }
                    OnNavigationPropertyChanged("BulkPayments");
                }
            }
        }
        private TrackableCollection<BulkPayment> _bulkPayments;
    
        [DataMember]
        public TrackableCollection<OrthoBancLink> OrthoBancLinks
        {
            get
            {
                if (_orthoBancLinks == null)
                {
                    _orthoBancLinks = new TrackableCollection<OrthoBancLink>();
                    _orthoBancLinks.CollectionChanged += FixupOrthoBancLinks;
                }
                return _orthoBancLinks;
            }
            set
            {
                if (!ReferenceEquals(_orthoBancLinks, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_orthoBancLinks != null)
                    {
                        _orthoBancLinks.CollectionChanged -= FixupOrthoBancLinks;
                    }
                    _orthoBancLinks = value;
                    if (_orthoBancLinks != null)
                    {
                        _orthoBancLinks.CollectionChanged += FixupOrthoBancLinks;
                    }
                    OnNavigationPropertyChanged("OrthoBancLinks");
                }
            }
        }
        private TrackableCollection<OrthoBancLink> _orthoBancLinks;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Added and Deleted are left as they are, so a new object stays Added and a deleted one
        /// stays Deleted; any other state becomes Modified. This runs even when change tracking is
        /// off. The state is changed before the event fires, so a PropertyChanged handler already
        /// sees Modified.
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
        /// Navigation changes only notify listeners. Their effect on tracking is recorded
        /// separately by the Fixup methods through RecordOriginalValue and the collection records.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// Subscribers are kept in the private event below, which is not a data member. Handlers
        /// are therefore not serialized, and a deserialized copy starts with none attached.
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
        
        #endregion
    
        /// <summary>
        /// Created lazily on first access, so every setter and OnPropertyChanged can use
        /// ChangeTracker on a new object without setup. Both the getter and the setter keep
        /// HandleObjectStateChanging attached only to the current tracker, so a replaced tracker no
        /// longer clears this object's links. As a data member, the tracker's state and records
        /// travel with the object.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        { get{
            if(_changeTracker==null)
           {
              _changeTracker = new ObjectChangeTracker();
              _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
           }
           return _changeTracker;}
           set
           {
            // The handler is detached from the outgoing tracker first. Assigning the same tracker
            // again just detaches and reattaches it, and assigning null leaves none, so the next
            // read builds a fresh tracker.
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
        /// Runs on the tracker's ObjectStateChanging event. Only a move to Deleted acts: it cuts
        /// every link from this party through ClearNavigationProperties, so a deleted party does
        /// not stay attached to related records. All other state moves are ignored.
        /// </summary>
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }   
        }
    
        /// <summary>
        /// True only between the serializer's OnDeserializing and OnDeserialized callbacks. The
        /// ThumbnailId setter and every Fixup method check it so that the incoming graph is left
        /// exactly as it was sent.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
    
        /// <summary>
        /// Runs after this object's members have been read. Turning tracking on here means later
        /// edits are recorded, and the collection setters start throwing, so after deserialization
        /// the collections can only be changed item by item.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Reading each property first creates any collection that was not yet built, so no call
        /// meets a null collection. Each collection is emptied through Clear, and whatever
        /// notification it raises goes to its Fixup handler, which detaches and records only the
        /// items listed in OldItems. Thumbnail is cleared through its setter, which runs
        /// FixupThumbnail and sets ThumbnailId to null. The method is virtual, so a subclass can
        /// clear more.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Contracts.Clear();
            InsuranceDetails.Clear();
            PaymentOnFiles.Clear();
            Thumbnail = null;
            Tranzactions.Clear();
            Patient2ResParty.Clear();
            ResponsibleParty2Insurance.Clear();
            AutoReceipts.Clear();
            ContactDetails.Clear();
            BulkPayments.Clear();
            OrthoBancLinks.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Keeps both sides of the thumbnail link and the ThumbnailId key in line after the
        /// Thumbnail setter has stored the new reference. When skipKeys is true, ThumbnailId is
        /// left alone on a null Thumbnail; the one call shown passes the default, false.
        /// </summary>
        private void FixupThumbnail(Thumbnail previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            // The Contains check avoids a second removal when the old thumbnail's ResParties no
            // longer holds this party.
            if (previousValue != null && previousValue.ResParties.Contains(this))
            {
                previousValue.ResParties.Remove(this);
            }
        
            if (Thumbnail != null)
            {
                // Adding only when absent keeps this party listed once in the new thumbnail's
                // ResParties even if that side was updated first.
                if (!Thumbnail.ResParties.Contains(this))
                {
                    Thumbnail.ResParties.Add(this);
                }
                // Writes the key only when it differs. The ThumbnailId setter then finds matching
                // ids and does not clear the reference just assigned.
                if (ThumbnailId != Thumbnail.Id)
                {
                    ThumbnailId = Thumbnail.Id;
                }
            }
            else if (!skipKeys)
            {
                // Clearing the reference also clears the key, so after a null assignment
                // ThumbnailId does not still name the detached thumbnail.
                ThumbnailId = null;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the reference has returned to the thumbnail recorded as original, the entry
                // is removed and the link no longer counts as changed; otherwise previousValue is
                // recorded. Example: original A, then set to B records A, and setting back to A
                // finds A recorded and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Thumbnail")
                    && ((Thumbnail)ChangeTracker.OriginalValues["Thumbnail"]) == Thumbnail)
                {
                    ChangeTracker.OriginalValues.Remove("Thumbnail");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Thumbnail", previousValue);
                }
                // A thumbnail attached to a tracked party is made tracked too, so its own later
                // edits are recorded.
                if (Thumbnail != null && !Thumbnail.ChangeTracker.ChangeTrackingEnabled)
                {
                    Thumbnail.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Runs on every CollectionChanged of Contracts. New items get ResParty set to this party.
        /// While this party is tracked, each new item also starts tracking if it has not yet, and
        /// it is recorded as an addition under "Contracts". A Replace carries both lists, and the
        /// new items are handled before the old ones.
        /// </summary>
        private void FixupContracts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (e.NewItems != null)
            {
                foreach (Contract item in e.NewItems)
                {
                    item.ResParty = this;
                    // With tracking off, the back-reference is still set, but the child is not
                    // made to track and nothing is recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Contracts", item);
                    }
                }
            }
        
            if (e.OldItems != null)
            {
                foreach (Contract item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so an item that
                    // already belongs to another party keeps its new owner.
                    if (ReferenceEquals(item.ResParty, this))
                    {
                        item.ResParty = null;
                    }
                    // A removal is recorded even when the item's back-reference had already moved
                    // away, so the tracker still knows it left this collection.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Contracts", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupContracts, except that the back-reference on each InsuranceDetail is
        /// ResponsibleParty and the record key is "InsuranceDetails".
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
                    item.ResponsibleParty = this;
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
                    if (ReferenceEquals(item.ResponsibleParty, this))
                    {
                        item.ResponsibleParty = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceDetails", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for PaymentOnFile items through ResParty, recorded under "PaymentOnFiles".
        /// The foreach casts each entry, so every listed item must be a PaymentOnFile.
        /// </summary>
        private void FixupPaymentOnFiles(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (e.NewItems != null)
            {
                foreach (PaymentOnFile item in e.NewItems)
                {
                    item.ResParty = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PaymentOnFiles", item);
                    }
                }
            }
        
            if (e.OldItems != null)
            {
                foreach (PaymentOnFile item in e.OldItems)
                {
                    if (ReferenceEquals(item.ResParty, this))
                    {
                        item.ResParty = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PaymentOnFiles", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for Transaction items, recorded under the literal key "Tranzactions". The key
        /// is written out as a string, so renaming the property would leave it unchanged.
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
                    item.ResParty = this;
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
                    if (ReferenceEquals(item.ResParty, this))
                    {
                        item.ResParty = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for Patient2ResponsibleParty link items through ResParty, recorded under
        /// "Patient2ResParty".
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
                    item.ResParty = this;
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
                    if (ReferenceEquals(item.ResParty, this))
                    {
                        item.ResParty = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patient2ResParty", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps, but the back-reference on each link is ResponsibleParty, matching
        /// FixupInsuranceDetails rather than the ResParty used elsewhere. Changes are recorded
        /// under "ResponsibleParty2Insurance".
        /// </summary>
        private void FixupResponsibleParty2Insurance(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (e.NewItems != null)
            {
                foreach (ResponsibleParty2Insurance item in e.NewItems)
                {
                    item.ResponsibleParty = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ResponsibleParty2Insurance", item);
                    }
                }
            }
        
            if (e.OldItems != null)
            {
                foreach (ResponsibleParty2Insurance item in e.OldItems)
                {
                    if (ReferenceEquals(item.ResponsibleParty, this))
                    {
                        item.ResponsibleParty = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ResponsibleParty2Insurance", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for AutoReceiptModel items through ResParty, recorded under "AutoReceipts".
        /// Like every Fixup handler, it returns at once while deserializing.
        /// </summary>
        private void FixupAutoReceipts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (e.NewItems != null)
            {
                foreach (AutoReceiptModel item in e.NewItems)
                {
                    item.ResParty = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("AutoReceipts", item);
                    }
                }
            }
        
            if (e.OldItems != null)
            {
                foreach (AutoReceiptModel item in e.OldItems)
                {
                    if (ReferenceEquals(item.ResParty, this))
                    {
                        item.ResParty = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("AutoReceipts", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for ContactDetail items through ResParty, recorded under "ContactDetails".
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
                    item.ResParty = this;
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
                    if (ReferenceEquals(item.ResParty, this))
                    {
                        item.ResParty = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ContactDetails", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for BulkPayment items through ResParty, recorded under "BulkPayments".
        /// </summary>
        private void FixupBulkPayments(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (e.NewItems != null)
            {
                foreach (BulkPayment item in e.NewItems)
                {
                    item.ResParty = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("BulkPayments", item);
                    }
                }
            }
        
            if (e.OldItems != null)
            {
                foreach (BulkPayment item in e.OldItems)
                {
                    if (ReferenceEquals(item.ResParty, this))
                    {
                        item.ResParty = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("BulkPayments", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for OrthoBancLink items through ResParty, recorded under "OrthoBancLinks".
        /// Removals null the link's ResParty only if it still points to this party.
        /// </summary>
        private void FixupOrthoBancLinks(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (e.NewItems != null)
            {
                foreach (OrthoBancLink item in e.NewItems)
                {
                    item.ResParty = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrthoBancLinks", item);
                    }
                }
            }
        
            if (e.OldItems != null)
            {
                foreach (OrthoBancLink item in e.OldItems)
                {
                    if (ReferenceEquals(item.ResParty, this))
                    {
                        item.ResParty = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrthoBancLinks", item);
                    }
                }
            }
        }

        #endregion
        
        #region View Only Properties
        
        /// <summary>
        /// Builds a new list on every read from the links whose IsInactive is false, in collection
        /// order. An empty or all-inactive collection gives an empty list. The property has no
        /// DataMember, so it is not serialized, and adding to or removing from the returned list
        /// does not change ResponsibleParty2Insurance. Reading it creates the backing collection if
        /// none exists yet.
        /// </summary>
        public List<ResponsibleParty2Insurance> ActiveResponsibleParty2Insurance
        {
            get {
                List<ResponsibleParty2Insurance> list = new List<ResponsibleParty2Insurance>();
                // Copying the filtered query into a list runs it once at read time. Links
                // activated or deactivated later do not show up in a list already returned; a
                // fresh read is needed.
                foreach (ResponsibleParty2Insurance link in (from r in this.ResponsibleParty2Insurance where !r.IsInactive select  r)){ list.Add(link);}
                   return list;
            }
        }

        #endregion
    
    }
}
