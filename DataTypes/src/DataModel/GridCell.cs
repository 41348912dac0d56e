/*
 * Defines a self-tracking, data-contract-serializable entity for one grid cell, linked to a
 * template, a column and a row object. Scalar setters raise PropertyChanged and move the change
 * tracker to Modified. Foreign key setters also hand the old value to the tracker and drop a
 * linked object whose Id no longer matches. Navigation setters run fixup methods that keep each
 * related object's GridCells collection in step, copy its Id into the matching foreign key and
 * record original references. Fixup is skipped while deserializing, and tracking is switched on
 * once deserialization ends. A set of interface properties alias the stored columns or map
 * deletion onto the tracker state.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.Enumerations;
    using Dorvolor.DataTypes.GridInterfaces;
    
    /// <summary>
    /// IsReference=true makes the serializer keep object identity, so a cell and the related
    /// objects that list it in GridCells can refer to each other in one graph without being
    /// duplicated.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(GridTemplateApplied))]
    [KnownType(typeof(GridColumnApplied))]
    [KnownType(typeof(GridRowApplied))]
    public class GridCell : IObjectWithChangeTracker, INotifyPropertyChanged, IGridCell
    {


    #region Primitive Properties

        [DataMember()]
        public int Id
        {
            get
            {
                return _id;
            }

            set
            {

                if (_id != value)
                {
                    // Id is the key, so once tracking is on it may change only while the object is
                    // Added. For example, a tracked Unchanged cell with Id 5 throws when set to 6,
                    // while an Added cell accepts it.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }

                    _id = value;
                    OnPropertyChanged("Id");
                }

            }

        }

        int _id;


        [DataMember()]
        public int GridTemplateAppliedId
        {
            get
            {
                return _gridTemplateAppliedId;
            }

            set
            {

                if (_gridTemplateAppliedId != value)
                {
                    // The tracker is called before the field is overwritten, so the value it
                    // receives is the old foreign key.
                    ChangeTracker.RecordOriginalValue("GridTemplateAppliedId", _gridTemplateAppliedId);
                    // A linked template whose Id differs from the new key is detached, so the key
                    // and the reference cannot disagree. For example, a template with Id 3 and a
                    // new value of 7 sets GridTemplateApplied to null, whose fixup removes this
                    // cell from that template's GridCells. The check is skipped while
                    // deserializing, because members may arrive in any order.
                    if (!IsDeserializing && GridTemplateApplied != null && GridTemplateApplied.Id != value)
                    {
                        GridTemplateApplied = null;
                    }
                    _gridTemplateAppliedId = value;
                    OnPropertyChanged("GridTemplateAppliedId");
                }

            }

        }

        int _gridTemplateAppliedId;


        [DataMember()]
        public int GridColumnAppliedId
        {
            get
            {
                return _gridColumnAppliedId;
            }

            set
            {

                if (_gridColumnAppliedId != value)
                {
                    ChangeTracker.RecordOriginalValue("GridColumnAppliedId", _gridColumnAppliedId);
                    // Same rule as the template key: a column with a different Id is detached
                    // before the new key is stored.
                    if (!IsDeserializing && GridColumnApplied != null && GridColumnApplied.Id != value)
                    {
                        GridColumnApplied = null;
                    }
                    _gridColumnAppliedId = value;
                    OnPropertyChanged("GridColumnAppliedId");
                }

            }

        }

        int _gridColumnAppliedId;


        [DataMember()]
        public int GridRowAppliedId
        {
            get
            {
                return _gridRowAppliedId;
            }

            set
            {

                if (_gridRowAppliedId != value)
                {
                    ChangeTracker.RecordOriginalValue("GridRowAppliedId", _gridRowAppliedId);
                    // Same rule for the row: a mismatching GridRowApplied is set to null, which
                    // removes the cell from that row's GridCells.
                    if (!IsDeserializing && GridRowApplied != null && GridRowApplied.Id != value)
                    {
                        GridRowApplied = null;
                    }
                    _gridRowAppliedId = value;
                    OnPropertyChanged("GridRowAppliedId");
                }

            }

        }

        int _gridRowAppliedId;


        [DataMember()]
        public int ClassId
        {
            get
            {
                return _classId;
            }

            set
            {

                // Unlike the three foreign keys, ClassId and the fields below pass no original
                // value to the tracker. They only raise the change.
                if (_classId != value)
                {
                    _classId = value;
                    OnPropertyChanged("ClassId");
                }

            }

        }

        int _classId;


        [DataMember()]
        public int ColumnNumber
        {
            get
            {
                return _columnNumber;
            }

            set
            {

                if (_columnNumber != value)
                {
                    _columnNumber = value;
                    OnPropertyChanged("ColumnNumber");
                }

            }

        }

        int _columnNumber;


        [DataMember()]
        public int RowNumber
        {
            get
            {
                return _rowNumber;
            }

            set
            {

                if (_rowNumber != value)
                {
                    _rowNumber = value;
                    OnPropertyChanged("RowNumber");
                }

            }

        }

        int _rowNumber;


        [DataMember()]
        public string Text
        {
            get
            {
                return _text;
            }

            set
            {

                if (_text != value)
                {
                    _text = value;
                    OnPropertyChanged("Text");
                }

            }

        }

        string _text;


        [DataMember()]
        public int ForeColor
        {
            get
            {
                return _foreColor;
            }

            set
            {

                if (_foreColor != value)
                {
                    _foreColor = value;
                    OnPropertyChanged("ForeColor");
                }

            }

        }

        int _foreColor;


        [DataMember()]
        public int BackColor
        {
            get
            {
                return _backColor;
            }

            set
            {

                if (_backColor != value)
                {
                    _backColor = value;
                    OnPropertyChanged("BackColor");
                }

            }

        }

        int _backColor;


        [DataMember()]
        public short Status
        {
            get
            {
                return _status;
            }

            set
            {

                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }

            }

        }

        short _status;

    #endregion


    #region Navigation Properties

        [DataMember()]
        public GridColumnApplied GridColumnApplied
        {
            get
            {
                return _gridColumnApplied;
            }

            set
            {

                // Only a different instance triggers fixup. Assigning the object already held does
                // nothing, which also stops the fixup from re-entering itself when it adds the
                // cell to the column's collection.
                if (!ReferenceEquals(_gridColumnApplied, value))
                {
                    var previousValue = _gridColumnApplied;
                    _gridColumnApplied = value;
                    FixupGridColumnApplied(previousValue);
                    // The navigation event leaves the tracker state untouched. Any key change made
                    // during fixup goes through the foreign key setter, which does mark the cell
                    // Modified.
                    OnNavigationPropertyChanged("GridColumnApplied");
                }

            }

        }

        GridColumnApplied _gridColumnApplied;


        [DataMember()]
        public GridTemplateApplied GridTemplateApplied
        {
            get
            {
                return _gridTemplateApplied;
            }

            set
            {

                if (!ReferenceEquals(_gridTemplateApplied, value))
                {
                    var previousValue = _gridTemplateApplied;
                    _gridTemplateApplied = value;
                    FixupGridTemplateApplied(previousValue);
                    OnNavigationPropertyChanged("GridTemplateApplied");
                }

            }

        }

        GridTemplateApplied _gridTemplateApplied;


        [DataMember()]
        public GridRowApplied GridRowApplied
        {
            get
            {
                return _gridRowApplied;
            }

            set
            {

                if (!ReferenceEquals(_gridRowApplied, value))
                {
                    var previousValue = _gridRowApplied;
                    _gridRowApplied = value;
                    FixupGridRowApplied(previousValue);
                    OnNavigationPropertyChanged("GridRowApplied");
                }

            }

        }

        GridRowApplied _gridRowApplied;

    #endregion


    #region Change Tracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted states are kept, so a new cell stays Added and a deleted one stays
            // Deleted. Any other state becomes Modified, and only then is the event raised.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private event PropertyChangedEventHandler _propertyChanged;

        #endregion

        [DataMember()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created on first read, even after null was assigned, so this
                // getter never returns null. The handler is attached at creation.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is moved from the old tracker to the new one, so only the current
                // tracker's state changes reach HandleObjectStateChanging.
                if ((_changeTracker != null))
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if ((_changeTracker != null))
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }

        private ObjectChangeTracker _changeTracker;

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // A move to Deleted detaches the cell from all three related objects, which also
            // removes it from their GridCells collections.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between OnDeserializingMethod and OnDeserializedMethod. It suppresses key and
        /// navigation fixup while members are being filled in.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Every deserialized cell comes out with change tracking enabled.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Each assignment runs through its navigation setter, so the matching fixup removes the
        /// cell from that object's GridCells.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            GridColumnApplied = null;
            GridTemplateApplied = null;
            GridRowApplied = null;
        }

    #endregion


    #region Association Fixup

        private void FixupGridColumnApplied(GridColumnApplied previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The cell leaves the old column's collection before it joins the new one, so it is
            // never listed by two columns.
            if (previousValue != null && previousValue.GridCells.Contains(this))
            {
                previousValue.GridCells.Remove(this);
            }

            if (GridColumnApplied != null)
            {
                if (!GridColumnApplied.GridCells.Contains(this))
                {
                    GridColumnApplied.GridCells.Add(this);
                }
                // The column's Id is written through the key setter. Because the Ids now match,
                // that setter keeps the reference and only records the old key.
                if (GridColumnApplied != null)
                {
                    GridColumnAppliedId = GridColumnApplied.Id;
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original reference equals the current one, the change has been
                // undone and the entry is removed. Otherwise the previous reference is recorded.
                // For example, going A to B records A; going back from B to A finds A stored,
                // equal to the current value, and removes it.
                if (ChangeTracker.OriginalValues.ContainsKey("GridColumnApplied")
                    && ChangeTracker.OriginalValues["GridColumnApplied"]
                       == GridColumnApplied)
                {
                    ChangeTracker.OriginalValues.Remove("GridColumnApplied");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridColumnApplied", previousValue);
                }
                // A newly linked column that is not yet tracked starts tracking, so changes on
                // both ends of the link are tracked together.
                if (GridColumnApplied != null && !GridColumnApplied.ChangeTracker.ChangeTrackingEnabled)
                {
                    GridColumnApplied.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as the column fixup, applied to the template link and GridTemplateAppliedId.
        /// </summary>
        private void FixupGridTemplateApplied(GridTemplateApplied previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.GridCells.Contains(this))
            {
                previousValue.GridCells.Remove(this);
            }

            if (GridTemplateApplied != null)
            {
                if (!GridTemplateApplied.GridCells.Contains(this))
                {
                    GridTemplateApplied.GridCells.Add(this);
                }
                if (GridTemplateApplied != null)
                {
                    GridTemplateAppliedId = GridTemplateApplied.Id;
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("GridTemplateApplied")
                    && ChangeTracker.OriginalValues["GridTemplateApplied"]
                       == GridTemplateApplied)
                {
                    ChangeTracker.OriginalValues.Remove("GridTemplateApplied");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridTemplateApplied", previousValue);
                }
                if (GridTemplateApplied != null && !GridTemplateApplied.ChangeTracker.ChangeTrackingEnabled)
                {
                    GridTemplateApplied.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as the column fixup, applied to the row link and GridRowAppliedId.
        /// </summary>
        private void FixupGridRowApplied(GridRowApplied previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.GridCells.Contains(this))
            {
                previousValue.GridCells.Remove(this);
            }

            if (GridRowApplied != null)
            {
                if (!GridRowApplied.GridCells.Contains(this))
                {
                    GridRowApplied.GridCells.Add(this);
                }
                if (GridRowApplied != null)
                {
                    GridRowAppliedId = GridRowApplied.Id;
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("GridRowApplied")
                    && ChangeTracker.OriginalValues["GridRowApplied"]
                       == GridRowApplied)
                {
                    ChangeTracker.OriginalValues.Remove("GridRowApplied");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridRowApplied", previousValue);
                }
                if (GridRowApplied != null && !GridRowApplied.ChangeTracker.ChangeTrackingEnabled)
                {
                    GridRowApplied.StartTracking();
                }
            }
        }

    #endregion
    
    
    #region Interface Methods

        public GridCellStatus GridCellStatus
        {
            // The cast adds no range check, so a Status number with no named GridCellStatus member
            // comes back as an unnamed enum value.
            get { return (GridCellStatus)Status; }
            
        }

        [DataMember()]
        public string InformationText 
        { 
            get { return _informationText; } 
            // There is no equality check here, so every assignment raises the event and, outside
            // Added or Deleted, marks the cell Modified even when the value is unchanged.
            set
            {
                _informationText = value;
                OnPropertyChanged("InformationText");
            }
        }
        string _informationText;

        public bool IsDeleted 
        {
            // The flag covers cells deleted while Added, whose tracker state is left as Added.
            get { return _isDeletedOverride || ChangeTracker.State == ObjectState.Deleted; }
            set
            {
                // An Added cell is never persisted, so it is only detached from its related
                // objects and flagged. Its tracker state stays Added, and OnPropertyChanged leaves
                // it that way.
                if (value && ChangeTracker.State == ObjectState.Added)
                {
                    GridColumnApplied = null;
                    GridRowApplied = null;
                    GridTemplateApplied = null;
                    _isDeletedOverride = true;
                }
                else if (value)
                {
                    // Any other tracked cell is marked Deleted in the tracker.
                    ChangeTracker.State = ObjectState.Deleted;
                }
                else if (!value && ChangeTracker.State == ObjectState.Deleted)
                {
                    // An undelete restores Modified when the cell has a positive Id and Added
                    // otherwise. For example, Id 12 becomes Modified, while Id 0 becomes Added.
                    ChangeTracker.State = (Id > 0) ? ObjectState.Modified : ObjectState.Added;
                }

                // Clearing always drops the flag, even when the tracker state was not Deleted.
                if (!value)
                {
                    _isDeletedOverride = false;
                }

                OnPropertyChanged("IsDeleted");
            }
        }
        bool _isDeletedOverride;

        [DataMember()]
        public bool IsNotDragDropTarget 
        { 
            get { return _isNotDragDropTarget; } 
            set
            {
                // Every assignment notifies and can mark the cell Modified, since there is no
                // equality check.
                _isNotDragDropTarget = value;
                OnPropertyChanged("IsNotDragDropTarget");
            }
        }
        bool _isNotDragDropTarget;

        [DataMember()]
        public bool IsSelected 
        { 
            get { return _isSelected; } 
            set
            {
                // Selection is a data member and, like the other interface flags, changes the
                // tracker state on every set.
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        bool _isSelected;

        public int BackgroundColor
        {
            get { return BackColor; }
            set
            {
                // BackColor raises its own change only when the value differs, and BackgroundColor
                // is raised afterwards regardless. A single set can therefore produce two
                // notifications.
                BackColor = value;
                OnPropertyChanged("BackgroundColor");
            }
        }

        public int Column
        {
            get { return ColumnNumber; }
            set
            {
                // Writes through ColumnNumber, then always raises Column as well.
                ColumnNumber = value;
                OnPropertyChanged("Column");
            }
        }

        public int ForegroundColor
        {
            get { return ForeColor; }
            set
            {
                // Writes through ForeColor, then always raises ForegroundColor.
                ForeColor = value;
                OnPropertyChanged("ForegroundColor");
            }
        }

        public int Row
        {
            get { return RowNumber; }
            set
            {
                // Writes through RowNumber, then always raises Row.
                RowNumber = value;
                OnPropertyChanged("Row");
            }
        }

        public int TemplateId
        {
            get{return GridTemplateAppliedId;}
            // Goes through the foreign key setter, so a different value detaches a mismatching
            // GridTemplateApplied. Only GridTemplateAppliedId is raised, not TemplateId.
            set{GridTemplateAppliedId = value;}
        }
    #endregion
    
    #region Inteface Properties
        [DataMember()]
        public DateTime Date 
        { 
            get { return _date; } 
            set
            {
                // Stored only on the cell and raised on every set.
                _date = value;
                OnPropertyChanged("Date");
            }
        }
        DateTime _date;

        [DataMember()]
        public DateTime Time 
        { 
            // While a row is linked, the row's time is returned and _time is ignored.
            get { return (GridRowApplied != null ? GridRowApplied.Time : _time); } 
            set
            {
                // The value is written to the linked row and also kept locally, so the cell still
                // reports the last time set after the row is detached.
                if (GridRowApplied != null)
                {
                    GridRowApplied.Time = value;
                }
                _time = value;
                OnPropertyChanged("Time");
            }
        }
        DateTime _time;

        [DataMember()]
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
        /// Cells created in code start in Normal mode. Deserialized cells take the mode from the
        /// data.
        /// </summary>
        GridCellMode _gridCellMode = GridCellMode.Normal;
        public GridCellStatus CellStatus 
        { 
            get { return (GridCellStatus)Status; }
            set
            {
                // The setter casts to short and goes through Status, which raises Status only on a
                // real change and then always raises CellStatus.
                Status = (short)value;
                OnPropertyChanged("CellStatus");
            }
        }

    #endregion
    
    }

}
