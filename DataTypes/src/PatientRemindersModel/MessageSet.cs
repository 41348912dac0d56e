/*
 * Holds one message set record (submitted, start and end dates, retry limits, and the keys msDBid
 * and msMGid) together with its Database, its Message and two child collections, and keeps both
 * sides of each link in step. Setting Database or Message runs a fixup that moves this object
 * between the old and new parent's MessageSets, copies the parent's key into the matching foreign
 * key, and records original values in the change tracker. Adding to or removing from
 * MessageSetDetails or ScheduledReminderLogs sets or clears each item's MessageSet back-reference.
 * Scalar setters mark the object Modified unless it is Added or Deleted. While a data contract
 * deserializer fills the object, IsDeserializing suppresses every fixup, and once it finishes,
 * change tracking is switched on.
 */
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes.PatientRemindersModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// IsReference=true makes the serializer write shared objects once and refer back to them,
    /// which the cycle MessageSet to Database to MessageSets and back needs; the KnownType list
    /// names the related types that can appear in the graph.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduledReminderLog))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Message))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(MessageSetDetail))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Database))]
    public class MessageSet : global::System.ComponentModel.INotifyPropertyChanged, IObjectWithChangeTracker
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int msid
        {
            get
            {
                return _msid;
            }
            set
            {
                // Assigning the current value returns at once, with no notification and no state
                // change.
                if (_msid != value)
                {
                    // msid is the key, so once tracking is on it may change only while the object
                    // is Added. For example, setting msid from 5 to 6 on a tracked Unchanged or
                    // Modified object throws; with tracking off, any value is accepted.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property '" + "msid" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _msid = value;
                    // Goes through OnPropertyChanged, which also moves an Unchanged object to
                    // Modified.
                    OnPropertyChanged("msid");
                }
            }
        }
        private int _msid;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTimeOffset msSubmittedDate
        {
            get
            {
                return _msSubmittedDate;
            }
            set
            {
                // The DateTimeOffset != operator compares instants, not offsets. So replacing
                // 10:00 +00:00 with 11:00 +01:00 counts as no change, and the new offset is not
                // stored.
                if (_msSubmittedDate != value)
                {
                    _msSubmittedDate = value;
                    OnPropertyChanged("msSubmittedDate");
                }
            }
        }
        private System.DateTimeOffset _msSubmittedDate;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTimeOffset msStartDate
        {
            get
            {
                return _msStartDate;
            }
            set
            {
                if (_msStartDate != value)
                {
                    _msStartDate = value;
                    OnPropertyChanged("msStartDate");
                }
            }
        }
        private System.DateTimeOffset _msStartDate;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTimeOffset msEndDate
        {
            get
            {
                return _msEndDate;
            }
            set
            {
                if (_msEndDate != value)
                {
                    _msEndDate = value;
                    OnPropertyChanged("msEndDate");
                }
            }
        }
        private System.DateTimeOffset _msEndDate;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int msMaxRetries
        {
            get
            {
                return _msMaxRetries;
            }
            set
            {
                // No range check is made; zero or negative counts are stored as given.
                if (_msMaxRetries != value)
                {
                    _msMaxRetries = value;
                    OnPropertyChanged("msMaxRetries");
                }
            }
        }
        private int _msMaxRetries;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int msMinutesBetweenRetries
        {
            get
            {
                return _msMinutesBetweenRetries;
            }
            set
            {
                // No range check is made here either; the value is stored as given.
                if (_msMinutesBetweenRetries != value)
                {
                    _msMinutesBetweenRetries = value;
                    OnPropertyChanged("msMinutesBetweenRetries");
                }
            }
        }
        private int _msMinutesBetweenRetries;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int msDBid
        {
            get
            {
                return _msDBid;
            }
            set
            {
                if (_msDBid != value)
                {
                    // The old key is recorded before it is overwritten, so the tracker can report
                    // what the foreign key was.
                    ChangeTracker.RecordOriginalValue("msDBid", _msDBid);
                    // During deserialization the Database reference is left as it arrives, because
                    // the two members may be filled in either order.
                    if (!IsDeserializing)
                    {
                        // If the attached Database's Id disagrees with the new key, the reference
                        // is dropped so key and reference never contradict each other. For
                        // example, with Database.Id 3, setting msDBid to 7 sets Database to null,
                        // removes this object from that Database's MessageSets, and leaves msDBid
                        // at 7.
                        if (Database != null && Database.Id != value)
                        {
                            Database = null;
                        }
                    }
                    _msDBid = value;
                    OnPropertyChanged("msDBid");
                }
            }
        }
        private int _msDBid;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int msMGid
        {
            get
            {
                return _msMGid;
            }
            set
            {
                if (_msMGid != value)
                {
                    // Same pattern as msDBid: the old key is recorded, and a Message whose mgid no
                    // longer matches is detached.
                    ChangeTracker.RecordOriginalValue("msMGid", _msMGid);
                    if (!IsDeserializing)
                    {
                        if (Message != null && Message.mgid != value)
                        {
                            Message = null;
                        }
                    }
                    _msMGid = value;
                    OnPropertyChanged("msMGid");
                }
            }
        }
        private int _msMGid;

        #endregion
        #region Navigation Properties
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Database Database
        {
            get
            {
                return _database;
            }
            set
            {
                // Reference comparison: assigning the same object again does nothing, even if
                // another instance has equal values.
                if (!ReferenceEquals(_database, value))
                {
                    var previousValue = _database;
                    _database = value;
                    // The field is set before the fixup runs, because FixupDatabase reads the new
                    // value through the Database property and receives the old one as its
                    // argument.
                    FixupDatabase(previousValue);
                    // Navigation changes only raise the event; the object state is not changed
                    // here, and the fixup records the original value instead.
                    OnNavigationPropertyChanged("Database");
                }
            }
        }
        private Database _database;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Message Message
        {
            get
            {
                return _message;
            }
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<MessageSetDetail> MessageSetDetails
        {
            get
            {
                // Created on first read with its fixup handler attached, so reading this property
                // never returns null.
                if (_messageSetDetails == null)
                {
                    _messageSetDetails = new TrackableCollection<MessageSetDetail>();
                    _messageSetDetails.CollectionChanged += FixupMessageSetDetails;
                }
                return _messageSetDetails;
            }
            set
            {
                if (!ReferenceEquals(_messageSetDetails, value))
                {
                    // Replacing the whole collection is allowed only while tracking is off. Items
                    // already in the new collection do not go through FixupMessageSetDetails,
                    // because only later changes raise CollectionChanged.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved from the old collection to the new one, so changes to a
                    // discarded collection no longer touch this object.
                    if (_messageSetDetails != null)
                    {
                        _messageSetDetails.CollectionChanged -= FixupMessageSetDetails;
                    }
                    _messageSetDetails = value;
                    if (_messageSetDetails != null)
                    {
                        _messageSetDetails.CollectionChanged += FixupMessageSetDetails;
                    }
                    OnNavigationPropertyChanged("MessageSetDetails");
                }
            }
        }
        private TrackableCollection<MessageSetDetail> _messageSetDetails;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<ScheduledReminderLog> ScheduledReminderLogs
        {
            get
            {
                // Lazily created like MessageSetDetails, with FixupScheduledReminderLogs attached
                // once.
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
                    // Same rule as MessageSetDetails: the collection can be swapped only while
                    // tracking is off, and existing items in the new collection are not fixed up.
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
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted states are kept; any other state becomes Modified. A new or
            // deleted object therefore stays new or deleted after its scalar properties are
            // edited.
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
        /// Unlike OnPropertyChanged, this leaves the object state untouched.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The event is implemented explicitly, so subscribers must reach it through the
        /// INotifyPropertyChanged interface.
        /// </summary>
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
    
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // A tracker is created on first use and wired to HandleObjectStateChanging, so
                // every path to a tracker leaves the deletion hook in place.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The hook is removed from the outgoing tracker, so its later state changes no
                // longer clear this object's links. Assigning null is allowed, and the next read
                // creates a fresh tracker.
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
        /// This method is called when any state of an object is being changed
        /// We need to iterate through the relationships and clear out all navigation properties for the deleted relationships
        /// before EF does Breaks the relationship
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e) 
        {
            // Only a move to Deleted clears links; every other state change is ignored here.
            if(e.NewState == ObjectState.Deleted) 
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// Set only by the two serialization callbacks below; the setters and fixups check it to
        /// leave links as serialized.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Runs before any member is filled, so the property setters skip their fixups while
            // the graph is rebuilt.
            IsDeserializing = true;
        }
    
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Runs after all members are filled; the fixups work again and tracking starts, so
            // later edits are recorded.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Clears out all navigation properties - used when the object is deleted
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // The single references are cleared first through their setters, which removes this
            // object from each parent's MessageSets; then both child collections are emptied.
            Database = null;
            Message = null;
    
            MessageSetDetails.Clear();
            ScheduledReminderLogs.Clear();
        }

        #endregion
        #region NavigationProperty Fixup
        
        private void FixupDatabase(Database previousValue)
        {
            // Skipped during deserialization, since both sides of the link arrive already set from
            // the stream.
            if (IsDeserializing)
            {
                return;
            }
    
            // Removes this object from the previous Database's MessageSets, so it does not stay
            // listed under two parents.
            if (previousValue != null && previousValue.MessageSets.Contains(this))
            {
                previousValue.MessageSets.Remove(this);
            }
    
            if (Database != null)
            {
                // The Contains check keeps this object from being listed twice when the other side
                // has already added it.
                if (!Database.MessageSets.Contains(this))
                {
                    Database.MessageSets.Add(this);
                }
                // Copies the parent key through the msDBid setter. For example, attaching a
                // Database with Id 4 while msDBid is 2 sets msDBid to 4, records 2 as its original
                // value, and keeps the reference because the Ids now match.
                if (msDBid != Database.Id)
                {
                    msDBid = Database.Id;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the Database is set back to the value recorded as original, the record is
                // dropped so the link reads as unchanged. For example, A to B records A, and B
                // back to A removes that record. The == here compares references.
                if (ChangeTracker.OriginalValues.ContainsKey("Database")
                    && (ChangeTracker.OriginalValues["Database"] == Database))
                {
                    ChangeTracker.OriginalValues.Remove("Database");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Database", previousValue);
                }
                // The newly attached Database starts tracking too, so its own changes are recorded
                // alongside this one.
                if (Database != null && !Database.ChangeTracker.ChangeTrackingEnabled)
                {
                    Database.StartTracking();
                }
            }
        }
        
        private void FixupMessage(Message previousValue)
        {
            // Same fixup as FixupDatabase, applied to Message, its MessageSets and the msMGid key.
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.MessageSets.Contains(this))
            {
                previousValue.MessageSets.Remove(this);
            }
    
            if (Message != null)
            {
                if (!Message.MessageSets.Contains(this))
                {
                    Message.MessageSets.Add(this);
                }
                if (msMGid != Message.mgid)
                {
                    // Goes through the msMGid setter, which records the old key; because mgid now
                    // matches, the reference is kept.
                    msMGid = Message.mgid;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting Message back to its recorded original removes the entry; otherwise the
                // previous Message is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("Message")
                    && (ChangeTracker.OriginalValues["Message"] == Message))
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
        
        private void FixupMessageSetDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                // Each added item is pointed at this set, and once tracking is on, the item starts
                // tracking and the addition is logged under the collection's name.
                foreach (MessageSetDetail item in e.NewItems)
                {
                    item.MessageSet = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("MessageSetDetails", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (MessageSetDetail item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so an item
                    // already moved to another set keeps its new parent.
                    if (ReferenceEquals(item.MessageSet, this))
                    {
                        item.MessageSet = null;
                    }
                    // Removals are logged even when the item had already moved elsewhere.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MessageSetDetails", item);
                    }
                }
            }
        }
        
        private void FixupScheduledReminderLogs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                // Same handling as MessageSetDetails: added logs point here and start tracking,
                // and the addition is recorded.
                foreach (ScheduledReminderLog item in e.NewItems)
                {
                    item.MessageSet = this;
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
                    // A removed log keeps its MessageSet if it already belongs to another set;
                    // only a link to this set is cleared.
                    if (ReferenceEquals(item.MessageSet, this))
                    {
                        item.MessageSet = null;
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
}
