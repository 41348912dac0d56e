/*
 * Holds one scheduled reminder: its key, integer keys of the linked Database and Message, and
 * scalar schedule settings such as recurrence, dates, times, send flags, retry limits, per-weekday
 * values and a time-zone id. It also holds references to the Database and Message and a collection
 * of ScheduledReminderLog children. Each scalar setter skips equal values, moves the change
 * tracker to Modified and raises PropertyChanged. The two foreign-key setters drop an attached
 * reference whose key no longer matches. Assigning a reference moves this reminder between the old
 * and new parent's ScheduledReminders collections, copies the parent's key into the foreign key
 * and records the previous reference for the tracker. Deserialization suspends that bookkeeping,
 * and moving to Deleted detaches all three navigation properties.
 */
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes.PatientRemindersModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    #region Types
    /// <summary>
    /// KnownType admits the linked Message, Database and ScheduledReminderLog types into the
    /// serialized graph, and IsReference=true keeps shared and cyclic references as references so a
    /// reminder and its parents can point at each other.
    /// </summary>
    [KnownType(typeof(Message))]
    [KnownType(typeof(Database))]
    [KnownType(typeof(ScheduledReminderLog))]
    [DataContract(IsReference=true)]
    public class ScheduledReminder : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public int srid
        {
            get { return _srid; }
            set
            {
                if (_srid != value)
                {
                    // Key guard: once tracking is on, srid may change only while the object is
                    // Added; any other tracked state throws, and an equal value returns before the
                    // check.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property "+'\u0027'+"srid"+'\u0027'+" is part of the object"+'\u0027'+"s key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _srid = value;
                    OnPropertyChanged("srid");
                }
            }
        }
        private int _srid;
    
        [DataMember]
        public int srDBid
        {
            get { return _srDBid; }
            set
            {
                if (_srDBid != value)
                {
                    // The prior key is handed to the tracker before anything changes, so the value
                    // loaded from the store stays available even if the key is set several times.
                    ChangeTracker.RecordOriginalValue("srDBid", _srDBid);
                    // Skipped while deserializing so that restoring the stored key cannot discard
                    // a Database reference restored in the same pass.
                    if (!IsDeserializing)
                    {
                        // A loaded Database whose Id differs from the new key is detached first,
                        // so the key and the reference never disagree. Example: Database.Id is 3
                        // and srDBid is set to 7; Database becomes null, which runs FixupDatabase
                        // and removes this reminder from that Database's ScheduledReminders, and
                        // then the field becomes 7.
                        if (Database != null && Database.Id != value)
                        {
                            Database = null;
                        }
                    }
                    _srDBid = value;
                    OnPropertyChanged("srDBid");
                }
            }
        }
        private int _srDBid;
    
        [DataMember]
        public int srMGid
        {
            get { return _srMGid; }
            set
            {
                if (_srMGid != value)
                {
                    // Same pattern as srDBid: record the old value, then drop a Message whose mgid
                    // no longer equals the new key. Example: Message.mgid 10 with srMGid set to 12
                    // leaves Message null and srMGid 12.
                    ChangeTracker.RecordOriginalValue("srMGid", _srMGid);
                    if (!IsDeserializing)
                    {
                        if (Message != null && Message.mgid != value)
                        {
                            Message = null;
                        }
                    }
                    _srMGid = value;
                    OnPropertyChanged("srMGid");
                }
            }
        }
        private int _srMGid;
    
        [DataMember]
        public Nullable<int> srSubgroupId
        {
            get { return _srSubgroupId; }
            set
            {
                // Lifted comparison on Nullable<int>: null against null counts as equal and is
                // ignored, while null against 0 counts as a change and marks the object Modified.
                if (_srSubgroupId != value)
                {
                    _srSubgroupId = value;
                    OnPropertyChanged("srSubgroupId");
                }
            }
        }
        private Nullable<int> _srSubgroupId;
    
        [DataMember]
        public string srSubgroupResponses
        {
            get { return _srSubgroupResponses; }
            set
            {
                if (_srSubgroupResponses != value)
                {
                    _srSubgroupResponses = value;
                    OnPropertyChanged("srSubgroupResponses");
                }
            }
        }
        private string _srSubgroupResponses;
    
        /// <summary>
        /// From here the scalar setters share one shape: an equal value does nothing, otherwise the
        /// field is stored, OnPropertyChanged marks the object Modified and listeners are notified.
        /// </summary>
        [DataMember]
        public int srRecurrenceType
        {
            get { return _srRecurrenceType; }
            set
            {
                if (_srRecurrenceType != value)
                {
                    _srRecurrenceType = value;
                    OnPropertyChanged("srRecurrenceType");
                }
            }
        }
        private int _srRecurrenceType;
    
        [DataMember]
        public System.DateTimeOffset srStartDate
        {
            get { return _srStartDate; }
            set
            {
                // DateTimeOffset equality compares the UTC instant, so a value naming the same
                // moment with a different offset counts as equal and is not stored.
                if (_srStartDate != value)
                {
                    _srStartDate = value;
                    OnPropertyChanged("srStartDate");
                }
            }
        }
        private System.DateTimeOffset _srStartDate;
    
        [DataMember]
        public Nullable<System.DateTimeOffset> srEndDate
        {
            get { return _srEndDate; }
            set
            {
                // Null and a set date count as different here, so clearing or setting the end date
                // each mark the object Modified.
                if (_srEndDate != value)
                {
                    _srEndDate = value;
                    OnPropertyChanged("srEndDate");
                }
            }
        }
        private Nullable<System.DateTimeOffset> _srEndDate;
    
        [DataMember]
        public byte srInactive
        {
            get { return _srInactive; }
            set
            {
                if (_srInactive != value)
                {
                    _srInactive = value;
                    OnPropertyChanged("srInactive");
                }
            }
        }
        private byte _srInactive;
    
        [DataMember]
        public System.TimeSpan srStartTime
        {
            get { return _srStartTime; }
            set
            {
                // TimeSpan equality compares ticks, so only a change in duration reaches the
                // stored field.
                if (_srStartTime != value)
                {
                    _srStartTime = value;
                    OnPropertyChanged("srStartTime");
                }
            }
        }
        private System.TimeSpan _srStartTime;
    
        [DataMember]
        public System.TimeSpan srEndTime
        {
            get { return _srEndTime; }
            set
            {
                if (_srEndTime != value)
                {
                    _srEndTime = value;
                    OnPropertyChanged("srEndTime");
                }
            }
        }
        private System.TimeSpan _srEndTime;
    
        [DataMember]
        public byte srSendPhone
        {
            get { return _srSendPhone; }
            set
            {
                if (_srSendPhone != value)
                {
                    _srSendPhone = value;
                    OnPropertyChanged("srSendPhone");
                }
            }
        }
        private byte _srSendPhone;
    
        [DataMember]
        public byte srSendSms
        {
            get { return _srSendSms; }
            set
            {
                if (_srSendSms != value)
                {
                    _srSendSms = value;
                    OnPropertyChanged("srSendSms");
                }
            }
        }
        private byte _srSendSms;
    
        [DataMember]
        public byte srSendEmail
        {
            get { return _srSendEmail; }
            set
            {
                if (_srSendEmail != value)
                {
                    _srSendEmail = value;
                    OnPropertyChanged("srSendEmail");
                }
            }
        }
        private byte _srSendEmail;
    
        [DataMember]
        public int srMaxRetries
        {
            get { return _srMaxRetries; }
            set
            {
                if (_srMaxRetries != value)
                {
                    _srMaxRetries = value;
                    OnPropertyChanged("srMaxRetries");
                }
            }
        }
        private int _srMaxRetries;
    
        [DataMember]
        public int srMinutesBetweenRetries
        {
            get { return _srMinutesBetweenRetries; }
            set
            {
                if (_srMinutesBetweenRetries != value)
                {
                    _srMinutesBetweenRetries = value;
                    OnPropertyChanged("srMinutesBetweenRetries");
                }
            }
        }
        private int _srMinutesBetweenRetries;
    
        [DataMember]
        public string srName
        {
            get { return _srName; }
            set
            {
                if (_srName != value)
                {
                    _srName = value;
                    OnPropertyChanged("srName");
                }
            }
        }
        private string _srName;
    
        [DataMember]
        public Nullable<byte> srSunday
        {
            get { return _srSunday; }
            set
            {
                // As with the other nullable bytes, null and 0 are distinct values, so switching a
                // weekday from null to 0 still counts as a modification.
                if (_srSunday != value)
                {
                    _srSunday = value;
                    OnPropertyChanged("srSunday");
                }
            }
        }
        private Nullable<byte> _srSunday;
    
        [DataMember]
        public Nullable<byte> srMonday
        {
            get { return _srMonday; }
            set
            {
                if (_srMonday != value)
                {
                    _srMonday = value;
                    OnPropertyChanged("srMonday");
                }
            }
        }
        private Nullable<byte> _srMonday;
    
        [DataMember]
        public Nullable<byte> srTuesday
        {
            get { return _srTuesday; }
            set
            {
                if (_srTuesday != value)
                {
                    _srTuesday = value;
                    OnPropertyChanged("srTuesday");
                }
            }
        }
        private Nullable<byte> _srTuesday;
    
        [DataMember]
        public Nullable<byte> srWednesday
        {
            get { return _srWednesday; }
            set
            {
                if (_srWednesday != value)
                {
                    _srWednesday = value;
                    OnPropertyChanged("srWednesday");
                }
            }
        }
        private Nullable<byte> _srWednesday;
    
        [DataMember]
        public Nullable<byte> srThursday
        {
            get { return _srThursday; }
            set
            {
                if (_srThursday != value)
                {
                    _srThursday = value;
                    OnPropertyChanged("srThursday");
                }
            }
        }
        private Nullable<byte> _srThursday;
    
        [DataMember]
        public Nullable<byte> srFriday
        {
            get { return _srFriday; }
            set
            {
                if (_srFriday != value)
                {
                    _srFriday = value;
                    OnPropertyChanged("srFriday");
                }
            }
        }
        private Nullable<byte> _srFriday;
    
        [DataMember]
        public Nullable<byte> srSaturday
        {
            get { return _srSaturday; }
            set
            {
                if (_srSaturday != value)
                {
                    _srSaturday = value;
                    OnPropertyChanged("srSaturday");
                }
            }
        }
        private Nullable<byte> _srSaturday;
    
        [DataMember]
        public string srTimeZoneInfoId
        {
            get { return _srTimeZoneInfoId; }
            set
            {
                if (_srTimeZoneInfoId != value)
                {
                    _srTimeZoneInfoId = value;
                    OnPropertyChanged("srTimeZoneInfoId");
                }
            }
        }
        private string _srTimeZoneInfoId;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// The new reference is stored before FixupDatabase runs, so the method sees the old value
        /// as its argument and the new one through the property; assigning the same instance again
        /// does nothing.
        /// </summary>
        [DataMember]
        public Database Database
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
        private Database _database;
    
        /// <summary>
        /// Same order as Database: store first, then FixupMessage with the previous value, then
        /// notify.
        /// </summary>
        [DataMember]
        public Message Message
        {
            get { return _message; }
            set
            {
                if (!ReferenceEquals(_message, value))
                {
                    var previousValue = _message;
                    _message = value;
                    FixupMessage(previousValue);
                    OnNavigationPropertyChanged("Message");
                }
            }
        }
        private Message _message;
    
        /// <summary>
        /// Created on first read so it is never null, with FixupScheduledReminderLogs attached so
        /// log additions and removals update each log's back-reference.
        /// </summary>
        [DataMember]
        public TrackableCollection<ScheduledReminderLog> ScheduledReminderLogs
        {
            get
            {
                if (_scheduledReminderLogs == null)
                {
                    _scheduledReminderLogs = new TrackableCollection<ScheduledReminderLog>();
                    _scheduledReminderLogs.CollectionChanged += FixupScheduledReminderLogs;
                }
                return _scheduledReminderLogs;
            }
            set
            {
                if (!ReferenceEquals(_scheduledReminderLogs, value))
                {
                    // The swap raises no CollectionChanged, so whole-collection replacement is
                    // allowed only while tracking is off, when nothing would need recording.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_scheduledReminderLogs != null)
                    {
                        _scheduledReminderLogs.CollectionChanged -= FixupScheduledReminderLogs;
                    }
                    _scheduledReminderLogs = value;
                    if (_scheduledReminderLogs != null)
                    {
                        _scheduledReminderLogs.CollectionChanged += FixupScheduledReminderLogs;
                    }
                    OnNavigationPropertyChanged("ScheduledReminderLogs");
                }
            }
        }
        private TrackableCollection<ScheduledReminderLog> _scheduledReminderLogs;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Added and Deleted objects keep their state; any other state becomes Modified before
        /// PropertyChanged is raised.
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
        /// Reference and collection changes only notify listeners and leave the tracked state as it
        /// is.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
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
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Lazily created with the state handler attached; the setter unhooks the old tracker and
        /// hooks the new one, so only the current tracker's move to Deleted triggers
        /// ClearNavigationProperties.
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
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// Set only between the serializer callbacks; the three association methods return early
        /// while it is true, and the foreign-key setters skip their reference checks.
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
            // Going through the ChangeTracker getter makes a tracker if the stream had none, so
            // tracking is always on after deserialization.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Nulling Database and Message runs their association methods, which take this reminder
        /// out of each parent's ScheduledReminders, before the logs are cleared.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Database = null;
            Message = null;
            ScheduledReminderLogs.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Keeps both sides of the Database link consistent and records the prior reference for the
        /// tracker; does nothing during deserialization.
        /// </summary>
        private void FixupDatabase(Database previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            // Leaves the old Database's collection first, so a reminder moved between databases is
            // listed under only the new one.
            if (previousValue != null && previousValue.ScheduledReminders.Contains(this))
            {
                previousValue.ScheduledReminders.Remove(this);
            }
            if (Database != null)
            {
                // The Contains check keeps the reminder from being listed twice when the link is
                // set again from the other side.
                if (!Database.ScheduledReminders.Contains(this))
                {
                    Database.ScheduledReminders.Add(this);
                }
                // Copies the parent key into srDBid. Example: attaching a Database with Id 4 while
                // srDBid is 2 sets srDBid to 4; that setter sees Database.Id equal to 4 and keeps
                // the reference.
                if (srDBid != Database.Id)
                {
                    srDBid = Database.Id;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the reference has returned to the recorded original, the entry is removed;
                // otherwise the previous reference is recorded. Example: A to B records A, and a
                // later B to A finds A stored and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Database")
                    && ChangeTracker.OriginalValues["Database"] == Database)
                {
                    ChangeTracker.OriginalValues.Remove("Database");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Database", previousValue);
                }
                // A newly attached Database that is not yet tracked starts tracking, so changes to
                // it are recorded as well.
                if (Database != null && !Database.ChangeTracker.ChangeTrackingEnabled)
                {
                    Database.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupDatabase for Message: leave the old Message's ScheduledReminders, join the
        /// new one if absent, and copy mgid into srMGid when they differ.
        /// </summary>
        private void FixupMessage(Message previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.ScheduledReminders.Contains(this))
            {
                previousValue.ScheduledReminders.Remove(this);
            }
            if (Message != null)
            {
                if (!Message.ScheduledReminders.Contains(this))
                {
                    Message.ScheduledReminders.Add(this);
                }
                if (srMGid != Message.mgid)
                {
                    srMGid = Message.mgid;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Same original-value bookkeeping as for Database, under the key "Message".
                if (ChangeTracker.OriginalValues.ContainsKey("Message")
                    && ChangeTracker.OriginalValues["Message"] == Message)
                {
                    ChangeTracker.OriginalValues.Remove("Message");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Message", previousValue);
                }
                if (Message != null && !Message.ChangeTracker.ChangeTrackingEnabled)
                {
                    Message.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// For added logs, sets each log's ScheduledReminder to this object and, when tracked,
        /// starts tracking the log and records the addition; for removed logs, clears the
        /// back-reference only if it still points here and records the removal.
        /// </summary>
        private void FixupScheduledReminderLogs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (ScheduledReminderLog item in e.NewItems)
                {
                    item.ScheduledReminder = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ScheduledReminderLogs", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (ScheduledReminderLog item in e.OldItems)
                {
                    // A log already reassigned to another reminder keeps that reminder when it is
                    // removed from this collection.
                    if (ReferenceEquals(item.ScheduledReminder, this))
                    {
                        item.ScheduledReminder = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ScheduledReminderLogs", item);
                    }
                }
            }
        }

        #endregion
    }
    
    #endregion
    
}
