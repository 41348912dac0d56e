/*
 * Defines three serializable, self-tracking entities: a hardware snapshot and an operating-system
 * record that both belong to a Machine, and an operating-system lookup that owns a collection of
 * those records. Every scalar setter ignores unchanged values, raises PropertyChanged and moves an
 * Unchanged or Modified entity to Modified through a lazily created ObjectChangeTracker.
 * Navigation setters call fixup methods that keep both ends of an association and the foreign-key
 * id in step, and record original values while tracking is on. Deserialization callbacks pause
 * fixup and foreign-key clearing while members arrive, then switch tracking on. Static AreEqual
 * helpers compare two snapshots by content, not by key.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes.EdgeInformationModel
{
    #region Relationships
    /// <summary>
    /// There are no comments for MachineConfiguration in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    /// <Association Multiplicity="*" ReferencedProperty="Id">
    /// <ResultEnd>MachineConfiguration</ResultEnd>
    /// <DependentProperty>MachineId</DependentProperty>
    /// <Nullable>False</Nullable>
    /// <DependentEnd>Machine</DependentEnd>
    /// </Association>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownType(typeof(Machine))]
    public class MachineConfiguration: IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
    	#region Private Fields
    
        /// <summary>
        /// Each setter compares the new value against its backing field first, so assigning an
        /// equal value raises no event and leaves the tracker state as it is.
        /// </summary>
        private int _id;
        private int _machineId;
        private global::System.DateTimeOffset _timestamp;
        private bool _isMostRecent;
        private global::System.String _processorName;
        private int _logicalProcessors;
        private int _processorClockSpeed;
        private int _physicalMemory;
        private int _memorySpeed;
        private global::System.String _videoCardName;
        private int _videoCardSize;
        private int _renderingTier;
        private double _weiProcessor;
        private double _weiMemory;
        private double _weiGraphics;
        private double _weiGraphics3D;
        private double _weiDisk;
        private double _weiBaseScore;
        private global::System.Nullable<global::System.DateTime> _birthdate;
        /// <summary>
        /// Holds the navigation end of the association; FixupMachine and the MachineId setter keep
        /// it and _machineId consistent.
        /// </summary>
        private Machine _machine;
        /// <summary>
        /// Backing delegate for the explicitly implemented INotifyPropertyChanged event;
        /// OnPropertyChanged and OnNavigationPropertyChanged both invoke it.
        /// </summary>
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
    	/// <summary>
    	/// Stays null until ChangeTracker is first read or assigned, so reading ChangeTracker
    	/// anywhere creates it.
    	/// </summary>
    	private ObjectChangeTracker _changeTracker;

        #endregion
        #region Simple Properties
    
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get 
            {
                return _id;
            }
            set
            {
                // Assigning the current key is a no-op and never throws, even while the entity is
                // tracked.
                if (_id != value)
                {
                    // The key may change only while tracking is off or the entity is Added: a
                    // tracked Unchanged entity with Id 5 throws when set to 6, while an Added one
                    // takes the new value.
                    if (ChangeTracker.ChangeTrackingEnabled && 
                        ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property MachineId in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MachineId
        {
            get
            {
                return _machineId;
            }
            set
            {
                if (_machineId != value)
                {
                    // The old foreign key is handed to the tracker before the field changes, so
                    // the pre-edit value is what gets recorded.
                    ChangeTracker.RecordOriginalValue("MachineId", _machineId);
                    // During deserialization Machine and MachineId can arrive in either order, so
                    // the navigation is left alone here to avoid dropping a Machine that was read
                    // first.
                    if (!IsDeserializing)
                    {
                        // Example: Machine.Id is 7 and MachineId is set to 9, so Machine becomes
                        // null, which runs FixupMachine and detaches this entity from that
                        // machine's collection; setting 7 keeps the navigation.
                        if (this.Machine != null && this.Machine.Id != value)
                        {
                            this.Machine = null;
                        }
                    }
                    // The field is written after the navigation is cleared; FixupMachine only
                    // copies an id when Machine is not null, so clearing it cannot overwrite the
                    // new value.
                    _machineId = value;
                    OnPropertyChanged("MachineId");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property Timestamp in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTimeOffset Timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                // Like every scalar setter here, a changed value goes through OnPropertyChanged,
                // which also turns an Unchanged entity into Modified.
                if (_timestamp != value)
                {
                    _timestamp = value;
                    OnPropertyChanged("Timestamp");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property IsMostRecent in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsMostRecent
        {
            get
            {
                return _isMostRecent;
            }
            set
            {
                if (_isMostRecent != value)
                {
                    _isMostRecent = value;
                    OnPropertyChanged("IsMostRecent");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property ProcessorName in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ProcessorName
        {
            get
            {
                return _processorName;
            }
            set
            {
                // String inequality compares text, so assigning a different string instance with
                // the same characters raises no notification.
                if (_processorName != value)
                {
                    _processorName = value;
                    OnPropertyChanged("ProcessorName");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property LogicalProcessors in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int LogicalProcessors
        {
            get
            {
                return _logicalProcessors;
            }
            set
            {
                if (_logicalProcessors != value)
                {
                    _logicalProcessors = value;
                    OnPropertyChanged("LogicalProcessors");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property ProcessorClockSpeed in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ProcessorClockSpeed
        {
            get
            {
                return _processorClockSpeed;
            }
            set
            {
                if (_processorClockSpeed != value)
                {
                    _processorClockSpeed = value;
                    OnPropertyChanged("ProcessorClockSpeed");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property PhysicalMemory in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int PhysicalMemory
        {
            get
            {
                return _physicalMemory;
            }
            set
            {
                if (_physicalMemory != value)
                {
                    _physicalMemory = value;
                    OnPropertyChanged("PhysicalMemory");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property MemorySpeed in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MemorySpeed
        {
            get
            {
                return _memorySpeed;
            }
            set
            {
                if (_memorySpeed != value)
                {
                    _memorySpeed = value;
                    OnPropertyChanged("MemorySpeed");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property VideoCardName in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String VideoCardName
        {
            get
            {
                return _videoCardName;
            }
            set
            {
                if (_videoCardName != value)
                {
                    _videoCardName = value;
                    OnPropertyChanged("VideoCardName");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property VideoCardSize in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int VideoCardSize
        {
            get
            {
                return _videoCardSize;
            }
            set
            {
                if (_videoCardSize != value)
                {
                    _videoCardSize = value;
                    OnPropertyChanged("VideoCardSize");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property RenderingTier in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int RenderingTier
        {
            get
            {
                return _renderingTier;
            }
            set
            {
                if (_renderingTier != value)
                {
                    _renderingTier = value;
                    OnPropertyChanged("RenderingTier");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property WeiProcessor in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double WeiProcessor
        {
            get
            {
                return _weiProcessor;
            }
            set
            {
                // Double inequality is exact; since NaN never equals itself, assigning NaN over
                // NaN counts as a change every time.
                if (_weiProcessor != value)
                {
                    _weiProcessor = value;
                    OnPropertyChanged("WeiProcessor");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property WeiMemory in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double WeiMemory
        {
            get
            {
                return _weiMemory;
            }
            set
            {
                if (_weiMemory != value)
                {
                    _weiMemory = value;
                    OnPropertyChanged("WeiMemory");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property WeiGraphics in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double WeiGraphics
        {
            get
            {
                return _weiGraphics;
            }
            set
            {
                if (_weiGraphics != value)
                {
                    _weiGraphics = value;
                    OnPropertyChanged("WeiGraphics");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property WeiGraphics3D in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double WeiGraphics3D
        {
            get
            {
                return _weiGraphics3D;
            }
            set
            {
                if (_weiGraphics3D != value)
                {
                    _weiGraphics3D = value;
                    OnPropertyChanged("WeiGraphics3D");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property WeiDisk in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double WeiDisk
        {
            get
            {
                return _weiDisk;
            }
            set
            {
                if (_weiDisk != value)
                {
                    _weiDisk = value;
                    OnPropertyChanged("WeiDisk");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property WeiBaseScore in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double WeiBaseScore
        {
            get
            {
                return _weiBaseScore;
            }
            set
            {
                if (_weiBaseScore != value)
                {
                    _weiBaseScore = value;
                    OnPropertyChanged("WeiBaseScore");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property Birthdate in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Birthdate
        {
            get
            {
                return _birthdate;
            }
            set
            {
                // Nullable comparison treats two nulls as equal and null against any date as
                // different, so clearing or first setting the date both notify.
                if (_birthdate != value)
                {
                    _birthdate = value;
                    OnPropertyChanged("Birthdate");
                }
            }
        }

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for Machine in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Machine Machine
        {
            get
            {
                return _machine;
            }
            set
            {
                // Reference identity decides whether anything changed, so assigning a different
                // Machine instance with the same Id still runs the fixup.
                if (!ReferenceEquals(_machine, value))
                {
                    // The old machine is kept so FixupMachine can remove this entity from its
                    // collection.
                    var previousValue = _machine;
                    _machine = value;
                    // The fixup runs before the notification, so listeners already see the synced
                    // MachineId and collections.
                    FixupMachine(previousValue);
                    // Navigation changes do not touch the tracker state themselves; the entity
                    // becomes Modified only if the fixup changes MachineId.
                    OnNavigationPropertyChanged("Machine");
                }
            }
        }

        #endregion
        #region ChangeTracking
        
        /// <summary>
        /// Reading ChangeTracker here creates a tracker if none exists yet, so even an untracked
        /// entity gets one on its first property change.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept as they are; only Unchanged or Modified entities end up
            // Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises the same event as OnPropertyChanged but leaves the tracker state untouched.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Because the event is implemented explicitly, subscribers must go through an
        /// INotifyPropertyChanged reference to attach handlers.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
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
        /// Marked as a data member, so the tracker and the state it holds travel with the entity
        /// when serialized.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
    	public ObjectChangeTracker ChangeTracker
    	{
    	    get
    	    {
    	    	// Lazy creation also hooks the state-change handler, so a new tracker always
    	    	// clears navigations when the entity moves to Deleted.
    	    	if (_changeTracker == null)
    	    	{
    	    		_changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
    	    	}
    	    	return _changeTracker;
    	    }
    	    set
    	    {
                // The handler is moved from the old tracker to the new one; otherwise state
                // changes on a discarded tracker would still clear this entity's navigations.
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
    
    	/// <summary>
    	/// When the entity is about to become Deleted, its navigations are cleared so it detaches
    	/// from the related machine's collection.
    	/// </summary>
    	private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
    	{
    	    if (e.NewState == ObjectState.Deleted)
    	    {
    	        ClearNavigationProperties();
    	    }
    	}
    
    	/// <summary>
    	/// True only between the OnDeserializing and OnDeserialized callbacks; fixup methods and
    	/// foreign-key setters check it to skip graph repair.
    	/// </summary>
    	protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// DataContractSerializer calls this before any member of this object is read.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Once all members are set, tracking is switched on, so a freshly deserialized entity
            // is tracked and its Id is locked unless its state is Added.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Setting Machine to null runs FixupMachine, which removes this entity from the old
        /// machine's collection; MachineId keeps its last value because the fixup only copies ids
        /// from a non-null Machine.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Machine = null;
        }

        #endregion
        #region Association Fixup
        
        /// <summary>
        /// Keeps the association consistent after the Machine field has already been replaced: it
        /// detaches from the previous machine, attaches to the new one, copies its id and records
        /// the original reference.
        /// </summary>
        private void FixupMachine(Machine previousValue)
        {
            // While deserializing, the serializer rebuilds both ends itself, and fixing up
            // half-read objects would add duplicates or wrong ids.
            if (IsDeserializing)
            {
                return;
            }
    
            // Contains is checked first, so a previous machine that no longer lists this entity is
            // left unchanged.
            if (previousValue != null && previousValue.MachineConfigurations.Contains(this))
            {
                previousValue.MachineConfigurations.Remove(this);
            }
    
            if (Machine != null)
            {
                // The guard keeps the entity from being added twice when the assignment came from
                // the collection side.
                if (!Machine.MachineConfigurations.Contains(this))
                {
                    Machine.MachineConfigurations.Add(this);
                }
                // The MachineId setter sees Machine.Id equal to the new value, so it keeps the
                // navigation instead of nulling it.
                MachineId = Machine.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the navigation returns to its recorded original, the entry is dropped:
                // switching from machine A to B records A, and switching back to A finds A and
                // removes the record, so no change remains.
                if (ChangeTracker.OriginalValues.ContainsKey("Machine")
                    && ChangeTracker.OriginalValues["Machine"] == Machine)
                {
                    ChangeTracker.OriginalValues.Remove("Machine");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Machine", previousValue);
                }
                // A newly attached machine whose tracker is off is started too, so the related
                // entity records changes as well.
                if (Machine != null && !Machine.ChangeTracker.ChangeTrackingEnabled)
                {
                    Machine.StartTracking();
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns false when either argument is null, including when both are null.
        /// </summary>
        public static bool AreEqual(MachineConfiguration info1, MachineConfiguration info2)
        {
            if (info1 == null || info2 == null)
            {
                return false;
            }
            else
            {
                // Compares the hardware fields and scores with exact equality; Id, MachineId,
                // Timestamp, IsMostRecent, RenderingTier and Machine play no part, so two
                // snapshots of different machines or times can be equal.
                return (info1.Birthdate == info2.Birthdate) &&
                    (info1.LogicalProcessors == info2.LogicalProcessors) &&
                    (info1.MemorySpeed == info2.MemorySpeed) &&
                    (info1.PhysicalMemory == info2.PhysicalMemory) &&
                    (info1.ProcessorClockSpeed == info2.ProcessorClockSpeed) &&
                    (info1.ProcessorName == info2.ProcessorName) &&
                    (info1.VideoCardName == info2.VideoCardName) &&
                    (info1.VideoCardSize == info2.VideoCardSize) &&
                    (info1.WeiBaseScore == info2.WeiBaseScore) &&
                    (info1.WeiDisk == info2.WeiDisk) &&
                    (info1.WeiGraphics == info2.WeiGraphics) &&
                    (info1.WeiGraphics3D == info2.WeiGraphics3D) &&
                    (info1.WeiMemory == info2.WeiMemory) &&
                    (info1.WeiProcessor == info2.WeiProcessor) &&
                    (info1.WeiBaseScore == info2.WeiBaseScore);
            }
        }
    }

    #endregion
}
namespace Dorvolor.DataTypes.EdgeInformationModel
{
    #region Relationships

	/// <summary>
	/// There are no comments for OperatingSystemInfo in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	/// <Association Multiplicity="*" ReferencedProperty="Id">
	/// <ResultEnd>OperatingSystemInfo</ResultEnd>
	/// <DependentProperty>MachineId</DependentProperty>
	/// <Nullable>False</Nullable>
	/// <DependentEnd>Machine</DependentEnd>
	/// </Association>
	/// <Association Multiplicity="*" ReferencedProperty="Id">
	/// <ResultEnd>OperatingSystemInfo</ResultEnd>
	/// <DependentProperty>OperatingSystemLookupId</DependentProperty>
	/// <Nullable>False</Nullable>
	/// <DependentEnd>OperatingSystemLookup</DependentEnd>
	/// </Association>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownType(typeof(Machine))]
    [global::System.Runtime.Serialization.KnownType(typeof(OperatingSystemLookup))]
    public class OperatingSystemInfo: IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
    	#region Private Fields
    
        /// <summary>
        /// Same layout as the hardware snapshot, but with two foreign keys, each paired with its
        /// own navigation field.
        /// </summary>
        private int _id;
        private int _machineId;
        private global::System.DateTimeOffset _timestamp;
        private bool _isMostRecent;
        private global::System.String _operatingSystemString;
        private double _kernelVersion;
        private int _operatingSystemLookupId;
        private Machine _machine;
        /// <summary>
        /// Kept in step with _operatingSystemLookupId by FixupOperatingSystemLookup and the
        /// OperatingSystemLookupId setter.
        /// </summary>
        private OperatingSystemLookup _operatingSystemLookup;
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
    	private ObjectChangeTracker _changeTracker;
    
        #endregion
        #region Simple Properties
    
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get 
            {
                return _id;
            }
            set
            {
                // An equal value returns early, so reassigning the current key never throws.
                if (_id != value)
                {
                    // Tracked entities in any state but Added reject key changes with
                    // InvalidOperationException.
                    if (ChangeTracker.ChangeTrackingEnabled && 
                        ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property MachineId in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MachineId
        {
            get
            {
                return _machineId;
            }
            set
            {
                if (_machineId != value)
                {
                    // The previous foreign key is recorded before the field is overwritten.
                    ChangeTracker.RecordOriginalValue("MachineId", _machineId);
                    // While deserializing, the navigation is not cleared, because Machine may
                    // already have been read before this id.
                    if (!IsDeserializing)
                    {
                        // A Machine whose Id differs from the new value is dropped, which also
                        // removes this record from that machine's OperatingSystems collection.
                        if (this.Machine != null && this.Machine.Id != value)
                        {
                            this.Machine = null;
                        }
                    }
                    _machineId = value;
                    OnPropertyChanged("MachineId");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property Timestamp in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTimeOffset Timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                // As in the other scalar setters, only a real change reaches OnPropertyChanged and
                // marks the entity Modified.
                if (_timestamp != value)
                {
                    _timestamp = value;
                    OnPropertyChanged("Timestamp");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property IsMostRecent in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsMostRecent
        {
            get
            {
                return _isMostRecent;
            }
            set
            {
                if (_isMostRecent != value)
                {
                    _isMostRecent = value;
                    OnPropertyChanged("IsMostRecent");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property OperatingSystemString in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String OperatingSystemString
        {
            get
            {
                return _operatingSystemString;
            }
            set
            {
                if (_operatingSystemString != value)
                {
                    _operatingSystemString = value;
                    OnPropertyChanged("OperatingSystemString");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property KernelVersion in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double KernelVersion
        {
            get
            {
                return _kernelVersion;
            }
            set
            {
                // Exact double comparison; a value that differs only in the last bits still counts
                // as a change.
                if (_kernelVersion != value)
                {
                    _kernelVersion = value;
                    OnPropertyChanged("KernelVersion");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property OperatingSystemLookupId in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int OperatingSystemLookupId
        {
            get
            {
                return _operatingSystemLookupId;
            }
            set
            {
                if (_operatingSystemLookupId != value)
                {
                    // Records the previous lookup id before it changes, just as the MachineId
                    // setter does.
                    ChangeTracker.RecordOriginalValue("OperatingSystemLookupId", _operatingSystemLookupId);
                    if (!IsDeserializing)
                    {
                        // Example: the current lookup has Id 2 and the id is set to 4, so the
                        // navigation is cleared and the record leaves that lookup's collection;
                        // setting 2 keeps it.
                        if (this.OperatingSystemLookup != null && this.OperatingSystemLookup.Id != value)
                        {
                            this.OperatingSystemLookup = null;
                        }
                    }
                    _operatingSystemLookupId = value;
                    OnPropertyChanged("OperatingSystemLookupId");
                }
            }
        }

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for Machine in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Machine Machine
        {
            get
            {
                return _machine;
            }
            set
            {
                // Identity comparison; a different instance with the same Id still triggers the
                // fixup.
                if (!ReferenceEquals(_machine, value))
                {
                    var previousValue = _machine;
                    _machine = value;
                    // The fixup runs before the event, so handlers see MachineId and both
                    // collections already updated.
                    FixupMachine(previousValue);
                    OnNavigationPropertyChanged("Machine");
                }
            }
        }
        /// <summary>
        /// There are no comments for OperatingSystemLookup in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public OperatingSystemLookup OperatingSystemLookup
        {
            get
            {
                return _operatingSystemLookup;
            }
            set
            {
                // If the same lookup instance is assigned again, the fixup does not run, which is
                // what stops the collection fixup on the lookup from recursing back here.
                if (!ReferenceEquals(_operatingSystemLookup, value))
                {
                    var previousValue = _operatingSystemLookup;
                    _operatingSystemLookup = value;
                    // Runs before the notification so OperatingSystemLookupId is already synced
                    // when listeners hear about the change.
                    FixupOperatingSystemLookup(previousValue);
                    OnNavigationPropertyChanged("OperatingSystemLookup");
                }
            }
        }

        #endregion
        #region ChangeTracking
        
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // An Added or Deleted state is kept; any other state becomes Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Used for navigation changes, which raise an event but leave the tracker state unchanged.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit implementation; handlers attach through the INotifyPropertyChanged interface
        /// only.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
    	public ObjectChangeTracker ChangeTracker
    	{
    	    get
    	    {
    	    	// The tracker and its Deleted handler are created together on first access.
    	    	if (_changeTracker == null)
    	    	{
    	    		_changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
    	    	}
    	    	return _changeTracker;
    	    }
    	    set
    	    {
                // Moving the handler prevents a replaced tracker from still clearing this entity's
                // navigations.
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
    
    	/// <summary>
    	/// Clearing on the move to Deleted detaches this record from both its machine and its
    	/// lookup.
    	/// </summary>
    	private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
    	{
    	    if (e.NewState == ObjectState.Deleted)
    	    {
    	        ClearNavigationProperties();
    	    }
    	}
    
    	protected bool IsDeserializing { get; private set; }
    
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Set before members are read, so setters and fixups below skip graph repair.
            IsDeserializing = true;
        }
    
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // After all members are set, repair resumes and tracking is enabled for the
            // deserialized entity.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each assignment runs its own fixup, so the record leaves both the machine's and the
        /// lookup's collection; both foreign-key ids keep their values.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Machine = null;
            OperatingSystemLookup = null;
        }

        #endregion
        #region Association Fixup
        
        /// <summary>
        /// Same steps as the hardware snapshot's fixup, but against the machine's OperatingSystems
        /// collection.
        /// </summary>
        private void FixupMachine(Machine previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Only removes the record when the previous machine still lists it.
            if (previousValue != null && previousValue.OperatingSystems.Contains(this))
            {
                previousValue.OperatingSystems.Remove(this);
            }
    
            if (Machine != null)
            {
                // The Contains guard avoids a duplicate entry when the machine's collection
                // started the change.
                if (!Machine.OperatingSystems.Contains(this))
                {
                    Machine.OperatingSystems.Add(this);
                }
                // The id copied here equals Machine.Id, so the MachineId setter keeps the
                // navigation.
                MachineId = Machine.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the recorded original machine drops the entry instead of recording
                // another change.
                if (ChangeTracker.OriginalValues.ContainsKey("Machine")
                    && ChangeTracker.OriginalValues["Machine"] == Machine)
                {
                    ChangeTracker.OriginalValues.Remove("Machine");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Machine", previousValue);
                }
                // A newly attached machine that is not yet tracking is started, so later changes
                // to it are recorded.
                if (Machine != null && !Machine.ChangeTracker.ChangeTrackingEnabled)
                {
                    Machine.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Trace of one direction: setting info.OperatingSystemLookup to L stores L, then adds info
        /// to L.OperatingSystems; that raises FixupOperatingSystems, which assigns L to info again
        /// and returns at once because the reference is unchanged.
        /// </summary>
        private void FixupOperatingSystemLookup(OperatingSystemLookup previousValue)
        {
            // Skipped while deserializing, because the serializer restores both ends of the
            // association itself.
            if (IsDeserializing)
            {
                return;
            }
    
            // The previous lookup gives up this record only if its collection still contains it;
            // when the collection itself started the removal, the record is already gone.
            if (previousValue != null && previousValue.OperatingSystems.Contains(this))
            {
                previousValue.OperatingSystems.Remove(this);
            }
    
            if (OperatingSystemLookup != null)
            {
                // When the lookup's collection started the add, the record is already present and
                // is not added twice.
                if (!OperatingSystemLookup.OperatingSystems.Contains(this))
                {
                    OperatingSystemLookup.OperatingSystems.Add(this);
                }
                // Copying the id keeps the navigation, since the OperatingSystemLookupId setter
                // clears it only when the ids differ.
                OperatingSystemLookupId = OperatingSystemLookup.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Restoring the originally recorded lookup removes the entry, leaving no net
                // change.
                if (ChangeTracker.OriginalValues.ContainsKey("OperatingSystemLookup")
                    && ChangeTracker.OriginalValues["OperatingSystemLookup"] == OperatingSystemLookup)
                {
                    ChangeTracker.OriginalValues.Remove("OperatingSystemLookup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OperatingSystemLookup", previousValue);
                }
                // The attached lookup starts tracking if its tracker is off, so its collection
                // edits are recorded too.
                if (OperatingSystemLookup != null && !OperatingSystemLookup.ChangeTracker.ChangeTrackingEnabled)
                {
                    OperatingSystemLookup.StartTracking();
                }
            }
        }

        #endregion

        /// <summary>
        /// Plain auto-property: it is serialized but raises no PropertyChanged and does not change
        /// the tracker state.
        /// </summary>
        [DataMember]
        public Enumerations.OperatingSystem OperatingSystem { get; set; }

        /// <summary>
        /// Either argument null, both included, yields false; otherwise kernel version,
        /// operating-system identity and description string decide.
        /// </summary>
        public static bool AreEqual(OperatingSystemInfo info1, OperatingSystemInfo info2)
        {
            if (info1 == null || info2 == null)
            {
                return false;
            }
            else
            {
                // A positive enum value is used as the identity, otherwise the lookup id: with
                // OperatingSystem 3 on one side and OperatingSystem 0 with OperatingSystemLookupId
                // 3 on the other, both sides give 3.
                int info1Enum = (int)info1.OperatingSystem > 0 ? (int)info1.OperatingSystem : info1.OperatingSystemLookupId;
                int info2Enum = (int)info2.OperatingSystem > 0 ? (int)info2.OperatingSystem : info2.OperatingSystemLookupId;
                // Kernel versions are compared with exact double equality and the strings by text.
                return (info1.KernelVersion == info2.KernelVersion) &&
                       (info1Enum == info2Enum) &&
                       (info1.OperatingSystemString == info2.OperatingSystemString);
            }
        }
    }

    #endregion
}
namespace Dorvolor.DataTypes.EdgeInformationModel
{
    #region Relationships

	/// <summary>
	/// There are no comments for OperatingSystemLookup in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	/// <Association Multiplicity="*" ReferencedProperty="Id">
	/// <ResultEnd>OperatingSystemInfo</ResultEnd>
	/// <DependentProperty>OperatingSystemLookupId</DependentProperty>
	/// <Nullable>False</Nullable>
	/// <DependentEnd>OperatingSystemLookup</DependentEnd>
	/// </Association>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownType(typeof(OperatingSystemInfo))]
    public class OperatingSystemLookup: IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
    	#region Private Fields
    
        /// <summary>
        /// Key, description and the owned collection of records that point back to this lookup.
        /// </summary>
        private int _id;
        private global::System.String _description;
        /// <summary>
        /// Created on first read with FixupOperatingSystems hooked, so every add or remove keeps
        /// each record's back reference in step.
        /// </summary>
        private TrackableCollection<OperatingSystemInfo> _operatingSystems;
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
    	private ObjectChangeTracker _changeTracker;

        #endregion
        #region Simple Properties
    
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get 
            {
                return _id;
            }
            set
            {
                // Setting the same key is ignored and never throws.
                if (_id != value)
                {
                    // Once tracked, only an Added lookup may change its key; any other state
                    // throws InvalidOperationException.
                    if (ChangeTracker.ChangeTrackingEnabled && 
                        ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _description;
            }
            set
            {
                // A different string with the same text raises no notification.
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for OperatingSystems in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<OperatingSystemInfo> OperatingSystems
        {
            get
            {
                // Lazy creation means reading OperatingSystems never returns null while the field
                // is unset.
                if (_operatingSystems == null)
                {
                    _operatingSystems = new TrackableCollection<OperatingSystemInfo>();
                    _operatingSystems.CollectionChanged += FixupOperatingSystems;
                }
                return _operatingSystems;
            }
            set
            {
                // A replacement collection is accepted only while tracking is off, for example
                // while deserialized members are still being set.
                if (!ReferenceEquals(_operatingSystems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_operatingSystems != null)
                    {
                        // The handler moves from the old collection to the new one, so edits to a
                        // discarded collection no longer change the records' lookup.
                        _operatingSystems.CollectionChanged -= FixupOperatingSystems;
                    }
                    _operatingSystems = value;
                    if (_operatingSystems != null)
                    {
                        _operatingSystems.CollectionChanged += FixupOperatingSystems;
                    }
                    // Replacing the collection raises a notification but does not mark the lookup
                    // Modified.
                    OnNavigationPropertyChanged("OperatingSystems");
                }
            }
        }

        #endregion
        #region ChangeTracking
        
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted states are kept; others become Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Navigation changes notify listeners without changing the tracker state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit event implementation; subscribe through INotifyPropertyChanged.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
    	public ObjectChangeTracker ChangeTracker
    	{
    	    get
    	    {
    	    	// Creates the tracker and hooks the Deleted handler on first access.
    	    	if (_changeTracker == null)
    	    	{
    	    		_changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
    	    	}
    	    	return _changeTracker;
    	    }
    	    set
    	    {
                // Unhooks from the old tracker so only the current one can trigger navigation
                // clearing.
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
    	    // On the move to Deleted the owned collection is emptied.
    	    if (e.NewState == ObjectState.Deleted)
    	    {
    	        ClearNavigationProperties();
    	    }
    	}
    
    	protected bool IsDeserializing { get; private set; }
    
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Marks the start of deserialization so the collection fixup skips its work.
            IsDeserializing = true;
        }
    
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Repair resumes and tracking starts once all members are in place.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Empties the collection; how the records are detached depends on the change events the
        /// collection raises for Clear.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            OperatingSystems.Clear();
        }

        #endregion
        #region Association Fixup
        
        /// <summary>
        /// Handles the owned collection's change events, setting or clearing each record's back
        /// reference and recording the addition or removal while tracking is on.
        /// </summary>
        private void FixupOperatingSystems(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Skipped while deserializing, because the records' references are restored by the
            // serializer.
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (OperatingSystemInfo item in e.NewItems)
                {
                    // Runs FixupOperatingSystemLookup on the record, which detaches it from any
                    // previous lookup and copies this Id into its OperatingSystemLookupId.
                    item.OperatingSystemLookup = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked record is started first, so the recorded addition refers to
                        // a tracked entity.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // Records the addition by property name so the tracker can report
                        // collection changes.
                        ChangeTracker.RecordAdditionToCollectionProperties("OperatingSystems", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                // Removed records are detached from this lookup one by one.
                foreach (OperatingSystemInfo item in e.OldItems)
                {
                    // A record that has already moved to another lookup keeps that lookup; only a
                    // record still pointing here is cleared.
                    if (ReferenceEquals(item.OperatingSystemLookup, this))
                    {
                        item.OperatingSystemLookup = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Records the removal while tracking is on; the record's
                        // OperatingSystemLookupId keeps its last value.
                        ChangeTracker.RecordRemovalFromCollectionProperties("OperatingSystems", item);
                    }
                }
            }
        }

        #endregion
    }

    #endregion
}
