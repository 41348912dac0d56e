//------------------------------------------------------------------------------
// Self-tracking entities of the PatientReminders model that its other entities use.
//------------------------------------------------------------------------------

namespace Dorvolor.DataTypes.PatientRemindersModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.DataModel;

    [DataContract(IsReference = true)]
    public partial class CallStatus : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int csid
        {
            get { return _csid; }
            set
            {
                if (_csid != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'csid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _csid = value;
                    OnPropertyChanged("csid");
                }
            }
        }
        private int _csid;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<MessageSetDetail> MessageSetDetails
        {
            get
            {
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
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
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

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            MessageSetDetails.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupMessageSetDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (MessageSetDetail item in e.NewItems)
                {
                    item.CallStatus = this;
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
                    if (ReferenceEquals(item.CallStatus, this))
                    {
                        item.CallStatus = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MessageSetDetails", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class CallerId : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int clid
        {
            get { return _clid; }
            set
            {
                if (_clid != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'clid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _clid = value;
                    OnPropertyChanged("clid");
                }
            }
        }
        private int _clid;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Office> OfficesSms
        {
            get
            {
                if (_officesSms == null)
                {
                    _officesSms = new TrackableCollection<Office>();
                    _officesSms.CollectionChanged += FixupOfficesSms;
                }
                return _officesSms;
            }
            set
            {
                if (!ReferenceEquals(_officesSms, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_officesSms != null)
                    {
                        _officesSms.CollectionChanged -= FixupOfficesSms;
                    }
                    _officesSms = value;
                    if (_officesSms != null)
                    {
                        _officesSms.CollectionChanged += FixupOfficesSms;
                    }
                    OnNavigationPropertyChanged("OfficesSms");
                }
            }
        }
        private TrackableCollection<Office> _officesSms;

        [DataMember]
        public TrackableCollection<Office> OfficesVoice
        {
            get
            {
                if (_officesVoice == null)
                {
                    _officesVoice = new TrackableCollection<Office>();
                    _officesVoice.CollectionChanged += FixupOfficesVoice;
                }
                return _officesVoice;
            }
            set
            {
                if (!ReferenceEquals(_officesVoice, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_officesVoice != null)
                    {
                        _officesVoice.CollectionChanged -= FixupOfficesVoice;
                    }
                    _officesVoice = value;
                    if (_officesVoice != null)
                    {
                        _officesVoice.CollectionChanged += FixupOfficesVoice;
                    }
                    OnNavigationPropertyChanged("OfficesVoice");
                }
            }
        }
        private TrackableCollection<Office> _officesVoice;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            OfficesSms.Clear();
            OfficesVoice.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupOfficesSms(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Office item in e.NewItems)
                {
                    item.CallerIdSms = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OfficesSms", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Office item in e.OldItems)
                {
                    if (ReferenceEquals(item.CallerIdSms, this))
                    {
                        item.CallerIdSms = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OfficesSms", item);
                    }
                }
            }
        }

        private void FixupOfficesVoice(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Office item in e.NewItems)
                {
                    item.CallerIdVoice = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OfficesVoice", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Office item in e.OldItems)
                {
                    if (ReferenceEquals(item.CallerIdVoice, this))
                    {
                        item.CallerIdVoice = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OfficesVoice", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Database : IObjectWithChangeTracker, INotifyPropertyChanged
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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<MessageSet> MessageSets
        {
            get
            {
                if (_messageSets == null)
                {
                    _messageSets = new TrackableCollection<MessageSet>();
                    _messageSets.CollectionChanged += FixupMessageSets;
                }
                return _messageSets;
            }
            set
            {
                if (!ReferenceEquals(_messageSets, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_messageSets != null)
                    {
                        _messageSets.CollectionChanged -= FixupMessageSets;
                    }
                    _messageSets = value;
                    if (_messageSets != null)
                    {
                        _messageSets.CollectionChanged += FixupMessageSets;
                    }
                    OnNavigationPropertyChanged("MessageSets");
                }
            }
        }
        private TrackableCollection<MessageSet> _messageSets;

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

        [DataMember]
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
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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

        [DataMember]
        public TrackableCollection<ScheduledReminder> ScheduledReminders
        {
            get
            {
                if (_scheduledReminders == null)
                {
                    _scheduledReminders = new TrackableCollection<ScheduledReminder>();
                    _scheduledReminders.CollectionChanged += FixupScheduledReminders;
                }
                return _scheduledReminders;
            }
            set
            {
                if (!ReferenceEquals(_scheduledReminders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_scheduledReminders != null)
                    {
                        _scheduledReminders.CollectionChanged -= FixupScheduledReminders;
                    }
                    _scheduledReminders = value;
                    if (_scheduledReminders != null)
                    {
                        _scheduledReminders.CollectionChanged += FixupScheduledReminders;
                    }
                    OnNavigationPropertyChanged("ScheduledReminders");
                }
            }
        }
        private TrackableCollection<ScheduledReminder> _scheduledReminders;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            MessageSets.Clear();
            Offices.Clear();
            Orthodontists.Clear();
            ScheduledReminders.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupMessageSets(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (MessageSet item in e.NewItems)
                {
                    item.Database = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("MessageSets", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (MessageSet item in e.OldItems)
                {
                    if (ReferenceEquals(item.Database, this))
                    {
                        item.Database = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MessageSets", item);
                    }
                }
            }
        }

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
                    item.Database = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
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
                    if (ReferenceEquals(item.Database, this))
                    {
                        item.Database = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Offices", item);
                    }
                }
            }
        }

        private void FixupOrthodontists(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Orthodontist item in e.NewItems)
                {
                    item.Database = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Orthodontists", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Orthodontist item in e.OldItems)
                {
                    if (ReferenceEquals(item.Database, this))
                    {
                        item.Database = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Orthodontists", item);
                    }
                }
            }
        }

        private void FixupScheduledReminders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ScheduledReminder item in e.NewItems)
                {
                    item.Database = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ScheduledReminders", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ScheduledReminder item in e.OldItems)
                {
                    if (ReferenceEquals(item.Database, this))
                    {
                        item.Database = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ScheduledReminders", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Message : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int mgid
        {
            get { return _mgid; }
            set
            {
                if (_mgid != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'mgid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _mgid = value;
                    OnPropertyChanged("mgid");
                }
            }
        }
        private int _mgid;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<MessageSetDetail> MessageSetDetails
        {
            get
            {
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
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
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

        [DataMember]
        public TrackableCollection<MessageSet> MessageSets
        {
            get
            {
                if (_messageSets == null)
                {
                    _messageSets = new TrackableCollection<MessageSet>();
                    _messageSets.CollectionChanged += FixupMessageSets;
                }
                return _messageSets;
            }
            set
            {
                if (!ReferenceEquals(_messageSets, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_messageSets != null)
                    {
                        _messageSets.CollectionChanged -= FixupMessageSets;
                    }
                    _messageSets = value;
                    if (_messageSets != null)
                    {
                        _messageSets.CollectionChanged += FixupMessageSets;
                    }
                    OnNavigationPropertyChanged("MessageSets");
                }
            }
        }
        private TrackableCollection<MessageSet> _messageSets;

        [DataMember]
        public TrackableCollection<ScheduledReminder> ScheduledReminders
        {
            get
            {
                if (_scheduledReminders == null)
                {
                    _scheduledReminders = new TrackableCollection<ScheduledReminder>();
                    _scheduledReminders.CollectionChanged += FixupScheduledReminders;
                }
                return _scheduledReminders;
            }
            set
            {
                if (!ReferenceEquals(_scheduledReminders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_scheduledReminders != null)
                    {
                        _scheduledReminders.CollectionChanged -= FixupScheduledReminders;
                    }
                    _scheduledReminders = value;
                    if (_scheduledReminders != null)
                    {
                        _scheduledReminders.CollectionChanged += FixupScheduledReminders;
                    }
                    OnNavigationPropertyChanged("ScheduledReminders");
                }
            }
        }
        private TrackableCollection<ScheduledReminder> _scheduledReminders;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            MessageSetDetails.Clear();
            MessageSets.Clear();
            ScheduledReminders.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupMessageSetDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (MessageSetDetail item in e.NewItems)
                {
                    item.Message = this;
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
                    if (ReferenceEquals(item.Message, this))
                    {
                        item.Message = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MessageSetDetails", item);
                    }
                }
            }
        }

        private void FixupMessageSets(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (MessageSet item in e.NewItems)
                {
                    item.Message = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("MessageSets", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (MessageSet item in e.OldItems)
                {
                    if (ReferenceEquals(item.Message, this))
                    {
                        item.Message = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MessageSets", item);
                    }
                }
            }
        }

        private void FixupScheduledReminders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ScheduledReminder item in e.NewItems)
                {
                    item.Message = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ScheduledReminders", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ScheduledReminder item in e.OldItems)
                {
                    if (ReferenceEquals(item.Message, this))
                    {
                        item.Message = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ScheduledReminders", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Response : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public ResponseType ResponseType
        {
            get { return _responseType; }
            set
            {
                if (!ReferenceEquals(_responseType, value))
                {
                    var previousValue = _responseType;
                    _responseType = value;
                    FixupResponseType(previousValue);
                    OnNavigationPropertyChanged("ResponseType");
                }
            }
        }
        private ResponseType _responseType;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            ResponseType = null;
        }

        #endregion

        #region Association Fixup

        private void FixupResponseType(ResponseType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Responses.Contains(this))
            {
                previousValue.Responses.Remove(this);
            }

            if (ResponseType != null)
            {
                if (!ResponseType.Responses.Contains(this))
                {
                    ResponseType.Responses.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ResponseType")
                    && (ChangeTracker.OriginalValues["ResponseType"] == ResponseType))
                {
                    ChangeTracker.OriginalValues.Remove("ResponseType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ResponseType", previousValue);
                }
                if (ResponseType != null && !ResponseType.ChangeTracker.ChangeTrackingEnabled)
                {
                    ResponseType.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class ScheduledReminderLog : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public MessageSet MessageSet
        {
            get { return _messageSet; }
            set
            {
                if (!ReferenceEquals(_messageSet, value))
                {
                    var previousValue = _messageSet;
                    _messageSet = value;
                    FixupMessageSet(previousValue);
                    OnNavigationPropertyChanged("MessageSet");
                }
            }
        }
        private MessageSet _messageSet;

        [DataMember]
        public ScheduledReminder ScheduledReminder
        {
            get { return _scheduledReminder; }
            set
            {
                if (!ReferenceEquals(_scheduledReminder, value))
                {
                    var previousValue = _scheduledReminder;
                    _scheduledReminder = value;
                    FixupScheduledReminder(previousValue);
                    OnNavigationPropertyChanged("ScheduledReminder");
                }
            }
        }
        private ScheduledReminder _scheduledReminder;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            MessageSet = null;
            ScheduledReminder = null;
        }

        #endregion

        #region Association Fixup

        private void FixupMessageSet(MessageSet previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ScheduledReminderLogs.Contains(this))
            {
                previousValue.ScheduledReminderLogs.Remove(this);
            }

            if (MessageSet != null)
            {
                if (!MessageSet.ScheduledReminderLogs.Contains(this))
                {
                    MessageSet.ScheduledReminderLogs.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("MessageSet")
                    && (ChangeTracker.OriginalValues["MessageSet"] == MessageSet))
                {
                    ChangeTracker.OriginalValues.Remove("MessageSet");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("MessageSet", previousValue);
                }
                if (MessageSet != null && !MessageSet.ChangeTracker.ChangeTrackingEnabled)
                {
                    MessageSet.StartTracking();
                }
            }
        }

        private void FixupScheduledReminder(ScheduledReminder previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ScheduledReminderLogs.Contains(this))
            {
                previousValue.ScheduledReminderLogs.Remove(this);
            }

            if (ScheduledReminder != null)
            {
                if (!ScheduledReminder.ScheduledReminderLogs.Contains(this))
                {
                    ScheduledReminder.ScheduledReminderLogs.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ScheduledReminder")
                    && (ChangeTracker.OriginalValues["ScheduledReminder"] == ScheduledReminder))
                {
                    ChangeTracker.OriginalValues.Remove("ScheduledReminder");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ScheduledReminder", previousValue);
                }
                if (ScheduledReminder != null && !ScheduledReminder.ChangeTracker.ChangeTrackingEnabled)
                {
                    ScheduledReminder.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Security : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int seid
        {
            get { return _seid; }
            set
            {
                if (_seid != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'seid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _seid = value;
                    OnPropertyChanged("seid");
                }
            }
        }
        private int _seid;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Operator> Operators
        {
            get
            {
                if (_operators == null)
                {
                    _operators = new TrackableCollection<Operator>();
                    _operators.CollectionChanged += FixupOperators;
                }
                return _operators;
            }
            set
            {
                if (!ReferenceEquals(_operators, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_operators != null)
                    {
                        _operators.CollectionChanged -= FixupOperators;
                    }
                    _operators = value;
                    if (_operators != null)
                    {
                        _operators.CollectionChanged += FixupOperators;
                    }
                    OnNavigationPropertyChanged("Operators");
                }
            }
        }
        private TrackableCollection<Operator> _operators;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Operators.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupOperators(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Operator item in e.NewItems)
                {
                    item.Security = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Operators", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Operator item in e.OldItems)
                {
                    if (ReferenceEquals(item.Security, this))
                    {
                        item.Security = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Operators", item);
                    }
                }
            }
        }

        #endregion
    }
}
