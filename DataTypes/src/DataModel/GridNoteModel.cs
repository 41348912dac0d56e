/*
 * Represents a note entered by an operator as a self-tracking entity. It is linked to
 * GridTemplateApplied objects through AppliedGridTemplates. Primitive setters raise
 * PropertyChanged and mark the tracker Modified unless the note is Added or Deleted.
 * FixupAppliedGridTemplates mirrors changes to that collection into each item's GridNotes and
 * records them in the tracker. The deserialization callbacks suspend this fixup while members are
 * read and then switch tracking on, and Header joins OperatorName with the entry time for display.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    
    [KnownType(typeof(GridTemplateApplied))]
    [DataContract(IsReference=true)]
    public class GridNoteModel : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Id is the key: once tracking is enabled it may change only in the Added state, otherwise
        /// InvalidOperationException is thrown; assigning the current value does nothing.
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
    
        /// <summary>
        /// The value keeps its offset; Header converts it to local time only for display.
        /// </summary>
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
    
        [DataMember]
        public string Note
        {
            get { return _note; }
            set
            {
                if (_note != value)
                {
                    _note = value;
                    OnPropertyChanged("Note");
                }
            }
        }
        private string _note;

        #endregion
        #region Navigation Properties

        /// <summary>
        /// Created on first read with the fixup handler attached, so adding to or removing from the
        /// returned collection updates the other side. Replacing the whole collection is allowed
        /// only while tracking is off and throws otherwise, and the handler moves from the old
        /// collection to the new one.
        /// </summary>
        [DataMember]
        public TrackableCollection<GridTemplateApplied> AppliedGridTemplates
        {
            get
            {
                if (_appliedGridTemplates == null)
                {
                    _appliedGridTemplates = new TrackableCollection<GridTemplateApplied>();
                    _appliedGridTemplates.CollectionChanged += FixupAppliedGridTemplates;
                }
                return _appliedGridTemplates;
            }
            set
            {
                if (!ReferenceEquals(_appliedGridTemplates, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_appliedGridTemplates != null)
                    {
                        _appliedGridTemplates.CollectionChanged -= FixupAppliedGridTemplates;
                    }
                    _appliedGridTemplates = value;
                    if (_appliedGridTemplates != null)
                    {
                        _appliedGridTemplates.CollectionChanged += FixupAppliedGridTemplates;
                    }
                    OnNavigationPropertyChanged("AppliedGridTemplates");
                }
            }
        }
        private TrackableCollection<GridTemplateApplied> _appliedGridTemplates;

        #endregion
        #region ChangeTracking
    
        #region Notification Methods
        /// <summary>
        /// Marks the note Modified unless it is Added or Deleted, then raises PropertyChanged.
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
        /// Raises PropertyChanged without changing the tracker state.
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
        #endregion
        #region ChangeTracking
        
        /// <summary>
        /// The ChangeTracker should be set by ObjectContext.ApplyPropertyChanges () and ObjectContext.AcceptAllChanges()
        /// This is also set during object Materialization by the ObjectContext.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            // Created lazily and subscribed to state changes, so reading ChangeTracker never
            // yields null here.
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
        /// On a change to Deleted, the collection is cleared, and the fixup handler reacts to the
        /// removal notifications that the collection raises.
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
        /// While set, FixupAppliedGridTemplates returns at once, so collection items read by the
        /// serializer are not mirrored or recorded.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        /// <summary>
        /// Tracking is switched on only after all members are read, so later collection changes are
        /// recorded.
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
        protected virtual void ClearNavigationProperties()
        {
            AppliedGridTemplates.Clear();
        }
        #endregion
        #endregion
        #endregion
    
        #region Association Fixup
        
        /// <summary>
        /// Handles collection notifications in two passes: new items first, then removed ones; a
        /// replace notification carries both.
        /// </summary>
        private void FixupAppliedGridTemplates(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (GridTemplateApplied item in e.NewItems)
                {
                    // The Contains check stops the two sides' handlers from adding each other
                    // again and again.
                    if (!item.GridNotes.Contains(this))
                    {
                        item.GridNotes.Add(this);
                    }
                    // While tracking, an untracked item is started before the addition is
                    // recorded, so its own later changes are tracked too.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("AppliedGridTemplates", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (GridTemplateApplied item in e.OldItems)
                {
                    // Removal is mirrored only when the item still lists this note, which ends the
                    // back-and-forth between the two sides.
                    if (item.GridNotes.Contains(this))
                    {
                        item.GridNotes.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("AppliedGridTemplates", item);
                    }
                }
            }
        }
        #endregion

        #region Interface Implementation

        /// <summary>
        /// Formats as operator name, " - ", then the entry time in local time using the current UI
        /// culture's full date and time pattern. For example, operator "Op" gives "Op - " followed
        /// by that long date and time, and a null name leaves the text before the dash empty.
        /// </summary>
        public string Header
        { get { return string.Format("{0} - {1}", 
                this.OperatorName,  
                this.OperatorEntryDate.ToLocalTime().ToString(CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern)); } }

        private string _operatorName;

        /// <summary>
        /// Header is notified first because it is built from this value; each call marks the note
        /// Modified unless it is Added or Deleted, even when the name is unchanged.
        /// </summary>
        [DataMember]
        public string OperatorName
        {
            get { return _operatorName; }
            set
            {
                _operatorName = value;
                OnPropertyChanged("Header");
                OnPropertyChanged("OperatorName");
            }
        }

        #endregion
    }
}
