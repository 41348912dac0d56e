/*
 * Holds a professional's record as a serializable entity that tracks its own changes and keeps
 * both sides of each relationship consistent. Scalar setters do nothing when the value is
 * unchanged. Otherwise they store it, move the shared ObjectChangeTracker to Modified unless the
 * entity is Added or Deleted, and raise PropertyChanged. The two foreign-key setters also record
 * the original value and drop a loaded navigation whose Id no longer matches. The two reference
 * navigations and the six collection navigations pass through Fixup methods, which set the other
 * entity's back-reference, start tracking newly related entities and record original values,
 * additions and removals in the tracker. While DataContract deserialization runs, IsDeserializing
 * suppresses these adjustments; afterwards tracking is switched on, and a later move to Deleted
 * clears every navigation property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference = true makes DataContractSerializer write each object once and refer back to it
    /// afterwards. This lets the two-way links built by the fixups (this entity inside
    /// ProfessionalType.Professionals, Thumbnail.Professionals and so on) round-trip without
    /// endless recursion. The KnownType list names every related entity type reachable from the
    /// navigation properties below.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ContactDetail))]
    [KnownType(typeof(Professional2Professional))]
    [KnownType(typeof(ProfessionalType))]
    [KnownType(typeof(Thumbnail))]
    [KnownType(typeof(Professional2Notepad))]
    [KnownType(typeof(Patient2Professional))]
    [KnownType(typeof(Referral))]
    public class Professional: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key of the entity. Once tracking is on, the key may change only while the entity is
        /// Added. For example, a tracked, Unchanged professional with Id 5 throws when set to 6,
        /// while the same change on an untracked or Added instance is stored and reported.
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
                    // Even a permitted key change goes through OnPropertyChanged, so an untracked
                    // Unchanged instance still ends up Modified.
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        [DataMember]
        public System.DateTime OperatorEntryDate
        {
            get { return _operatorEntryDate; }
            set
            {
                // Assigning the value already held is a no-op, with no state change and no
                // PropertyChanged event; every scalar setter in this class has this guard.
                if (_operatorEntryDate != value)
                {
                    _operatorEntryDate = value;
                    OnPropertyChanged("OperatorEntryDate");
                }
            }
        }
        private System.DateTime _operatorEntryDate;
    
        [DataMember]
        public Nullable<int> OperatorEntryId
        {
            get { return _operatorEntryId; }
            set
            {
                // The Nullable comparison is lifted: null against null counts as equal and does
                // nothing, while null to 3 or 3 to null counts as a change.
                if (_operatorEntryId != value)
                {
                    _operatorEntryId = value;
                    OnPropertyChanged("OperatorEntryId");
                }
            }
        }
        private Nullable<int> _operatorEntryId;
    
        [DataMember]
        public System.DateTime OperatorChangeDate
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
        private System.DateTime _operatorChangeDate;
    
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
    
        [DataMember]
        public string Title
        {
            get { return _title; }
            set
            {
                // String != compares contents, not references, so assigning an equal string built
                // elsewhere does not mark the entity Modified; null and the empty string count as
                // different values here.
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
    
        [DataMember]
        public string Spouse
        {
            get { return _spouse; }
            set
            {
                if (_spouse != value)
                {
                    _spouse = value;
                    OnPropertyChanged("Spouse");
                }
            }
        }
        private string _spouse;
    
        [DataMember]
        public Nullable<System.DateTime> Birthdate
        {
            get { return _birthdate; }
            set
            {
                if (_birthdate != value)
                {
                    _birthdate = value;
                    OnPropertyChanged("Birthdate");
                }
            }
        }
        private Nullable<System.DateTime> _birthdate;
    
        [DataMember]
        public byte Inactive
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
        private byte _inactive;
    
        [DataMember]
        public string UserDefText1
        {
            get { return _userDefText1; }
            set
            {
                if (_userDefText1 != value)
                {
                    _userDefText1 = value;
                    OnPropertyChanged("UserDefText1");
                }
            }
        }
        private string _userDefText1;
    
        [DataMember]
        public string UserDefText2
        {
            get { return _userDefText2; }
            set
            {
                if (_userDefText2 != value)
                {
                    _userDefText2 = value;
                    OnPropertyChanged("UserDefText2");
                }
            }
        }
        private string _userDefText2;
    
        [DataMember]
        public string UserDefText3
        {
            get { return _userDefText3; }
            set
            {
                if (_userDefText3 != value)
                {
                    _userDefText3 = value;
                    OnPropertyChanged("UserDefText3");
                }
            }
        }
        private string _userDefText3;
    
        [DataMember]
        public string UserDefText4
        {
            get { return _userDefText4; }
            set
            {
                if (_userDefText4 != value)
                {
                    _userDefText4 = value;
                    OnPropertyChanged("UserDefText4");
                }
            }
        }
        private string _userDefText4;
    
        [DataMember]
        public string UserDefText5
        {
            get { return _userDefText5; }
            set
            {
                if (_userDefText5 != value)
                {
                    _userDefText5 = value;
                    OnPropertyChanged("UserDefText5");
                }
            }
        }
        private string _userDefText5;
    
        [DataMember]
        public string UserDefText6
        {
            get { return _userDefText6; }
            set
            {
                if (_userDefText6 != value)
                {
                    _userDefText6 = value;
                    OnPropertyChanged("UserDefText6");
                }
            }
        }
        private string _userDefText6;
    
        [DataMember]
        public string UserDefText7
        {
            get { return _userDefText7; }
            set
            {
                if (_userDefText7 != value)
                {
                    _userDefText7 = value;
                    OnPropertyChanged("UserDefText7");
                }
            }
        }
        private string _userDefText7;
    
        [DataMember]
        public string UserDefText8
        {
            get { return _userDefText8; }
            set
            {
                if (_userDefText8 != value)
                {
                    _userDefText8 = value;
                    OnPropertyChanged("UserDefText8");
                }
            }
        }
        private string _userDefText8;
    
        [DataMember]
        public string UserDefText9
        {
            get { return _userDefText9; }
            set
            {
                if (_userDefText9 != value)
                {
                    _userDefText9 = value;
                    OnPropertyChanged("UserDefText9");
                }
            }
        }
        private string _userDefText9;
    
        [DataMember]
        public string UserDefText10
        {
            get { return _userDefText10; }
            set
            {
                if (_userDefText10 != value)
                {
                    _userDefText10 = value;
                    OnPropertyChanged("UserDefText10");
                }
            }
        }
        private string _userDefText10;
    
        [DataMember]
        public Nullable<System.DateTime> UserDefDate1
        {
            get { return _userDefDate1; }
            set
            {
                if (_userDefDate1 != value)
                {
                    _userDefDate1 = value;
                    OnPropertyChanged("UserDefDate1");
                }
            }
        }
        private Nullable<System.DateTime> _userDefDate1;
    
        [DataMember]
        public Nullable<System.DateTime> UserDefDate2
        {
            get { return _userDefDate2; }
            set
            {
                if (_userDefDate2 != value)
                {
                    _userDefDate2 = value;
                    OnPropertyChanged("UserDefDate2");
                }
            }
        }
        private Nullable<System.DateTime> _userDefDate2;
    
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
        public string PracticeName
        {
            get { return _practiceName; }
            set
            {
                if (_practiceName != value)
                {
                    _practiceName = value;
                    OnPropertyChanged("PracticeName");
                }
            }
        }
        private string _practiceName;
    
        /// <summary>
        /// Foreign key for ProfessionalType. The old key is handed to RecordOriginalValue before
        /// anything else changes, and a loaded ProfessionalType whose Id differs from the new key
        /// is dropped so that key and reference cannot name different rows.
        /// </summary>
        [DataMember]
        public int ProfessionalTypeId
        {
            get { return _professionalTypeId; }
            set
            {
                if (_professionalTypeId != value)
                {
                    ChangeTracker.RecordOriginalValue("ProfessionalTypeId", _professionalTypeId);
                    // During deserialization the reference and the key may be filled in either
                    // order, so the mismatch check is skipped and only the key is stored.
                    if (!IsDeserializing)
                    {
                        if (ProfessionalType != null && ProfessionalType.Id != value)
                        {
                            // Clearing the reference runs FixupProfessionalType, which takes this
                            // entity out of the old type's Professionals and has no branch that
                            // resets the key, so the assignment below still stores value. Example:
                            // key 2 with type #2 loaded, set to 4: type #2 is unlinked, the key
                            // becomes 4, and ProfessionalType stays null until assigned again.
                            ProfessionalType = null;
                        }
                    }
                    _professionalTypeId = value;
                    OnPropertyChanged("ProfessionalTypeId");
                }
            }
        }
        private int _professionalTypeId;
    
        [DataMember]
        public string ListName
        {
            get { return _listName; }
            set
            {
                if (_listName != value)
                {
                    _listName = value;
                    OnPropertyChanged("ListName");
                }
            }
        }
        private string _listName;
    
        /// <summary>
        /// ListName and FullName are stored exactly as given; nothing here composes them from
        /// Title, FirstName, MiddleInitial or LastName, so editing those parts leaves these two
        /// unchanged.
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
        /// Optional foreign key for Thumbnail, handled like ProfessionalTypeId: the original is
        /// recorded first, then a loaded Thumbnail whose Id differs from the new key is dropped.
        /// </summary>
        [DataMember]
        public Nullable<int> ThumbnailId
        {
            get { return _thumbnailId; }
            set
            {
                if (_thumbnailId != value)
                {
                    ChangeTracker.RecordOriginalValue("ThumbnailId", _thumbnailId);
                    if (!IsDeserializing)
                    {
                        if (Thumbnail != null && Thumbnail.Id != value)
                        {
                            // Unlike the ProfessionalType case, FixupThumbnail here sees Thumbnail
                            // null and sets ThumbnailId to null while the field still holds the
                            // old key, which records and notifies that null. The assignment below
                            // then stores value, so the final key is the one passed in.
                            Thumbnail = null;
                        }
                    }
                    _thumbnailId = value;
                    OnPropertyChanged("ThumbnailId");
                }
            }
        }
        private Nullable<int> _thumbnailId;
    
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

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Created on first read with FixupContactDetails attached, so reading never returns null
        /// and adds and removes on the returned collection reach the fixup.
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
                    // Replacing the whole collection is refused while tracking is on, because
                    // items arriving this way raise no CollectionChanged and so skip the fixup
                    // that sets their back-reference and records the addition.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the discarded collection to the new one, so later
                    // edits to the old collection no longer touch this entity.
                    if (_contactDetails != null)
                    {
                        _contactDetails.CollectionChanged -= FixupContactDetails;
                    }
                    _contactDetails = value;
                    if (_contactDetails != null)
                    {
                        _contactDetails.CollectionChanged += FixupContactDetails;
                    }
                    // Navigation changes only notify listeners and, unlike scalar changes, do not
                    // move the entity to Modified; added and removed items are recorded through
                    // the tracker by the fixups instead.
                    OnNavigationPropertyChanged("ContactDetails");
                }
            }
        }
        private TrackableCollection<ContactDetail> _contactDetails;
    
        /// <summary>
        /// Reference navigation. The field is assigned before FixupProfessionalType runs because
        /// the fixup reads the new value through this property and receives only the old value as
        /// its argument.
        /// </summary>
        [DataMember]
        public ProfessionalType ProfessionalType
        {
            get { return _professionalType; }
            set
            {
                if (!ReferenceEquals(_professionalType, value))
                {
                    var previousValue = _professionalType;
                    _professionalType = value;
                    FixupProfessionalType(previousValue);
                    OnNavigationPropertyChanged("ProfessionalType");
                }
            }
        }
        private ProfessionalType _professionalType;
    
        /// <summary>
        /// Same shape as ProfessionalType, except that FixupThumbnail also sets ThumbnailId to null
        /// when the reference is cleared.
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
        /// Like ContactDetails, but each item's HandleCascadeDelete is also subscribed to this
        /// entity's ObjectStateChanging event.
        /// </summary>
        [DataMember]
        public TrackableCollection<Professional2Notepad> Professional2Notepad
        {
            get
            {
                if (_professional2Notepad == null)
                {
                    _professional2Notepad = new TrackableCollection<Professional2Notepad>();
                    _professional2Notepad.CollectionChanged += FixupProfessional2Notepad;
                }
                return _professional2Notepad;
            }
            set
            {
                if (!ReferenceEquals(_professional2Notepad, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_professional2Notepad != null)
                    {
                        _professional2Notepad.CollectionChanged -= FixupProfessional2Notepad;
                        // Items of the replaced collection stop receiving this entity's state
                        // changes and items of the new one start, so the subscriptions follow
                        // whichever rows the collection now holds.
                        foreach (var item in _professional2Notepad)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _professional2Notepad = value;
                    if (_professional2Notepad != null)
                    {
                        _professional2Notepad.CollectionChanged += FixupProfessional2Notepad;
                        foreach (var item in _professional2Notepad)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Professional2Notepad");
                }
            }
        }
        private TrackableCollection<Professional2Notepad> _professional2Notepad;
    
        /// <summary>
        /// Same lazy creation, replacement rule and HandleCascadeDelete wiring as
        /// Professional2Notepad.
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
        private TrackableCollection<Patient2Professional> _patient2Professional;
    
        /// <summary>
        /// Referrals, like ContactDetails and both Professional2Professional collections, gets no
        /// HandleCascadeDelete wiring; removing a referral only detaches it.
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
        private TrackableCollection<Referral> _referrals;
    
        /// <summary>
        /// The link entity has two ends; this collection holds the rows whose Professional end is
        /// this entity, and FixupProfessional2Professional keeps that end set.
        /// </summary>
        [DataMember]
        public TrackableCollection<Professional2Professional> Professional2Professional
        {
            get
            {
                if (_professional2Professional == null)
                {
                    _professional2Professional = new TrackableCollection<Professional2Professional>();
                    _professional2Professional.CollectionChanged += FixupProfessional2Professional;
                }
                return _professional2Professional;
            }
            set
            {
                if (!ReferenceEquals(_professional2Professional, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_professional2Professional != null)
                    {
                        _professional2Professional.CollectionChanged -= FixupProfessional2Professional;
                    }
                    _professional2Professional = value;
                    if (_professional2Professional != null)
                    {
                        _professional2Professional.CollectionChanged += FixupProfessional2Professional;
                    }
                    OnNavigationPropertyChanged("Professional2Professional");
                }
            }
        }
        private TrackableCollection<Professional2Professional> _professional2Professional;
    
        /// <summary>
        /// Second collection of the same link type, holding the rows whose Professional1 end is
        /// this entity; its fixup sets Professional1 instead of Professional.
        /// </summary>
        [DataMember]
        public TrackableCollection<Professional2Professional> Professional2Professional1
        {
            get
            {
                if (_professional2Professional1 == null)
                {
                    _professional2Professional1 = new TrackableCollection<Professional2Professional>();
                    _professional2Professional1.CollectionChanged += FixupProfessional2Professional1;
                }
                return _professional2Professional1;
            }
            set
            {
                if (!ReferenceEquals(_professional2Professional1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_professional2Professional1 != null)
                    {
                        _professional2Professional1.CollectionChanged -= FixupProfessional2Professional1;
                    }
                    _professional2Professional1 = value;
                    if (_professional2Professional1 != null)
                    {
                        _professional2Professional1.CollectionChanged += FixupProfessional2Professional1;
                    }
                    OnNavigationPropertyChanged("Professional2Professional1");
                }
            }
        }
        private TrackableCollection<Professional2Professional> _professional2Professional1;
    
        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Called by every scalar setter after the value is stored. Unchanged or Modified becomes
        /// Modified, while Added and Deleted are left as they are.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                // This assignment does not check ChangeTrackingEnabled, so edits to an untracked
                // Unchanged instance still leave it Modified.
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Raises PropertyChanged only; relationship edits are recorded by the fixup methods rather
        /// than by a state change.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Backing delegate for the explicit PropertyChanged accessors below; both raise methods
        /// test it for null, so nothing is raised when no one is listening.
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
        /// Created lazily on first access, so every setter that reads ChangeTracker gets one. The
        /// entity's own HandleObjectStateChanging is attached to whichever tracker is current.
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
                // Replacing the tracker, for example when the serializer assigns the deserialized
                // one, moves the delete handler so only the new tracker drives
                // ClearNavigationProperties.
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
    
        /// <summary>
        /// Only a transition to Deleted matters here: all relationships are then detached so
        /// related entities stop referring to this one. Other transitions are ignored.
        /// </summary>
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        /// <summary>
        /// True only between OnDeserializing and OnDeserialized. Setters and fixups read it so they
        /// do not rewire relationships while the serializer is still filling members in its own
        /// order.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// DataContractSerializer calls this before it assigns any member of the instance.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Once the graph is complete the flag drops and tracking is switched on, so a
            // deserialized entity records changes from here without a further call.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        /// <summary>
        /// Reference navigations are set to null, which runs FixupProfessionalType and
        /// FixupThumbnail and so also clears ThumbnailId. Each collection is emptied through Clear
        /// on the existing instance rather than replaced, since the collection setters refuse
        /// replacement while tracking is on.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            ContactDetails.Clear();
            ProfessionalType = null;
            Thumbnail = null;
            Professional2Notepad.Clear();
            Patient2Professional.Clear();
            Referrals.Clear();
            Professional2Professional.Clear();
            Professional2Professional1.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Keeps both ends and the key in step after the ProfessionalType reference changes. This
        /// entity leaves the old type's Professionals and joins the new one's, where Contains
        /// prevents a duplicate if that side already added it. ProfessionalTypeId is then copied
        /// from the new type.
        /// </summary>
        private void FixupProfessionalType(ProfessionalType previousValue)
        {
            // While deserializing nothing is adjusted; both ends and the key are taken as the
            // stream supplies them.
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Professionals.Contains(this))
            {
                previousValue.Professionals.Remove(this);
            }
    
            if (ProfessionalType != null)
            {
                if (!ProfessionalType.Professionals.Contains(this))
                {
                    ProfessionalType.Professionals.Add(this);
                }
                if (ProfessionalTypeId != ProfessionalType.Id)
                {
                    // Setting the key re-enters the ProfessionalTypeId setter, whose mismatch
                    // check finds ProfessionalType.Id equal to the new key and so keeps the
                    // reference in place.
                    ProfessionalTypeId = ProfessionalType.Id;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original for ProfessionalType is the reference just assigned, the
                // edit has been undone and the entry is dropped; otherwise the previous reference
                // goes to RecordOriginalValue. Example: A to B passes A; B back to A then finds A
                // under the key and removes it.
                if (ChangeTracker.OriginalValues.ContainsKey("ProfessionalType")
                    && (ChangeTracker.OriginalValues["ProfessionalType"] == ProfessionalType))
                {
                    ChangeTracker.OriginalValues.Remove("ProfessionalType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ProfessionalType", previousValue);
                }
                // A newly linked type that is not tracking yet is made to start, so its own edits
                // are recorded alongside this entity's.
                if (ProfessionalType != null && !ProfessionalType.ChangeTracker.ChangeTrackingEnabled)
                {
                    ProfessionalType.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupProfessionalType for the optional Thumbnail. With skipKeys at its
        /// default of false, clearing the reference also sets ThumbnailId to null; passing true
        /// keeps the key.
        /// </summary>
        private void FixupThumbnail(Thumbnail previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Professionals.Contains(this))
            {
                previousValue.Professionals.Remove(this);
            }
    
            if (Thumbnail != null)
            {
                if (!Thumbnail.Professionals.Contains(this))
                {
                    Thumbnail.Professionals.Add(this);
                }
                if (ThumbnailId != Thumbnail.Id)
                {
                    ThumbnailId = Thumbnail.Id;
                }
            }
            else if (!skipKeys)
            {
                ThumbnailId = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Thumbnail")
                    && (ChangeTracker.OriginalValues["Thumbnail"] == Thumbnail))
                {
                    ChangeTracker.OriginalValues.Remove("Thumbnail");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Thumbnail", previousValue);
                }
                if (Thumbnail != null && !Thumbnail.ChangeTracker.ChangeTrackingEnabled)
                {
                    Thumbnail.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// CollectionChanged handler for ContactDetails. Added items are handled before removed
        /// ones, so a Replace event carrying both lists is processed as an addition followed by a
        /// removal.
        /// </summary>
        private void FixupContactDetails(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ContactDetail item in e.NewItems)
                {
                    // Each added item is pointed back at this professional. If this entity is
                    // tracking, the item is made to track too and the addition is recorded.
                    item.Professional = this;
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
                    // A removed item loses its back-reference only if it still names this entity,
                    // since it may already have been assigned to another professional, and the
                    // removal is recorded when tracking is on.
                    if (ReferenceEquals(item.Professional, this))
                    {
                        item.Professional = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ContactDetails", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Differs from FixupContactDetails in two ways. Each added row subscribes
        /// HandleCascadeDelete to this entity's ObjectStateChanging whether or not tracking is on.
        /// Each removed row is, with tracking on, passed to MarkAsDeleted unless it is Added, and
        /// is then unsubscribed.
        /// </summary>
        private void FixupProfessional2Notepad(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Professional2Notepad item in e.NewItems)
                {
                    item.Professional = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Professional2Notepad", item);
                    }
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Professional2Notepad item in e.OldItems)
                {
                    if (ReferenceEquals(item.Professional, this))
                    {
                        item.Professional = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Professional2Notepad", item);
                        // Rows in any state other than Added get MarkAsDeleted when removed, so
                        // dropping a row from this collection under tracking does more than unlink
                        // it.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // After the row is unsubscribed, this entity's later state changes no longer
                    // reach it.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }
    
        /// <summary>
        /// Same add, subscribe, remove and MarkAsDeleted steps as FixupProfessional2Notepad,
        /// applied to Patient2Professional rows.
        /// </summary>
        private void FixupPatient2Professional(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Patient2Professional item in e.NewItems)
                {
                    item.Professional = this;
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
                    if (ReferenceEquals(item.Professional, this))
                    {
                        item.Professional = null;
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
        /// Same steps as FixupContactDetails: removed referrals are detached and recorded, but
        /// MarkAsDeleted is never called on them.
        /// </summary>
        private void FixupReferrals(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Referral item in e.NewItems)
                {
                    item.Professional = this;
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
                    if (ReferenceEquals(item.Professional, this))
                    {
                        item.Professional = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Referrals", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Maintains the Professional end of each link row with the same steps as
        /// FixupContactDetails.
        /// </summary>
        private void FixupProfessional2Professional(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Professional2Professional item in e.NewItems)
                {
                    item.Professional = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Professional2Professional", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Professional2Professional item in e.OldItems)
                {
                    if (ReferenceEquals(item.Professional, this))
                    {
                        item.Professional = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Professional2Professional", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Mirror of FixupProfessional2Professional for the Professional1 end. A removed row is
        /// detached only if Professional1 still names this entity, so a row whose Professional1 was
        /// already reassigned keeps its new owner.
        /// </summary>
        private void FixupProfessional2Professional1(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Professional2Professional item in e.NewItems)
                {
                    item.Professional1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Professional2Professional1", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Professional2Professional item in e.OldItems)
                {
                    if (ReferenceEquals(item.Professional1, this))
                    {
                        item.Professional1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Professional2Professional1", item);
                    }
                }
            }
        }

        #endregion

    }
}
