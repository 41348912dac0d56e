/*
 * Holds one grid row as a change-tracked entity that can pass through data-contract serialization
 * and notify bound views. Scalar setters go through OnPropertyChanged, which raises
 * PropertyChanged and moves the tracker to Modified. Navigation setters route through
 * FixupGridTemplate and FixupGridEmptyCells, which keep three things consistent: the template's
 * GridRows list, the TemplateId key and each cell's GridRow back-reference. While IsDeserializing
 * is true those methods return early, and OnDeserializedMethod turns tracking on once the object
 * is read. The second partial declaration adapts the entity to IGridRow with a soft-delete flag, a
 * Content value, a cell snapshot and a time-of-day view of Time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;


namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Collections.Specialized;
    using Dorvolor.DataTypes.GridInterfaces;
    
    [DataContract(IsReference=true)]
    [KnownType(typeof(GridEmptyCell))]
    [KnownType(typeof(GridTemplate))]
    public partial class GridRow : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is part of the key: once tracking is on, only a row in the Added state may change it.
        /// Assigning the current value skips the whole block, so it never throws.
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
    
        [DataMember]
        public Nullable<global::System.DateTime> Time
        {
            get { return _time; }
            set
            {
                if (_time != value)
                {
                    _time = value;
                    OnPropertyChanged("Time");
                }
            }
        }
        private Nullable<global::System.DateTime> _time;
    
        [DataMember]
        public string DisplayTime
        {
            get { return _displayTime; }
            set
            {
                if (_displayTime != value)
                {
                    _displayTime = value;
                    OnPropertyChanged("DisplayTime");
                }
            }
        }
        private string _displayTime;
    
        [DataMember]
        public Nullable<int> TemplateId
        {
            get { return _templateId; }
            set
            {
                if (_templateId != value)
                {
                    // The old key is handed to the tracker before anything else changes, including
                    // the template reference below.
                    ChangeTracker.RecordOriginalValue("TemplateId", _templateId);
                    // During deserialization the key and the reference are restored independently,
                    // so the cross-check is skipped.
                    if (!IsDeserializing)
                    {
                        // A loaded template whose Id no longer matches is dropped. For example,
                        // with GridTemplate.Id 3 and TemplateId 3, assigning 5 sets GridTemplate
                        // to null. FixupGridTemplate then re-enters this setter with null, which
                        // stores null, and control returns here to store 5. The final key is 5 and
                        // the reference is gone.
                        if (this.GridTemplate != null && this.GridTemplate.Id != value)
                        {
                            this.GridTemplate = null;
                        }
                    }
                    _templateId = value;
                    OnPropertyChanged("TemplateId");
                }
            }
        }
        private Nullable<int> _templateId;
    
        [DataMember]
        public int RowNumber
        {
            get { return _rowNumber; }
            set
            {
                if (_rowNumber != value)
                {
                    _rowNumber = value;
                    OnPropertyChanged("RowNumber");
                }
            }
        }
        private int _rowNumber;

        #endregion
        #region Navigation Properties
    
        [DataMember]
        public TrackableCollection<GridEmptyCell> GridEmptyCells
        {
            get
            {
                // Created on first read with FixupGridEmptyCells attached, so cells added to it
                // are linked back to this row.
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
                    // Replacing the whole collection is refused once tracking is on, because only
                    // per-item changes pass through FixupGridEmptyCells and get recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    				// The handler moves from the old collection to the new one, so edits to a
    				// discarded list no longer reach this row.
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
    
        [DataMember]
        public GridTemplate GridTemplate
        {
            get { return _gridTemplate; }
            set
            {
                if (!ReferenceEquals(_gridTemplate, value))
                {
                    // The field is assigned before FixupGridTemplate runs, so that method reads
                    // the new template through the property and the old one through previousValue.
                    var previousValue = _gridTemplate;
                    _gridTemplate = value;
                    FixupGridTemplate(previousValue);
                    OnNavigationPropertyChanged("GridTemplate");
                }
            }
        }
        private GridTemplate _gridTemplate;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Any scalar change turns an Unchanged or Modified row into Modified, while Added and
        /// Deleted are left as they are. Reading ChangeTracker here creates a tracker if none
        /// exists yet.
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
        /// Navigation changes only notify; their tracking is done by the fixup methods through
        /// OriginalValues and the collection records.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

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
        private ObjectChangeTracker _changeTracker;
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            // Lazily created. The setter is also used when the tracker is deserialized, and it
            // moves the ObjectStateChanging subscription so that only the current tracker can
            // trigger ClearNavigationProperties.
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
            // A change to Deleted detaches the row from its template and empties its cells.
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
            IsDeserializing = false;
            // Tracking is switched on only after the object has been read, so values assigned
            // during deserialization are not recorded as edits.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            GridEmptyCells.Clear();
    
            this.GridTemplate = null;
        }
    
        /// <summary>
        /// Keeps both sides of the row-template link in step. The row leaves the previous
        /// template's GridRows and joins the new one's; the Contains checks mean a repeated call
        /// neither adds twice nor removes what is absent. TemplateId follows the new template's Id.
        /// skipKeys lets a caller keep TemplateId when the reference is cleared, but the setter
        /// calls this method without it.
        /// </summary>
        void FixupGridTemplate(GridTemplate previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.GridRows.Contains(this))
            {
                previousValue.GridRows.Remove(this);
            }
            if (this.GridTemplate != null)
            {
                if (!this.GridTemplate.GridRows.Contains(this))
                {
                    this.GridTemplate.GridRows.Add(this);
                }
                TemplateId = this.GridTemplate.Id;
            }
            else if (!skipKeys)
            {
                TemplateId = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting the reference back to the value recorded as original removes that entry;
                // any other change records previousValue. For example, changing from A to B
                // records A, and changing back from B to A removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("GridTemplate")
                    && (ChangeTracker.OriginalValues["GridTemplate"] == this.GridTemplate))
                {
                    ChangeTracker.OriginalValues.Remove("GridTemplate");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridTemplate", previousValue);
                }
                // A template attached to a tracked row starts tracking too.
                if (this.GridTemplate != null && !this.GridTemplate.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.GridTemplate.StartTracking();
                }
            }
        }
    
        private void FixupGridEmptyCells(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Each added cell is pointed at this row. Under tracking it also starts tracking if
            // needed and is logged as an addition to GridEmptyCells.
            if (e.NewItems != null)
            {
                foreach (GridEmptyCell item in e.NewItems)
                {
                    item.GridRow = this;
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
                    // A removed cell loses its back-reference only if it still points here, so a
                    // cell that has already moved to another row keeps that row.
                    if (ReferenceEquals(item.GridRow, this))
                    {
                        item.GridRow = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridEmptyCells", item);
                    }
                }
            }
        }
    
        #endregion
    }
        #region Additional
    public partial class GridRow : IGridRow
    {
        #region IGridRow

        #region Properties
        public ReadOnlyCollection<IGridCell> GridCells
        {
            get
            {
                // Builds a new read-only list on every read. Cells added to GridEmptyCells later
                // do not appear in a list that was already returned.
                return (from cell in this.GridEmptyCells select cell as IGridCell).ToList().AsReadOnly();
            }
        }

        private bool _isDeletedOverride;
        public bool IsDeleted
        {
            get
            {
                return _isDeletedOverride || this.ChangeTracker.State == ObjectState.Deleted;
            }
            set
            {
                // A row still in the Added state is not moved to Deleted; it is detached from its
                // template and marked through _isDeletedOverride instead. Any other row goes to
                // Deleted, which HandleObjectStateChanging answers by clearing navigation
                // properties. Undeleting a Deleted row gives Modified when Id is positive and
                // Added otherwise, so Id 12 becomes Modified and Id 0 becomes Added.
                if (value && this.ChangeTracker.State == ObjectState.Added)
                {
                    this.GridTemplate = null;
                    _isDeletedOverride = true;
                }
                else if (value)
                    this.ChangeTracker.State = ObjectState.Deleted;
                else if (!value && this.ChangeTracker.State == ObjectState.Deleted)
                    this.ChangeTracker.State = this.Id > 0 ? ObjectState.Modified : ObjectState.Added;
                if (!value)
                    _isDeletedOverride = false;
                // Raised on every assignment, including false on a row that was never deleted.
                this.OnPropertyChanged("IsDeleted");
            }
        }
        [DataMember]
        public object Content
        {
            get
            {
                return _content;
            }
            set
            {
                // There is no equality check: every assignment, even of the same object, raises
                // PropertyChanged and can mark the row Modified.
                _content = value;
                this.OnPropertyChanged("Content");
            }
        }
        private object _content;
        /// <summary>
        /// Exposes only the time of day, and a null Time reads as zero. A write keeps hours,
        /// minutes and seconds on a fixed calendar day and drops milliseconds and whole days. For
        /// example, 1 day 02:15:30.500 is stored and read back as 02:15:30. A negative span makes
        /// the DateTime constructor throw.
        /// </summary>
        TimeSpan IGridRow.Time
        {
            get
            {
                return this.Time.GetValueOrDefault().TimeOfDay;
            }
            set
            {
                this.Time = new DateTime(2000, 1, 1, value.Hours, value.Minutes, value.Seconds);
            }
        }
        #endregion
        #region Methods

        public void AddGridCell(IGridCell cell)
        {
            // Only GridEmptyCell instances are taken; any other IGridCell, or null, is ignored
            // without error. Adding through the collection lets FixupGridEmptyCells link the cell
            // to this row.
            if (cell is GridEmptyCell)
                this.GridEmptyCells.Add(cell as GridEmptyCell);
        }

        public void RemoveGridCell(IGridCell cell)
        {
            if (cell is GridEmptyCell)
                this.GridEmptyCells.Remove(cell as GridEmptyCell);
        }

        #endregion
        #endregion
    }
        #endregion
}
