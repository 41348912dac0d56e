/*
 * Holds one assistant record as a serializable data-contract entity that tracks its own changes
 * and keeps its relationships consistent on both sides. Scalar setters store a new value only when
 * it differs from the old one and then call OnPropertyChanged, which moves the shared
 * ObjectChangeTracker to Modified and raises PropertyChanged. Five collections are created on
 * first read, and each has a CollectionChanged handler. The handler sets or clears the link on the
 * related entity and, while tracking is on, starts tracking that entity and records the addition
 * or removal in this object's tracker. The serialization callbacks suspend that fixup while a
 * graph is being read and switch tracking on once it is complete, and moving to the Deleted state
 * empties every collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// The KnownType attributes let the DataContractSerializer accept these related entity types
    /// wherever they appear in the graph reached from an assistant.
    /// </summary>
    [KnownType(typeof(PatientModel))]
    [KnownType(typeof(Office))]
    [DataContract(IsReference=true)]
    [KnownType(typeof(Appointment))]
    [KnownType(typeof(GridColumn))]
    [KnownType(typeof(GridColumnApplied))]
    public class Assistant : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is the key. Once tracking is on, it may change only while the object is in the Added
        /// state. Any other state makes a different value throw InvalidOperationException before
        /// anything is stored.
        /// </summary>
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                // Assigning the value already held is a no-op, so it never throws, even on a
                // tracked object that is Unchanged.
                if (_id != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    // Even for an Added object the change goes through OnPropertyChanged, which
                    // leaves the Added state as it is and only raises the event.
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        /// <summary>
        /// For strings, != compares contents, so assigning an equal string from another instance
        /// stores nothing, raises no event and leaves the state alone. Null and an empty string
        /// count as different, so switching between them is a change.
        /// </summary>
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
        /// For nullable members, null equals null, and null compared with any value differs.
        /// Changing 5 to null, or null to 0, each counts as a change and marks the object Modified.
        /// </summary>
        [DataMember]
        public byte? asOnWeb
        {
            get { return _asOnWeb; }
            set
            {
                if (_asOnWeb != value)
                {
                    _asOnWeb = value;
                    OnPropertyChanged("asOnWeb");
                }
            }
        }
        private byte? _asOnWeb;
    
        /// <summary>
        /// This date is not nullable, so a new object holds DateTime.MinValue until it is set.
        /// DateTime equality compares ticks only, so a value with the same ticks but a different
        /// Kind is treated as unchanged and is not stored.
        /// </summary>
        [DataMember]
        public System.DateTime asOpEntryDate
        {
            get { return _asOpEntryDate; }
            set
            {
                if (_asOpEntryDate != value)
                {
                    _asOpEntryDate = value;
                    OnPropertyChanged("asOpEntryDate");
                }
            }
        }
        private System.DateTime _asOpEntryDate;
    
        [DataMember]
        public Nullable<int> asOPidEntry
        {
            get { return _asOPidEntry; }
            set
            {
                if (_asOPidEntry != value)
                {
                    _asOPidEntry = value;
                    OnPropertyChanged("asOPidEntry");
                }
            }
        }
        private Nullable<int> _asOPidEntry;
    
        [DataMember]
        public System.DateTime asOpChangeDate
        {
            get { return _asOpChangeDate; }
            set
            {
                if (_asOpChangeDate != value)
                {
                    _asOpChangeDate = value;
                    OnPropertyChanged("asOpChangeDate");
                }
            }
        }
        private System.DateTime _asOpChangeDate;
    
        [DataMember]
        public Nullable<int> asOPidChange
        {
            get { return _asOPidChange; }
            set
            {
                if (_asOPidChange != value)
                {
                    _asOPidChange = value;
                    OnPropertyChanged("asOPidChange");
                }
            }
        }
        private Nullable<int> _asOPidChange;
    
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
    
        [DataMember]
        public string asTitle
        {
            get { return _asTitle; }
            set
            {
                if (_asTitle != value)
                {
                    _asTitle = value;
                    OnPropertyChanged("asTitle");
                }
            }
        }
        private string _asTitle;
    
        [DataMember]
        public string asFirstName
        {
            get { return _asFirstName; }
            set
            {
                if (_asFirstName != value)
                {
                    _asFirstName = value;
                    OnPropertyChanged("asFirstName");
                }
            }
        }
        private string _asFirstName;
    
        [DataMember]
        public string asMiddleInitial
        {
            get { return _asMiddleInitial; }
            set
            {
                if (_asMiddleInitial != value)
                {
                    _asMiddleInitial = value;
                    OnPropertyChanged("asMiddleInitial");
                }
            }
        }
        private string _asMiddleInitial;
    
        [DataMember]
        public string asLastName
        {
            get { return _asLastName; }
            set
            {
                if (_asLastName != value)
                {
                    _asLastName = value;
                    OnPropertyChanged("asLastName");
                }
            }
        }
        private string _asLastName;
    
        [DataMember]
        public string asGreeting
        {
            get { return _asGreeting; }
            set
            {
                if (_asGreeting != value)
                {
                    _asGreeting = value;
                    OnPropertyChanged("asGreeting");
                }
            }
        }
        private string _asGreeting;
    
        [DataMember]
        public string asSocialTin
        {
            get { return _asSocialTin; }
            set
            {
                if (_asSocialTin != value)
                {
                    _asSocialTin = value;
                    OnPropertyChanged("asSocialTin");
                }
            }
        }
        private string _asSocialTin;
    
        [DataMember]
        public Nullable<byte> asSocialTinType
        {
            get { return _asSocialTinType; }
            set
            {
                if (_asSocialTinType != value)
                {
                    _asSocialTinType = value;
                    OnPropertyChanged("asSocialTinType");
                }
            }
        }
        private Nullable<byte> _asSocialTinType;
    
        [DataMember]
        public string asLicense
        {
            get { return _asLicense; }
            set
            {
                if (_asLicense != value)
                {
                    _asLicense = value;
                    OnPropertyChanged("asLicense");
                }
            }
        }
        private string _asLicense;
    
        [DataMember]
        public Nullable<byte> asSpecialty
        {
            get { return _asSpecialty; }
            set
            {
                if (_asSpecialty != value)
                {
                    _asSpecialty = value;
                    OnPropertyChanged("asSpecialty");
                }
            }
        }
        private Nullable<byte> _asSpecialty;
    
        [DataMember]
        public string asUserDefText1
        {
            get { return _asUserDefText1; }
            set
            {
                if (_asUserDefText1 != value)
                {
                    _asUserDefText1 = value;
                    OnPropertyChanged("asUserDefText1");
                }
            }
        }
        private string _asUserDefText1;
    
        [DataMember]
        public string asUserDefText2
        {
            get { return _asUserDefText2; }
            set
            {
                if (_asUserDefText2 != value)
                {
                    _asUserDefText2 = value;
                    OnPropertyChanged("asUserDefText2");
                }
            }
        }
        private string _asUserDefText2;
    
        [DataMember]
        public string asUserDefText3
        {
            get { return _asUserDefText3; }
            set
            {
                if (_asUserDefText3 != value)
                {
                    _asUserDefText3 = value;
                    OnPropertyChanged("asUserDefText3");
                }
            }
        }
        private string _asUserDefText3;
    
        [DataMember]
        public string asUserDefText4
        {
            get { return _asUserDefText4; }
            set
            {
                if (_asUserDefText4 != value)
                {
                    _asUserDefText4 = value;
                    OnPropertyChanged("asUserDefText4");
                }
            }
        }
        private string _asUserDefText4;
    
        [DataMember]
        public string asUserDefText5
        {
            get { return _asUserDefText5; }
            set
            {
                if (_asUserDefText5 != value)
                {
                    _asUserDefText5 = value;
                    OnPropertyChanged("asUserDefText5");
                }
            }
        }
        private string _asUserDefText5;
    
        [DataMember]
        public string asUserDefText6
        {
            get { return _asUserDefText6; }
            set
            {
                if (_asUserDefText6 != value)
                {
                    _asUserDefText6 = value;
                    OnPropertyChanged("asUserDefText6");
                }
            }
        }
        private string _asUserDefText6;
    
        [DataMember]
        public string asUserDefText7
        {
            get { return _asUserDefText7; }
            set
            {
                if (_asUserDefText7 != value)
                {
                    _asUserDefText7 = value;
                    OnPropertyChanged("asUserDefText7");
                }
            }
        }
        private string _asUserDefText7;
    
        [DataMember]
        public string asUserDefText8
        {
            get { return _asUserDefText8; }
            set
            {
                if (_asUserDefText8 != value)
                {
                    _asUserDefText8 = value;
                    OnPropertyChanged("asUserDefText8");
                }
            }
        }
        private string _asUserDefText8;
    
        /// <summary>
        /// asInactive backs IsInactive at the end of the class. Setting it directly raises only
        /// "asInactive", so listeners bound to IsInactive get no event from this path.
        /// </summary>
        [DataMember]
        public byte asInactive
        {
            get { return _asInactive; }
            set
            {
                if (_asInactive != value)
                {
                    _asInactive = value;
                    OnPropertyChanged("asInactive");
                }
            }
        }
        private byte _asInactive;
    
        [DataMember]
        public string asEmail
        {
            get { return _asEmail; }
            set
            {
                if (_asEmail != value)
                {
                    _asEmail = value;
                    OnPropertyChanged("asEmail");
                }
            }
        }
        private string _asEmail;
    
        [DataMember]
        public string asNPI
        {
            get { return _asNPI; }
            set
            {
                if (_asNPI != value)
                {
                    _asNPI = value;
                    OnPropertyChanged("asNPI");
                }
            }
        }
        private string _asNPI;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// The getter creates an empty collection on first read and hooks FixupAppointments, so a
        /// read never returns null and every later Add or Remove runs the fixup. The setter unhooks
        /// the old collection, so its later changes no longer reach this object, and then hooks the
        /// new one.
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
                    // Replacing the whole collection would skip the per-item recording, so while
                    // tracking is on, members must be added and removed one by one.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
        
                    if (_appointments != null)
                    {
                        _appointments.CollectionChanged -= FixupAppointments;
                    }
                    _appointments = value;
                    // Items already inside the new collection get no fixup, because the handler
                    // only reacts to changes made after it is attached. Assigning null leaves the
                    // field null until the next read creates a fresh empty collection.
                    if (_appointments != null)
                    {
                        _appointments.CollectionChanged += FixupAppointments;
                    }
                    // OnNavigationPropertyChanged raises the event but does not set Modified;
                    // membership changes are recorded per item by the fixup handlers instead.
                    OnNavigationPropertyChanged("Appointments");
                }
            }
        }
        private TrackableCollection<Appointment> _appointments;
    
        /// <summary>
        /// This collection follows the same lazy-create and swap rules as Appointments. Its
        /// handler, FixupGridColumnApplieds, points each added item's Assistant at this object.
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
        /// This collection follows the same rules as Appointments. FixupPatients sets each added
        /// patient's Assistant to this object and clears it on removal when it still points here.
        /// </summary>
        [DataMember]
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
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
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
        /// This collection follows the same rules as Appointments, and its changes go through
        /// FixupGridColumns.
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
        /// This collection follows the same lazy-create and swap rules, but the link is
        /// many-to-many. FixupOffices keeps this object inside each office's Assistants collection
        /// rather than setting a single back-reference.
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
        /// An Added object stays Added and a Deleted one stays Deleted, so a scalar edit never
        /// turns a new object into Modified or brings a deleted one back. Any other state,
        /// including Unchanged, becomes Modified. Reading ChangeTracker here creates a tracker if
        /// none exists yet. The state is updated before the event is raised, so handlers already
        /// see the new state.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                 ChangeTracker.State = ObjectState.Modified;
            }
            // PropertyChangedEventArgs is only allocated when someone has subscribed; with no
            // subscribers, only the state update happens.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// This method is used for collection replacement and raises the notification without
        /// touching the tracker state.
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
        /// The public event only forwards subscriptions to the private _propertyChanged event. Both
        /// raise methods invoke that private field directly.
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
        /// The tracker is a data member, so its state travels with the entity. The getter creates
        /// one on first use and subscribes HandleObjectStateChanging. The setter moves that
        /// subscription from the old tracker to the new one, so a discarded tracker can no longer
        /// clear this object's collections. Setting null drops the subscription, and the next read
        /// creates a fresh tracker.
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
        /// This reacts to the tracker's ObjectStateChanging event. Only a transition to Deleted
        /// does anything: it empties every navigation collection, so the deleted assistant no
        /// longer holds appointments, patients, grid columns or offices. All other transitions are
        /// ignored.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// This flag is true only between the serializer's OnDeserializing and OnDeserialized
        /// callbacks. The private setter means only those callbacks change it, while derived types
        /// can read it.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        
        /// <summary>
        /// The serializer calls this before it fills in members. Setting the flag makes every Fixup
        /// handler return at once, so collections filled from the stream, whose links arrive with
        /// the graph, are not recorded as new additions.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        /// <summary>
        /// This is called after all members are filled in. It clears the flag and switches tracking
        /// on, so edits to a freshly deserialized object are recorded without a separate call to
        /// start tracking. Reading ChangeTracker here creates a tracker if the stream held none.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        /// <summary>
        /// Each collection is reached through its property rather than its field. A collection that
        /// was never created is therefore first created empty, with its handler attached, and then
        /// cleared, instead of being dereferenced as null.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Appointments.Clear();
            GridColumnApplieds.Clear();
            Patients.Clear();
            GridColumns.Clear();
            Offices.Clear();
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// For added appointments, the back-reference is pointed here. With tracking on, the item's
        /// own tracking is started if needed and the addition is logged under "Appointments". For
        /// removed appointments, the back-reference is cleared only if it still points here, and
        /// the removal is logged.
        /// </summary>
        private void FixupAppointments(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // NewItems is null for Remove and Reset events, and OldItems is null for Add and
            // Reset, so a reset event changes nothing here. A Replace event fills both, and the
            // new item is handled before the old one.
            if (e.NewItems != null)
            {
                foreach (Appointment item in e.NewItems)
                {
                    // The link is set whether or not tracking is on, so the graph stays consistent
                    // even for untracked objects.
                    item.Assistant = this;
                    
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // Tracking starts on the item before the addition is logged, so later
                            // edits made to the appointment itself are recorded too.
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
                    // Take an appointment A moved from assistant X to assistant Y. Y's collection
                    // adds A and sets A.Assistant to Y. When X's collection later drops A, this
                    // check sees A.Assistant is Y, not X, and leaves it alone. The removal is
                    // still logged for X.
                    if (ReferenceEquals(item.Assistant, this))
                    {
                        item.Assistant = null;
                    }

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Appointments", item);
                    }
                }
            }
        }
        
        /// <summary>
        /// This handler takes the same steps as FixupAppointments for GridColumnApplied items,
        /// logging under "GridColumnApplieds", and it also returns at once while deserializing.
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
                    item.Assistant = this;
                    
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("GridColumnApplieds", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {

                foreach (GridColumnApplied item in e.OldItems)
                {
                    if (ReferenceEquals(item.Assistant, this))
                    {
                        item.Assistant = null;
                    }

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridColumnApplieds", item);
                    }
                }
            }
        }
        
        /// <summary>
        /// This handler takes the same steps as FixupAppointments for patients, logging under
        /// "Patients"; a patient already assigned to another assistant keeps that assistant on
        /// removal.
        /// </summary>
        private void FixupPatients(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (PatientModel item in e.NewItems)
                {
                    item.Assistant = this;
                    
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patients", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {

                foreach (PatientModel item in e.OldItems)
                {
                    if (ReferenceEquals(item.Assistant, this))
                    {
                        item.Assistant = null;
                    }

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }
        
        /// <summary>
        /// This handler takes the same steps as FixupAppointments for grid columns, logging under
        /// "GridColumns".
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
                    item.Assistant = this;
                    
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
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
                    if (ReferenceEquals(item.Assistant, this))
                    {
                        item.Assistant = null;
                    }

                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridColumns", item);
                    }
                }
            }
        }
        
        /// <summary>
        /// For each added office, this assistant is put into the office's Assistants collection;
        /// for each removed office, it is taken out. With tracking on, additions and removals are
        /// logged under "Offices", and an untracked added office starts tracking first.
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
                    // The Contains check prevents a duplicate entry. It also turns the call into a
                    // no-op when the office's collection already reflects the change.
                    if (!item.Assistants.Contains(this))
                    {
                        item.Assistants.Add(this);
                    }
                    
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
                    // Removal only happens when this assistant is present, so an office that was
                    // never linked back is left untouched.
                    if (item.Assistants.Contains(this))
                    {
                        item.Assistants.Remove(this);
                    }


                    // The removal is logged whether or not the office held this assistant.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Offices", item);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// IsInactive is a bool view over asInactive, and only the byte 1 reads as true, so 0, 2 or
        /// 255 all read as false. Writing true stores 1 and false stores 0, going through
        /// asInactive so its own notification and state update run first. It is not a data member,
        /// so only asInactive is serialized.
        /// </summary>
        public bool IsInactive
        {
            get { return asInactive == 1; }
            set { 
                asInactive = value ? (byte)1 : (byte)0;
                // This event is raised every time the setter runs. Setting true while asInactive
                // is already 1 stores nothing, yet still raises "IsInactive" and marks an
                // Unchanged object Modified.
                OnPropertyChanged("IsInactive");
            }
        }
    }
}
