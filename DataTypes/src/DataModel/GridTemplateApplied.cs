/*
 * Self-tracking data object for one applied grid template, holding dated scalar values and links
 * to its template, appointments, notes, columns, rows, regions and cells. Scalar setters report
 * through OnPropertyChanged, which also marks the object Modified; navigation setters and the
 * collections' CollectionChanged handlers run fixup methods that keep both ends of each
 * relationship in step and record additions, removals and original values in the ChangeTracker. An
 * IsDeserializing flag, set around data-contract deserialization, suppresses that fixup until the
 * whole graph is loaded, after which tracking is switched on. Moving the tracker to the Deleted
 * state clears every navigation property. The IGridTemplateApplied members at the end expose
 * filtered list copies and typed add/remove helpers over the same collections.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using Dorvolor.DataTypes.GridInterfaces;
    using Dorvolor.DataTypes.DataClasses;

    /// <summary>
    /// IsReference = true makes the data-contract serializer write shared objects once and refer to
    /// them by id. Children here point back to this object, so without it the graph would repeat
    /// without end. The KnownType list names the related entity types that can appear inside the
    /// serialized graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(GridTemplateRegionApplied))]
    [KnownType(typeof(GridNoteModel))]
    [KnownType(typeof(GridColumnApplied))]
    [KnownType(typeof(GridRowApplied))]
    [KnownType(typeof(Appointment))]
    [KnownType(typeof(GridTemplate))]
    [KnownType(typeof(GridCell))]
    public class GridTemplateApplied : IObjectWithChangeTracker, INotifyPropertyChanged, IGridTemplateApplied
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is the key. Once tracking is on and the state is anything but Added, changing it
        /// throws. An assignment of the same value never reaches the check: a tracked Unchanged
        /// object with Id 5 accepts Id = 5 silently but throws on Id = 6.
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
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        /// <summary>
        /// Foreign key to the template. The old value is handed to RecordOriginalValue before the
        /// field changes. Outside deserialization, a loaded GridTemplate whose Id no longer matches
        /// is detached first. For example, with GridTemplate.Id = 3, setting GridTemplateId = 4
        /// nulls GridTemplate, which runs FixupGridTemplate, and then stores 4. During
        /// deserialization the check is skipped, because the template and the key may arrive in
        /// either order.
        /// </summary>
        [DataMember]
        public int GridTemplateId
        {
            get { return _gridTemplateId; }
            set
            {
                if (_gridTemplateId != value)
                {
                    ChangeTracker.RecordOriginalValue("GridTemplateId", _gridTemplateId);
                    if (!IsDeserializing)
                    {
                        if (GridTemplate != null && GridTemplate.Id != value)
                        {
                            GridTemplate = null;
                        }
                    }
                    _gridTemplateId = value;
                    OnPropertyChanged("GridTemplateId");
                }
            }
        }
        private int _gridTemplateId;
    
        /// <summary>
        /// This and the following scalar setters compare before assigning, so re-assigning the
        /// current value raises no PropertyChanged and leaves the tracked state alone.
        /// </summary>
        [DataMember]
        public System.DateTime Date
        {
            get { return _date; }
            set
            {
                if (_date != value)
                {
                    _date = value;
                    OnPropertyChanged("Date");
                }
            }
        }
        private System.DateTime _date;
    
        [DataMember]
        public short Interval
        {
            get { return _interval; }
            set
            {
                if (_interval != value)
                {
                    _interval = value;
                    OnPropertyChanged("Interval");
                }
            }
        }
        private short _interval;
    
        [DataMember]
        public int gtaDoctorHours
        {
            get { return _gtaDoctorHours; }
            set
            {
                if (_gtaDoctorHours != value)
                {
                    _gtaDoctorHours = value;
                    OnPropertyChanged("gtaDoctorHours");
                }
            }
        }
        private int _gtaDoctorHours;
    
        [DataMember]
        public int gtaStaffHours
        {
            get { return _gtaStaffHours; }
            set
            {
                if (_gtaStaffHours != value)
                {
                    _gtaStaffHours = value;
                    OnPropertyChanged("gtaStaffHours");
                }
            }
        }
        private int _gtaStaffHours;
    
        [DataMember]
        public int gtaWorkHours
        {
            get { return _gtaWorkHours; }
            set
            {
                if (_gtaWorkHours != value)
                {
                    _gtaWorkHours = value;
                    OnPropertyChanged("gtaWorkHours");
                }
            }
        }
        private int _gtaWorkHours;
    
        [DataMember]
        public int OperatorEntryId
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
        private int _operatorEntryId;
    
        [DataMember]
        public System.DateTimeOffset OperatorEntryDate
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
        private System.DateTimeOffset _operatorEntryDate;
    
        /// <summary>
        /// Nullable comparison is lifted: null to null counts as unchanged, while null to 0 counts
        /// as a change and raises the event.
        /// </summary>
        [DataMember]
        public Nullable<int> gtaOpIdChange
        {
            get { return _gtaOpIdChange; }
            set
            {
                if (_gtaOpIdChange != value)
                {
                    _gtaOpIdChange = value;
                    OnPropertyChanged("gtaOpIdChange");
                }
            }
        }
        private Nullable<int> _gtaOpIdChange;
    
        [DataMember]
        public Nullable<System.DateTimeOffset> gtaOpChangeDate
        {
            get { return _gtaOpChangeDate; }
            set
            {
                if (_gtaOpChangeDate != value)
                {
                    _gtaOpChangeDate = value;
                    OnPropertyChanged("gtaOpChangeDate");
                }
            }
        }
        private Nullable<System.DateTimeOffset> _gtaOpChangeDate;
    
        /// <summary>
        /// String != compares content, so assigning an equal but distinct string instance raises
        /// nothing.
        /// </summary>
        [DataMember]
        public string OfficeName
        {
            get { return _officeName; }
            set
            {
                if (_officeName != value)
                {
                    _officeName = value;
                    OnPropertyChanged("OfficeName");
                }
            }
        }
        private string _officeName;
    
        [DataMember]
        public string OrthodontistName
        {
            get { return _orthodontistName; }
            set
            {
                if (_orthodontistName != value)
                {
                    _orthodontistName = value;
                    OnPropertyChanged("OrthodontistName");
                }
            }
        }
        private string _orthodontistName;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Lazily created on first read, with FixupAppointments attached so each add or remove
        /// updates the appointment's back-reference. The whole collection may be replaced only
        /// while tracking is off. The old collection's handler is detached so edits to it no longer
        /// touch this object. Items already in a newly assigned collection get no fixup, since
        /// subscribing does not raise events for existing items.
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
        /// The new value is stored before FixupGridTemplate runs, because the fixup reads
        /// GridTemplate as the new template and receives the old one as previousValue. Navigation
        /// changes go through OnNavigationPropertyChanged, so they do not mark the object Modified.
        /// </summary>
        [DataMember]
        public GridTemplate GridTemplate
        {
            get { return _gridTemplate; }
            set
            {
                if (!ReferenceEquals(_gridTemplate, value))
                {
                    var previousValue = _gridTemplate;
                    _gridTemplate = value;
                    FixupGridTemplate(previousValue);
                    OnNavigationPropertyChanged("GridTemplate");
                }
            }
        }
        private GridTemplate _gridTemplate;
    
        /// <summary>
        /// Many-to-many side: its fixup adds this object to each note's AppliedGridTemplates list
        /// instead of setting a single back-reference.
        /// </summary>
        [DataMember]
        public TrackableCollection<GridNoteModel> GridNotes
        {
            get
            {
                if (_gridNotes == null)
                {
                    _gridNotes = new TrackableCollection<GridNoteModel>();
                    _gridNotes.CollectionChanged += FixupGridNotes;
                }
                return _gridNotes;
            }
            set
            {
                if (!ReferenceEquals(_gridNotes, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_gridNotes != null)
                    {
                        _gridNotes.CollectionChanged -= FixupGridNotes;
                    }
                    _gridNotes = value;
                    if (_gridNotes != null)
                    {
                        _gridNotes.CollectionChanged += FixupGridNotes;
                    }
                    OnNavigationPropertyChanged("GridNotes");
                }
            }
        }
        private TrackableCollection<GridNoteModel> _gridNotes;
    
        /// <summary>
        /// Same lazy-create and replace rules as Appointments, with FixupAppliedGridColumns setting
        /// each column's GridTemplateApplied.
        /// </summary>
        [DataMember]
        public TrackableCollection<GridColumnApplied> AppliedGridColumns
        {
            get
            {
                if (_appliedGridColumns == null)
                {
                    _appliedGridColumns = new TrackableCollection<GridColumnApplied>();
                    _appliedGridColumns.CollectionChanged += FixupAppliedGridColumns;
                }
                return _appliedGridColumns;
            }
            set
            {
                if (!ReferenceEquals(_appliedGridColumns, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_appliedGridColumns != null)
                    {
                        _appliedGridColumns.CollectionChanged -= FixupAppliedGridColumns;
                    }
                    _appliedGridColumns = value;
                    if (_appliedGridColumns != null)
                    {
                        _appliedGridColumns.CollectionChanged += FixupAppliedGridColumns;
                    }
                    OnNavigationPropertyChanged("AppliedGridColumns");
                }
            }
        }
        private TrackableCollection<GridColumnApplied> _appliedGridColumns;
    
        /// <summary>
        /// Same pattern; FixupAppliedTemplateRegions keeps each region's GridTemplateApplied
        /// pointing here.
        /// </summary>
        [DataMember]
        public TrackableCollection<GridTemplateRegionApplied> AppliedTemplateRegions
        {
            get
            {
                if (_appliedTemplateRegions == null)
                {
                    _appliedTemplateRegions = new TrackableCollection<GridTemplateRegionApplied>();
                    _appliedTemplateRegions.CollectionChanged += FixupAppliedTemplateRegions;
                }
                return _appliedTemplateRegions;
            }
            set
            {
                if (!ReferenceEquals(_appliedTemplateRegions, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_appliedTemplateRegions != null)
                    {
                        _appliedTemplateRegions.CollectionChanged -= FixupAppliedTemplateRegions;
                    }
                    _appliedTemplateRegions = value;
                    if (_appliedTemplateRegions != null)
                    {
                        _appliedTemplateRegions.CollectionChanged += FixupAppliedTemplateRegions;
                    }
                    OnNavigationPropertyChanged("AppliedTemplateRegions");
                }
            }
        }
        private TrackableCollection<GridTemplateRegionApplied> _appliedTemplateRegions;
    
        /// <summary>
        /// Same pattern; FixupGridCells keeps each cell's GridTemplateApplied pointing here.
        /// EmptyCells and IsChanged both read this collection.
        /// </summary>
        [DataMember]
        public TrackableCollection<GridCell> GridCells
        {
            get
            {
                if (_gridCells == null)
                {
                    _gridCells = new TrackableCollection<GridCell>();
                    _gridCells.CollectionChanged += FixupGridCells;
                }
                return _gridCells;
            }
            set
            {
                if (!ReferenceEquals(_gridCells, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_gridCells != null)
                    {
                        _gridCells.CollectionChanged -= FixupGridCells;
                    }
                    _gridCells = value;
                    if (_gridCells != null)
                    {
                        _gridCells.CollectionChanged += FixupGridCells;
                    }
                    OnNavigationPropertyChanged("GridCells");
                }
            }
        }
        private TrackableCollection<GridCell> _gridCells;
    
        /// <summary>
        /// Same pattern; FixupAppliedGridRows keeps each row's GridTemplateApplied pointing here.
        /// </summary>
        [DataMember]
        public TrackableCollection<GridRowApplied> AppliedGridRows
        {
            get
            {
                if (_appliedGridRows == null)
                {
                    _appliedGridRows = new TrackableCollection<GridRowApplied>();
                    _appliedGridRows.CollectionChanged += FixupAppliedGridRows;
                }
                return _appliedGridRows;
            }
            set
            {
                if (!ReferenceEquals(_appliedGridRows, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_appliedGridRows != null)
                    {
                        _appliedGridRows.CollectionChanged -= FixupAppliedGridRows;
                    }
                    _appliedGridRows = value;
                    if (_appliedGridRows != null)
                    {
                        _appliedGridRows.CollectionChanged += FixupAppliedGridRows;
                    }
                    OnNavigationPropertyChanged("AppliedGridRows");
                }
            }
        }
        private TrackableCollection<GridRowApplied> _appliedGridRows;
        #endregion
    
        #region ChangeTracking
    
        /// <summary>
        /// State moves to Modified from any state except Added and Deleted. An Unchanged object
        /// becomes Modified, while an Added one stays Added so it is still inserted rather than
        /// updated. This check does not test ChangeTrackingEnabled.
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
        /// Raises the event only. Relationship changes are recorded by the fixup methods as
        /// original values and collection additions or removals, not as a Modified state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        #endregion
        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// The backing delegate is kept out of serialization so subscribers, such as UI bindings,
        /// never travel with the entity. It is also not a DataMember.
        /// </summary>
        [field: NonSerialized]
        private event PropertyChangedEventHandler _propertyChanged;
    
        /// <summary>
        /// Explicit add/remove accessors forward to the private field, which lets the class test
        /// and invoke _propertyChanged directly.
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

        #endregion
        #region IObjectWithChangeTracker Members
    
        /// <summary>
        /// Backing field for ChangeTracker. It is only read and written through the property, so
        /// the state-changing handler stays attached to whichever tracker is current.
        /// </summary>
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// A DataMember, so tracking state travels with the object. On deserialization the setter
        /// receives the tracker and attaches HandleObjectStateChanging. On replacement the handler
        /// moves from the old tracker to the new one, so a later Deleted transition on the
        /// discarded tracker no longer clears this object's links.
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
    
        /// <summary>
        /// On a move to Deleted, every relationship is cut before the state changes, so related
        /// objects no longer reference a deleted entity.
        /// </summary>
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// True only between OnDeserializingMethod and OnDeserializedMethod. While set, each fixup
        /// and the GridTemplateId detach check return early, because related objects and
        /// collections may be only partly filled.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Tracking is switched on unconditionally after deserialization, so collection setters
        /// throw on a received object from then on.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Uses the property getters rather than the fields, so a collection that was never created
        /// is created empty and cleared. Setting GridTemplate to null runs FixupGridTemplate, which
        /// removes this object from the old template's GridTemplateApplieds.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Appointments.Clear();
            GridTemplate = null;
            GridNotes.Clear();
            AppliedGridColumns.Clear();
            AppliedTemplateRegions.Clear();
            GridCells.Clear();
            AppliedGridRows.Clear();
        }
    
        /// <summary>
        /// Keeps the template side, the foreign key and the tracker consistent after GridTemplate
        /// changes. It removes this object from the previous template's list, adds it to the new
        /// one once, and copies the new template's Id into GridTemplateId. That setter then sees
        /// matching ids, so it does not null the link again.
        /// </summary>
        private void FixupGridTemplate(GridTemplate previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.GridTemplateApplieds.Contains(this))
            {
                previousValue.GridTemplateApplieds.Remove(this);
            }
    
            if (GridTemplate != null)
            {
                if (!GridTemplate.GridTemplateApplieds.Contains(this))
                {
                    GridTemplate.GridTemplateApplieds.Add(this);
                }
                if (GridTemplateId != GridTemplate.Id)
                {
                    GridTemplateId = GridTemplate.Id;
                }
            }
            // If the recorded original equals the new template, the entry is dropped, because the
            // change has been undone. For example, going from A to B records A, and going back
            // from B to A finds A stored, equal to the current value, and removes it. Any other
            // change records previousValue.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("GridTemplate")
                    && (ChangeTracker.OriginalValues["GridTemplate"] == GridTemplate))
                {
                    ChangeTracker.OriginalValues.Remove("GridTemplate");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridTemplate", previousValue);
                }
                // A newly attached template that is not yet tracked starts tracking, so its own
                // edits are captured with this object's.
                if (GridTemplate != null && !GridTemplate.ChangeTracker.ChangeTrackingEnabled)
                {
                    GridTemplate.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// For added appointments it sets their back-reference to this object. When tracking is on,
        /// it starts tracking any untracked item and records the addition under "Appointments".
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
                    item.GridTemplateApplied = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Appointments", item);
                    }
                }
            }
    
            // A removed appointment's back-reference is cleared only if it still points here, so
            // an appointment already moved to another parent keeps its new link. The removal is
            // recorded either way while tracking is on.
            if (e.OldItems != null)
            {
                foreach (Appointment item in e.OldItems)
                {
                    if (ReferenceEquals(item.GridTemplateApplied, this))
                    {
                        item.GridTemplateApplied = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Appointments", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Contains guards keep each note's AppliedGridTemplates free of duplicate entries for this
        /// object, whether the link is added from this side or already exists.
        /// </summary>
        private void FixupGridNotes(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (GridNoteModel item in e.NewItems)
                {
                    if (!item.AppliedGridTemplates.Contains(this))
                    {
                        item.AppliedGridTemplates.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("GridNotes", item);
                    }
                }
            }
    
            // Removes this object from each removed note's list, then records the removal under
            // "GridNotes" while tracking is on.
            if (e.OldItems != null)
            {
                foreach (GridNoteModel item in e.OldItems)
                {
                    if (item.AppliedGridTemplates.Contains(this))
                    {
                        item.AppliedGridTemplates.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridNotes", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupAppointments for columns, recorded under "AppliedGridColumns".
        /// AddColumn and RemoveColumn reach this handler through the collection.
        /// </summary>
        private void FixupAppliedGridColumns(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (GridColumnApplied item in e.NewItems)
                {
                    item.GridTemplateApplied = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("AppliedGridColumns", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (GridColumnApplied item in e.OldItems)
                {
                    if (ReferenceEquals(item.GridTemplateApplied, this))
                    {
                        item.GridTemplateApplied = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("AppliedGridColumns", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for template regions, recorded under "AppliedTemplateRegions".
        /// </summary>
        private void FixupAppliedTemplateRegions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (GridTemplateRegionApplied item in e.NewItems)
                {
                    item.GridTemplateApplied = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("AppliedTemplateRegions", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (GridTemplateRegionApplied item in e.OldItems)
                {
                    if (ReferenceEquals(item.GridTemplateApplied, this))
                    {
                        item.GridTemplateApplied = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("AppliedTemplateRegions", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for cells, recorded under "GridCells". AddGridCell and RemoveGridCell reach
        /// this handler.
        /// </summary>
        private void FixupGridCells(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (GridCell item in e.NewItems)
                {
                    item.GridTemplateApplied = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("GridCells", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (GridCell item in e.OldItems)
                {
                    if (ReferenceEquals(item.GridTemplateApplied, this))
                    {
                        item.GridTemplateApplied = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridCells", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps for rows, recorded under "AppliedGridRows". AddRow and RemoveRow reach this
        /// handler.
        /// </summary>
        private void FixupAppliedGridRows(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (GridRowApplied item in e.NewItems)
                {
                    item.GridTemplateApplied = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("AppliedGridRows", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (GridRowApplied item in e.OldItems)
                {
                    if (ReferenceEquals(item.GridTemplateApplied, this))
                    {
                        item.GridTemplateApplied = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("AppliedGridRows", item);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Unlike the other scalars, this setter does not compare first. Every assignment raises
        /// PropertyChanged and, through OnPropertyChanged, marks an Unchanged object Modified, even
        /// when 2 is replaced by 2.
        /// </summary>
        [DataMember]
        public UInt16 ColumnOffset { 
            get
            {
                return _columnOffset;
            }

            set
            {
                _columnOffset = value;
                OnPropertyChanged("ColumnOffset");
            }
        }
        private UInt16 _columnOffset;

        #region IGridTemplate implementation

        /// <summary>
        /// Returns a new list on every read, skipping columns whose IsDeleted is true. Adding to or
        /// removing from the returned list leaves AppliedGridColumns untouched; AddColumn and
        /// RemoveColumn are the way to change it.
        /// </summary>
        public List<IGridColumn> Columns
        {
            get { return AppliedGridColumns.Cast<IGridColumn>().Where(col => !col.IsDeleted).ToList(); }
            set { }
        }

        /// <summary>
        /// Serialized as a private field. It is separate from the tracked GridNotes collection, so
        /// changes to it are neither fixed up nor recorded.
        /// </summary>
        [DataMember]
        private List<GridNote> _notes; 
        /// <summary>
        /// Created empty on first read when the field is null, for example after deserializing data
        /// that carried no notes.
        /// </summary>
        public List<GridNote> Notes
        {
            get
            {
                if (_notes == null)
                {
                    _notes = new List<GridNote>();
                }
                return _notes;
            }
        }

        /// <summary>
        /// Copies every cell with no IsDeleted filter, unlike Columns and Rows.
        /// </summary>
        public List<IGridCell> EmptyCells
        {
            get { return GridCells.Cast<IGridCell>().ToList(); }
        }

        /// <summary>
        /// Fresh copy per read that leaves out rows whose IsDeleted is true. Use AddRow or
        /// RemoveRow to change the underlying collection.
        /// </summary>
        public List<IGridRow> Rows
        {
            get { return AppliedGridRows.Cast<IGridRow>().Where(row => !row.IsDeleted).ToList(); }
            set { }
        }

        /// <summary>
        /// Delegates to the linked template. It reads null when no template is attached, and an
        /// assignment is dropped in that case.
        /// </summary>
        public int? TemplateColor
        {
            get { return GridTemplate != null ? GridTemplate.TemplateColor : (int?)null; }
            set
            {
                if (GridTemplate != null)
                {
                    GridTemplate.TemplateColor = value;
                }
            }
        }

        /// <summary>
        /// An alias for Id, so the key rule applies: setting a different value on a tracked object
        /// that is not in the Added state throws.
        /// </summary>
        public int TemplateId
        {
            get { return Id; }
            set { Id = value; }
        }

        /// <summary>
        /// Reads an empty string, not null, when no template is attached.
        /// </summary>
        public string TemplateName
        {
            get { return GridTemplate != null ? GridTemplate.Name : string.Empty; }
            set { }
        }

        /// <summary>
        /// The int is narrowed to short. In C#'s default unchecked context, 40000 becomes -25536.
        /// Interval raises its own event when the value differs, and TimeUnits is then raised even
        /// when it did not, which also marks the object Modified.
        /// </summary>
        public int TimeUnits
        {
            get { return Interval; }
            set
            {
                Interval = (short)value;
                OnPropertyChanged("TimeUnits");
            }
        }

        /// <summary>
        /// Only GridColumnApplied instances are stored; other IGridColumn implementations are
        /// silently ignored. Adding goes through the collection, so FixupAppliedGridColumns sets
        /// the back-reference and records the addition.
        /// </summary>
        public void AddColumn(IGridColumn column)
        {
            if (column is GridColumnApplied)
            {
                AppliedGridColumns.Add(column as GridColumnApplied);
            }
        }

        /// <summary>
        /// Only GridCell instances are stored; other IGridCell implementations are ignored.
        /// </summary>
        public void AddGridCell(IGridCell cell)
        {
            if (cell is GridCell)
            {
                GridCells.Add(cell as GridCell);
            }
        }

        /// <summary>
        /// Only GridRowApplied instances are stored; other IGridRow implementations are ignored.
        /// </summary>
        public void AddRow(IGridRow row)
        {
            if (row is GridRowApplied)
            {
                AppliedGridRows.Add(row as GridRowApplied);
            }
        }

        /// <summary>
        /// Removal goes through the collection, so FixupAppliedGridColumns clears the column's
        /// back-reference if it still points here and records the removal. A non-GridColumnApplied
        /// argument does nothing.
        /// </summary>
        public void RemoveColumn(IGridColumn column)
        {
            if (column is GridColumnApplied)
            {
                AppliedGridColumns.Remove(column as GridColumnApplied);
            }
        }

        /// <summary>
        /// Same removal path for cells through FixupGridCells.
        /// </summary>
        public void RemoveGridCell(IGridCell cell)
        {
            if (cell is GridCell)
            {
                GridCells.Remove(cell as GridCell);
            }
        }

        /// <summary>
        /// Same removal path for rows through FixupAppliedGridRows.
        /// </summary>
        public void RemoveRow(IGridRow row)
        {
            if (row is GridRowApplied)
            {
                AppliedGridRows.Remove(row as GridRowApplied);
            }
        }
        /// <summary>
        /// True when this object or any column, row or cell has a state other than Unchanged,
        /// checked in that order and stopping at the first hit. For example, an Unchanged object
        /// with one Added row returns true after scanning the columns. Appointments, notes, regions
        /// and the template are not inspected, and deleted columns and rows are included.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                if (ChangeTracker.State != ObjectState.Unchanged)
                {
                    return true;
                }
                var anyColumnChanged = AppliedGridColumns.FirstOrDefault(col => col.ChangeTracker.State != ObjectState.Unchanged);
                if (anyColumnChanged != null)
                {
                    return true;
                }
                var anyRowChanged = AppliedGridRows.FirstOrDefault(row => row.ChangeTracker.State != ObjectState.Unchanged);
                if (anyRowChanged != null)
                {
                    return true;
                }
                var anyCellChanged = GridCells.FirstOrDefault(cell => cell.ChangeTracker.State != ObjectState.Unchanged);
                if (anyCellChanged != null)
                {
                    return true;
                }
                return false;

            }
        }
        #endregion
    }
}
