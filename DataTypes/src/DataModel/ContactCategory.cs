/*
 * Keeps a contact category and its collection of ContactDetail items linked in both directions
 * while recording changes for a change tracker. When an item enters or leaves ContactDetails,
 * FixupContactDetails points the item's ContactCategory back at this category or clears it, and,
 * once tracking is on, reports the change to the tracker. Primitive setters raise PropertyChanged
 * and mark the object Modified. Navigation changes only raise PropertyChanged. A lazily created
 * ObjectChangeTracker is shared by every member, and a move to the Deleted state empties the
 * collection. During data-contract deserialization all fixup is suppressed, and tracking is
 * switched on only after the object has been fully read.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    
    /// <summary>
    /// IsReference=true makes the data-contract serializer keep object identity, so a category and
    /// its details can point at each other without the cycle being written out forever.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(ContactDetail))]
    public class ContactCategory: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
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
                    // Id is a key, so once tracking is on only an Added object may change it; for
                    // example, after OnDeserializedMethod enables tracking, changing Id on an
                    // object in any other state throws.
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
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _description;
    
        [DataMember]
        public Nullable<int> ContactStyleId
        {
            get
            {
                return _contactStyleId;
            }
            set
            {
                // ContactStyleId is a plain value with no navigation property, so changing it only
                // marks the object Modified and raises PropertyChanged.
                if (_contactStyleId != value)
                {
                    _contactStyleId = value;
                    OnPropertyChanged("ContactStyleId");
                }
            }
        }
        private Nullable<int> _contactStyleId;
    
        [DataMember]
        public byte ctInactive
        {
            get
            {
                return _ctInactive;
            }
            set
            {
                if (_ctInactive != value)
                {
                    _ctInactive = value;
                    OnPropertyChanged("ctInactive");
                }
            }
        }
        private byte _ctInactive;
    
        [DataMember]
        public int ContactTypeId
        {
            get
            {
                return _contactTypeId;
            }
            set
            {
                if (_contactTypeId != value)
                {
                    _contactTypeId = value;
                    OnPropertyChanged("ContactTypeId");
                }
            }
        }
        private int _contactTypeId;

        /// <summary>
        /// The category's contact type (cell phone, phone number, email...).
        /// </summary>
        [DataMember]
        public Dorvolor.DataTypes.DataClasses.ContactType Type { get; set; }

        public bool IsInactive
        {
            // Any nonzero byte counts as inactive: ctInactive 0 gives false, while 1 or 255 gives
            // true.
            get { return ctInactive != 0; }
        }

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public TrackableCollection<ContactDetail> ContactDetails
        {
            get
            {
                // The collection is created on first read and subscribed to at once, so every
                // later Add or Remove passes through FixupContactDetails.
                if (_contactDetails == null)
                {
                    _contactDetails = new TrackableCollection<ContactDetail>();
                    _contactDetails.CollectionChanged += FixupContactDetails;
                }
                return _contactDetails;
            }
            set
            {
                if (!ReferenceEquals(_contactDetails, value))
                {
                    // A whole collection may only be swapped while tracking is off, because the
                    // swap is not recorded item by item.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one. Items already
                    // inside the assigned collection are not relinked, since only later
                    // CollectionChanged events reach FixupContactDetails.
                    if (_contactDetails != null)
                    {
                        _contactDetails.CollectionChanged -= FixupContactDetails;
                    }
                    _contactDetails = value;
                    if (_contactDetails != null)
                    {
                        _contactDetails.CollectionChanged += FixupContactDetails;
                    }
                    OnNavigationPropertyChanged("ContactDetails");
                }
            }
        }
        private TrackableCollection<ContactDetail> _contactDetails;

        #endregion

        #region ChangeTracking
        
        #region INotifyPropertyChanged Members
        
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // A changed primitive moves the object to Modified unless it is already Added or
            // Deleted, which are kept so that new or removed objects keep that status.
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
        /// Navigation changes notify listeners but leave the state alone; their original values are
        /// recorded separately, by the fixup code on the ContactDetail side.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        event PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Explicit accessors forward to the private _propertyChanged delegate, which both
        /// notification methods invoke directly.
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
        
        private ObjectChangeTracker _changeTracker;
        
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created on first use and wired to HandleObjectStateChanging, so
                // the Deleted handling works even if no tracker was ever assigned.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is detached from the old tracker before the new one is attached, so
                // only the current tracker can trigger ClearNavigationProperties. Assigning null
                // leaves nothing attached, and the next read of ChangeTracker creates a fresh
                // tracker.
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
            // Deleting a category detaches all of its details, so no ContactDetail is left
            // pointing at a deleted category.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        
        #endregion
        
        #region Association Fixup
        
        protected Boolean IsDeserializing { get; private set; }
        
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Set before the serializer starts filling members, so the fixup handlers return early
            // while the graph is only partly built.
            IsDeserializing = true;
        }
        
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking starts only after deserialization, so values written by the serializer are
            // not recorded as changes.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        protected virtual void ClearNavigationProperties()
        {
            // Clearing goes through the collection itself, so any CollectionChanged notification
            // it raises reaches FixupContactDetails, which unlinks each item.
            ContactDetails.Clear();
        }
        
        private void FixupContactDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            // While deserializing, the serializer sets both sides of the association itself, so no
            // back-links or tracker records are made here.
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (ContactDetail item in e.NewItems)
                {
                    // Setting the back-reference runs ContactDetail.FixupContactCategory. That
                    // finds the item already in this collection, so it does not add it again, and
                    // it copies this Id into the item's ContactCategoryId.
                    item.ContactCategory = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A newly added item starts being tracked if this category is tracked, so
                        // later edits to the item are recorded too.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ContactDetails", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (ContactDetail item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here. An item that was
                    // already moved to another category keeps its new owner. Clearing it runs
                    // FixupContactCategory, which finds the item gone from this collection and
                    // sets ContactCategoryId to null.
                    if (ReferenceEquals(item.ContactCategory, this))
                    {
                        item.ContactCategory = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ContactDetails", item);
                    }
                }
            }
        }

        #endregion

        #endregion

    }
}
