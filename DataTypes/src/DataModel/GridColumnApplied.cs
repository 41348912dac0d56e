/*
 * Represents one applied grid column whose scalar foreign keys and object references to its
 * template, office, orthodontist, chair group and assistant are kept in step with each other and
 * with the inverse collections on those related objects. Setting a reference runs a Fixup method.
 * That method moves this column from the old parent's collection to the new one, copies the new
 * parent's Id into the key and records the previous reference with the change tracker. Setting a
 * key to an Id that no longer matches the loaded reference drops that reference. Region and cell
 * children are wired through CollectionChanged handlers that set each child's back-reference. All
 * fixup is suspended while data-contract deserialization fills the members, until OnDeserialized
 * turns tracking on.
 */
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.Collections.ObjectModel;
    
    
    /// <summary>
    /// IsReference=true makes the data contract serializer preserve object identity, so the cyclic
    /// graph of this column, its parents' collections and its children serializes without endless
    /// recursion. The KnownType list lets the related entity types be resolved when they appear in
    /// that graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Office))]
    [KnownType(typeof(ChairGroup))]
    [KnownType(typeof(GridTemplateApplied))]
    [KnownType(typeof(Assistant))]
    [KnownType(typeof(Orthodontist))]
    [KnownType(typeof(GridTemplateRegionApplied))]
    [KnownType(typeof(GridCell))]
    public class GridColumnApplied : IObjectWithChangeTracker, INotifyPropertyChanged, Dorvolor.DataTypes.GridInterfaces.IGridColumn
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property; it is also the Id that the Fixup methods of child entities would copy into
        /// their own foreign keys.
        /// </summary>
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // A column that is tracked and Unchanged, Modified or Deleted throws here. A
                    // new column in the Added state, or an untracked one, may still receive its
                    // key, for example after an insert returns the new Id.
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
                    // The key's prior value is recorded before it is overwritten, so the tracker
                    // can report what the column pointed to before the edit.
                    ChangeTracker.RecordOriginalValue("GridTemplateAppliedId", _gridTemplateAppliedId);
                    // While deserializing, the key and the reference may arrive in either order,
                    // so no reconciling is done until OnDeserialized.
                    if (!IsDeserializing)
                    {
                        // A loaded template whose Id differs from the new key would contradict it,
                        // so the reference is dropped. That runs FixupGridTemplateApplied, which
                        // removes this column from the template's AppliedGridColumns but has no
                        // branch that resets this key, so the value stored next survives.
                        if (GridTemplateApplied != null && GridTemplateApplied.Id != value)
                        {
                            GridTemplateApplied = null;
                        }
                    }
                    _gridTemplateAppliedId = value;
                    OnPropertyChanged("GridTemplateAppliedId");
                }
            }
        }
        private int _gridTemplateAppliedId;
    
        [DataMember]
        public string Title
        {
            get { return _title; }
            set
            {
                // String inequality compares by value, so assigning an equal string raises no
                // notification and leaves the tracker state unchanged.
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }
        private string _title;
    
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
        /// Nullable because a column need not belong to an orthodontist; null means no link.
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
                        // Trace for a key change from 5 to 7 while an Orthodontist with Id 5 is
                        // loaded: the reference is cleared, FixupOrthodontist then sets
                        // OrthodontistId to null through this same setter, and when control
                        // returns here the next line stores 7, so 7 is the final key.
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
        /// Same reconciling pattern as OrthodontistId, applied to the Office reference.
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
        /// Same reconciling pattern, applied to the Assistant reference; AssistantId below exposes
        /// this key as a plain int.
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
        /// Same reconciling pattern, applied to the ChairGroup reference; ColumnGroup below exposes
        /// this key as a plain int.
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
    
        /// <summary>
        /// Plain audit scalar with no reference to reconcile; a change only marks the column
        /// Modified through OnPropertyChanged.
        /// </summary>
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
        public DateTimeOffset OperatorEntryDate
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
        private DateTimeOffset _operatorEntryDate;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// References are compared by identity, not by key. The fixup runs before the notification,
        /// so listeners already see the updated key and parent collections.
        /// </summary>
        [DataMember]
        public GridTemplateApplied GridTemplateApplied
        {
            get { return _gridTemplateApplied; }
            set
            {
                // Reassigning the same instance returns early; this also ends the mutual recursion
                // when a parent's collection handler sets this property back to the object it
                // already holds.
                if (!ReferenceEquals(_gridTemplateApplied, value))
                {
                    var previousValue = _gridTemplateApplied;
                    _gridTemplateApplied = value;
                    FixupGridTemplateApplied(previousValue);
                    OnNavigationPropertyChanged("GridTemplateApplied");
                }
            }
        }
        private GridTemplateApplied _gridTemplateApplied;
    
        /// <summary>
        /// Office link; FixupOffice keeps OffId and Office.GridColumnApplieds consistent with it.
        /// </summary>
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
        /// The getter creates the collection lazily, so callers never see null, and it hooks the
        /// fixup handler at that moment so every add or remove updates the child's back-reference.
        /// </summary>
        [DataMember]
        public TrackableCollection<GridTemplateRegionApplied> GridTemplateRegionApplieds
        {
            get
            {
                if (_gridTemplateRegionApplieds == null)
                {
                    _gridTemplateRegionApplieds = new TrackableCollection<GridTemplateRegionApplied>();
                    _gridTemplateRegionApplieds.CollectionChanged += FixupGridTemplateRegionApplieds;
                }
                return _gridTemplateRegionApplieds;
            }
            set
            {
                if (!ReferenceEquals(_gridTemplateRegionApplieds, value))
                {
                    // Replacing the whole collection bypasses per-item fixup, so it is only
                    // allowed while tracking is off, as during deserialization before
                    // OnDeserialized enables it.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_gridTemplateRegionApplieds != null)
                    {
                        // The handler is detached from the old collection so later edits to it no
                        // longer touch this column. Items already in the new collection are not
                        // fixed up; only later changes are.
                        _gridTemplateRegionApplieds.CollectionChanged -= FixupGridTemplateRegionApplieds;
                    }
                    _gridTemplateRegionApplieds = value;
                    if (_gridTemplateRegionApplieds != null)
                    {
                        _gridTemplateRegionApplieds.CollectionChanged += FixupGridTemplateRegionApplieds;
                    }
                    OnNavigationPropertyChanged("GridTemplateRegionApplieds");
                }
            }
        }
        private TrackableCollection<GridTemplateRegionApplied> _gridTemplateRegionApplieds;
    
        /// <summary>
        /// Cell children; same lazy creation and handler wiring as the region collection above.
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
        /// ChairGroup link; FixupChairGroup keeps ChairGroupId and ChairGroup.GridColumnApplieds
        /// consistent with it.
        /// </summary>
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
        /// Assistant link; FixupAssistant keeps AsstId and Assistant.GridColumnApplieds consistent
        /// with it.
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

        #endregion

        /// <summary>
        /// Scalar edits move an Unchanged or Modified column to Modified. Added and Deleted are
        /// kept, because a new row must still be inserted and a deleted row still removed.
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
        /// Reference changes do not alter the tracker state here; the Fixup methods record them as
        /// original values instead.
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
        /// Private backing event behind the explicit add and remove accessors of PropertyChanged,
        /// so both raise helpers can invoke it directly.
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;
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
        #region ChangeTracking
    
        /// <summary>
        /// Created on first access by the ChangeTracker getter; the setter below moves the
        /// state-change subscription when a tracker is swapped in, for example from deserialized
        /// data.
        /// </summary>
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
    
        /// <summary>
        /// When the column becomes Deleted, all links are cut so it leaves its parents' collections
        /// and releases its children.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// True only between OnDeserializing and OnDeserialized; every Fixup method and key setter
        /// checks it to skip reconciling partly filled objects.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Tracking is switched on only after all members are filled, so loading a column does not
        /// itself count as changes.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each null assignment runs its Fixup, which removes this column from that parent's
        /// collection. For the four nullable links it also sets the key to null;
        /// GridTemplateAppliedId keeps its value because that Fixup has no null branch. The two
        /// child collections are then emptied through their own handlers.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            GridTemplateApplied = null;
            Office = null;
            Orthodontist = null;
            GridTemplateRegionApplieds.Clear();
            GridCells.Clear();
            ChairGroup = null;
            Assistant = null;
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Order matters: the column leaves the old parent, joins the new one, takes its key and
        /// then records the change, so the tracker sees a consistent state.
        /// </summary>
        private void FixupGridTemplateApplied(GridTemplateApplied previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.AppliedGridColumns.Contains(this))
            {
                previousValue.AppliedGridColumns.Remove(this);
            }
    
            if (GridTemplateApplied != null)
            {
                // The Contains check prevents a duplicate entry when this call was itself started
                // by the parent's collection handler setting this reference.
                if (!GridTemplateApplied.AppliedGridColumns.Contains(this))
                {
                    GridTemplateApplied.AppliedGridColumns.Add(this);
                }
                GridTemplateAppliedId = GridTemplateApplied.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new reference equals the recorded original, the edit has been undone and
                // the entry is removed. Example: template A changed to B records A; changing B
                // back to A finds A stored and deletes the entry, so no change remains.
                if (ChangeTracker.OriginalValues.ContainsKey("GridTemplateApplied")
                    && ChangeTracker.OriginalValues["GridTemplateApplied"] == GridTemplateApplied)
                {
                    ChangeTracker.OriginalValues.Remove("GridTemplateApplied");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridTemplateApplied", previousValue);
                }
                // A newly linked template that is not yet tracked starts tracking, so its later
                // edits are captured along with this column's.
                if (GridTemplateApplied != null && !GridTemplateApplied.ChangeTracker.ChangeTrackingEnabled)
                {
                    GridTemplateApplied.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// When skipKeys is true, clearing the reference leaves OffId as it is; every call in this
        /// class uses the default false, so clearing Office also clears OffId.
        /// </summary>
        private void FixupOffice(Office previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.GridColumnApplieds.Contains(this))
            {
                previousValue.GridColumnApplieds.Remove(this);
            }
    
            if (Office != null)
            {
                if (!Office.GridColumnApplieds.Contains(this))
                {
                    Office.GridColumnApplieds.Add(this);
                }
                OffId = Office.Id;
            }
            else if (!skipKeys)
            {
                // Setting the key to null goes through the OffId setter; Office is already null
                // there, so the setter only records the old key and marks the column Modified.
                OffId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Office")
                    && ChangeTracker.OriginalValues["Office"] == Office)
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
        /// Same steps as FixupOffice, applied to the Orthodontist reference, OrthodontistId and
        /// Orthodontist.GridColumnApplieds.
        /// </summary>
        private void FixupOrthodontist(Orthodontist previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.GridColumnApplieds.Contains(this))
            {
                previousValue.GridColumnApplieds.Remove(this);
            }
    
            if (Orthodontist != null)
            {
                if (!Orthodontist.GridColumnApplieds.Contains(this))
                {
                    Orthodontist.GridColumnApplieds.Add(this);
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
                    && ChangeTracker.OriginalValues["Orthodontist"] == Orthodontist)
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
    
        /// <summary>
        /// Same steps as FixupOffice, applied to the ChairGroup reference, ChairGroupId and
        /// ChairGroup.GridColumnApplieds.
        /// </summary>
        private void FixupChairGroup(ChairGroup previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.GridColumnApplieds.Contains(this))
            {
                previousValue.GridColumnApplieds.Remove(this);
            }
    
            if (ChairGroup != null)
            {
                if (!ChairGroup.GridColumnApplieds.Contains(this))
                {
                    ChairGroup.GridColumnApplieds.Add(this);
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
                    && ChangeTracker.OriginalValues["ChairGroup"] == ChairGroup)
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
        /// Same steps as FixupOffice, applied to the Assistant reference, AsstId and
        /// Assistant.GridColumnApplieds.
        /// </summary>
        private void FixupAssistant(Assistant previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.GridColumnApplieds.Contains(this))
            {
                previousValue.GridColumnApplieds.Remove(this);
            }
    
            if (Assistant != null)
            {
                if (!Assistant.GridColumnApplieds.Contains(this))
                {
                    Assistant.GridColumnApplieds.Add(this);
                }
                AsstId = Assistant.Id;
            }
            else if (!skipKeys)
            {
                AsstId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Assistant")
                    && ChangeTracker.OriginalValues["Assistant"] == Assistant)
                {
                    ChangeTracker.OriginalValues.Remove("Assistant");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Assistant", previousValue);
                }
                if (Assistant != null && !Assistant.ChangeTracker.ChangeTrackingEnabled)
                {
                    Assistant.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Runs on every change to GridTemplateRegionApplieds. Added regions get this column as
        /// their parent, and removed ones are released.
        /// </summary>
        private void FixupGridTemplateRegionApplieds(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (GridTemplateRegionApplied item in e.NewItems)
                {
                    // Setting the region's back-reference keeps both sides linked no matter which
                    // side the caller edited.
                    item.GridColumnApplied = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // The addition is recorded only while tracking is on; the region itself
                        // starts tracking first, so its own changes are captured too.
                        ChangeTracker.RecordAdditionToCollectionProperties("GridTemplateRegionApplieds", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (GridTemplateRegionApplied item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here. A region that
                    // was already moved to another column, whose own fixup removed it from this
                    // collection, keeps its new parent.
                    if (ReferenceEquals(item.GridColumnApplied, this))
                    {
                        item.GridColumnApplied = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridTemplateRegionApplieds", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same add and remove handling as the region handler, applied to GridCells; AddGridCell
        /// and RemoveGridCell below both run through it.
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
                    item.GridColumnApplied = this;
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
                    if (ReferenceEquals(item.GridColumnApplied, this))
                    {
                        item.GridColumnApplied = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridCells", item);
                    }
                }
            }
        }
        /// <summary>
        /// Returns a new read-only snapshot on each call, so cells added later do not appear in a
        /// list already handed out; edits must go through AddGridCell and RemoveGridCell.
        /// </summary>
        ReadOnlyCollection<Dorvolor.DataTypes.GridInterfaces.IGridCell> Dorvolor.DataTypes.GridInterfaces.IGridColumn.GridCells
        {
            get { return GridCells.Cast<Dorvolor.DataTypes.GridInterfaces.IGridCell>().ToList().AsReadOnly(); }
        }

        #endregion

        #region Properties
        #region DataGridNotes

        /// <summary>
        /// Not a data member, so notes are not serialized and a deserialized column starts with an
        /// empty list. The list is created on first read.
        /// </summary>
        protected List<Dorvolor.DataTypes.DataClasses.GridNote> _notes;

        public List<Dorvolor.DataTypes.DataClasses.GridNote> Notes
        {
            get 
            { 
                if (_notes == null)
                    _notes = new List<Dorvolor.DataTypes.DataClasses.GridNote>();
                return _notes;
            }
        }

        #endregion

        /// <summary>
        /// Alias of Title for the grid interface; a change raises notifications under both names.
        /// </summary>
        public string ColumnTitle
        {
            get { return Title; }
            set
            {
                Title = value;
                OnPropertyChanged("ColumnTitle");
            }
        }

        protected bool _isDeletedOverride;
        /// <summary>
        /// Reads true if a new column was soft-deleted through the override flag, or if the tracker
        /// is in the Deleted state.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeletedOverride || ChangeTracker.State == ObjectState.Deleted; }
            set
            {
                // A column that was never saved is not put in the Deleted state; it is detached
                // from its template, which is remembered, and flagged. Setting false later
                // restores that template, which adds the column back to the template's
                // AppliedGridColumns.
                if (value && ChangeTracker.State == ObjectState.Added)
                {
                    _templateAppliedBeforeDelete = this.GridTemplateApplied;
                    this.GridTemplateApplied = null;
                    _isDeletedOverride = true;

                }
                else if (value)
                    ChangeTracker.State = ObjectState.Deleted;
                else if (_isDeletedOverride)
                {
                    _isDeletedOverride = false;
                    this.GridTemplateApplied = _templateAppliedBeforeDelete;
                    _templateAppliedBeforeDelete = null;
                }
                else if (!value && ChangeTracker.State == ObjectState.Deleted)
                    ChangeTracker.State = (Id > 0) ? ObjectState.Modified : ObjectState.Added;
                OnPropertyChanged("IsDeleted");
            }
        }
        private GridTemplateApplied _templateAppliedBeforeDelete;

        /// <summary>
        /// Auto-property with no change notification, so assigning it neither raises
        /// PropertyChanged nor marks the column Modified.
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Int view of AsstId where 0 stands for null: a null key reads as 0, writing 0 stores
        /// null, and writing 4 stores 4 and drops an Assistant reference whose Id is not 4.
        /// </summary>
        public int AssistantId
        {
            get { return AsstId.GetValueOrDefault(); }
            set 
            { 
                AsstId = (value == 0) ? null : (Nullable<int>)value;
                OnPropertyChanged("AssistantId");
            }
        }

        /// <summary>
        /// Int view of ChairGroupId with the same 0-for-null mapping as AssistantId.
        /// </summary>
        public int ColumnGroup
        {
            get { return ChairGroupId.GetValueOrDefault(); }
            set
            {
                ChairGroupId = (value == 0) ? null : (Nullable<int>)value;
                OnPropertyChanged("ColumnGroup");
            }
        }

        /// <summary>
        /// Int view of OrthodontistId with the same 0-for-null mapping; writing 0 unlinks the
        /// column from its orthodontist.
        /// </summary>
        public int DoctorId
        {
            get { return OrthodontistId.GetValueOrDefault(); }
            set
            {
                OrthodontistId = (value == 0) ? null : (Nullable<int>)value;
                OnPropertyChanged("DoctorId");
            }
        }

        /// <summary>
        /// Int view of OffId with the same 0-for-null mapping as the other int wrappers.
        /// </summary>
        public int OfficeId
        {
            get { return OffId.GetValueOrDefault(); }
            set
            {
                OffId = (value == 0) ? null : (Nullable<int>)value;
                OnPropertyChanged("OfficeId");
            }
        }

        #endregion



        #region Overrides

        /// <summary>
        /// Only concrete GridCell instances are added; any other IGridCell is ignored without
        /// error. The add raises FixupGridCells, which sets the cell's back-reference.
        /// </summary>
        public void AddGridCell(Dorvolor.DataTypes.GridInterfaces.IGridCell cell)
        {
            if (cell is GridCell)
                GridCells.Add(cell as GridCell);
        }

        /// <summary>
        /// Removal also goes through FixupGridCells, which clears the cell's back-reference if it
        /// still points to this column; cells of other types are ignored.
        /// </summary>
        public void RemoveGridCell(Dorvolor.DataTypes.GridInterfaces.IGridCell cell)
        {
            if (cell is GridCell)
                GridCells.Remove(cell as GridCell);
        }  
        #endregion 
    }
}

#pragma warning restore 1591
