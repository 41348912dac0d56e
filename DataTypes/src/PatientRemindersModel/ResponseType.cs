/*
 * Holds one response-type record (an integer key and a name) together with its MessageSetDetail
 * and Response children, and keeps both sides of each parent/child link in step. Scalar setters
 * skip equal values, raise PropertyChanged and move the change tracker to Modified. Adding or
 * removing children on either collection runs a handler that points each child at this object or
 * detaches it, and reports the change to the tracker when tracking is on. Deserialization turns
 * those handlers off until it finishes and then enables tracking. A switch of the tracker to
 * Deleted empties both collections.
 */
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes.PatientRemindersModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    #region Types
    /// <summary>
    /// KnownType lets the DataContractSerializer accept Response and MessageSetDetail instances in
    /// the graph, and IsReference=true keeps object identity, so children that point back to this
    /// object serialize as references rather than looping.
    /// </summary>
    [KnownType(typeof(Response))]
    [KnownType(typeof(MessageSetDetail))]
    [DataContract(IsReference=true)]
    public class ResponseType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public int rtid
        {
            get { return _rtid; }
            set
            {
                // An equal value skips everything, so no notification and no state change; a
                // different value on a tracked object that is not Added throws, e.g. a tracked
                // Unchanged object with rtid 5 given 6.
                if (_rtid != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property "+'\u0027'+"rtid"+'\u0027'+" is part of the object"+'\u0027'+"s key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _rtid = value;
                    OnPropertyChanged("rtid");
                }
            }
        }
        private int _rtid;
    
        [DataMember]
        public string rtName
        {
            get { return _rtName; }
            set
            {
                // String == compares contents, so assigning an equal but separate string instance
                // leaves the object unmodified.
                if (_rtName != value)
                {
                    _rtName = value;
                    OnPropertyChanged("rtName");
                }
            }
        }
        private string _rtName;

        #endregion
        #region Navigation Properties
    
        [DataMember]
        public TrackableCollection<MessageSetDetail> MessageSetDetails
        {
            get
            {
                // Created on first read so the getter never returns null, and the handler is
                // attached at creation so every later add or remove reaches
                // FixupMessageSetDetails.
                if (_messageSetDetails == null)
                {
                    _messageSetDetails = new TrackableCollection<MessageSetDetail>();
                    _messageSetDetails.CollectionChanged += FixupMessageSetDetails;
                }
                return _messageSetDetails;
            }
            set
            {
                if (!ReferenceEquals(_messageSetDetails, value))
                {
                    // Swapping the whole collection raises no CollectionChanged, so the tracker
                    // would never hear of the items gained or lost; it is therefore allowed only
                    // while tracking is off.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so edits to a
                    // discarded collection no longer rewire its items to this object.
                    if (_messageSetDetails != null)
                    {
                        _messageSetDetails.CollectionChanged -= FixupMessageSetDetails;
                    }
                    _messageSetDetails = value;
                    if (_messageSetDetails != null)
                    {
                        _messageSetDetails.CollectionChanged += FixupMessageSetDetails;
                    }
                    // Only notifies listeners; unlike scalar changes, replacing a collection does
                    // not mark the object Modified.
                    OnNavigationPropertyChanged("MessageSetDetails");
                }
            }
        }
        private TrackableCollection<MessageSetDetail> _messageSetDetails;
    
        [DataMember]
        public TrackableCollection<Response> Responses
        {
            get
            {
                if (_responses == null)
                {
                    _responses = new TrackableCollection<Response>();
                    _responses.CollectionChanged += FixupResponses;
                }
                return _responses;
            }
            set
            {
                if (!ReferenceEquals(_responses, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_responses != null)
                    {
                        _responses.CollectionChanged -= FixupResponses;
                    }
                    _responses = value;
                    if (_responses != null)
                    {
                        _responses.CollectionChanged += FixupResponses;
                    }
                    OnNavigationPropertyChanged("Responses");
                }
            }
        }
        private TrackableCollection<Response> _responses;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Moves state to Modified only from states other than Added and Deleted, e.g. Unchanged
        /// becomes Modified while Added stays Added, then raises PropertyChanged if anyone listens.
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
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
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
    
        /// <summary>
        /// Created lazily with the state-change handler attached; the setter, also used by the
        /// serializer, moves that subscription so only the current tracker's switch to Deleted
        /// clears the children.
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
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// True between the OnDeserializing and OnDeserialized callbacks; both association handlers
        /// return at once while it is set, so members filled in by the serializer are not rewired
        /// or recorded as changes.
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
            // Reading ChangeTracker creates a tracker if none arrived in the stream, so every
            // deserialized object ends up with tracking on.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            MessageSetDetails.Clear();
            Responses.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// For each added item, sets its back-reference to this object and, when this object is
        /// tracked, starts tracking the item if needed and records the addition under
        /// "MessageSetDetails".
        /// </summary>
        private void FixupMessageSetDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (MessageSetDetail item in e.NewItems)
                {
                    item.ResponseType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("MessageSetDetails", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (MessageSetDetail item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so an item
                    // already moved to another ResponseType keeps its new parent.
                    if (ReferenceEquals(item.ResponseType, this))
                    {
                        item.ResponseType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MessageSetDetails", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupMessageSetDetails, applied to Response items and recorded under
        /// "Responses".
        /// </summary>
        private void FixupResponses(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (Response item in e.NewItems)
                {
                    item.ResponseType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Responses", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Response item in e.OldItems)
                {
                    if (ReferenceEquals(item.ResponseType, this))
                    {
                        item.ResponseType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Responses", item);
                    }
                }
            }
        }

        #endregion
    }
    
    #endregion
    
}
