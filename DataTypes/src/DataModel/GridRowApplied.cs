/*
 * Holds an applied grid row, a change-tracked entity that belongs to a GridTemplateApplied and
 * owns a collection of GridCell objects. Setters feed OnPropertyChanged, which raises
 * PropertyChanged and promotes the tracker to Modified. FixupGridTemplateApplied and
 * FixupGridCells keep the parent's AppliedGridRows list, the GridTemplateAppliedId key and each
 * cell's GridRowApplied reference aligned. Deserialization suspends those methods through
 * IsDeserializing and enables tracking at the end. Two further partial declarations adapt the type
 * to IGridRow: a time-of-day view of Time, a snapshot of the cells, a Content value, cell add and
 * remove methods, and a soft-delete flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Collections.Specialized;
    using Dorvolor.DataTypes.GridInterfaces;
    
    [DataContract(IsReference=true)]
    [KnownType(typeof(GridCell))]
    [KnownType(typeof(GridTemplateApplied))]
    public partial class GridRowApplied : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// The key may be changed only while tracking is off or the row is Added; otherwise a
        /// different value throws, and an equal value does nothing.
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
        public int GridTemplateAppliedId
        {
            get { return _gridTemplateAppliedId; }
            set
            {
                if (_gridTemplateAppliedId != value)
                {
                    // The old key goes into the tracker before the value or the parent reference
                    // changes.
                    ChangeTracker.RecordOriginalValue("GridTemplateAppliedId", _gridTemplateAppliedId);
                    if (!IsDeserializing)
                    {
                        // Changing the key to a value the loaded parent does not carry detaches
                        // that parent. FixupGridTemplateApplied leaves the key alone when the
                        // parent becomes null, so there is no nested call here. For example,
                        // setting 9 while the parent has Id 4 clears the parent and then stores 9
                        // directly.
                        if (this.GridTemplateApplied != null && this.GridTemplateApplied.Id != value)
                        {
                            this.GridTemplateApplied = null;
                        }
                    }
                    _gridTemplateAppliedId = value;
                    OnPropertyChanged("GridTemplateAppliedId");
                }
            }
        }
        private int _gridTemplateAppliedId;
    
        /// <summary>
        /// Unlike TimeOfDay below, Time is never null; an unset row holds DateTime.MinValue.
        /// </summary>
        [DataMember]
        public global::System.DateTime Time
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
        private global::System.DateTime _time;
    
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
        public global::System.DateTimeOffset OperatorEntryDate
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
        private global::System.DateTimeOffset _operatorEntryDate;
    
        /// <summary>
        /// A separate nullable TimeSpan. Nothing in this type ties it to Time, and the IGridRow
        /// time view reads Time rather than this property.
        /// </summary>
        [DataMember]
        public Nullable<global::System.TimeSpan> TimeOfDay
        {
            get { return _timeOfDay; }
            set
            {
                if (_timeOfDay != value)
                {
                    _timeOfDay = value;
                    OnPropertyChanged("TimeOfDay");
                }
            }
        }
        private Nullable<global::System.TimeSpan> _timeOfDay;

        #endregion
        #region Navigation Properties
    
        [DataMember]
        public TrackableCollection<GridCell> GridCells
        {
            get
            {
                // The collection and its FixupGridCells subscription are made on first access, so
                // even a read creates it.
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
                    // Swapping the collection while tracking is on throws, because the tracker
                    // learns only of item-level additions and removals.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    				// The subscription follows the collection, and assigning null leaves the row
    				// with no collection until the getter makes a fresh empty one.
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
    
        [DataMember]
        public GridTemplateApplied GridTemplateApplied
        {
            get { return _gridTemplateApplied; }
            set
            {
                if (!ReferenceEquals(_gridTemplateApplied, value))
                {
                    // previousValue lets FixupGridTemplateApplied unlink the old parent after the
                    // field already holds the new one.
                    var previousValue = _gridTemplateApplied;
                    _gridTemplateApplied = value;
                    FixupGridTemplateApplied(previousValue);
                    OnNavigationPropertyChanged("GridTemplateApplied");
                }
            }
        }
        private GridTemplateApplied _gridTemplateApplied;

        #endregion
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Scalar edits move the tracker to Modified except when it is Added or Deleted, whose
            // meaning must not be overwritten by a later edit.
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
        /// Reference and collection changes raise the event without touching State.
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
            get
            {
                // The tracker is created lazily and subscribed at once. The setter unsubscribes
                // the outgoing tracker first, so a replaced tracker's state changes no longer
                // clear this row's relationships.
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
            // Only a transition to Deleted reacts; other state changes leave the relationships
            // alone.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. While it is set, the
        /// key setter and both fixup methods leave the relationships exactly as they were read.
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
            // Enabling tracking here means later edits are recorded, and from now on the GridCells
            // collection can no longer be replaced.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Empties the cells through Clear, then detaches the parent. GridTemplateAppliedId
            // keeps its value because the parent fixup does not reset the key.
            GridCells.Clear();
    
            this.GridTemplateApplied = null;
        }
    
        /// <summary>
        /// Mirrors the link on both sides: the row leaves the old parent's AppliedGridRows and
        /// enters the new one's only when absent, and the key takes the new parent's Id. There is
        /// no skipKeys parameter and no branch for a null parent, since the key is a non-nullable
        /// int, so clearing the parent leaves the last key in place.
        /// </summary>
        void FixupGridTemplateApplied(GridTemplateApplied previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.AppliedGridRows.Contains(this))
            {
                previousValue.AppliedGridRows.Remove(this);
            }
            if (this.GridTemplateApplied != null)
            {
                if (!this.GridTemplateApplied.AppliedGridRows.Contains(this))
                {
                    this.GridTemplateApplied.AppliedGridRows.Add(this);
                }
                GridTemplateAppliedId = this.GridTemplateApplied.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the recorded original parent erases the entry, as the change has
                // been undone; any other transition records the parent being replaced.
                if (ChangeTracker.OriginalValues.ContainsKey("GridTemplateApplied")
                    && (ChangeTracker.OriginalValues["GridTemplateApplied"] == this.GridTemplateApplied))
                {
                    ChangeTracker.OriginalValues.Remove("GridTemplateApplied");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridTemplateApplied", previousValue);
                }
                // A parent attached to a tracked row begins tracking as well, so its own edits are
                // also captured.
                if (this.GridTemplateApplied != null && !this.GridTemplateApplied.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.GridTemplateApplied.StartTracking();
                }
            }
        }
    
        private void FixupGridCells(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                // Every new cell is given this row as its parent. When the row is tracked, an
                // untracked cell starts tracking, and the addition is logged under GridCells.
                foreach (GridCell item in e.NewItems)
                {
                    item.GridRowApplied = this;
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
                    // The reference check keeps a cell that another row has already claimed
                    // pointing at that row; only a cell still linked here is cleared.
                    if (ReferenceEquals(item.GridRowApplied, this))
                    {
                        item.GridRowApplied = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridCells", item);
                    }
                }
            }
        }

        #endregion
    }
    #region GridRowApplied
    partial class GridRowApplied : IGridRow
    {
        #region IGridRow

        #region Properties

        TimeSpan IGridRow.Time
        {
            get
            {
                // Only the clock part of Time is returned through IGridRow, and the date is
                // discarded.
                return this.Time.TimeOfDay;
            }
            set
            {
                // Writing through IGridRow replaces the date with a fixed day and keeps whole
                // seconds only. For example, 23:59:59.999 becomes 23:59:59, and a span of 25 hours
                // keeps Hours = 1. Negative components are rejected by the DateTime constructor.
                this.Time = new DateTime(2000, 1, 1, value.Hours, value.Minutes, value.Seconds);
            }
        }


        /// <summary>
        /// This is an explicit implementation because the public GridCells name belongs to the
        /// trackable collection. Each read copies the current cells into a new read-only list.
        /// </summary>
        ReadOnlyCollection<IGridCell> IGridRow.GridCells
        {
            get
            {
                return (from cell in this.GridCells select cell as IGridCell).ToList().AsReadOnly();
            }
        }
        /// <summary>
        /// Every assignment notifies and goes through OnPropertyChanged, even when the same object
        /// is assigned again.
        /// </summary>
        [DataMember]
        public object Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
                this.OnPropertyChanged("Content");
            }
        }
        private object _content;

        #endregion
        #region Methods


        public void AddGridCell(IGridCell cell)
        {
            // Cells of any other IGridCell type, and null, are ignored. A GridCell goes through
            // the collection, so FixupGridCells sets its parent and records the addition under
            // tracking.
            if (cell is GridCell)
                this.GridCells.Add(cell as GridCell);
        }

        public void RemoveGridCell(IGridCell cell)
        {
            // Removal also goes through the collection, so FixupGridCells clears the cell's
            // reference if it points here and logs the removal when tracked.
            if (cell is GridCell)
                this.GridCells.Remove(cell as GridCell);
        }

        #endregion

        #endregion
    }
    #endregion





    #region IGridRow
    partial class GridRowApplied
    {
        #region Properties
        private bool _isDeletedOverride;
        public bool IsDeleted
        {
            get
            {
                return _isDeletedOverride || this.ChangeTracker.State == ObjectState.Deleted;
            }
            set
            {
                // An Added row is soft-deleted: it leaves its parent and is flagged through
                // _isDeletedOverride, and its State stays Added. A row in any other state moves to
                // Deleted, where the handler empties its relationships. Clearing the flag on a
                // Deleted row restores Modified for a positive Id and Added otherwise, so Id 5
                // becomes Modified and Id 0 becomes Added.
                if (value && this.ChangeTracker.State == ObjectState.Added)
                {
                    this.GridTemplateApplied = null;
                    _isDeletedOverride = true;
                }
                else if (value)
                    this.ChangeTracker.State = ObjectState.Deleted;
                else if (!value && this.ChangeTracker.State == ObjectState.Deleted)
                    this.ChangeTracker.State = this.Id > 0 ? ObjectState.Modified : ObjectState.Added;
                if (!value)
                    _isDeletedOverride = false;
                // After any assignment the override is reset for false, and the change is raised
                // as a scalar property.
                this.OnPropertyChanged("IsDeleted");
            }
        }

        #endregion
    }
    #endregion

}
