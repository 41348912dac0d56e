/*
 * Self-tracking entity for a grid column: plain values, nullable foreign keys each paired with a
 * navigation reference, and two child collections. Setting a key drops a loaded reference whose Id
 * no longer matches, and setting a reference runs a Fixup method that moves this column between
 * the related entities' GridColumns lists, copies the related Id into the key and records original
 * values in the ObjectChangeTracker. The child collections call back on every change so that added
 * items point back at this column. Plain property changes mark the entity Modified, navigation
 * changes only notify, and a deserializing flag suppresses all fixup until OnDeserializedMethod
 * turns tracking on.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.GridInterfaces;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Specialized;
    using Dorvolor.DataTypes.DataClasses;

    [KnownType(typeof(Orthodontist))]
    [KnownType(typeof(GridEmptyCell))]
    [KnownType(typeof(Assistant))]
    [KnownType(typeof(ChairGroup))]
    [KnownType(typeof(GridTemplateRegion))]
    [KnownType(typeof(GridTemplate))]
    [KnownType(typeof(Office))]
    [DataContract(IsReference = true)]
    public partial class GridColumn : IObjectWithChangeTracker, INotifyPropertyChanged, IGridColumn
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property. Assigning the same value does nothing; a different value is accepted only
        /// while tracking is off or the entity is Added, so a tracked, stored column (e.g.
        /// Unchanged with Id 12) cannot be given Id 13.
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
        /// Records the old key, then, outside deserialization, drops a loaded GridTemplate whose Id
        /// differs from the new value. Example: GridTemplate.Id is 3 and TemplateId is set to 4;
        /// setting GridTemplate to null runs FixupGridTemplate, which re-enters this setter with
        /// null, and afterwards the outer setter stores 4, so TemplateId ends at 4 with no template
        /// loaded. A null value also drops the template, since an int Id never equals null.
        /// </summary>
        [DataMember]
        public Nullable<int> TemplateId
        {
            get { return _templateId; }
            set
            {
                if (_templateId != value)
                {
                    ChangeTracker.RecordOriginalValue("TemplateId", _templateId);
                    if (!IsDeserializing)
                    {
                        if (GridTemplate != null && GridTemplate.Id != value)
                        {
                            GridTemplate = null;
                        }
                    }
                    _templateId = value;
                    OnPropertyChanged("TemplateId");
                }
            }
        }
        private Nullable<int> _templateId;
     
        /// <summary>
        /// Only raises a change when the text differs; no original value is recorded for Name.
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
        /// Internal but serialized as a data member; a change only marks the entity Modified and
        /// raises the property name.
        /// </summary>
        [DataMember]
        internal byte gcDoctor
        {
            get { return _gcDoctor; }
            set
            {
                if (_gcDoctor != value)
                {
                    _gcDoctor = value;
                    OnPropertyChanged("gcDoctor");
                }
            }
        }
        private byte _gcDoctor;
    
        [DataMember]
        internal byte gcOffice
        {
            get { return _gcOffice; }
            set
            {
                if (_gcOffice != value)
                {
                    _gcOffice = value;
                    OnPropertyChanged("gcOffice");
                }
            }
        }
        private byte _gcOffice;
    
        [DataMember]
        internal byte gcAssistant
        {
            get { return _gcAssistant; }
            set
            {
                if (_gcAssistant != value)
                {
                    _gcAssistant = value;
                    OnPropertyChanged("gcAssistant");
                }
            }
        }
        private byte _gcAssistant;
    
        /// <summary>
        /// Same pattern as TemplateId: record the old key, drop a loaded Orthodontist whose Id
        /// differs, then store and notify.
        /// </summary>
        [DataMember]
        public Nullable<int> OrthodontistId
        {
            get { return _orthodontistId; }
            set
            {
                if (_orthodontistId != value)
                {
                    ChangeTracker.RecordOriginalValue("OrthodontistId", _orthodontistId);
                    if (!IsDeserializing)
                    {
                        if (Orthodontist != null && Orthodontist.Id != value)
                        {
                            Orthodontist = null;
                        }
                    }
                    _orthodontistId = value;
                    OnPropertyChanged("OrthodontistId");
                }
            }
        }
        private Nullable<int> _orthodontistId;
    
        /// <summary>
        /// Same pattern for OffId and the Office reference.
        /// </summary>
        [DataMember]
        public Nullable<int> OffId
        {
            get { return _offId; }
            set
            {
                if (_offId != value)
                {
                    ChangeTracker.RecordOriginalValue("OffId", _offId);
                    if (!IsDeserializing)
                    {
                        if (Office != null && Office.Id != value)
                        {
                            Office = null;
                        }
                    }
                    _offId = value;
                    OnPropertyChanged("OffId");
                }
            }
        }
        private Nullable<int> _offId;
    
        /// <summary>
        /// Same pattern for AsstId and the Assistant reference; the Extensions file's AssistantId
        /// and IsAssistantFiltered read this value.
        /// </summary>
        [DataMember]
        public Nullable<int> AsstId
        {
            get { return _asstId; }
            set
            {
                if (_asstId != value)
                {
                    ChangeTracker.RecordOriginalValue("AsstId", _asstId);
                    if (!IsDeserializing)
                    {
                        if (Assistant != null && Assistant.Id != value)
                        {
                            Assistant = null;
                        }
                    }
                    _asstId = value;
                    OnPropertyChanged("AsstId");
                }
            }
        }
        private Nullable<int> _asstId;
    
        /// <summary>
        /// Plain value; changes mark Modified but record no original value.
        /// </summary>
        [DataMember]
        public int ColumnNumber
        {
            get { return _columnNumber; }
            set
            {
                if (_columnNumber != value)
                {
                    _columnNumber = value;
                    OnPropertyChanged("ColumnNumber");
                }
            }
        }
        private int _columnNumber;
    
        /// <summary>
        /// Same pattern for ChairGroupId and the ChairGroup reference.
        /// </summary>
        [DataMember]
        public Nullable<int> ChairGroupId
        {
            get { return _chairGroupId; }
            set
            {
                if (_chairGroupId != value)
                {
                    ChangeTracker.RecordOriginalValue("ChairGroupId", _chairGroupId);
                    if (!IsDeserializing)
                    {
                        if (ChairGroup != null && ChairGroup.Id != value)
                        {
                            ChairGroup = null;
                        }
                    }
                    _chairGroupId = value;
                    OnPropertyChanged("ChairGroupId");
                }
            }
        }
        private Nullable<int> _chairGroupId;
    
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Compares by reference, so assigning another object with the same Id still counts as a
        /// change. The fixup runs before notification so listeners see AsstId already in step with
        /// the new Assistant.
        /// </summary>
        [DataMember]
        public Assistant Assistant
        {
            get { return _assistant; }
            set
            {
                if (!ReferenceEquals(_assistant, value))
                {
                    var previousValue = _assistant;
                    _assistant = value;
                    FixupAssistant(previousValue);
                    OnNavigationPropertyChanged("Assistant");
                }
            }
        }
        private Assistant _assistant;
    
        [DataMember]
        public ChairGroup ChairGroup
        {
            get { return _chairGroup; }
            set
            {
                if (!ReferenceEquals(_chairGroup, value))
                {
                    var previousValue = _chairGroup;
                    _chairGroup = value;
                    FixupChairGroup(previousValue);
                    OnNavigationPropertyChanged("ChairGroup");
                }
            }
        }
        private ChairGroup _chairGroup;
    
        /// <summary>
        /// Also assigned by IsDeleted in the Extensions file to detach and restore an unsaved
        /// column; the fixup keeps TemplateId and the template's GridColumns consistent in both
        /// directions.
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
    
        [DataMember]
        public Office Office
        {
            get { return _office; }
            set
            {
                if (!ReferenceEquals(_office, value))
                {
                    var previousValue = _office;
                    _office = value;
                    FixupOffice(previousValue);
                    OnNavigationPropertyChanged("Office");
                }
            }
        }
        private Office _office;
    
        [DataMember]
        public Orthodontist Orthodontist
        {
            get { return _orthodontist; }
            set
            {
                if (!ReferenceEquals(_orthodontist, value))
                {
                    var previousValue = _orthodontist;
                    _orthodontist = value;
                    FixupOrthodontist(previousValue);
                    OnNavigationPropertyChanged("Orthodontist");
                }
            }
        }
        private Orthodontist _orthodontist;
    
        /// <summary>
        /// Created on first read with the fixup handler attached, so items added to it always get
        /// their back-reference. Replacing the whole collection is refused while tracking is on;
        /// otherwise the handler moves from the old collection to the new one, and items already in
        /// the new collection are not fixed up.
        /// </summary>
        [DataMember]
        public TrackableCollection<GridEmptyCell> GridEmptyCells
        {
            get
            {
                if (_gridEmptyCells == null)
                {
                    _gridEmptyCells = new TrackableCollection<GridEmptyCell>();
                    _gridEmptyCells.CollectionChanged += FixupGridEmptyCells;
                }
                return _gridEmptyCells;
            }
            set
            {
                if (!ReferenceEquals(_gridEmptyCells, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_gridEmptyCells != null)
                    {
                        _gridEmptyCells.CollectionChanged -= FixupGridEmptyCells;
                    }
                    _gridEmptyCells = value;
                    if (_gridEmptyCells != null)
                    {
                        _gridEmptyCells.CollectionChanged += FixupGridEmptyCells;
                    }
                    OnNavigationPropertyChanged("GridEmptyCells");
                }
            }
        }
        private TrackableCollection<GridEmptyCell> _gridEmptyCells;
    
        /// <summary>
        /// Same lazy creation and replacement rules as GridEmptyCells, driving
        /// FixupGridTemplateRegions.
        /// </summary>
        [DataMember]
        public TrackableCollection<GridTemplateRegion> GridTemplateRegions
        {
            get
            {
                if (_gridTemplateRegions == null)
                {
                    _gridTemplateRegions = new TrackableCollection<GridTemplateRegion>();
                    _gridTemplateRegions.CollectionChanged += FixupGridTemplateRegions;
                }
                return _gridTemplateRegions;
            }
            set
            {
                if (!ReferenceEquals(_gridTemplateRegions, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_gridTemplateRegions != null)
                    {
                        _gridTemplateRegions.CollectionChanged -= FixupGridTemplateRegions;
                    }
                    _gridTemplateRegions = value;
                    if (_gridTemplateRegions != null)
                    {
                        _gridTemplateRegions.CollectionChanged += FixupGridTemplateRegions;
                    }
                    OnNavigationPropertyChanged("GridTemplateRegions");
                }
            }
        }
        private TrackableCollection<GridTemplateRegion> _gridTemplateRegions;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Added and Deleted are kept because they already describe what saving will do; any other
        /// state becomes Modified. Reading ChangeTracker here creates the tracker if none exists
        /// yet.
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
        /// Only notifies; the state change for a navigation change comes from the foreign-key
        /// setter the fixup calls, which goes through OnPropertyChanged.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Private backing delegate; the public event forwards add and remove to it.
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
        /// Created on first read, so it is never null when read. The setter moves the
        /// ObjectStateChanging subscription to the new tracker, which keeps
        /// HandleObjectStateChanging wired when a tracker is assigned during deserialization.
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
        /// When the tracker moves to Deleted, every navigation reference and child collection is
        /// cleared so the column is detached from its related entities.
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
        /// Called by the DataContract serializer before members are read; the flag makes key
        /// setters and all fixup methods skip their cross-entity work while partly built objects
        /// are assigned.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// Clears the flag and turns tracking on, so a column arriving through serialization is
        /// tracked from then on.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each reference set to null runs its Fixup method, which removes this column from the old
        /// related entity's GridColumns and nulls the matching key; the child collections are
        /// cleared after that.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Assistant = null;
            ChairGroup = null;
            GridTemplate = null;
            Office = null;
            Orthodontist = null;
            GridEmptyCells.Clear();
            GridTemplateRegions.Clear();
        }

        #endregion


        #region Foreign Keys

        /// <summary>
        /// Ignored during deserialization. Otherwise it takes this column out of the previous
        /// Assistant's GridColumns, adds it to the new one and copies its Id into AsstId, or nulls
        /// AsstId when the reference is null and skipKeys is false. With tracking on it also keeps
        /// the original-value entry and starts tracking the new Assistant.
        /// </summary>
        private void FixupAssistant(Assistant previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks skip the removal or addition when that side already holds the
            // right membership.
            if (previousValue != null && previousValue.GridColumns.Contains(this))
            {
                previousValue.GridColumns.Remove(this);
            }
    
            if (Assistant != null)
            {
                if (!Assistant.GridColumns.Contains(this))
                {
                    Assistant.GridColumns.Add(this);
                }
                // Goes through the AsstId setter; since Assistant.Id equals the new value, that
                // setter keeps the reference. Example: Assistant with Id 7 gives AsstId 7.
                AsstId = Assistant.Id;
            }
            else if (!skipKeys)
            {
                AsstId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // When the reference is set back to the one stored as original, the entry is
                // removed so the column no longer shows that property as changed; otherwise the
                // previous reference is recorded. Example: original A, set B records A; setting A
                // again removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Assistant")
                    && (ChangeTracker.OriginalValues["Assistant"] == Assistant))
                {
                    ChangeTracker.OriginalValues.Remove("Assistant");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Assistant", previousValue);
                }
                // A related entity attached while this column is tracked starts tracking too.
                if (Assistant != null && !Assistant.ChangeTracker.ChangeTrackingEnabled)
                {
                    Assistant.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupAssistant for ChairGroup, keeping ChairGroupId and
        /// ChairGroup.GridColumns in step.
        /// </summary>
        private void FixupChairGroup(ChairGroup previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.GridColumns.Contains(this))
            {
                previousValue.GridColumns.Remove(this);
            }
    
            if (ChairGroup != null)
            {
                if (!ChairGroup.GridColumns.Contains(this))
                {
                    ChairGroup.GridColumns.Add(this);
                }
                ChairGroupId = ChairGroup.Id;
            }
            else if (!skipKeys)
            {
                ChairGroupId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ChairGroup")
                    && (ChangeTracker.OriginalValues["ChairGroup"] == ChairGroup))
                {
                    ChangeTracker.OriginalValues.Remove("ChairGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ChairGroup", previousValue);
                }
                if (ChairGroup != null && !ChairGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    ChairGroup.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for GridTemplate. IsDeleted relies on this: setting the template to null
        /// removes the column from the template's GridColumns and nulls TemplateId, and restoring
        /// it re-adds the column and sets TemplateId again.
        /// </summary>
        private void FixupGridTemplate(GridTemplate previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.GridColumns.Contains(this))
            {
                previousValue.GridColumns.Remove(this);
            }
    
            if (GridTemplate != null)
            {
                if (!GridTemplate.GridColumns.Contains(this))
                {
                    GridTemplate.GridColumns.Add(this);
                }
                TemplateId = GridTemplate.Id;
            }
            else if (!skipKeys)
            {
                TemplateId = null;
            }
    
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
                if (GridTemplate != null && !GridTemplate.ChangeTracker.ChangeTrackingEnabled)
                {
                    GridTemplate.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupAssistant for Office, keeping OffId and Office.GridColumns in step.
        /// </summary>
        private void FixupOffice(Office previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.GridColumns.Contains(this))
            {
                previousValue.GridColumns.Remove(this);
            }
    
            if (Office != null)
            {
                if (!Office.GridColumns.Contains(this))
                {
                    Office.GridColumns.Add(this);
                }
                OffId = Office.Id;
            }
            else if (!skipKeys)
            {
                OffId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Office")
                    && (ChangeTracker.OriginalValues["Office"] == Office))
                {
                    ChangeTracker.OriginalValues.Remove("Office");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Office", previousValue);
                }
                if (Office != null && !Office.ChangeTracker.ChangeTrackingEnabled)
                {
                    Office.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupAssistant for Orthodontist, keeping OrthodontistId and
        /// Orthodontist.GridColumns in step.
        /// </summary>
        private void FixupOrthodontist(Orthodontist previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.GridColumns.Contains(this))
            {
                previousValue.GridColumns.Remove(this);
            }
    
            if (Orthodontist != null)
            {
                if (!Orthodontist.GridColumns.Contains(this))
                {
                    Orthodontist.GridColumns.Add(this);
                }
                OrthodontistId = Orthodontist.Id;
            }
            else if (!skipKeys)
            {
                OrthodontistId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Orthodontist")
                    && (ChangeTracker.OriginalValues["Orthodontist"] == Orthodontist))
                {
                    ChangeTracker.OriginalValues.Remove("Orthodontist");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Orthodontist", previousValue);
                }
                if (Orthodontist != null && !Orthodontist.ChangeTracker.ChangeTrackingEnabled)
                {
                    Orthodontist.StartTracking();
                }
            }
        }

        #endregion

        #region Collection Fixup

        /// <summary>
        /// Runs on every GridEmptyCells change except during deserialization. New items are pointed
        /// at this column and, with tracking on, start tracking and are recorded as additions;
        /// removed items are recorded as removals. Only items listed in NewItems or OldItems are
        /// handled.
        /// </summary>
        private void FixupGridEmptyCells(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (GridEmptyCell item in e.NewItems)
                {
                    item.GridColumn = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("GridEmptyCells", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (GridEmptyCell item in e.OldItems)
                {
                    // A removed cell may already have been moved to another column; its
                    // back-reference is cleared only if it still points here, so that move is not
                    // undone.
                    if (ReferenceEquals(item.GridColumn, this))
                    {
                        item.GridColumn = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridEmptyCells", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same handling as FixupGridEmptyCells for GridTemplateRegions: new regions get this
        /// column as their GridColumn and removed ones lose it only if it still points here.
        /// </summary>
        private void FixupGridTemplateRegions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (GridTemplateRegion item in e.NewItems)
                {
                    item.GridColumn = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("GridTemplateRegions", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (GridTemplateRegion item in e.OldItems)
                {
                    if (ReferenceEquals(item.GridColumn, this))
                    {
                        item.GridColumn = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridTemplateRegions", item);
                    }
                }
            }
        }

        #endregion
    }
}
