/*
 * Defines three serializable entity classes that each carry their own change-tracking state and
 * keep both ends of their references to related objects consistent. A primitive setter ignores an
 * unchanged value; otherwise it stores the value and calls OnPropertyChanged, which marks the
 * object Modified unless it is Added or Deleted and then raises PropertyChanged. Assigning a
 * navigation property runs a fixup method: it moves this object out of the previous related
 * object's collection and into the new one's, and copies the related key into the matching
 * foreign-key property. When tracking is on, the fixup also notes the previous reference as an
 * original value. Assigning a foreign-key value that disagrees with the loaded related object
 * drops that reference, so the key and the reference cannot point at different rows. While
 * deserializing, the fixups and the reference checks are skipped, and tracking is switched on once
 * deserialization ends.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes.PatientRemindersModel
{
    #region Entities

    /// <summary>
    /// The KnownType attributes tell the data-contract serializer about the related types reachable
    /// through the navigation properties. IsReference=true serializes shared objects once and keeps
    /// references between them, so the two-way links between an office and its caller ids or
    /// database survive a round trip.
    /// </summary>
    [KnownType(typeof(global::Dorvolor.DataTypes.PatientRemindersModel.Database))]
    [KnownType(typeof(global::Dorvolor.DataTypes.PatientRemindersModel.CallerId))]
    [DataContract(IsReference=true)]
    public class Office: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public global::System.Int32 ofid
        {
            get { return _ofid; }
            set
            {
                if (_ofid != value)
                {
                    // A key value may only change while tracking is off or the object is still
                    // Added. For example, an Unchanged office with tracking enabled throws here on
                    // any new ofid, before the field or the state is touched.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'ofid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _ofid = value;
                    OnPropertyChanged("ofid");
                }
            }
        }
        private global::System.Int32 _ofid;
    
        [DataMember]
        public global::System.String ofName
        {
            get { return _ofName; }
            set
            {
                if (_ofName != value)
                {
                    _ofName = value;
                    OnPropertyChanged("ofName");
                }
            }
        }
        private global::System.String _ofName;
    
        [DataMember]
        public global::System.Int32 ofDBid
        {
            get { return _ofDBid; }
            set
            {
                if (_ofDBid != value)
                {
                    // The old key is handed to the tracker before the field changes. This runs
                    // even during deserialization; only the reference check below is skipped then.
                    ChangeTracker.RecordOriginalValue("ofDBid", _ofDBid);
                    if (!IsDeserializing)
                    {
                        // If a Database is loaded and its Id no longer matches the new value, the
                        // reference is cleared. Clearing it runs FixupDatabase, which removes this
                        // office from that database's Offices. When FixupDatabase itself sets this
                        // property, Database.Id equals the value, so the reference is kept.
                        if (Database != null && Database.Id != value)
                        {
                            Database = null;
                        }
                    }
                    _ofDBid = value;
                    OnPropertyChanged("ofDBid");
                }
            }
        }
        private global::System.Int32 _ofDBid;
    
        [DataMember]
        public global::System.Int32 ofUniquePrimaryKey
        {
            get { return _ofUniquePrimaryKey; }
            set
            {
                if (_ofUniquePrimaryKey != value)
                {
                    _ofUniquePrimaryKey = value;
                    OnPropertyChanged("ofUniquePrimaryKey");
                }
            }
        }
        private global::System.Int32 _ofUniquePrimaryKey;
    
        [DataMember]
        public global::System.Int32 ofVoiceCallerId
        {
            get { return _ofVoiceCallerId; }
            set
            {
                if (_ofVoiceCallerId != value)
                {
                    // Works like ofDBid: the old caller-id key is passed to the tracker, and
                    // CallerIdVoice is dropped when its clid differs from the new value.
                    ChangeTracker.RecordOriginalValue("ofVoiceCallerId", _ofVoiceCallerId);
                    if (!IsDeserializing)
                    {
                        if (CallerIdVoice != null && CallerIdVoice.clid != value)
                        {
                            CallerIdVoice = null;
                        }
                    }
                    _ofVoiceCallerId = value;
                    OnPropertyChanged("ofVoiceCallerId");
                }
            }
        }
        private global::System.Int32 _ofVoiceCallerId;
    
        [DataMember]
        public global::System.Int32 ofSmsCallerId
        {
            get { return _ofSmsCallerId; }
            set
            {
                if (_ofSmsCallerId != value)
                {
                    ChangeTracker.RecordOriginalValue("ofSmsCallerId", _ofSmsCallerId);
                    if (!IsDeserializing)
                    {
                        // Same rule for the SMS caller id: a loaded CallerIdSms whose clid differs
                        // from the new key is cleared, which also takes this office out of its
                        // OfficesSms.
                        if (CallerIdSms != null && CallerIdSms.clid != value)
                        {
                            CallerIdSms = null;
                        }
                    }
                    _ofSmsCallerId = value;
                    OnPropertyChanged("ofSmsCallerId");
                }
            }
        }
        private global::System.Int32 _ofSmsCallerId;
    
        [DataMember]
        public global::System.String ofEmail
        {
            get { return _ofEmail; }
            set
            {
                if (_ofEmail != value)
                {
                    _ofEmail = value;
                    OnPropertyChanged("ofEmail");
                }
            }
        }
        private global::System.String _ofEmail;
    
        [DataMember]
        public global::System.String ofAbbr
        {
            get { return _ofAbbr; }
            set
            {
                if (_ofAbbr != value)
                {
                    _ofAbbr = value;
                    OnPropertyChanged("ofAbbr");
                }
            }
        }
        private global::System.String _ofAbbr;
    
        [DataMember]
        public global::System.String ofMapUrl
        {
            get { return _ofMapUrl; }
            set
            {
                if (_ofMapUrl != value)
                {
                    _ofMapUrl = value;
                    OnPropertyChanged("ofMapUrl");
                }
            }
        }
        private global::System.String _ofMapUrl;
    
        [DataMember]
        public global::System.String ofWebsite
        {
            get { return _ofWebsite; }
            set
            {
                if (_ofWebsite != value)
                {
                    _ofWebsite = value;
                    OnPropertyChanged("ofWebsite");
                }
            }
        }
        private global::System.String _ofWebsite;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Assigning this reference updates OfficesSms on both the old and the new caller id and
        /// sets ofSmsCallerId, all through FixupCallerIdSms.
        /// </summary>
        [DataMember]
        public global::Dorvolor.DataTypes.PatientRemindersModel.CallerId CallerIdSms
        {
            get { return _callerIdSms; }
            set
            {
                // ReferenceEquals compares instances, not ids. Two different CallerId objects with
                // the same clid still count as a change and run the fixup.
                if (!ReferenceEquals(_callerIdSms, value))
                {
                    var previousValue = _callerIdSms;
                    _callerIdSms = value;
                    // The field is assigned before the fixup runs, so FixupCallerIdSms reads the
                    // new value through the property and receives the old one as its argument.
                    FixupCallerIdSms(previousValue);
                    OnNavigationPropertyChanged("CallerIdSms");
                }
            }
        }
        private global::Dorvolor.DataTypes.PatientRemindersModel.CallerId _callerIdSms;
    
        [DataMember]
        public global::Dorvolor.DataTypes.PatientRemindersModel.CallerId CallerIdVoice
        {
            get { return _callerIdVoice; }
            set
            {
                if (!ReferenceEquals(_callerIdVoice, value))
                {
                    var previousValue = _callerIdVoice;
                    _callerIdVoice = value;
                    FixupCallerIdVoice(previousValue);
                    OnNavigationPropertyChanged("CallerIdVoice");
                }
            }
        }
        private global::Dorvolor.DataTypes.PatientRemindersModel.CallerId _callerIdVoice;
    
        [DataMember]
        public global::Dorvolor.DataTypes.PatientRemindersModel.Database Database
        {
            get { return _database; }
            set
            {
                if (!ReferenceEquals(_database, value))
                {
                    var previousValue = _database;
                    _database = value;
                    FixupDatabase(previousValue);
                    OnNavigationPropertyChanged("Database");
                }
            }
        }
        private global::Dorvolor.DataTypes.PatientRemindersModel.Database _database;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Created lazily by the ChangeTracker getter, so it can be null only until the first
        /// access or after null is assigned through the setter.
        /// </summary>
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Only the tracker state and the event are handled here. Added and Deleted objects keep
        /// their state, so an edit to a new object still inserts it and an edit to a deleted one
        /// still deletes it.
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
        /// Raises the event without touching the tracker state. The entity becomes Modified only if
        /// the fixup also changes a foreign-key property.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Implemented explicitly, so callers can subscribe only through an INotifyPropertyChanged
        /// reference.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
    
        /// <summary>
        /// The tracker is a data member, so its state and recorded values travel with the entity
        /// when it is serialized.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Creates a tracker on first access and subscribes to its state changes. Every
                // setter and fixup that reads ChangeTracker therefore works on a freshly built
                // object without any setup call.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unsubscribing from the old tracker and subscribing to the new one ensures that
                // only the tracker currently assigned can trigger ClearNavigationProperties.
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
    
        /// <summary>
        /// When the tracker is about to move to Deleted, every reference is cleared, which takes
        /// this office out of the related objects' collections.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. The fixups and the
        /// foreign-key reference checks consult it so that they do not rewrite collections or keys
        /// while the serializer fills fields in an arbitrary order.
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
            // Turning tracking on here means an object read from a message starts tracking at
            // once, so later key edits throw and reference changes are recorded.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each assignment runs its own fixup, which removes this office from that side's
        /// collection. The foreign-key ints keep their last values.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            CallerIdSms = null;
            CallerIdVoice = null;
            Database = null;
        }
    
        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Keeps the SMS link consistent in three steps: detach from the old caller id, attach to
        /// the new one and copy its key, then record the change if tracking is on.
        /// </summary>
        private void FixupCallerIdSms(CallerId previousValue)
        {
            // During deserialization the serializer sets both ends of the link itself, so the
            // collection edits and key copy are skipped.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks make the removal and the addition happen at most once, so a
            // fixup triggered from the collection side does not remove or add this office twice.
            if (previousValue != null && previousValue.OfficesSms.Contains(this))
            {
                 previousValue.OfficesSms.Remove(this);
            }
    
            if (CallerIdSms != null)
            {
                if (!CallerIdSms.OfficesSms.Contains(this))
                {
                    CallerIdSms.OfficesSms.Add(this);
                }
    
                // The key is copied from the new caller id. Because CallerIdSms already holds that
                // object, the ofSmsCallerId setter finds clid equal and keeps the reference.
                // Setting CallerIdSms to null leaves ofSmsCallerId unchanged.
                ofSmsCallerId = CallerIdSms.clid;            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // The comparison is by reference. If CallerIdSms goes A to B, the entry for A is
                // recorded; going back from B to A finds A as the original and removes the entry,
                // so the caller id no longer counts as changed.
                if (ChangeTracker.OriginalValues.ContainsKey("CallerIdSms")
                    && (ChangeTracker.OriginalValues["CallerIdSms"] == CallerIdSms))
                {
                    ChangeTracker.OriginalValues.Remove("CallerIdSms");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("CallerIdSms", previousValue);
                }
                // A newly attached caller id that is not yet tracking is told to start, so changes
                // to it are tracked along with this office.
                if (CallerIdSms != null && !CallerIdSms.ChangeTracker.ChangeTrackingEnabled)
                {
                    CallerIdSms.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same three steps as FixupCallerIdSms, using OfficesVoice and ofVoiceCallerId.
        /// </summary>
        private void FixupCallerIdVoice(CallerId previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.OfficesVoice.Contains(this))
            {
                 previousValue.OfficesVoice.Remove(this);
            }
    
            if (CallerIdVoice != null)
            {
                if (!CallerIdVoice.OfficesVoice.Contains(this))
                {
                    CallerIdVoice.OfficesVoice.Add(this);
                }
    
                ofVoiceCallerId = CallerIdVoice.clid;            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("CallerIdVoice")
                    && (ChangeTracker.OriginalValues["CallerIdVoice"] == CallerIdVoice))
                {
                    ChangeTracker.OriginalValues.Remove("CallerIdVoice");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("CallerIdVoice", previousValue);
                }
                if (CallerIdVoice != null && !CallerIdVoice.ChangeTracker.ChangeTrackingEnabled)
                {
                    CallerIdVoice.StartTracking();
                }
            }
        }

        /// <summary>
        /// Example: an office with ofDBid 3 gets a Database whose Id is 5. It is removed from the
        /// old database's Offices and added to the new one's. Then ofDBid becomes 5, which passes 3
        /// to the tracker and marks the office Modified.
        /// </summary>
        private void FixupDatabase(Database previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Offices.Contains(this))
            {
                 previousValue.Offices.Remove(this);
            }
    
            if (Database != null)
            {
                if (!Database.Offices.Contains(this))
                {
                    Database.Offices.Add(this);
                }
    
                // The new database's Id already matches, so the ofDBid setter keeps the reference
                // instead of clearing it.
                ofDBid = Database.Id;            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Database")
                    && (ChangeTracker.OriginalValues["Database"] == Database))
                {
                    ChangeTracker.OriginalValues.Remove("Database");
                }
                else
                {
                    // The previous database, which may be null, is stored under the navigation
                    // name unless the new value equals the recorded original.
                    ChangeTracker.RecordOriginalValue("Database", previousValue);
                }
                if (Database != null && !Database.ChangeTracker.ChangeTrackingEnabled)
                {
                    Database.StartTracking();
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// Security is the only related type this entity refers to, and it is listed for the serializer
    /// in the same way as the Office types.
    /// </summary>
    [KnownType(typeof(global::Dorvolor.DataTypes.PatientRemindersModel.Security))]
    [DataContract(IsReference=true)]
    public class Operator: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public global::System.Int32 opid
        {
            get { return _opid; }
            set
            {
                if (_opid != value)
                {
                    // As with ofid, opid is frozen once tracking is on, unless the operator is
                    // Added.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'opid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _opid = value;
                    OnPropertyChanged("opid");
                }
            }
        }
        private global::System.Int32 _opid;
    
        [DataMember]
        public global::System.String opName
        {
            get { return _opName; }
            set
            {
                if (_opName != value)
                {
                    _opName = value;
                    OnPropertyChanged("opName");
                }
            }
        }
        private global::System.String _opName;
    
        [DataMember]
        public global::System.String opPassword
        {
            get { return _opPassword; }
            set
            {
                if (_opPassword != value)
                {
                    _opPassword = value;
                    OnPropertyChanged("opPassword");
                }
            }
        }
        private global::System.String _opPassword;
    
        [DataMember]
        public global::System.Int32 opSEid
        {
            get { return _opSEid; }
            set
            {
                if (_opSEid != value)
                {
                    // The old opSEid goes to the tracker first. A loaded Security whose seid
                    // differs from the new value is then cleared, which removes this operator from
                    // its Operators.
                    ChangeTracker.RecordOriginalValue("opSEid", _opSEid);
                    if (!IsDeserializing)
                    {
                        if (Security != null && Security.seid != value)
                        {
                            Security = null;
                        }
                    }
                    _opSEid = value;
                    OnPropertyChanged("opSEid");
                }
            }
        }
        private global::System.Int32 _opSEid;
    
        [DataMember]
        public global::System.String opEmail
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
        private global::System.String _opEmail;
    
        [DataMember]
        public global::System.DateTime opCreationDate
        {
            get { return _opCreationDate; }
            set
            {
                if (_opCreationDate != value)
                {
                    _opCreationDate = value;
                    OnPropertyChanged("opCreationDate");
                }
            }
        }
        private global::System.DateTime _opCreationDate;
    
        [DataMember]
        public global::System.DateTime opLastLoginDate
        {
            get { return _opLastLoginDate; }
            set
            {
                if (_opLastLoginDate != value)
                {
                    _opLastLoginDate = value;
                    OnPropertyChanged("opLastLoginDate");
                }
            }
        }
        private global::System.DateTime _opLastLoginDate;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Assigning Security runs FixupSecurity, which moves this operator between the Operators
        /// collections and copies seid into opSEid.
        /// </summary>
        [DataMember]
        public global::Dorvolor.DataTypes.PatientRemindersModel.Security Security
        {
            get { return _security; }
            set
            {
                if (!ReferenceEquals(_security, value))
                {
                    var previousValue = _security;
                    _security = value;
                    FixupSecurity(previousValue);
                    OnNavigationPropertyChanged("Security");
                }
            }
        }
        private global::Dorvolor.DataTypes.PatientRemindersModel.Security _security;

        #endregion

        #region ChangeTracking
    
        private ObjectChangeTracker _changeTracker;
    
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
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
    
        /// <summary>
        /// Lazily created and rewired on assignment exactly as in Office; the handler it drives
        /// clears Security when the operator is deleted.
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
    
        /// <summary>
        /// A move to Deleted sets Security to null, detaching this operator from that object's
        /// Operators.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // After deserialization, tracking is enabled, so a later change to opid throws unless
            // the state is Added.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            Security = null;
        }
    
        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Skipped while deserializing. Otherwise it detaches this operator from the previous
        /// Security, attaches it to the new one, and records the old reference when tracking is on.
        /// </summary>
        private void FixupSecurity(Security previousValue)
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
    
                // Copying seid through the opSEid setter marks the operator Modified when the key
                // actually changes. The equal seid keeps the Security reference in place.
                opSEid = Security.seid;            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the reference returns to its recorded original, the entry is dropped;
                // otherwise the previous reference is recorded.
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

        #endregion
    }
    /// <summary>
    /// Database is the only related type here, and it is listed for the serializer because the
    /// Database navigation property can carry it.
    /// </summary>
    [KnownType(typeof(global::Dorvolor.DataTypes.PatientRemindersModel.Database))]
    [DataContract(IsReference=true)]
    public class Orthodontist: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public global::System.Int32 orid
        {
            get { return _orid; }
            set
            {
                if (_orid != value)
                {
                    // orid follows the same key rule: changing it throws while tracking is on,
                    // unless the state is Added.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'orid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _orid = value;
                    OnPropertyChanged("orid");
                }
            }
        }
        private global::System.Int32 _orid;
    
        [DataMember]
        public global::System.String orFullName
        {
            get { return _orFullName; }
            set
            {
                if (_orFullName != value)
                {
                    _orFullName = value;
                    OnPropertyChanged("orFullName");
                }
            }
        }
        private global::System.String _orFullName;
    
        [DataMember]
        public global::System.Int32 orUniquePrimaryKey
        {
            get { return _orUniquePrimaryKey; }
            set
            {
                if (_orUniquePrimaryKey != value)
                {
                    _orUniquePrimaryKey = value;
                    OnPropertyChanged("orUniquePrimaryKey");
                }
            }
        }
        private global::System.Int32 _orUniquePrimaryKey;
    
        [DataMember]
        public global::System.Int32 orDBid
        {
            get { return _orDBid; }
            set
            {
                if (_orDBid != value)
                {
                    // The old orDBid is passed to the tracker before the reference check and the
                    // field update.
                    ChangeTracker.RecordOriginalValue("orDBid", _orDBid);
                    if (!IsDeserializing)
                    {
                        // A loaded Database whose Id differs from the new orDBid is cleared, which
                        // removes this orthodontist from its Orthodontists collection.
                        if (Database != null && Database.Id != value)
                        {
                            Database = null;
                        }
                    }
                    _orDBid = value;
                    OnPropertyChanged("orDBid");
                }
            }
        }
        private global::System.Int32 _orDBid;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Assigning Database runs FixupDatabase, which updates the Orthodontists collections on
        /// both databases and sets orDBid.
        /// </summary>
        [DataMember]
        public global::Dorvolor.DataTypes.PatientRemindersModel.Database Database
        {
            get { return _database; }
            set
            {
                if (!ReferenceEquals(_database, value))
                {
                    var previousValue = _database;
                    _database = value;
                    FixupDatabase(previousValue);
                    OnNavigationPropertyChanged("Database");
                }
            }
        }
        private global::Dorvolor.DataTypes.PatientRemindersModel.Database _database;

        #endregion

        #region ChangeTracking
    
        private ObjectChangeTracker _changeTracker;
    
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
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
    
        /// <summary>
        /// As in the other classes, the getter creates and subscribes a tracker on demand, and the
        /// setter moves the subscription to the new tracker.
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
    
        /// <summary>
        /// Deleting the orthodontist clears Database, which removes it from that database's
        /// Orthodontists.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Clearing the flag before enabling tracking lets later reference assignments run
            // their fixups normally.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Only Database is cleared; orDBid keeps its last value.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Database = null;
        }
    
        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Mirrors Office.FixupDatabase, but works on the Orthodontists collection and the orDBid
        /// key.
        /// </summary>
        private void FixupDatabase(Database previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Orthodontists.Contains(this))
            {
                 previousValue.Orthodontists.Remove(this);
            }
    
            if (Database != null)
            {
                if (!Database.Orthodontists.Contains(this))
                {
                    Database.Orthodontists.Add(this);
                }
    
                // The orDBid setter sees a matching Id and keeps the reference. If orDBid held
                // another value, it passes that value to the tracker and marks the orthodontist
                // Modified.
                orDBid = Database.Id;            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // By-reference check against the recorded original: switching back to the original
                // database removes the entry, and any other switch records the previous database.
                if (ChangeTracker.OriginalValues.ContainsKey("Database")
                    && (ChangeTracker.OriginalValues["Database"] == Database))
                {
                    ChangeTracker.OriginalValues.Remove("Database");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Database", previousValue);
                }
                // Starts tracking on a newly attached database that is not yet tracking, so its
                // changes are tracked along with this orthodontist's.
                if (Database != null && !Database.ChangeTracker.ChangeTrackingEnabled)
                {
                    Database.StartTracking();
                }
            }
        }

        #endregion
    }

    #endregion
}
#pragma warning restore 1591
