/*
 * Represents one empty grid cell as a self-tracking entity. Primitive setters raise
 * PropertyChanged and mark the tracker Modified. The foreign keys GridColumnId, GridRowId and
 * GridTemplateId are kept consistent with their navigation properties by the Fixup methods, which
 * also add this cell to, or remove it from, each related object's GridEmptyCells. The
 * ChangeTracker is created lazily, and its state-change event clears the navigation references
 * when the cell becomes Deleted. The deserialization callbacks switch fixup off while members are
 * being filled and then turn tracking on. The lower region maps these fields onto IGridCell under
 * that interface's own names.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.Enumerations;
    using Dorvolor.DataTypes.GridInterfaces;
    
    /// <summary>
    /// KnownType names the related types reachable through the navigation properties so
    /// DataContract serialization can handle them, and IsReference=true keeps object identity, so a
    /// cell, its row, column and template can point at each other without being written twice.
    /// </summary>
    [KnownType(typeof(GridTemplate))]
    [KnownType(typeof(GridColumn))]
    [KnownType(typeof(GridRow))]
    [DataContract(IsReference=true)]
    public class GridEmptyCell : IObjectWithChangeTracker, INotifyPropertyChanged, IGridCell
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is the key: while tracking is enabled it may change only in the Added state, any
        /// other state throws InvalidOperationException, and assigning the current value does
        /// nothing.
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
        /// Foreign key to GridColumn. The old value is recorded first, and outside deserialization
        /// a linked GridColumn whose Id differs from the new key is detached. Example: key 3 with
        /// GridColumn.Id 3, set to 5: GridColumn becomes null, its fixup briefly sets the key to
        /// null through this setter, then this call stores 5, leaving key 5 with no column object.
        /// </summary>
        [DataMember]
        public Nullable<int> GridColumnId
        {
            get { return _gridColumnId; }
            set
            {
                if (_gridColumnId != value)
                {
                    ChangeTracker.RecordOriginalValue("GridColumnId", _gridColumnId);
                    // While deserializing, the key is stored as read without comparing it to
                    // GridColumn, whose own members may not be filled yet.
                    if (!IsDeserializing)
                    {
                        if (GridColumn != null && GridColumn.Id != value)
                        {
                            GridColumn = null;
                        }
                    }
                    _gridColumnId = value;
                    OnPropertyChanged("GridColumnId");
                }
            }
        }
        private Nullable<int> _gridColumnId;
    
        /// <summary>
        /// Works like GridColumnId: records the old value, detaches a GridRow whose Id no longer
        /// matches (outside deserialization), then stores the key.
        /// </summary>
        [DataMember]
        public Nullable<int> GridRowId
        {
            get { return _gridRowId; }
            set
            {
                if (_gridRowId != value)
                {
                    ChangeTracker.RecordOriginalValue("GridRowId", _gridRowId);
                    if (!IsDeserializing)
                    {
                        if (GridRow != null && GridRow.Id != value)
                        {
                            GridRow = null;
                        }
                    }
                    _gridRowId = value;
                    OnPropertyChanged("GridRowId");
                }
            }
        }
        private Nullable<int> _gridRowId;
    
        /// <summary>
        /// Works like GridColumnId for GridTemplate: a linked template with another Id is detached
        /// before the key is stored.
        /// </summary>
        [DataMember]
        public Nullable<int> GridTemplateId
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
        private Nullable<int> _gridTemplateId;
    
        /// <summary>
        /// RowNumber and ColumnNumber are plain tracked values, read and written by the IGridCell
        /// members Row and Column below.
        /// </summary>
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
        /// String inequality compares by value, so assigning equal text raises no notification and
        /// leaves the state unchanged.
        /// </summary>
        [DataMember]
        public string EmptyText
        {
            get { return _emptyText; }
            set
            {
                if (_emptyText != value)
                {
                    _emptyText = value;
                    OnPropertyChanged("EmptyText");
                }
            }
        }
        private string _emptyText;
    
        /// <summary>
        /// EmptyForeColor and EmptyBackColor may be null; ForegroundColor and BackgroundColor
        /// report null as 0.
        /// </summary>
        [DataMember]
        public Nullable<int> EmptyForeColor
        {
            get { return _emptyForeColor; }
            set
            {
                if (_emptyForeColor != value)
                {
                    _emptyForeColor = value;
                    OnPropertyChanged("EmptyForeColor");
                }
            }
        }
        private Nullable<int> _emptyForeColor;
    
        [DataMember]
        public Nullable<int> EmptyBackColor
        {
            get { return _emptyBackColor; }
            set
            {
                if (_emptyBackColor != value)
                {
                    _emptyBackColor = value;
                    OnPropertyChanged("EmptyBackColor");
                }
            }
        }
        private Nullable<int> _emptyBackColor;
    
        [DataMember]
        internal Nullable<short> geEmptyIcon
        {
            get { return _geEmptyIcon; }
            set
            {
                if (_geEmptyIcon != value)
                {
                    _geEmptyIcon = value;
                    OnPropertyChanged("geEmptyIcon");
                }
            }
        }
        private Nullable<short> _geEmptyIcon;
    
            /// <summary>
            /// EmptyStatus holds the number behind CellStatus, which casts it to and from
            /// GridCellStatus.
            /// </summary>
            [DataMember]
        public short EmptyStatus
        {
            get { return _emptyStatus; }
            set
            {
                if (_emptyStatus != value)
                {
                    _emptyStatus = value;
                    OnPropertyChanged("EmptyStatus");
                }
            }
        }
        private short _emptyStatus;
    
        /// <summary>
        /// EmptyClass backs the IGridCell member ClassId.
        /// </summary>
        [DataMember]
        public int EmptyClass
        {
            get { return _emptyClass; }
            set
            {
                if (_emptyClass != value)
                {
                    _emptyClass = value;
                    OnPropertyChanged("EmptyClass");
                }
            }
        }
        private int _emptyClass;
    
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// A change is detected by reference, not by Id. FixupGridColumn then runs with the
        /// previous object to update both sides and the key before the notification is raised. The
        /// navigation change itself does not mark the entity Modified, but a key change made by the
        /// fixup does.
        /// </summary>
        [DataMember]
        public GridColumn GridColumn
        {
            get { return _gridColumn; }
            set
            {
                if (!ReferenceEquals(_gridColumn, value))
                {
                    var previousValue = _gridColumn;
                    _gridColumn = value;
                    FixupGridColumn(previousValue);
                    OnNavigationPropertyChanged("GridColumn");
                }
            }
        }
        private GridColumn _gridColumn;
    
        /// <summary>
        /// Same pattern as GridColumn, using FixupGridRow.
        /// </summary>
        [DataMember]
        public GridRow GridRow
        {
            get { return _gridRow; }
            set
            {
                if (!ReferenceEquals(_gridRow, value))
                {
                    var previousValue = _gridRow;
                    _gridRow = value;
                    FixupGridRow(previousValue);
                    OnNavigationPropertyChanged("GridRow");
                }
            }
        }
        private GridRow _gridRow;
    
        /// <summary>
        /// Same pattern as GridColumn, using FixupGridTemplate.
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

        #endregion
        #region ChangeTracking
    
        #region Notification Methods
        /// <summary>
        /// Marks the entity Modified unless it is Added or Deleted, so a new cell stays an insert
        /// and a deleted one stays a delete; then raises PropertyChanged.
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
        /// Raises PropertyChanged without touching the tracker state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Subscriptions are stored on the private _propertyChanged event, which the notification
        /// methods invoke.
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
        #region ChangeTracking
        
        /// <summary>
        /// The ChangeTracker should be set by ObjectContext.ApplyPropertyChanges () and ObjectContext.AcceptAllChanges()
        /// This is also set during object Materialization by the ObjectContext.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            // Created on first read and subscribed to state changes, so ChangeTracker never
            // returns null here and the tracker it creates is wired to HandleObjectStateChanging.
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Replacing the tracker moves the subscription from the old instance to the new one.
            // After null is assigned there is no subscription until the getter next creates a
            // tracker.
            set
            {
                if((_changeTracker != null))
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if((_changeTracker != null))
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private ObjectChangeTracker _changeTracker;
        /// <summary>
        /// When the new state is Deleted, the cell drops its column, row and template, and each
        /// fixup takes the cell out of that object's GridEmptyCells.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #region Serialization & Deserialization
        /// <summary>
        /// Set before DataContract deserialization fills members; while true, the Fixup methods
        /// return at once and the key setters leave navigation properties alone.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        /// <summary>
        /// Once all members are read, fixup runs again on later changes, and tracking is switched
        /// on so those changes are recorded.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        protected bool IsDeserializing { get; private set; }
        #endregion
        #region ClearNavigationProperties
        /// <summary>
        /// Each assignment goes through its setter and fixup, so the matching key becomes null too
        /// and the cell leaves the related GridEmptyCells collections.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            GridColumn = null;
            GridRow = null;
            GridTemplate = null;
        }
        #endregion
        #endregion
        #endregion
    
        #region Association Fixup
        
        /// <summary>
        /// Keeps both ends of the column link in step. It removes this cell from the previous
        /// column's GridEmptyCells, adds it to the new column unless already present (the Contains
        /// checks stop the two sides re-adding each other), and copies the new Id into
        /// GridColumnId. When there is no column, the key is cleared unless skipKeys is true.
        /// </summary>
        private void FixupGridColumn(GridColumn previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.GridEmptyCells.Contains(this))
            {
                previousValue.GridEmptyCells.Remove(this);
            }
            if (GridColumn != null)
            {
                if (!GridColumn.GridEmptyCells.Contains(this))
                {
                    GridColumn.GridEmptyCells.Add(this);
                }
                GridColumnId = GridColumn.Id;
            }
            else if (!skipKeys)
            {
                GridColumnId = null;
            }
            // While tracking, if the column is set back to the value recorded in OriginalValues,
            // the entry is removed because the link is unchanged; otherwise the previous column is
            // passed to RecordOriginalValue. A newly linked column that is not yet tracking is
            // started so that its own changes are recorded.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("GridColumn")
                    && (ChangeTracker.OriginalValues["GridColumn"] == GridColumn))
                {
                    ChangeTracker.OriginalValues.Remove("GridColumn");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridColumn", previousValue);
                }
                if (GridColumn != null && !GridColumn.ChangeTracker.ChangeTrackingEnabled)
                {
                    GridColumn.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Same steps as FixupGridColumn, applied to GridRow, GridRowId and the row's
        /// GridEmptyCells.
        /// </summary>
        private void FixupGridRow(GridRow previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.GridEmptyCells.Contains(this))
            {
                previousValue.GridEmptyCells.Remove(this);
            }
            if (GridRow != null)
            {
                if (!GridRow.GridEmptyCells.Contains(this))
                {
                    GridRow.GridEmptyCells.Add(this);
                }
                GridRowId = GridRow.Id;
            }
            else if (!skipKeys)
            {
                GridRowId = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("GridRow")
                    && (ChangeTracker.OriginalValues["GridRow"] == GridRow))
                {
                    ChangeTracker.OriginalValues.Remove("GridRow");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridRow", previousValue);
                }
                if (GridRow != null && !GridRow.ChangeTracker.ChangeTrackingEnabled)
                {
                    GridRow.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Same steps as FixupGridColumn, applied to GridTemplate, GridTemplateId and the
        /// template's GridEmptyCells.
        /// </summary>
        private void FixupGridTemplate(GridTemplate previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.GridEmptyCells.Contains(this))
            {
                previousValue.GridEmptyCells.Remove(this);
            }
            if (GridTemplate != null)
            {
                if (!GridTemplate.GridEmptyCells.Contains(this))
                {
                    GridTemplate.GridEmptyCells.Add(this);
                }
                GridTemplateId = GridTemplate.Id;
            }
            else if (!skipKeys)
            {
                GridTemplateId = null;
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

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Each IGridCell setter below writes the backing property, which raises its own
        /// notification, and then raises a second one under the interface name, so bindings on
        /// either name refresh. BackgroundColor reads a null EmptyBackColor as 0.
        /// </summary>
        public int BackgroundColor
        {
            get { return EmptyBackColor.GetValueOrDefault(); }
            set
            {
                EmptyBackColor = value;
                OnPropertyChanged("BackgroundColor");
            }
        }

        /// <summary>
        /// A null EmptyForeColor reads as 0.
        /// </summary>
        public int ForegroundColor
        {
            get { return EmptyForeColor.GetValueOrDefault(); }
            set
            {
                EmptyForeColor = value;
                OnPropertyChanged("ForegroundColor");
            }
        }

        public int Row
        {
            get { return RowNumber; }
            set
            {
                RowNumber = value;
                OnPropertyChanged("Row");
            }
        }

        public int Column
        {
            get { return ColumnNumber; }
            set
            {
                ColumnNumber = value;
                OnPropertyChanged("Column");
            }
        }

        public string Text
        {
            get { return EmptyText; }
            set
            {
                EmptyText = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// InformationText, Date, IsNotDragDropTarget, IsSelected and CellMode live only in fields
        /// of this class. Their setters notify without comparing values, so every assignment marks
        /// the entity Modified unless it is Added or Deleted.
        /// </summary>
        private string _informationText;

        [DataMember]
        public string InformationText
        {
            get { return _informationText; }
            set
            {
                _informationText = value;
                OnPropertyChanged("InformationText");
            }
        }

        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                OnPropertyChanged("Date");
            }
        }

        /// <summary>
        /// Time reads the row's Time when a row is linked and has a value, otherwise the cell's own
        /// _time, and the setter writes both. Example: with no row and _time 08:00, Time is 08:00;
        /// once a row whose Time is 09:30 is linked, it reads 09:30.
        /// </summary>
        [DataMember]
        public DateTime Time
        {
            get { return GridRow != null && GridRow.Time.HasValue ? GridRow.Time.Value : _time; }
            set
            {
                if (GridRow != null)
                    GridRow.Time = value;
                _time = value;
                OnPropertyChanged("Time");
            }
        }

        /// <summary>
        /// Reads 0 when no template key is set; setting it goes through GridTemplateId, which
        /// detaches a GridTemplate with another Id.
        /// </summary>
        public int TemplateId 
        { 
            get { return GridTemplateId.GetValueOrDefault(); }
            set
            {
                GridTemplateId = value;
                OnPropertyChanged("TemplateId");
            }
        }

        public int ClassId
        {
            get{ return EmptyClass; }
            set
            {
                EmptyClass = value;
                OnPropertyChanged("ClassId");
            }
        }

        /// <summary>
        /// New cells start in Edit mode.
        /// </summary>
        GridCellMode _gridCellMode = GridCellMode.Edit;

        private bool _isNotDragDropTarget;

        [DataMember]
        public bool IsNotDragDropTarget
        {
            get { return _isNotDragDropTarget; }
            set
            {
                _isNotDragDropTarget = value;
                OnPropertyChanged("IsNotDragDropTarget");
            }
        }

        private bool _isSelected;

        [DataMember]
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// The conversion is a plain cast, so any short stored in EmptyStatus comes back, including
        /// values that match no GridCellStatus member.
        /// </summary>
        public GridCellStatus CellStatus
        {
            get { return (GridCellStatus)EmptyStatus; }
            set
            {
                EmptyStatus = (short)value;
                OnPropertyChanged("CellStatus");
            }
        }

        [DataMember]
        public GridCellMode CellMode
        {
            get { return _gridCellMode; }
            set
            {
                _gridCellMode = value;
                OnPropertyChanged("CellMode");
            }
        }

        /// <summary>
        /// True when the override flag is set or the tracker is in Deleted.
        /// </summary>
        public bool IsDeleted 
        {
            get { return _isDeletedOverride || ChangeTracker.State == ObjectState.Deleted; }
            set
            {
                // For an Added cell, deleting drops its links and sets only the override flag,
                // leaving State as Added. Other cells move to Deleted. Undeleting a Deleted cell
                // picks Modified for a positive Id and Added otherwise; for example, Id 12 becomes
                // Modified and Id 0 becomes Added.
                if (value && ChangeTracker.State == ObjectState.Added)
                {
                    // If we're in this block, that means the object gets attached by
                    // some Template and this cell isn't really in the table to begin with

                    GridColumn = null;
                    GridRow = null;
                    GridTemplate = null;
                    _isDeletedOverride = true;
                }
                else if (value)
                    ChangeTracker.State = ObjectState.Deleted;
                else if (!value && ChangeTracker.State == ObjectState.Deleted)
                    ChangeTracker.State = Id > 0 ? ObjectState.Modified : ObjectState.Added;
                // Any false assignment clears the flag, so a detached Added cell reports IsDeleted
                // false again, while its links stay cleared.
                if (!value)
                    _isDeletedOverride = false;
                OnPropertyChanged("IsDeleted");
            }
        }

        /// <summary>
        /// Marks an Added cell as deleted without changing the tracker state.
        /// </summary>
        private bool _isDeletedOverride;

        private DateTime _date;

        private DateTime _time;

        #endregion
    }
}
