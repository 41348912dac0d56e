/*
 * Defines Operator, a serializable entity that holds one record's scalar fields, two single
 * references (Thumbnail and Security) and twelve child collections, and keeps both ends of every
 * link consistent while it reports changes. Scalar setters go through OnPropertyChanged, which
 * raises PropertyChanged and moves ChangeTracker.State to Modified unless the entity is Added or
 * Deleted. Assigning Thumbnail or Security runs a fixup method that updates the other object's
 * Operators collection and the matching key (opTHMid or opSEid). Adding to or removing from a
 * child collection runs a CollectionChanged handler that sets or clears the child's back reference
 * and, when tracking is on, records the change. While DataContractSerializer fills the object,
 * IsDeserializing suppresses these fixups; OnDeserializedMethod then turns tracking on, and a
 * later move to the Deleted state tears down every navigation link.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Operator carries change tracking through IObjectWithChangeTracker and notifications through
    /// INotifyPropertyChanged. The KnownType attributes register each related entity type with
    /// DataContractSerializer for this contract. The list matches, one for one, the element and
    /// reference types of the navigation properties below, so a new navigation type would normally
    /// get an entry here as well.
    /// </summary>
    [KnownType(typeof(InsuranceElectronicLog))]
    [DataContract(IsReference=true)]
    [KnownType(typeof(PatientRewardCard))]
    [KnownType(typeof(PatientRewardTracking))]
    [KnownType(typeof(PatientRewardPrizeRequest))]
    [KnownType(typeof(HRVacationAccrual))]
    [KnownType(typeof(HRVacationStartingPoint))]
    [KnownType(typeof(Security))]
    [KnownType(typeof(PaymentOnFile))]
    [KnownType(typeof(EventLog))]
    [KnownType(typeof(TreatmentFeeTotalAdjustmentDetail))]
    [KnownType(typeof(TransactionReportLog))]
    [KnownType(typeof(Thumbnail))]
    [KnownType(typeof(WorkflowTimeTrigger))]
    public class Operator : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key of the entity. Once tracking is enabled and the state is anything but Added,
        /// changing it throws InvalidOperationException. For example, a deserialized Operator in a
        /// non-Added state with Id 7 cannot be set to 8, while one still in the Added state can.
        /// Assigning the current value never throws, because the inequality test comes before the
        /// guard.
        /// </summary>
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Key changes pass in only two cases: tracking is off, as it is during
                    // deserialization until OnDeserializedMethod runs, or the state is Added.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    // This goes through OnPropertyChanged like any scalar. On an Added entity the
                    // state therefore stays Added, and only listeners are told.
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        /// <summary>
        /// This is the scalar pattern that every property down to opIntegrationLogin follows,
        /// except opTHMid and opSEid. An equal value is ignored, so re-assigning the current value
        /// neither raises PropertyChanged nor marks the entity Modified. String inequality here is
        /// ordinal and case-sensitive: "smith" to "Smith" counts as a change, and null and ""
        /// differ from each other.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    // The field is written before OnPropertyChanged runs, so listeners that read
                    // Name inside their handler already see the new text.
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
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
        /// Held as a byte rather than a bool, so the setter stores any value from 0 to 255 and
        /// applies no range check of its own. Only a change of the numeric value raises
        /// notification, so a change from 1 to 2 counts as a change.
        /// </summary>
        [DataMember]
        public byte opInactive
        {
            get { return _opInactive; }
            set
            {
                if (_opInactive != value)
                {
                    _opInactive = value;
                    OnPropertyChanged("opInactive");
                }
            }
        }
        private byte _opInactive;
    
        [DataMember]
        public bool opLoggedIn
        {
            get { return _opLoggedIn; }
            set
            {
                if (_opLoggedIn != value)
                {
                    _opLoggedIn = value;
                    OnPropertyChanged("opLoggedIn");
                }
            }
        }
        private bool _opLoggedIn;
    
        /// <summary>
        /// Stores any int, negative values included. Nothing in this class writes it except this
        /// setter; it is never incremented here.
        /// </summary>
        [DataMember]
        public int opTotalLoggedIn
        {
            get { return _opTotalLoggedIn; }
            set
            {
                if (_opTotalLoggedIn != value)
                {
                    _opTotalLoggedIn = value;
                    OnPropertyChanged("opTotalLoggedIn");
                }
            }
        }
        private int _opTotalLoggedIn;
    
        /// <summary>
        /// Nullable comparison applies: null to null is no change, and null to a value or a value
        /// to null is a change. DateTime equality compares ticks only, so assigning the same
        /// instant with a different DateTimeKind counts as equal, and the stored Kind stays as it
        /// was.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> opHeartbeatTime
        {
            get { return _opHeartbeatTime; }
            set
            {
                if (_opHeartbeatTime != value)
                {
                    // The nullable value is copied into the field as a value type, so later
                    // changes to the caller's variable do not reach this entity.
                    _opHeartbeatTime = value;
                    OnPropertyChanged("opHeartbeatTime");
                }
            }
        }
        private Nullable<System.DateTime> _opHeartbeatTime;
    
        /// <summary>
        /// The name parts opFirstName, opMiddleInitial and opLastName are independent strings.
        /// Nothing here joins them with Name or Abbreviation or keeps them in agreement with each
        /// other, and opMiddleInitial has no length limit in this class.
        /// </summary>
        [DataMember]
        public string opFirstName
        {
            get { return _opFirstName; }
            set
            {
                if (_opFirstName != value)
                {
                    _opFirstName = value;
                    OnPropertyChanged("opFirstName");
                }
            }
        }
        private string _opFirstName;
    
        [DataMember]
        public string opMiddleInitial
        {
            get { return _opMiddleInitial; }
            set
            {
                if (_opMiddleInitial != value)
                {
                    _opMiddleInitial = value;
                    OnPropertyChanged("opMiddleInitial");
                }
            }
        }
        private string _opMiddleInitial;
    
        [DataMember]
        public string opLastName
        {
            get { return _opLastName; }
            set
            {
                if (_opLastName != value)
                {
                    _opLastName = value;
                    OnPropertyChanged("opLastName");
                }
            }
        }
        private string _opLastName;
    
        /// <summary>
        /// The address, phone and contact strings that follow are stored exactly as given. No
        /// trimming or format check happens in the setter, so " 12345" and "12345" are different
        /// values and switching between them marks the entity Modified.
        /// </summary>
        [DataMember]
        public string opAddr1
        {
            get { return _opAddr1; }
            set
            {
                if (_opAddr1 != value)
                {
                    _opAddr1 = value;
                    OnPropertyChanged("opAddr1");
                }
            }
        }
        private string _opAddr1;
    
        [DataMember]
        public string opAddr2
        {
            get { return _opAddr2; }
            set
            {
                if (_opAddr2 != value)
                {
                    _opAddr2 = value;
                    OnPropertyChanged("opAddr2");
                }
            }
        }
        private string _opAddr2;
    
        [DataMember]
        public string opCity
        {
            get { return _opCity; }
            set
            {
                if (_opCity != value)
                {
                    _opCity = value;
                    OnPropertyChanged("opCity");
                }
            }
        }
        private string _opCity;
    
        [DataMember]
        public string opState
        {
            get { return _opState; }
            set
            {
                if (_opState != value)
                {
                    _opState = value;
                    OnPropertyChanged("opState");
                }
            }
        }
        private string _opState;
    
        [DataMember]
        public string opZip
        {
            get { return _opZip; }
            set
            {
                if (_opZip != value)
                {
                    _opZip = value;
                    OnPropertyChanged("opZip");
                }
            }
        }
        private string _opZip;
    
        [DataMember]
        public string opPhoneHome
        {
            get { return _opPhoneHome; }
            set
            {
                if (_opPhoneHome != value)
                {
                    _opPhoneHome = value;
                    OnPropertyChanged("opPhoneHome");
                }
            }
        }
        private string _opPhoneHome;
    
        [DataMember]
        public string opPhoneCell
        {
            get { return _opPhoneCell; }
            set
            {
                if (_opPhoneCell != value)
                {
                    _opPhoneCell = value;
                    OnPropertyChanged("opPhoneCell");
                }
            }
        }
        private string _opPhoneCell;
    
        [DataMember]
        public string opNumber
        {
            get { return _opNumber; }
            set
            {
                if (_opNumber != value)
                {
                    _opNumber = value;
                    OnPropertyChanged("opNumber");
                }
            }
        }
        private string _opNumber;
    
        [DataMember]
        public string opEmail
        {
            get { return _opEmail; }
            set
            {
                if (_opEmail != value)
                {
                    _opEmail = value;
                    OnPropertyChanged("opEmail");
                }
            }
        }
        private string _opEmail;
    
        [DataMember]
        public string opSocialSecurity
        {
            get { return _opSocialSecurity; }
            set
            {
                if (_opSocialSecurity != value)
                {
                    _opSocialSecurity = value;
                    OnPropertyChanged("opSocialSecurity");
                }
            }
        }
        private string _opSocialSecurity;
    
        /// <summary>
        /// The three dates opBirthDate, opStartDate and opEndDate are independent. The setters do
        /// not compare them, so an opEndDate earlier than opStartDate is stored as given.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> opBirthDate
        {
            get { return _opBirthDate; }
            set
            {
                if (_opBirthDate != value)
                {
                    _opBirthDate = value;
                    OnPropertyChanged("opBirthDate");
                }
            }
        }
        private Nullable<System.DateTime> _opBirthDate;
    
        [DataMember]
        public Nullable<System.DateTime> opStartDate
        {
            get { return _opStartDate; }
            set
            {
                if (_opStartDate != value)
                {
                    _opStartDate = value;
                    OnPropertyChanged("opStartDate");
                }
            }
        }
        private Nullable<System.DateTime> _opStartDate;
    
        /// <summary>
        /// Clearing the end date to null is a change only when it held a value. Null to null leaves
        /// the state alone.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> opEndDate
        {
            get { return _opEndDate; }
            set
            {
                if (_opEndDate != value)
                {
                    _opEndDate = value;
                    OnPropertyChanged("opEndDate");
                }
            }
        }
        private Nullable<System.DateTime> _opEndDate;
    
        [DataMember]
        public string opTitle
        {
            get { return _opTitle; }
            set
            {
                if (_opTitle != value)
                {
                    _opTitle = value;
                    OnPropertyChanged("opTitle");
                }
            }
        }
        private string _opTitle;
    
        [DataMember]
        public string opGender
        {
            get { return _opGender; }
            set
            {
                if (_opGender != value)
                {
                    _opGender = value;
                    OnPropertyChanged("opGender");
                }
            }
        }
        private string _opGender;
    
        [DataMember]
        public string opOffice
        {
            get { return _opOffice; }
            set
            {
                if (_opOffice != value)
                {
                    _opOffice = value;
                    OnPropertyChanged("opOffice");
                }
            }
        }
        private string _opOffice;
    
        [DataMember]
        public string opContact
        {
            get { return _opContact; }
            set
            {
                if (_opContact != value)
                {
                    _opContact = value;
                    OnPropertyChanged("opContact");
                }
            }
        }
        private string _opContact;
    
        [DataMember]
        public string opContactRelationship
        {
            get { return _opContactRelationship; }
            set
            {
                if (_opContactRelationship != value)
                {
                    _opContactRelationship = value;
                    OnPropertyChanged("opContactRelationship");
                }
            }
        }
        private string _opContactRelationship;
    
        [DataMember]
        public string opContactPhone
        {
            get { return _opContactPhone; }
            set
            {
                if (_opContactPhone != value)
                {
                    _opContactPhone = value;
                    OnPropertyChanged("opContactPhone");
                }
            }
        }
        private string _opContactPhone;
    
        [DataMember]
        public string opPhysician
        {
            get { return _opPhysician; }
            set
            {
                if (_opPhysician != value)
                {
                    _opPhysician = value;
                    OnPropertyChanged("opPhysician");
                }
            }
        }
        private string _opPhysician;
    
        [DataMember]
        public string opPhysicianPhone
        {
            get { return _opPhysicianPhone; }
            set
            {
                if (_opPhysicianPhone != value)
                {
                    _opPhysicianPhone = value;
                    OnPropertyChanged("opPhysicianPhone");
                }
            }
        }
        private string _opPhysicianPhone;
    
        [DataMember]
        public string opHospitalPreference
        {
            get { return _opHospitalPreference; }
            set
            {
                if (_opHospitalPreference != value)
                {
                    _opHospitalPreference = value;
                    OnPropertyChanged("opHospitalPreference");
                }
            }
        }
        private string _opHospitalPreference;
    
        [DataMember]
        public string opSpouse
        {
            get { return _opSpouse; }
            set
            {
                if (_opSpouse != value)
                {
                    _opSpouse = value;
                    OnPropertyChanged("opSpouse");
                }
            }
        }
        private string _opSpouse;
    
        [DataMember]
        public string opSpousePhone
        {
            get { return _opSpousePhone; }
            set
            {
                if (_opSpousePhone != value)
                {
                    _opSpousePhone = value;
                    OnPropertyChanged("opSpousePhone");
                }
            }
        }
        private string _opSpousePhone;
    
        /// <summary>
        /// The five dependent strings are separate properties, not a collection. Each one raises
        /// its own notification, and filling them in a different order changes nothing in how they
        /// are stored.
        /// </summary>
        [DataMember]
        public string opDependent1
        {
            get { return _opDependent1; }
            set
            {
                if (_opDependent1 != value)
                {
                    _opDependent1 = value;
                    OnPropertyChanged("opDependent1");
                }
            }
        }
        private string _opDependent1;
    
        [DataMember]
        public string opDependent2
        {
            get { return _opDependent2; }
            set
            {
                if (_opDependent2 != value)
                {
                    _opDependent2 = value;
                    OnPropertyChanged("opDependent2");
                }
            }
        }
        private string _opDependent2;
    
        [DataMember]
        public string opDependent3
        {
            get { return _opDependent3; }
            set
            {
                if (_opDependent3 != value)
                {
                    _opDependent3 = value;
                    OnPropertyChanged("opDependent3");
                }
            }
        }
        private string _opDependent3;
    
        [DataMember]
        public string opDependent4
        {
            get { return _opDependent4; }
            set
            {
                if (_opDependent4 != value)
                {
                    _opDependent4 = value;
                    OnPropertyChanged("opDependent4");
                }
            }
        }
        private string _opDependent4;
    
        [DataMember]
        public string opDependent5
        {
            get { return _opDependent5; }
            set
            {
                if (_opDependent5 != value)
                {
                    _opDependent5 = value;
                    OnPropertyChanged("opDependent5");
                }
            }
        }
        private string _opDependent5;
    
        /// <summary>
        /// A free-form string. Nothing in this class ties its value to opSalary, opPayRate or
        /// opBonus.
        /// </summary>
        [DataMember]
        public string opPayType
        {
            get { return _opPayType; }
            set
            {
                if (_opPayType != value)
                {
                    _opPayType = value;
                    OnPropertyChanged("opPayType");
                }
            }
        }
        private string _opPayType;
    
        [DataMember]
        public Nullable<System.DateTime> opPayIncreaseDate
        {
            get { return _opPayIncreaseDate; }
            set
            {
                if (_opPayIncreaseDate != value)
                {
                    _opPayIncreaseDate = value;
                    OnPropertyChanged("opPayIncreaseDate");
                }
            }
        }
        private Nullable<System.DateTime> _opPayIncreaseDate;
    
        /// <summary>
        /// Compared as Nullable&lt;double&gt; with the lifted != operator. Because NaN never equals
        /// NaN, assigning double.NaN when the field already holds NaN counts as a change every
        /// time: PropertyChanged fires again and the state moves to Modified.
        /// </summary>
        [DataMember]
        public Nullable<double> opVacHoursAllowed
        {
            get { return _opVacHoursAllowed; }
            set
            {
                if (_opVacHoursAllowed != value)
                {
                    _opVacHoursAllowed = value;
                    OnPropertyChanged("opVacHoursAllowed");
                }
            }
        }
        private Nullable<double> _opVacHoursAllowed;
    
        /// <summary>
        /// Double comparison is exact. If the field holds 0.3 and a caller assigns 0.1 + 0.2, which
        /// is 0.30000000000000004, that counts as a change and marks the entity Modified even
        /// though the two print alike at low precision.
        /// </summary>
        [DataMember]
        public Nullable<double> opSickHoursAllowed
        {
            get { return _opSickHoursAllowed; }
            set
            {
                if (_opSickHoursAllowed != value)
                {
                    _opSickHoursAllowed = value;
                    OnPropertyChanged("opSickHoursAllowed");
                }
            }
        }
        private Nullable<double> _opSickHoursAllowed;
    
        /// <summary>
        /// Decimal equality ignores trailing zeros. Assigning 100.00m when 100.0m is stored is
        /// treated as no change, so the stored value keeps its old scale and prints as 100.0.
        /// </summary>
        [DataMember]
        public Nullable<decimal> opSalary
        {
            get { return _opSalary; }
            set
            {
                if (_opSalary != value)
                {
                    _opSalary = value;
                    OnPropertyChanged("opSalary");
                }
            }
        }
        private Nullable<decimal> _opSalary;
    
        /// <summary>
        /// Same decimal rule as opSalary. Equal amounts with different scale, such as 15.5m and
        /// 15.50m, do not trigger a change.
        /// </summary>
        [DataMember]
        public Nullable<decimal> opPayRate
        {
            get { return _opPayRate; }
            set
            {
                if (_opPayRate != value)
                {
                    _opPayRate = value;
                    OnPropertyChanged("opPayRate");
                }
            }
        }
        private Nullable<decimal> _opPayRate;
    
        /// <summary>
        /// Another byte flag. Like opInactive, it accepts any byte value and is compared
        /// numerically.
        /// </summary>
        [DataMember]
        public byte opDontShowInHR
        {
            get { return _opDontShowInHR; }
            set
            {
                if (_opDontShowInHR != value)
                {
                    _opDontShowInHR = value;
                    OnPropertyChanged("opDontShowInHR");
                }
            }
        }
        private byte _opDontShowInHR;
    
        /// <summary>
        /// Unlike opTHMid and opSEid, this nullable int has no reference property beside it in this
        /// class. Its setter therefore records no original value and clears no navigation property;
        /// it only compares, stores and notifies.
        /// </summary>
        [DataMember]
        public Nullable<int> opCWid
        {
            get { return _opCWid; }
            set
            {
                if (_opCWid != value)
                {
                    _opCWid = value;
                    OnPropertyChanged("opCWid");
                }
            }
        }
        private Nullable<int> _opCWid;
    
        [DataMember]
        public byte opOnWeb
        {
            get { return _opOnWeb; }
            set
            {
                if (_opOnWeb != value)
                {
                    _opOnWeb = value;
                    OnPropertyChanged("opOnWeb");
                }
            }
        }
        private byte _opOnWeb;
    
        /// <summary>
        /// The settings strings from here through opWidgetSettings are opaque to this class.
        /// Nothing here parses, validates or merges their content, so a change anywhere in the text
        /// is a change to the whole property.
        /// </summary>
        [DataMember]
        public string opDorvolorMainSettings
        {
            get { return _opDorvolorMainSettings; }
            set
            {
                if (_opDorvolorMainSettings != value)
                {
                    _opDorvolorMainSettings = value;
                    OnPropertyChanged("opDorvolorMainSettings");
                }
            }
        }
        private string _opDorvolorMainSettings;
    
        [DataMember]
        public string opIntegrationSettings
        {
            get { return _opIntegrationSettings; }
            set
            {
                if (_opIntegrationSettings != value)
                {
                    _opIntegrationSettings = value;
                    OnPropertyChanged("opIntegrationSettings");
                }
            }
        }
        private string _opIntegrationSettings;
    
        [DataMember]
        public string opReportSettings
        {
            get { return _opReportSettings; }
            set
            {
                if (_opReportSettings != value)
                {
                    _opReportSettings = value;
                    OnPropertyChanged("opReportSettings");
                }
            }
        }
        private string _opReportSettings;
    
        [DataMember]
        public string opModuleSettings
        {
            get { return _opModuleSettings; }
            set
            {
                if (_opModuleSettings != value)
                {
                    _opModuleSettings = value;
                    OnPropertyChanged("opModuleSettings");
                }
            }
        }
        private string _opModuleSettings;
    
        [DataMember]
        public string opWidgetSettings
        {
            get { return _opWidgetSettings; }
            set
            {
                if (_opWidgetSettings != value)
                {
                    _opWidgetSettings = value;
                    OnPropertyChanged("opWidgetSettings");
                }
            }
        }
        private string _opWidgetSettings;
    
        /// <summary>
        /// Plain nullable int with the ordinary scalar setter. Writing it has no effect on any
        /// navigation property.
        /// </summary>
        [DataMember]
        public Nullable<int> opURid
        {
            get { return _opURid; }
            set
            {
                if (_opURid != value)
                {
                    _opURid = value;
                    OnPropertyChanged("opURid");
                }
            }
        }
        private Nullable<int> _opURid;
    
        /// <summary>
        /// Key of the linked Thumbnail, kept in step with the Thumbnail reference. The previous key
        /// goes to ChangeTracker.RecordOriginalValue before anything else. Outside deserialization,
        /// a Thumbnail whose Id no longer matches the new key is dropped, so the reference and the
        /// key never name different objects.
        /// </summary>
        [DataMember]
        public Nullable<int> opTHMid
        {
            get { return _opTHMid; }
            set
            {
                if (_opTHMid != value)
                {
                    // This is recorded before the reference is touched, so the value handed over
                    // is the key as it stood before this assignment. The nested write described
                    // below passes through here again with the same old key.
                    ChangeTracker.RecordOriginalValue("opTHMid", _opTHMid);
                    // While the serializer is filling the object, the key and the reference are
                    // set in whatever order it chooses. The match check is skipped so that neither
                    // one wipes out the other.
                    if (!IsDeserializing)
                    {
                        // Example: Thumbnail.Id is 3 and opTHMid is set to 5. Thumbnail = null
                        // runs FixupThumbnail, which removes this Operator from the old
                        // Thumbnail's Operators and, since the reference is now null, writes
                        // opTHMid = null through this same setter. Control then returns here. A
                        // null new key never equals an Id that has a value, so it also drops the
                        // reference.
                        if (Thumbnail != null && Thumbnail.Id != value)
                        {
                            Thumbnail = null;
                        }
                    }
                    // This is assigned after the reference has been dropped, so the nested null
                    // written by FixupThumbnail is overwritten with the requested value. In the
                    // example above, _opTHMid ends as 5 with Thumbnail null.
                    _opTHMid = value;
                    OnPropertyChanged("opTHMid");
                }
            }
        }
        private Nullable<int> _opTHMid;
    
        /// <summary>
        /// Same arrangement as opTHMid, paired with the Security reference. The old key is
        /// recorded, a Security whose Id differs from the new key is dropped, and that drop itself
        /// nulls the key through FixupSecurity. The requested value is then stored last.
        /// </summary>
        [DataMember]
        public Nullable<int> opSEid
        {
            get { return _opSEid; }
            set
            {
                if (_opSEid != value)
                {
                    ChangeTracker.RecordOriginalValue("opSEid", _opSEid);
                    if (!IsDeserializing)
                    {
                        if (Security != null && Security.Id != value)
                        {
                            // Dropping the reference here is what unlinks this Operator from the
                            // old Security's Operators collection, through FixupSecurity.
                            Security = null;
                        }
                    }
                    // The final write wins over the null written during the drop. For example,
                    // opSEid going from 4 to 9 with a Security of Id 4 ends as 9, with Security
                    // null.
                    _opSEid = value;
                    OnPropertyChanged("opSEid");
                }
            }
        }
        private Nullable<int> _opSEid;
    
        /// <summary>
        /// The bool flags that follow use the plain scalar setter. Changing one has no effect on
        /// Password, Security or any other property.
        /// </summary>
        [DataMember]
        public bool opWebPortalLogin
        {
            get { return _opWebPortalLogin; }
            set
            {
                if (_opWebPortalLogin != value)
                {
                    _opWebPortalLogin = value;
                    OnPropertyChanged("opWebPortalLogin");
                }
            }
        }
        private bool _opWebPortalLogin;
    
        [DataMember]
        public bool opPatientReminderLogin
        {
            get { return _opPatientReminderLogin; }
            set
            {
                if (_opPatientReminderLogin != value)
                {
                    _opPatientReminderLogin = value;
                    OnPropertyChanged("opPatientReminderLogin");
                }
            }
        }
        private bool _opPatientReminderLogin;
    
        /// <summary>
        /// Same decimal comparison as opSalary: 0m and 0.00m count as equal, while null and 0m do
        /// not.
        /// </summary>
        [DataMember]
        public Nullable<decimal> opBonus
        {
            get { return _opBonus; }
            set
            {
                if (_opBonus != value)
                {
                    _opBonus = value;
                    OnPropertyChanged("opBonus");
                }
            }
        }
        private Nullable<decimal> _opBonus;
    
        [DataMember]
        public byte opShowTimeclockAlert
        {
            get { return _opShowTimeclockAlert; }
            set
            {
                if (_opShowTimeclockAlert != value)
                {
                    _opShowTimeclockAlert = value;
                    OnPropertyChanged("opShowTimeclockAlert");
                }
            }
        }
        private byte _opShowTimeclockAlert;
    
        [DataMember]
        public bool opPasswordChange
        {
            get { return _opPasswordChange; }
            set
            {
                if (_opPasswordChange != value)
                {
                    _opPasswordChange = value;
                    OnPropertyChanged("opPasswordChange");
                }
            }
        }
        private bool _opPasswordChange;
    
        [DataMember]
        public bool opIntegrationLogin
        {
            get { return _opIntegrationLogin; }
            set
            {
                if (_opIntegrationLogin != value)
                {
                    _opIntegrationLogin = value;
                    OnPropertyChanged("opIntegrationLogin");
                }
            }
        }
        private bool _opIntegrationLogin;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Although it sits among the navigation properties, this is a plain string. Its setter
        /// goes through OnPropertyChanged, so unlike the references and collections it does mark
        /// the entity Modified.
        /// </summary>
        [DataMember]
        public string OperatorNumber
        {
            get
            {
                return _operatorNumber;
            }
            set
            {
                if (_operatorNumber != value)
                {
                    _operatorNumber = value;
                    OnPropertyChanged("OperatorNumber");
                }
            }
        }
        private string _operatorNumber;

        /// <summary>
        /// Child EventLog objects whose Operator property points back to this one. The getter
        /// creates the collection on first read and attaches FixupEventLogs, so callers never
        /// receive null. The whole collection may only be replaced while tracking is off; otherwise
        /// the setter throws InvalidOperationException.
        /// </summary>
        [DataMember]
        public TrackableCollection<EventLog> EventLogs
        {
            get
            {
                if (_eventLogs == null)
                {
                    // The handler is attached when the collection is created, so even the very
                    // first Add links the child's Operator back to this object.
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
                    // The handler is moved from the old instance to the new one. After a swap,
                    // edits to the old collection no longer write back into this Operator.
                    if (_eventLogs != null)
                    {
                        _eventLogs.CollectionChanged -= FixupEventLogs;
                    }
                    // Items already inside the assigned collection do not pass through
                    // FixupEventLogs; only later adds and removes do. Their back reference is
                    // therefore not set by this assignment. Assigning null is allowed, and the
                    // next read of EventLogs then creates a fresh, empty collection.
                    _eventLogs = value;
                    if (_eventLogs != null)
                    {
                        _eventLogs.CollectionChanged += FixupEventLogs;
                    }
                    // This raises PropertyChanged without touching ChangeTracker.State. Swapping a
                    // collection does not by itself mark the entity Modified.
                    OnNavigationPropertyChanged("EventLogs");
                }
            }
        }
        private TrackableCollection<EventLog> _eventLogs;
    
        /// <summary>
        /// A second collection of the same EventLog type, kept separate from EventLogs. Its handler
        /// writes the child's Operator1 property instead of Operator, so a single EventLog can
        /// point to two Operators through different properties.
        /// </summary>
        [DataMember]
        public TrackableCollection<EventLog> EventLogs1
        {
            get
            {
                if (_eventLogs1 == null)
                {
                    _eventLogs1 = new TrackableCollection<EventLog>();
                    _eventLogs1.CollectionChanged += FixupEventLogs1;
                }
                return _eventLogs1;
            }
            set
            {
                if (!ReferenceEquals(_eventLogs1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The same guard as EventLogs: once deserialization has finished and
                        // turned tracking on, the collection object is fixed, and only its
                        // contents can change.
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_eventLogs1 != null)
                    {
                        _eventLogs1.CollectionChanged -= FixupEventLogs1;
                    }
                    _eventLogs1 = value;
                    if (_eventLogs1 != null)
                    {
                        _eventLogs1.CollectionChanged += FixupEventLogs1;
                    }
                    OnNavigationPropertyChanged("EventLogs1");
                }
            }
        }
        private TrackableCollection<EventLog> _eventLogs1;
    
        /// <summary>
        /// Single reference whose key is opTHMid. The field is written before FixupThumbnail runs,
        /// so the fixup reads the new value through the property, and the old instance is passed
        /// along so it can be unlinked.
        /// </summary>
        [DataMember]
        public Thumbnail Thumbnail
        {
            get
            {
                return _thumbnail;
            }
            set
            {
                // This guard makes assigning the instance already held a no-op. That ends any call
                // that comes back into this setter while the other side of the link is being
                // updated.
                if (!ReferenceEquals(_thumbnail, value))
                {
                    var previousValue = _thumbnail;
                    _thumbnail = value;
                    FixupThumbnail(previousValue);
                    // Only PropertyChanged is raised here. If the entity's state changes, it
                    // changes through the opTHMid write made inside FixupThumbnail, which goes
                    // through OnPropertyChanged.
                    OnNavigationPropertyChanged("Thumbnail");
                }
            }
        }
        private Thumbnail _thumbnail;
    
        /// <summary>
        /// The same lazily created, handler-bound collection as EventLogs. Here
        /// FixupTransactionReportLogs sets or clears each TransactionReportLog's Operator.
        /// </summary>
        [DataMember]
        public TrackableCollection<TransactionReportLog> TransactionReportLogs
        {
            get
            {
                if (_transactionReportLogs == null)
                {
                    _transactionReportLogs = new TrackableCollection<TransactionReportLog>();
                    _transactionReportLogs.CollectionChanged += FixupTransactionReportLogs;
                }
                return _transactionReportLogs;
            }
            set
            {
                if (!ReferenceEquals(_transactionReportLogs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_transactionReportLogs != null)
                    {
                        _transactionReportLogs.CollectionChanged -= FixupTransactionReportLogs;
                    }
                    _transactionReportLogs = value;
                    if (_transactionReportLogs != null)
                    {
                        _transactionReportLogs.CollectionChanged += FixupTransactionReportLogs;
                    }
                    OnNavigationPropertyChanged("TransactionReportLogs");
                }
            }
        }
        private TrackableCollection<TransactionReportLog> _transactionReportLogs;
    
        /// <summary>
        /// Reference paired with opSEid. The setter follows the Thumbnail pattern and hands the
        /// previous Security to FixupSecurity, which removes this Operator from that object's
        /// Operators and rewrites opSEid.
        /// </summary>
        [DataMember]
        public Security Security
        {
            get
            {
                return _security;
            }
            set
            {
                if (!ReferenceEquals(_security, value))
                {
                    var previousValue = _security;
                    _security = value;
                    // The order matters: the field already holds the new Security, so
                    // FixupSecurity sees old and new at once. The previous value is the only
                    // handle left to the object being unlinked.
                    FixupSecurity(previousValue);
                    OnNavigationPropertyChanged("Security");
                }
            }
        }
        private Security _security;
    
        /// <summary>
        /// Child WorkflowTimeTrigger objects linked through their Operator property. The getter and
        /// setter rules are the same as for EventLogs, including the throw when the collection is
        /// replaced while tracking is on.
        /// </summary>
        [DataMember]
        public TrackableCollection<WorkflowTimeTrigger> WorkflowTimeTriggers
        {
            get
            {
                if (_workflowTimeTriggers == null)
                {
                    _workflowTimeTriggers = new TrackableCollection<WorkflowTimeTrigger>();
                    _workflowTimeTriggers.CollectionChanged += FixupWorkflowTimeTriggers;
                }
                return _workflowTimeTriggers;
            }
            set
            {
                if (!ReferenceEquals(_workflowTimeTriggers, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_workflowTimeTriggers != null)
                    {
                        _workflowTimeTriggers.CollectionChanged -= FixupWorkflowTimeTriggers;
                    }
                    _workflowTimeTriggers = value;
                    if (_workflowTimeTriggers != null)
                    {
                        _workflowTimeTriggers.CollectionChanged += FixupWorkflowTimeTriggers;
                    }
                    OnNavigationPropertyChanged("WorkflowTimeTriggers");
                }
            }
        }
        private TrackableCollection<WorkflowTimeTrigger> _workflowTimeTriggers;
    
        /// <summary>
        /// Child TreatmentFeeTotalAdjustmentDetail objects. Reading the property on an Operator
        /// that has none still allocates an empty collection and attaches its handler.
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
        /// Child PaymentOnFile objects, linked back through PaymentOnFile.Operator by
        /// FixupPaymentOnFiles.
        /// </summary>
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
        /// Child InsuranceElectronicLog objects. As with every collection here, a replacement is
        /// accepted only while ChangeTracker.ChangeTrackingEnabled is false.
        /// </summary>
        [DataMember]
        public TrackableCollection<InsuranceElectronicLog> InsuranceElectronicLogs
        {
            get
            {
                if (_insuranceElectronicLogs == null)
                {
                    _insuranceElectronicLogs = new TrackableCollection<InsuranceElectronicLog>();
                    _insuranceElectronicLogs.CollectionChanged += FixupInsuranceElectronicLogs;
                }
                return _insuranceElectronicLogs;
            }
            set
            {
                if (!ReferenceEquals(_insuranceElectronicLogs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_insuranceElectronicLogs != null)
                    {
                        _insuranceElectronicLogs.CollectionChanged -= FixupInsuranceElectronicLogs;
                    }
                    _insuranceElectronicLogs = value;
                    if (_insuranceElectronicLogs != null)
                    {
                        _insuranceElectronicLogs.CollectionChanged += FixupInsuranceElectronicLogs;
                    }
                    OnNavigationPropertyChanged("InsuranceElectronicLogs");
                }
            }
        }
        private TrackableCollection<InsuranceElectronicLog> _insuranceElectronicLogs;
    
        /// <summary>
        /// Child PatientRewardCard objects, maintained by FixupPatientRewardCards.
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
        private TrackableCollection<PatientRewardCard> _patientRewardCards;
    
        /// <summary>
        /// Child PatientRewardTracking objects. The handler is detached from the old instance
        /// before the field changes, so the replaced collection stops writing back.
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
        private TrackableCollection<PatientRewardTracking> _patientRewardTrackings;
    
        /// <summary>
        /// Child PatientRewardPrizeRequest objects, kept linked through each item's Operator
        /// property.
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
        private TrackableCollection<PatientRewardPrizeRequest> _patientRewardPrizeRequests;
    
        /// <summary>
        /// The property name differs from the element type HRVacationAccrual. The change tracker
        /// and PropertyChanged both use the property name "VacationAccruals", not the type name.
        /// </summary>
        [DataMember]
        public TrackableCollection<HRVacationAccrual> VacationAccruals
        {
            get
            {
                if (_vacationAccruals == null)
                {
                    _vacationAccruals = new TrackableCollection<HRVacationAccrual>();
                    _vacationAccruals.CollectionChanged += FixupVacationAccruals;
                }
                return _vacationAccruals;
            }
            set
            {
                if (!ReferenceEquals(_vacationAccruals, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_vacationAccruals != null)
                    {
                        _vacationAccruals.CollectionChanged -= FixupVacationAccruals;
                    }
                    _vacationAccruals = value;
                    if (_vacationAccruals != null)
                    {
                        _vacationAccruals.CollectionChanged += FixupVacationAccruals;
                    }
                    OnNavigationPropertyChanged("VacationAccruals");
                }
            }
        }
        private TrackableCollection<HRVacationAccrual> _vacationAccruals;
    
        /// <summary>
        /// Child HRVacationStartingPoint objects, also listed under the property name
        /// "VacationStartingPoints" in notifications and tracker records.
        /// </summary>
        [DataMember]
        public TrackableCollection<HRVacationStartingPoint> VacationStartingPoints
        {
            get
            {
                if (_vacationStartingPoints == null)
                {
                    _vacationStartingPoints = new TrackableCollection<HRVacationStartingPoint>();
                    _vacationStartingPoints.CollectionChanged += FixupVacationStartingPoints;
                }
                return _vacationStartingPoints;
            }
            set
            {
                if (!ReferenceEquals(_vacationStartingPoints, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_vacationStartingPoints != null)
                    {
                        _vacationStartingPoints.CollectionChanged -= FixupVacationStartingPoints;
                    }
                    _vacationStartingPoints = value;
                    if (_vacationStartingPoints != null)
                    {
                        _vacationStartingPoints.CollectionChanged += FixupVacationStartingPoints;
                    }
                    OnNavigationPropertyChanged("VacationStartingPoints");
                }
            }
        }
        private TrackableCollection<HRVacationStartingPoint> _vacationStartingPoints;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Any state other than Added or Deleted becomes Modified, so a new object stays Added and
        /// a deleted one stays Deleted. The state write does not check ChangeTrackingEnabled, and
        /// it happens before PropertyChanged fires, so handlers already see the new state.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // With no subscribers the private event is null, and the check skips the call.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Only notifies listeners. Reference and collection changes are recorded in the tracker by
        /// the fixup methods, and for references through the key setters, rather than by a state
        /// switch here.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Public subscriptions are forwarded to the private _propertyChanged event, which both
        /// OnPropertyChanged and OnNavigationPropertyChanged invoke.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
    
        /// <summary>
        /// This has no [DataMember], so subscribers are not part of the serialized contract and a
        /// deserialized Operator starts with none.
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;
    
        /// <summary>
        /// Marked [DataMember], so the tracker is part of the serialized contract. The getter
        /// creates one on first read and subscribes HandleObjectStateChanging. Because the Id
        /// setter, the key setters, OnPropertyChanged and every fixup read this property, any of
        /// them can create it. The setter moves the subscription to the new tracker, and assigning
        /// null makes the next read create a fresh one.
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
                // Unsubscribing the old tracker keeps a replaced tracker from still clearing this
                // object's links when it later reports Deleted.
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
        /// Runs on every state change the tracker announces but acts only on a move to Deleted,
        /// where it tears down every navigation link through ClearNavigationProperties. Other
        /// transitions, such as to Modified, leave all links as they are.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        #endregion
        #region Association Fixup
    
        /// <summary>
        /// True only between OnDeserializingMethod and OnDeserializedMethod. Every fixup method
        /// returns at once while it is set, and the opTHMid and opSEid setters skip their match
        /// check.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// DataContractSerializer calls this before it assigns the data members. The reference
        /// fixups and collection handlers therefore do nothing while the serializer sets Thumbnail,
        /// Security and the collections from the stream.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Called after the members have been set. It clears the flag and switches tracking on.
        /// From then on, the Id setter refuses key changes unless the state is Added, collection
        /// properties can no longer be replaced, and the fixups record their changes.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Empties each collection and nulls both references. Each collection getter creates an
        /// empty collection when none exists yet, so this never meets null. Setting Thumbnail and
        /// Security to null runs their fixups, which remove this Operator from the old objects'
        /// Operators and write null to opTHMid and opSEid. Being virtual, it can be extended by a
        /// subclass.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            EventLogs.Clear();
            EventLogs1.Clear();
            Thumbnail = null;
            TransactionReportLogs.Clear();
            Security = null;
            WorkflowTimeTriggers.Clear();
            TreatmentFeeTotalAdjustmentDetails.Clear();
            PaymentOnFiles.Clear();
            InsuranceElectronicLogs.Clear();
            PatientRewardCards.Clear();
            PatientRewardTrackings.Clear();
            PatientRewardPrizeRequests.Clear();
            VacationAccruals.Clear();
            VacationStartingPoints.Clear();
        }
    
        /// <summary>
        /// Keeps the Thumbnail side of the link and the opTHMid key in agreement after the
        /// reference changes. It unlinks the previous Thumbnail, links the current one, syncs the
        /// key, and when tracking is on records the old reference and starts tracking the new one.
        /// It returns at once during deserialization.
        /// </summary>
        private void FixupThumbnail(Thumbnail previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Contains before Remove, and before Add below, keeps the call harmless when the other
            // side has already updated its Operators collection, so this Operator is never listed
            // twice.
            if (previousValue != null && previousValue.Operators.Contains(this))
            {
                previousValue.Operators.Remove(this);
            }
    
            if (Thumbnail != null)
            {
                if (!Thumbnail.Operators.Contains(this))
                {
                    Thumbnail.Operators.Add(this);
                }
                // The key is written through the opTHMid setter. Because the new key equals
                // Thumbnail.Id, the reference passes that setter's match check and stays in place.
                opTHMid = Thumbnail.Id;
            } 
            else if (!skipKeys)
            {
                // Reached only when the reference became null and skipKeys is false, which is the
                // default. A caller passing true keeps the old key value with a null reference.
                opTHMid = null;
            }
    
            // Untracked Operators skip all bookkeeping; the links and key above have already been
            // updated either way.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Example: the original reference is A. Setting it to B records A. Setting it back
                // to A finds the stored original equal to the current reference and removes the
                // entry, so no change is left recorded. In every other case previousValue is
                // passed to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("Thumbnail")
                    && (ChangeTracker.OriginalValues["Thumbnail"] == Thumbnail))
                {
                    ChangeTracker.OriginalValues.Remove("Thumbnail");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Thumbnail", previousValue);
                }
                // A Thumbnail joining a tracked Operator is switched to tracking too, if it was
                // not already, so both ends of the link are tracked.
                if (Thumbnail != null && !Thumbnail.ChangeTracker.ChangeTrackingEnabled)
                {
                    Thumbnail.StartTracking();
                }
            }
        }
        /// <summary>
        /// The same steps as FixupThumbnail, for Security and opSEid. Trace: Security S1 with Id 4
        /// is replaced by S2 with Id 9. This Operator is removed from S1.Operators, added to
        /// S2.Operators if absent, and opSEid becomes 9. With tracking on, the original-value entry
        /// for "Security" is either removed (when it already holds S2) or given S1.
        /// </summary>
        private void FixupSecurity(Security previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Operators.Contains(this))
            {
                previousValue.Operators.Remove(this);
            }
    
            if (Security != null)
            {
                if (!Security.Operators.Contains(this))
                {
                    Security.Operators.Add(this);
                }
                // The write goes through the opSEid setter, whose check finds Security.Id equal to
                // the new key, so Security is kept.
                opSEid = Security.Id;
            } 
            else if (!skipKeys)
            {
                opSEid = null;
            }
    
            // The keys "Security" and "Thumbnail" used with OriginalValues are the property names,
            // kept separate from the "opSEid" and "opTHMid" entries that the key setters record.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Security")
                    && (ChangeTracker.OriginalValues["Security"] == Security))
                {
                    ChangeTracker.OriginalValues.Remove("Security");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Security", previousValue);
                }
                if (Security != null && !Security.ChangeTracker.ChangeTrackingEnabled)
                {
                    Security.StartTracking();
                }
            }
        }
        /// <summary>
        /// Handler for changes to EventLogs. Each added item gets its Operator set to this object.
        /// If this Operator is tracking, an untracked child is started and the addition is recorded
        /// under "EventLogs". Each removed item loses its Operator only if it still points here,
        /// and the removal is recorded under the same tracking condition.
        /// </summary>
        private void FixupEventLogs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // NewItems and OldItems are each null when the change carries none. Both are checked,
            // so a single event that carries both, such as a Replace, links the new item first and
            // then unlinks the old one.
            if (e.NewItems != null)
            {
                foreach (EventLog item in e.NewItems)
                {
                    // This is assigned whether or not tracking is on, so the back reference is
                    // kept up to date even on untracked objects.
                    item.Operator = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The child starts tracking before the addition is recorded, so the
                        // recorded item is itself tracked from that point on.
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
                    // If item.Operator already names a different Operator, it is left pointing
                    // there. Only a link that still refers to this object is cleared.
                    if (ReferenceEquals(item.Operator, this))
                    {
                        item.Operator = null;
                    }
                    // The removal is recorded even when the back reference was left alone because
                    // it already pointed elsewhere.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("EventLogs", item);
                    }
                }
            }
        }
        /// <summary>
        /// The same steps as FixupEventLogs, but on the Operator1 side and under the "EventLogs1"
        /// name. Mixing up the two handlers would link a log through the wrong property.
        /// </summary>
        private void FixupEventLogs1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (EventLog item in e.NewItems)
                {
                    item.Operator1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("EventLogs1", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (EventLog item in e.OldItems)
                {
                    // The test uses Operator1, not Operator, so an EventLog removed from
                    // EventLogs1 keeps any link it has through Operator untouched.
                    if (ReferenceEquals(item.Operator1, this))
                    {
                        item.Operator1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("EventLogs1", item);
                    }
                }
            }
        }
        /// <summary>
        /// Maintains TransactionReportLog.Operator for items added to or removed from
        /// TransactionReportLogs. Both tracker calls sit inside the ChangeTrackingEnabled check, so
        /// an untracked Operator changes links without recording anything.
        /// </summary>
        private void FixupTransactionReportLogs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                // The foreach casts each entry to TransactionReportLog. The collection's type
                // parameter means entries are always of that type.
                foreach (TransactionReportLog item in e.NewItems)
                {
                    item.Operator = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TransactionReportLogs", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TransactionReportLog item in e.OldItems)
                {
                    if (ReferenceEquals(item.Operator, this))
                    {
                        item.Operator = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TransactionReportLogs", item);
                    }
                }
            }
        }
        /// <summary>
        /// Keeps WorkflowTimeTrigger.Operator in step with membership in WorkflowTimeTriggers.
        /// Added triggers are started and recorded only when this Operator is tracking.
        /// </summary>
        private void FixupWorkflowTimeTriggers(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (WorkflowTimeTrigger item in e.NewItems)
                {
                    item.Operator = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("WorkflowTimeTriggers", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (WorkflowTimeTrigger item in e.OldItems)
                {
                    // A trigger already reassigned to another Operator is not cleared here.
                    if (ReferenceEquals(item.Operator, this))
                    {
                        item.Operator = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("WorkflowTimeTriggers", item);
                    }
                }
            }
        }
        /// <summary>
        /// Links TreatmentFeeTotalAdjustmentDetail items to this Operator on add and unlinks them
        /// on removal. Additions and removals are recorded under
        /// "TreatmentFeeTotalAdjustmentDetails".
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
                    item.Operator = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A detail that is already tracking is not restarted; StartTracking is
                        // called only when its ChangeTrackingEnabled is false.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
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
                    if (ReferenceEquals(item.Operator, this))
                    {
                        item.Operator = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentFeeTotalAdjustmentDetails", item);
                    }
                }
            }
        }
        /// <summary>
        /// The PaymentOnFiles handler. It follows the shared steps: skip during deserialization,
        /// set the back reference on added items, and clear it on removed items that still point
        /// here.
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
                    item.Operator = this;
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
                    if (ReferenceEquals(item.Operator, this))
                    {
                        // Clearing the reference changes only the child's side. This Operator's
                        // own state is untouched apart from the removal record below.
                        item.Operator = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PaymentOnFiles", item);
                    }
                }
            }
        }
        /// <summary>
        /// The handler for InsuranceElectronicLogs, writing each log's Operator property and
        /// recording under "InsuranceElectronicLogs".
        /// </summary>
        private void FixupInsuranceElectronicLogs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (InsuranceElectronicLog item in e.NewItems)
                {
                    // An item already pointing at another Operator is repointed here by this
                    // assignment.
                    item.Operator = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsuranceElectronicLogs", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (InsuranceElectronicLog item in e.OldItems)
                {
                    if (ReferenceEquals(item.Operator, this))
                    {
                        item.Operator = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceElectronicLogs", item);
                    }
                }
            }
        }
        /// <summary>
        /// The handler for PatientRewardCards. Added cards are pointed at this Operator, and
        /// removed cards are released if they still point here.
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
                    item.Operator = this;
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
                    if (ReferenceEquals(item.Operator, this))
                    {
                        item.Operator = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientRewardCards", item);
                    }
                }
            }
        }
        /// <summary>
        /// The handler for PatientRewardTrackings, with the same add, remove and record steps,
        /// recorded under "PatientRewardTrackings".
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
                    item.Operator = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // Tracking is started on the child only while this Operator itself is
                            // tracking; otherwise the child keeps whatever tracking setting it
                            // had.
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
                    if (ReferenceEquals(item.Operator, this))
                    {
                        item.Operator = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientRewardTrackings", item);
                    }
                }
            }
        }
        /// <summary>
        /// The handler for PatientRewardPrizeRequests. Added requests get this Operator, and
        /// removals clear it only when it is still this one.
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
                    item.Operator = this;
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
                    if (ReferenceEquals(item.Operator, this))
                    {
                        item.Operator = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientRewardPrizeRequests", item);
                    }
                }
            }
        }
        /// <summary>
        /// The handler for VacationAccruals. The items are HRVacationAccrual objects, and both
        /// tracker records use the property name "VacationAccruals".
        /// </summary>
        private void FixupVacationAccruals(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (HRVacationAccrual item in e.NewItems)
                {
                    item.Operator = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("VacationAccruals", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (HRVacationAccrual item in e.OldItems)
                {
                    if (ReferenceEquals(item.Operator, this))
                    {
                        // The accrual is detached from this Operator here. If it has been added to
                        // another Operator's VacationAccruals, that Operator's handler has already
                        // repointed it, and this branch is skipped.
                        item.Operator = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("VacationAccruals", item);
                    }
                }
            }
        }
        /// <summary>
        /// The handler for VacationStartingPoints, the last of the collection handlers.
        /// HRVacationStartingPoint items are linked on add, unlinked on removal if they still point
        /// here, and recorded under "VacationStartingPoints" while tracking is on.
        /// </summary>
        private void FixupVacationStartingPoints(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (HRVacationStartingPoint item in e.NewItems)
                {
                    item.Operator = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("VacationStartingPoints", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (HRVacationStartingPoint item in e.OldItems)
                {
                    // The same ReferenceEquals guard as in the other handlers, so removing an item
                    // here never clears a link that belongs to another Operator.
                    if (ReferenceEquals(item.Operator, this))
                    {
                        item.Operator = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("VacationStartingPoints", item);
                    }
                }
            }
        }

        #endregion
    }
}
