/*
 * Self-tracking entity for one downloaded online form. Scalar setters ignore equal values;
 * otherwise they raise PropertyChanged and, through OnPropertyChanged, move the ChangeTracker to
 * Modified. The OnlineFormsName and Patient reference setters run Fixup methods. These keep the
 * other side's OnlineForms collection and the keys onOMid and onPAid in step, and record original
 * values while tracking is on. The three child collections are created on first read, and their
 * CollectionChanged events point each child's OnlineForm back here. While IsDeserializing is true
 * every fixup is skipped; OnDeserializedMethod then turns tracking on, and a move to Deleted
 * clears all navigations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;


namespace Dorvolor.DataTypes.DataModel 
{
    /// <summary>
    /// IsReference=true makes DataContractSerializer write each object once and refer back to it.
    /// The form and its related entities point at each other through OnlineForm and OnlineForms, so
    /// without it the graph would recurse.
    /// </summary>
    [KnownType(typeof(PatientRewardTracking))]
    [KnownType(typeof(OnlineFormsName))]
    [KnownType(typeof(PatientModel))]
    [KnownType(typeof(OnlineFormsAnswer))]
    [DataContract(IsReference=true)]
    [KnownType(typeof(OnlineFormsDocument))]
    public class OnlineForm : IObjectWithChangeTracker, INotifyPropertyChanged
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
                // The equality check means that assigning the current key again neither throws nor
                // marks the object Modified.
                if (_id != value)
                {
                    // Id is the key. Once tracking is on, it may only change while the object is
                    // Added. For example, a form with tracking enabled and state Unchanged throws
                    // on any new Id. A form with tracking off, or one in the Added state, accepts
                    // it.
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
        public System.DateTime DownloadDate
        {
            get
            {
                return _downloadDate;
            }
            set
            {
                // DateTime comparison looks only at ticks, so a value that differs only in Kind is
                // not treated as a change and raises nothing.
                if (_downloadDate != value)
                {
                    _downloadDate = value;
                    OnPropertyChanged("DownloadDate");
                }
            }
        }
        private System.DateTime _downloadDate;
    
        [DataMember]
        public Nullable<int> DownloadOpID
        {
            get
            {
                return _downloadOpID;
            }
            set
            {
                if (_downloadOpID != value)
                {
                    _downloadOpID = value;
                    OnPropertyChanged("DownloadOpID");
                }
            }
        }
        private Nullable<int> _downloadOpID;
    
        [DataMember]
        public string FormName
        {
            get
            {
                return _formName;
            }
            set
            {
                if (_formName != value)
                {
                    _formName = value;
                    OnPropertyChanged("FormName");
                }
            }
        }
        private string _formName;
    
        [DataMember]
        public int onPAid
        {
            get
            {
                return _onPAid;
            }
            set
            {
                if (_onPAid != value)
                {
                    // The old key is handed to the tracker before it is overwritten, so the value
                    // the object had before the edit stays available.
                    ChangeTracker.RecordOriginalValue("onPAid", _onPAid);
                    // While deserializing, Patient and onPAid arrive independently from the
                    // stream, so they must not clear each other.
                    if (!IsDeserializing)
                    {
                        // A Patient whose Id disagrees with the new key is dropped so that the
                        // navigation and the key never contradict each other. For example, if
                        // Patient.Id is 7 and onPAid is set to 9, Patient becomes null and
                        // FixupPatient removes this form from patient 7's OnlineForms. Because
                        // FixupPatient leaves onPAid alone when Patient is null, this does not
                        // re-enter the setter.
                        if (Patient != null && Patient.Id != value)
                        {
                            Patient = null;
                        }
                    }
                    _onPAid = value;
                    OnPropertyChanged("onPAid");
                }
            }
        }
        private int _onPAid;
    
        [DataMember]
        public Nullable<System.DateTime> FormEntryDate
        {
            get
            {
                return _formEntryDate;
            }
            set
            {
                if (_formEntryDate != value)
                {
                    _formEntryDate = value;
                    OnPropertyChanged("FormEntryDate");
                }
            }
        }
        private Nullable<System.DateTime> _formEntryDate;
    
        [DataMember]
        public Nullable<int> onOMid
        {
            get
            {
                return _onOMid;
            }
            set
            {
                if (_onOMid != value)
                {
                    ChangeTracker.RecordOriginalValue("onOMid", _onOMid);
                    if (!IsDeserializing)
                    {
                        // The comparison is int against int?, so setting onOMid to null also drops
                        // a loaded OnlineFormsName.
                        if (OnlineFormsName != null && OnlineFormsName.Id != value)
                        {
                            // Setting OnlineFormsName to null calls FixupOnlineFormsName, which
                            // assigns onOMid = null and re-enters this setter before _onOMid is
                            // stored. For example, changing 3 to 5 with a loaded name of Id 3
                            // first stores null and raises a change for it. The outer setter then
                            // stores 5, so the final value is 5 after two notifications.
                            OnlineFormsName = null;
                        }
                    }
                    _onOMid = value;
                    OnPropertyChanged("onOMid");
                }
            }
        }
        private Nullable<int> _onOMid;
    
        [DataMember]
        public int OnlineID
        {
            get
            {
                return _onlineID;
            }
            set
            {
                if (_onlineID != value)
                {
                    _onlineID = value;
                    OnPropertyChanged("OnlineID");
                }
            }
        }
        private int _onlineID;
    
        [DataMember]
        public byte IsHealthHistory
        {
            get
            {
                return _isHealthHistory;
            }
            set
            {
                if (_isHealthHistory != value)
                {
                    _isHealthHistory = value;
                    OnPropertyChanged("IsHealthHistory");
                }
            }
        }
        private byte _isHealthHistory;
    
        [DataMember]
        public string FormData
        {
            get
            {
                return _formData;
            }
            set
            {
                if (_formData != value)
                {
                    _formData = value;
                    OnPropertyChanged("FormData");
                }
            }
        }
        private string _formData;
    
        [DataMember]
        public byte Inactive
        {
            get
            {
                return _inactive;
            }
            set
            {
                if (_inactive != value)
                {
                    _inactive = value;
                    OnPropertyChanged("Inactive");
                }
            }
        }
        private byte _inactive;
    
        [DataMember]
        public string SyncKey
        {
            get
            {
                return _syncKey;
            }
            set
            {
                if (_syncKey != value)
                {
                    _syncKey = value;
                    OnPropertyChanged("SyncKey");
                }
            }
        }
        private string _syncKey;
    
        [DataMember]
        public byte AutoLink
        {
            get
            {
                return _autoLink;
            }
            set
            {
                if (_autoLink != value)
                {
                    _autoLink = value;
                    OnPropertyChanged("AutoLink");
                }
            }
        }
        private byte _autoLink;
    
        [DataMember]
        public Nullable<int> TempOpId
        {
            get
            {
                return _tempOpId;
            }
            set
            {
                if (_tempOpId != value)
                {
                    _tempOpId = value;
                    OnPropertyChanged("TempOpId");
                }
            }
        }
        private Nullable<int> _tempOpId;
    
        [DataMember]
        public string UrlQueryString
        {
            get
            {
                return _urlQueryString;
            }
            set
            {
                if (_urlQueryString != value)
                {
                    _urlQueryString = value;
                    OnPropertyChanged("UrlQueryString");
                }
            }
        }
        private string _urlQueryString;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public OnlineFormsName OnlineFormsName
        {
            get
            {
                return _onlineFormsName;
            }
            set
            {
                if (!ReferenceEquals(_onlineFormsName, value))
                {
                    var previousValue = _onlineFormsName;
                    _onlineFormsName = value;
                    FixupOnlineFormsName(previousValue);
                    // This goes through OnNavigationPropertyChanged, so the object's state is not
                    // set to Modified here. The change is tracked through OriginalValues in the
                    // fixup instead.
                    OnNavigationPropertyChanged("OnlineFormsName");
                }
            }
        }
        private OnlineFormsName _onlineFormsName;
    
        [DataMember]
        public PatientModel Patient
        {
            get
            {
                return _patient;
            }
            set
            {
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private PatientModel _patient;
    
        [DataMember]
        public TrackableCollection<OnlineFormsAnswer> OnlineFormsAnswers
        {
            get
            {
                // The collection is created lazily and subscribed at once, so even the first Add
                // on a fresh form runs FixupOnlineFormsAnswers.
                if (_onlineFormsAnswers == null)
                {
                    _onlineFormsAnswers = new TrackableCollection<OnlineFormsAnswer>();
                    _onlineFormsAnswers.CollectionChanged += FixupOnlineFormsAnswers;
                }
                return _onlineFormsAnswers;
            }
            set
            {
                if (!ReferenceEquals(_onlineFormsAnswers, value))
                {
                    // Replacing the whole collection raises no CollectionChanged, so none of its
                    // items would be recorded as additions or removals. For that reason a swap is
                    // allowed only while tracking is off.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler is moved from the old collection to the new one. Edits made
                    // later to a discarded collection then no longer rewire this form. A null
                    // value is accepted, and the getter builds a new empty collection on the next
                    // read.
                    if (_onlineFormsAnswers != null)
                    {
                        _onlineFormsAnswers.CollectionChanged -= FixupOnlineFormsAnswers;
                    }
                    _onlineFormsAnswers = value;
                    if (_onlineFormsAnswers != null)
                    {
                        _onlineFormsAnswers.CollectionChanged += FixupOnlineFormsAnswers;
                    }
                    OnNavigationPropertyChanged("OnlineFormsAnswers");
                }
            }
        }
        private TrackableCollection<OnlineFormsAnswer> _onlineFormsAnswers;
    
        [DataMember]
        public TrackableCollection<OnlineFormsDocument> OnlineFormsDocuments
        {
            // This follows the same lazy creation and subscription as OnlineFormsAnswers, with
            // FixupOnlineFormsDocuments as the handler.
            get
            {
                if (_onlineFormsDocuments == null)
                {
                    _onlineFormsDocuments = new TrackableCollection<OnlineFormsDocument>();
                    _onlineFormsDocuments.CollectionChanged += FixupOnlineFormsDocuments;
                }
                return _onlineFormsDocuments;
            }
            set
            {
                if (!ReferenceEquals(_onlineFormsDocuments, value))
                {
                    // The same rule as for OnlineFormsAnswers applies: a swap is allowed only
                    // while tracking is off, because replacing the instance raises no add or
                    // remove events.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_onlineFormsDocuments != null)
                    {
                        _onlineFormsDocuments.CollectionChanged -= FixupOnlineFormsDocuments;
                    }
                    _onlineFormsDocuments = value;
                    if (_onlineFormsDocuments != null)
                    {
                        _onlineFormsDocuments.CollectionChanged += FixupOnlineFormsDocuments;
                    }
                    OnNavigationPropertyChanged("OnlineFormsDocuments");
                }
            }
        }
        private TrackableCollection<OnlineFormsDocument> _onlineFormsDocuments;
    
        [DataMember]
        public TrackableCollection<PatientRewardTracking> PatientRewardTrackings
        {
            // This follows the same lazy creation and subscription as OnlineFormsAnswers, with
            // FixupPatientRewardTrackings as the handler.
            get
            {
                if (_patientRewardTrackings == null)
                {
                    _patientRewardTrackings = new TrackableCollection<PatientRewardTracking>();
                    _patientRewardTrackings.CollectionChanged += FixupPatientRewardTrackings;
                }
                return _patientRewardTrackings;
            }
            set
            {
                if (!ReferenceEquals(_patientRewardTrackings, value))
                {
                    // The same rule applies: a swap is allowed only while tracking is off.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_patientRewardTrackings != null)
                    {
                        _patientRewardTrackings.CollectionChanged -= FixupPatientRewardTrackings;
                    }
                    _patientRewardTrackings = value;
                    if (_patientRewardTrackings != null)
                    {
                        _patientRewardTrackings.CollectionChanged += FixupPatientRewardTrackings;
                    }
                    OnNavigationPropertyChanged("PatientRewardTrackings");
                }
            }
        }
        private TrackableCollection<PatientRewardTracking> _patientRewardTrackings;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Any scalar edit marks the object Modified unless it is Added or Deleted, which stay as
        /// they are. For example, Unchanged or Modified becomes Modified, and Added stays Added so
        /// the row is still treated as new. Listeners are notified afterwards.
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
        /// Navigation changes only notify listeners. Their tracking happens in the fixup methods
        /// through OriginalValues and the collection addition and removal records.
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
        /// The public event forwards to a private backing event. OnPropertyChanged and
        /// OnNavigationPropertyChanged raise that backing event directly.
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
    
        private event PropertyChangedEventHandler _propertyChanged = null;
    
        #endregion
    
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// The tracker is created on first read and serialized with the object. Its setter moves
        /// the state-changing handler to the new tracker. After a null is assigned, the next read
        /// builds a fresh tracker.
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
    
        /// <summary>
        /// When the object is about to become Deleted, it detaches itself from its template, its
        /// patient and all child collections.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// This is true between OnDeserializingMethod and OnDeserializedMethod. Every fixup returns
        /// early while it is set, and the key setters skip clearing their navigation.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// Members are set from the stream as they arrive. The flag keeps those setters from
        /// rewiring collections, copying keys or recording original values that would look like
        /// user edits.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking is switched on only after all members are in place, so edits made after
            // deserialization are recorded and not the loading itself.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
    
        /// <summary>
        /// Nulling OnlineFormsName and Patient runs their fixups, which remove this form from each
        /// parent's OnlineForms. The collections are cleared after the parents.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            OnlineFormsName = null;
            Patient = null;
            OnlineFormsAnswers.Clear();
            OnlineFormsDocuments.Clear();
            PatientRewardTrackings.Clear();
        }
    
        /// <summary>
        /// This detaches the form from the previous template and attaches it to the new one, with
        /// Contains checks that keep OnlineForms free of duplicates. It then copies the new
        /// template's Id into onOMid, or sets onOMid to null when the template is null unless
        /// skipKeys is passed.
        /// </summary>
        private void FixupOnlineFormsName(OnlineFormsName previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.OnlineForms.Contains(this))
            {
                previousValue.OnlineForms.Remove(this);
            }
    
            if (OnlineFormsName != null)
            {
                if (!OnlineFormsName.OnlineForms.Contains(this))
                {
                    OnlineFormsName.OnlineForms.Add(this);
                }
    
                // Because OnlineFormsName.Id now equals the value, the onOMid setter keeps the
                // navigation it would otherwise clear.
                onOMid = OnlineFormsName.Id;
            }
            else if (!skipKeys)
            {
                onOMid = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A change back to the recorded original is treated as undone and its record is
                // dropped. For example, going from A to B records A; going back from B to A finds
                // A stored and removes the entry. Any other change records the previous value.
                if (ChangeTracker.OriginalValues.ContainsKey("OnlineFormsName")
                    && (ChangeTracker.OriginalValues["OnlineFormsName"] == OnlineFormsName))
                {
                    ChangeTracker.OriginalValues.Remove("OnlineFormsName");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OnlineFormsName", previousValue);
                }
                // A newly attached template that is not yet tracked starts tracking, so its own
                // edits are recorded as well.
                if (OnlineFormsName != null && !OnlineFormsName.ChangeTracker.ChangeTrackingEnabled)
                {
                    OnlineFormsName.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// This works like FixupOnlineFormsName for the patient side, except that onPAid is a
        /// non-nullable int. When Patient is set to null, onPAid keeps its last value.
        /// </summary>
        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.OnlineForms.Contains(this))
            {
                previousValue.OnlineForms.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.OnlineForms.Contains(this))
                {
                    Patient.OnlineForms.Add(this);
                }
    
                // The onPAid setter finds Patient.Id equal to the new value, so Patient is kept.
                onPAid = Patient.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Original-value handling matches FixupOnlineFormsName: a return to the recorded
                // patient drops the record, and otherwise the previous patient is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && (ChangeTracker.OriginalValues["Patient"] == Patient))
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Every added answer gets OnlineForm set to this form. If this form is tracked, the answer
        /// also starts tracking and is recorded as an addition under "OnlineFormsAnswers".
        /// </summary>
        private void FixupOnlineFormsAnswers(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (OnlineFormsAnswer item in e.NewItems)
                {
                    item.OnlineForm = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OnlineFormsAnswers", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (OnlineFormsAnswer item in e.OldItems)
                {
                    // OnlineForm is cleared only if it still points here. An answer that has
                    // already been moved to another form keeps its new parent.
                    if (ReferenceEquals(item.OnlineForm, this))
                    {
                        item.OnlineForm = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Removals are recorded only while tracking is on, just like additions.
                        ChangeTracker.RecordRemovalFromCollectionProperties("OnlineFormsAnswers", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// This is the same add and remove handling as FixupOnlineFormsAnswers, applied to
        /// documents and recorded under "OnlineFormsDocuments".
        /// </summary>
        private void FixupOnlineFormsDocuments(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (OnlineFormsDocument item in e.NewItems)
                {
                    item.OnlineForm = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OnlineFormsDocuments", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (OnlineFormsDocument item in e.OldItems)
                {
                    // Only a document that still points at this form loses its OnlineForm
                    // reference.
                    if (ReferenceEquals(item.OnlineForm, this))
                    {
                        item.OnlineForm = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OnlineFormsDocuments", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// This is the same add and remove handling as FixupOnlineFormsAnswers, applied to reward
        /// trackings and recorded under "PatientRewardTrackings".
        /// </summary>
        private void FixupPatientRewardTrackings(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (PatientRewardTracking item in e.NewItems)
                {
                    item.OnlineForm = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PatientRewardTrackings", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (PatientRewardTracking item in e.OldItems)
                {
                    // Only a reward tracking that still points at this form loses its OnlineForm
                    // reference.
                    if (ReferenceEquals(item.OnlineForm, this))
                    {
                        item.OnlineForm = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientRewardTrackings", item);
                    }
                }
            }
        }

        #endregion
    }
}
