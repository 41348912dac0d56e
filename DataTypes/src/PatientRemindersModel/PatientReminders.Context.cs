/*
 * Defines two change-tracked entities that can be serialized as data contracts: MessageSetDetail
 * holds scalar values, foreign-key ids and references to five related objects, and MessageType
 * holds a collection of MessageSetDetail items. Each setter compares the new value with the
 * current one and does nothing when they match. On a real change, scalar setters move the tracker
 * to Modified and raise PropertyChanged. Setting a reference on a detail moves the detail between
 * the old and new parent's MessageSetDetails collections and copies the parent's key into the
 * matching id. On MessageType, collection change events set or clear each item's MessageType, so
 * both sides stay in step. All of this linking is skipped while IsDeserializing is true, and
 * tracking is switched on once deserialization ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes.PatientRemindersModel
{
    /// <summary>
    /// KnownType lets DataContractSerializer handle the related entity types that appear in this
    /// object's graph. IsReference=true keeps object identity, so the cycle detail -&gt; parent
    /// -&gt; MessageSetDetails -&gt; detail serializes each object once instead of recursing.
    /// </summary>
    [System.Runtime.Serialization.KnownType(typeof(Dorvolor.DataTypes.PatientRemindersModel.MessageSet))]
    [System.Runtime.Serialization.KnownType(typeof(Dorvolor.DataTypes.PatientRemindersModel.MessageType))]
    [System.Runtime.Serialization.KnownType(typeof(Dorvolor.DataTypes.PatientRemindersModel.ResponseType))]
    [System.Runtime.Serialization.KnownType(typeof(Dorvolor.DataTypes.PatientRemindersModel.Message))]
    [System.Runtime.Serialization.KnownType(typeof(Dorvolor.DataTypes.PatientRemindersModel.CallStatus))]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class MessageSetDetail : IObjectWithChangeTracker, System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property. With tracking off, or in the Added state, it can be set freely. Assigning
        /// the value it already holds is a no-op and never throws.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mdid
        {
            get { return _mdid; }
            set
            {
                if (_mdid != value)
                {
                    // The check runs before the field is written. A rejected change therefore
                    // leaves both the value and the tracker state as they were.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'mdid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _mdid = value;
                    OnPropertyChanged("mdid");
                }
            }
        }
        private int _mdid;
    
        /// <summary>
        /// Foreign key to MessageSet. The old id is recorded before anything else changes. If a
        /// loaded MessageSet carries a different msid, the reference is dropped so that reference
        /// and id never disagree. Example: MessageSet.msid is 5 and mdMSid is set to 7. MessageSet
        /// becomes null, FixupMessageSet takes this detail out of set 5's collection, and then
        /// _mdMSid becomes 7. FixupMessageSet has no null branch, so the 7 survives.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mdMSid
        {
            get { return _mdMSid; }
            set
            {
                if (_mdMSid != value)
                {
                    ChangeTracker.RecordOriginalValue("mdMSid", _mdMSid);
                    // While the serializer is filling members one at a time, the reference may not
                    // be in place yet. Comparing against it would drop a reference that is still
                    // being built, so the check waits until deserialization is over.
                    if (!IsDeserializing)
                    {
                        if (MessageSet != null && MessageSet.msid != value)
                        {
                            MessageSet = null;
                        }
                    }
                    _mdMSid = value;
                    OnPropertyChanged("mdMSid");
                }
            }
        }
        private int _mdMSid;
    
        /// <summary>
        /// Plain scalar properties such as this one only compare, store and call OnPropertyChanged.
        /// They record no original value. For strings the != operator compares content, so
        /// assigning an equal string in a new instance raises nothing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mdXML
        {
            get { return _mdXML; }
            set
            {
                if (_mdXML != value)
                {
                    _mdXML = value;
                    OnPropertyChanged("mdXML");
                }
            }
        }
        private string _mdXML;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mdContactInfo
        {
            get { return _mdContactInfo; }
            set
            {
                if (_mdContactInfo != value)
                {
                    _mdContactInfo = value;
                    OnPropertyChanged("mdContactInfo");
                }
            }
        }
        private string _mdContactInfo;
    
        /// <summary>
        /// Foreign key to Message, using the same pattern as mdMSid. A Message whose mgid differs
        /// from the new value is detached first. FixupMessage leaves the id alone when the
        /// reference becomes null, so the assigned value is kept.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mdMGid
        {
            get { return _mdMGid; }
            set
            {
                if (_mdMGid != value)
                {
                    ChangeTracker.RecordOriginalValue("mdMGid", _mdMGid);
                    if (!IsDeserializing)
                    {
                        if (Message != null && Message.mgid != value)
                        {
                            Message = null;
                        }
                    }
                    _mdMGid = value;
                    OnPropertyChanged("mdMGid");
                }
            }
        }
        private int _mdMGid;
    
        /// <summary>
        /// Guid compares by value, so assigning the same Guid again changes neither the tracker
        /// state nor notifications.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid mdGUID
        {
            get { return _mdGUID; }
            set
            {
                if (_mdGUID != value)
                {
                    _mdGUID = value;
                    OnPropertyChanged("mdGUID");
                }
            }
        }
        private System.Guid _mdGUID;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mdMakeCallXML
        {
            get { return _mdMakeCallXML; }
            set
            {
                if (_mdMakeCallXML != value)
                {
                    _mdMakeCallXML = value;
                    OnPropertyChanged("mdMakeCallXML");
                }
            }
        }
        private string _mdMakeCallXML;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mdXMLAnsweringMachine
        {
            get { return _mdXMLAnsweringMachine; }
            set
            {
                if (_mdXMLAnsweringMachine != value)
                {
                    _mdXMLAnsweringMachine = value;
                    OnPropertyChanged("mdXMLAnsweringMachine");
                }
            }
        }
        private string _mdXMLAnsweringMachine;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mdCallCount
        {
            get { return _mdCallCount; }
            set
            {
                if (_mdCallCount != value)
                {
                    _mdCallCount = value;
                    OnPropertyChanged("mdCallCount");
                }
            }
        }
        private int _mdCallCount;
    
        /// <summary>
        /// Lifted != on nullable values treats two nulls as equal and null versus a value as
        /// different. DateTimeOffset equality compares the UTC instant. Assigning 10:00+02:00 over
        /// a stored 08:00+00:00 is therefore ignored, and the stored offset stays.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<System.DateTimeOffset> mdLastCallDate
        {
            get { return _mdLastCallDate; }
            set
            {
                if (_mdLastCallDate != value)
                {
                    _mdLastCallDate = value;
                    OnPropertyChanged("mdLastCallDate");
                }
            }
        }
        private Nullable<System.DateTimeOffset> _mdLastCallDate;
    
        /// <summary>
        /// Nullable foreign key to CallStatus. The lifted != means that assigning null while a
        /// CallStatus is loaded counts as a mismatch, so the reference is dropped. Trace with csid
        /// 3 and a new value of 4: CallStatus is set to null, and FixupCallStatus then sets
        /// mdLastCSid to null through this same setter (one nested notification). Control returns
        /// here, and _mdLastCSid ends as 4 because the outer assignment runs last.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> mdLastCSid
        {
            get { return _mdLastCSid; }
            set
            {
                if (_mdLastCSid != value)
                {
                    ChangeTracker.RecordOriginalValue("mdLastCSid", _mdLastCSid);
                    if (!IsDeserializing)
                    {
                        if (CallStatus != null && CallStatus.csid != value)
                        {
                            CallStatus = null;
                        }
                    }
                    _mdLastCSid = value;
                    OnPropertyChanged("mdLastCSid");
                }
            }
        }
        private Nullable<int> _mdLastCSid;
    
        /// <summary>
        /// Nullable foreign key to ResponseType, with the same sequence as mdLastCSid. Dropping the
        /// reference runs FixupResponseType, which nulls the id through a nested call. The outer
        /// assignment below then writes the requested value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> mdLastRTid
        {
            get { return _mdLastRTid; }
            set
            {
                if (_mdLastRTid != value)
                {
                    ChangeTracker.RecordOriginalValue("mdLastRTid", _mdLastRTid);
                    if (!IsDeserializing)
                    {
                        if (ResponseType != null && ResponseType.rtid != value)
                        {
                            ResponseType = null;
                        }
                    }
                    _mdLastRTid = value;
                    OnPropertyChanged("mdLastRTid");
                }
            }
        }
        private Nullable<int> _mdLastRTid;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mdMessageURL
        {
            get { return _mdMessageURL; }
            set
            {
                if (_mdMessageURL != value)
                {
                    _mdMessageURL = value;
                    OnPropertyChanged("mdMessageURL");
                }
            }
        }
        private string _mdMessageURL;
    
        /// <summary>
        /// Foreign key to MessageType. A loaded MessageType with a different mtid is detached,
        /// which removes this detail from its MessageSetDetails. FixupMessageType has no null
        /// branch, so the new id is kept.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mdMTid
        {
            get { return _mdMTid; }
            set
            {
                if (_mdMTid != value)
                {
                    ChangeTracker.RecordOriginalValue("mdMTid", _mdMTid);
                    if (!IsDeserializing)
                    {
                        if (MessageType != null && MessageType.mtid != value)
                        {
                            MessageType = null;
                        }
                    }
                    _mdMTid = value;
                    OnPropertyChanged("mdMTid");
                }
            }
        }
        private int _mdMTid;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mdShortIdentifier
        {
            get { return _mdShortIdentifier; }
            set
            {
                if (_mdShortIdentifier != value)
                {
                    _mdShortIdentifier = value;
                    OnPropertyChanged("mdShortIdentifier");
                }
            }
        }
        private int _mdShortIdentifier;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mdRecorded
        {
            get { return _mdRecorded; }
            set
            {
                if (_mdRecorded != value)
                {
                    _mdRecorded = value;
                    OnPropertyChanged("mdRecorded");
                }
            }
        }
        private bool _mdRecorded;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mdFrom
        {
            get { return _mdFrom; }
            set
            {
                if (_mdFrom != value)
                {
                    _mdFrom = value;
                    OnPropertyChanged("mdFrom");
                }
            }
        }
        private string _mdFrom;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mdPatientIds
        {
            get { return _mdPatientIds; }
            set
            {
                if (_mdPatientIds != value)
                {
                    _mdPatientIds = value;
                    OnPropertyChanged("mdPatientIds");
                }
            }
        }
        private string _mdPatientIds;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mdAppointmentIds
        {
            get { return _mdAppointmentIds; }
            set
            {
                if (_mdAppointmentIds != value)
                {
                    _mdAppointmentIds = value;
                    OnPropertyChanged("mdAppointmentIds");
                }
            }
        }
        private string _mdAppointmentIds;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mdLanguage
        {
            get { return _mdLanguage; }
            set
            {
                if (_mdLanguage != value)
                {
                    _mdLanguage = value;
                    OnPropertyChanged("mdLanguage");
                }
            }
        }
        private int _mdLanguage;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mdDataXml
        {
            get { return _mdDataXml; }
            set
            {
                if (_mdDataXml != value)
                {
                    _mdDataXml = value;
                    OnPropertyChanged("mdDataXml");
                }
            }
        }
        private string _mdDataXml;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Reference setters compare by identity, not by Equals. The field is written before the
        /// fixup runs because the fixup reads the property to find the new parent. The previous
        /// value is passed along so the detail can be removed from the old parent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CallStatus CallStatus
        {
            get { return _callStatus; }
            set
            {
                if (!ReferenceEquals(_callStatus, value))
                {
                    var previousValue = _callStatus;
                    _callStatus = value;
                    FixupCallStatus(previousValue);
                    // Only notifies. The tracker state is left alone here, and the reference
                    // change is recorded in OriginalValues by the fixup instead.
                    OnNavigationPropertyChanged("CallStatus");
                }
            }
        }
        private CallStatus _callStatus;
    
        /// <summary>
        /// Same shape as CallStatus. FixupMessage also copies the new Message's mgid into mdMGid.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Message Message
        {
            get { return _message; }
            set
            {
                if (!ReferenceEquals(_message, value))
                {
                    var previousValue = _message;
                    _message = value;
                    FixupMessage(previousValue);
                    OnNavigationPropertyChanged("Message");
                }
            }
        }
        private Message _message;
    
        /// <summary>
        /// Same shape as CallStatus. FixupMessageSet also copies the new MessageSet's msid into
        /// mdMSid.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MessageSet MessageSet
        {
            get { return _messageSet; }
            set
            {
                if (!ReferenceEquals(_messageSet, value))
                {
                    var previousValue = _messageSet;
                    _messageSet = value;
                    FixupMessageSet(previousValue);
                    OnNavigationPropertyChanged("MessageSet");
                }
            }
        }
        private MessageSet _messageSet;
    
        /// <summary>
        /// Same shape as CallStatus. FixupMessageType adds this detail to the new type's
        /// collection, and that collection's handler then sets this property again with the same
        /// reference, which the ReferenceEquals check turns into a no-op.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MessageType MessageType
        {
            get { return _messageType; }
            set
            {
                if (!ReferenceEquals(_messageType, value))
                {
                    var previousValue = _messageType;
                    _messageType = value;
                    FixupMessageType(previousValue);
                    OnNavigationPropertyChanged("MessageType");
                }
            }
        }
        private MessageType _messageType;
    
        /// <summary>
        /// Same shape as CallStatus. FixupResponseType also keeps mdLastRTid in step, including
        /// setting it to null when the reference is cleared.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ResponseType ResponseType
        {
            get { return _responseType; }
            set
            {
                if (!ReferenceEquals(_responseType, value))
                {
                    var previousValue = _responseType;
                    _responseType = value;
                    FixupResponseType(previousValue);
                    OnNavigationPropertyChanged("ResponseType");
                }
            }
        }
        private ResponseType _responseType;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Added and Deleted states are kept as they are, so a new object stays pending insert and
        /// a deleted one stays pending delete. Any other state becomes Modified on the first scalar
        /// change.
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
    
        /// <summary>
        /// Private backing event. The explicit interface implementation below means subscribers
        /// must go through an INotifyPropertyChanged reference to reach it.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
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
        /// Created lazily by the ChangeTracker getter, so the first setter call or state check
        /// allocates it.
        /// </summary>
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// The getter creates a tracker on demand and hooks HandleObjectStateChanging to it. The
        /// setter, which the serializer also uses, unhooks the handler from the old tracker and
        /// hooks the new one, so only the current tracker can trigger clearing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
        /// <summary>
        /// When the object is about to become Deleted, every reference is cleared. Through the
        /// fixups this removes the detail from each parent's collection.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. Every fixup and
        /// every key-mismatch check tests it.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// The serializer calls this before filling any member, so the setters it drives skip
        /// linking and collection bookkeeping.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            // Tracking is switched on only after the whole object is filled, so deserialization
            // itself records no changes. From then on the key property is locked unless the state
            // is Added.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each null assignment runs its fixup and removes this detail from that parent's
        /// collection. CallStatus and ResponseType also reset mdLastCSid and mdLastRTid to null.
        /// mdMGid, mdMSid and mdMTid keep their values because those fixups have no null branch.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            CallStatus = null;
            Message = null;
            MessageSet = null;
            MessageType = null;
            ResponseType = null;
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Keeps the CallStatus side of the link consistent after the reference changes. When
        /// skipKeys is true, clearing the reference leaves mdLastCSid untouched. Otherwise a null
        /// reference also sets the id to null.
        /// </summary>
        private void FixupCallStatus(CallStatus previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains check avoids a removal call, and its collection events, when this
            // detail is already gone from the old parent's list.
            if (previousValue != null && previousValue.MessageSetDetails.Contains(this))
            {
                previousValue.MessageSetDetails.Remove(this);
            }
    
            if (CallStatus != null)
            {
                // The Contains check stops duplicate entries. It also stops the loop that would
                // follow when the parent's collection handler sets this reference back.
                if (!CallStatus.MessageSetDetails.Contains(this))
                {
                    CallStatus.MessageSetDetails.Add(this);
                }
    
                mdLastCSid = CallStatus.csid;
            }
            else if (!skipKeys)
            {
                mdLastCSid = null;
            }
    
            // If the recorded original equals the new reference, the change has been undone, so
            // the entry is removed. Example: changing A to B records A, and changing B back to A
            // finds A, removes it, and leaves no pending change. Otherwise the previous reference
            // is passed to RecordOriginalValue.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("CallStatus")
                    && (ChangeTracker.OriginalValues["CallStatus"] == CallStatus))
                {
                    ChangeTracker.OriginalValues.Remove("CallStatus");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("CallStatus", previousValue);
                }
                // A parent attached to a tracked detail is brought under tracking too, so later
                // edits on it are recorded.
                if (CallStatus != null && !CallStatus.ChangeTracker.ChangeTrackingEnabled)
                {
                    CallStatus.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupCallStatus, but with no skipKeys option and no null branch. Clearing
        /// Message therefore keeps the current mdMGid.
        /// </summary>
        private void FixupMessage(Message previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.MessageSetDetails.Contains(this))
            {
                previousValue.MessageSetDetails.Remove(this);
            }
    
            if (Message != null)
            {
                if (!Message.MessageSetDetails.Contains(this))
                {
                    Message.MessageSetDetails.Add(this);
                }
    
                // Goes through the mdMGid setter, which records the old id. Because Message
                // already points at the new object, the mismatch check there finds matching ids
                // and leaves the reference alone.
                mdMGid = Message.mgid;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Message")
                    && (ChangeTracker.OriginalValues["Message"] == Message))
                {
                    ChangeTracker.OriginalValues.Remove("Message");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Message", previousValue);
                }
                if (Message != null && !Message.ChangeTracker.ChangeTrackingEnabled)
                {
                    Message.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupMessage, for MessageSet and mdMSid. Clearing the reference keeps the
        /// current id.
        /// </summary>
        private void FixupMessageSet(MessageSet previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.MessageSetDetails.Contains(this))
            {
                previousValue.MessageSetDetails.Remove(this);
            }
    
            if (MessageSet != null)
            {
                if (!MessageSet.MessageSetDetails.Contains(this))
                {
                    MessageSet.MessageSetDetails.Add(this);
                }
    
                mdMSid = MessageSet.msid;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("MessageSet")
                    && (ChangeTracker.OriginalValues["MessageSet"] == MessageSet))
                {
                    ChangeTracker.OriginalValues.Remove("MessageSet");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("MessageSet", previousValue);
                }
                if (MessageSet != null && !MessageSet.ChangeTracker.ChangeTrackingEnabled)
                {
                    MessageSet.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupMessage, for MessageType and mdMTid. Clearing the reference keeps the
        /// current id.
        /// </summary>
        private void FixupMessageType(MessageType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.MessageSetDetails.Contains(this))
            {
                previousValue.MessageSetDetails.Remove(this);
            }
    
            if (MessageType != null)
            {
                if (!MessageType.MessageSetDetails.Contains(this))
                {
                    MessageType.MessageSetDetails.Add(this);
                }
    
                // Runs after the add, which has already triggered MessageType's collection
                // handler. That handler's assignment back to this property was a no-op, so this
                // line is where the id is actually copied. Example: mtid 2 gives mdMTid 2.
                mdMTid = MessageType.mtid;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("MessageType")
                    && (ChangeTracker.OriginalValues["MessageType"] == MessageType))
                {
                    ChangeTracker.OriginalValues.Remove("MessageType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("MessageType", previousValue);
                }
                if (MessageType != null && !MessageType.ChangeTracker.ChangeTrackingEnabled)
                {
                    MessageType.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupCallStatus for ResponseType and mdLastRTid, including the skipKeys choice
        /// about resetting the id when the reference is cleared.
        /// </summary>
        private void FixupResponseType(ResponseType previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.MessageSetDetails.Contains(this))
            {
                previousValue.MessageSetDetails.Remove(this);
            }
    
            if (ResponseType != null)
            {
                if (!ResponseType.MessageSetDetails.Contains(this))
                {
                    ResponseType.MessageSetDetails.Add(this);
                }
    
                mdLastRTid = ResponseType.rtid;
            }
            else if (!skipKeys)
            {
                mdLastRTid = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ResponseType")
                    && (ChangeTracker.OriginalValues["ResponseType"] == ResponseType))
                {
                    ChangeTracker.OriginalValues.Remove("ResponseType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ResponseType", previousValue);
                }
                if (ResponseType != null && !ResponseType.ChangeTracker.ChangeTrackingEnabled)
                {
                    ResponseType.StartTracking();
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Registers MessageSetDetail for the serializer, since it appears in this type's collection.
    /// IsReference keeps shared details as single instances.
    /// </summary>
    [System.Runtime.Serialization.KnownType(typeof(Dorvolor.DataTypes.PatientRemindersModel.MessageSetDetail))]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class MessageType : IObjectWithChangeTracker, System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property with the same rule as mdid: it is changeable only while untracked or Added,
        /// and the check comes before the write.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mtid
        {
            get { return _mtid; }
            set
            {
                if (_mtid != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'mtid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _mtid = value;
                    OnPropertyChanged("mtid");
                }
            }
        }
        private int _mtid;
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mtDescr
        {
            get { return _mtDescr; }
            set
            {
                if (_mtDescr != value)
                {
                    _mtDescr = value;
                    OnPropertyChanged("mtDescr");
                }
            }
        }
        private string _mtDescr;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// The getter creates the collection lazily and hooks FixupMessageSetDetails to it.
        /// Replacing the whole collection is refused while tracking is on, because a swap would
        /// raise no add or remove events and so bypass the recorded collection changes. When it is
        /// allowed, the handler is moved from the old collection to the new one.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<MessageSetDetail> MessageSetDetails
        {
            get
            {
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
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_messageSetDetails != null)
                    {
                        _messageSetDetails.CollectionChanged -= FixupMessageSetDetails;
                    }
                    _messageSetDetails = value;
                    if (_messageSetDetails != null)
                    {
                        _messageSetDetails.CollectionChanged += FixupMessageSetDetails;
                    }
                    OnNavigationPropertyChanged("MessageSetDetails");
                }
            }
        }
        private TrackableCollection<MessageSetDetail> _messageSetDetails;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Same rule as on MessageSetDetail: scalar changes turn any state other than Added or
        /// Deleted into Modified.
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
    
        event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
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
        /// Lazily created by the ChangeTracker getter, as on MessageSetDetail.
        /// </summary>
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Same lazy creation and handler hand-over as MessageSetDetail.ChangeTracker.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    
        /// <summary>
        /// Moving to Deleted empties MessageSetDetails so that no detail keeps this type as its
        /// parent.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        protected bool IsDeserializing { get; private set; }
    
        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// As on MessageSetDetail, tracking starts only once all members are in place, which then
        /// also blocks replacement of MessageSetDetails.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Items leave the collection here. FixupMessageSetDetails acts only on the OldItems that
        /// the collection's change event reports.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            MessageSetDetails.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Reacts to changes in MessageSetDetails and keeps each item's MessageType reference in
        /// step with the list. Nothing happens during deserialization, because the serializer fills
        /// both sides itself.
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
                    // Triggers the detail's FixupMessageType. That finds the detail already in
                    // this collection, so it adds nothing, and it copies mtid into mdMTid.
                    item.MessageType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // An item added to a tracked MessageType becomes tracked itself before
                            // the addition is recorded.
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
                    // If the item was removed because it was given another MessageType, it already
                    // points elsewhere. It is left untouched, so the new parent is kept.
                    if (ReferenceEquals(item.MessageType, this))
                    {
                        item.MessageType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The removal is recorded even when the item now belongs to another
                        // MessageType, so this side's collection change is still tracked.
                        ChangeTracker.RecordRemovalFromCollectionProperties("MessageSetDetails", item);
                    }
                }
            }
        }

        #endregion
    }
}
