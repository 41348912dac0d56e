/*
 * Defines two change-tracked entities that can be serialized as data contracts: OnlineFormsName,
 * which owns collections of OnlineForm and OnlineFormsQuestion children, and OnlineFormsQuestion,
 * which points back to one OnlineFormsName and owns alert-list and answer children. Each scalar
 * setter ignores unchanged values, marks the object Modified through its ObjectChangeTracker
 * unless it is Added or Deleted, and raises PropertyChanged. Collection change events and the
 * parent-reference setter run fixup methods that keep both ends of each parent–child link
 * consistent and copy the parent's Id into the question's oqOMid. Once tracking is on, these
 * fixups also start tracking newly linked objects and log additions, removals and original values.
 * Fixup is suspended between the OnDeserializing and OnDeserialized callbacks, after which
 * tracking is switched on.
 */
namespace Dorvolor.DataTypes.DataModel
{
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.OnlineForm))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.OnlineFormsQuestion))]
    public partial class OnlineFormsName : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property: once tracking is enabled it may change only while the object is in the
        /// Added state; otherwise the setter throws before the field changes. Writing the current
        /// value again fails the inequality check and never throws.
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
                if (_id != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    // The field is assigned before the notification, so PropertyChanged handlers
                    // that read Id see the new value.
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        /// <summary>
        /// Strings are compared by value, so setting an equal string returns without marking the
        /// object Modified or raising PropertyChanged; the other scalar properties follow the same
        /// pattern.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FormUrl
        {
            get
            {
                return _formUrl;
            }
            set
            {
                if (_formUrl != value)
                {
                    _formUrl = value;
                    OnPropertyChanged("FormUrl");
                }
            }
        }
        private string _formUrl;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Style
        {
            get
            {
                return _style;
            }
            set
            {
                if (_style != value)
                {
                    _style = value;
                    OnPropertyChanged("Style");
                }
            }
        }
        private string _style;
    
        /// <summary>
        /// Nullable comparison: null to null is no change, while null to any number, or the
        /// reverse, counts as a change and marks the object Modified.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> omMDid
        {
            get
            {
                return _omMDid;
            }
            set
            {
                if (_omMDid != value)
                {
                    _omMDid = value;
                    OnPropertyChanged("omMDid");
                }
            }
        }
        private global::System.Nullable<int> _omMDid;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int RewardPoints
        {
            get
            {
                return _rewardPoints;
            }
            set
            {
                if (_rewardPoints != value)
                {
                    _rewardPoints = value;
                    OnPropertyChanged("RewardPoints");
                }
            }
        }
        private int _rewardPoints;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string RewardDescr
        {
            get
            {
                return _rewardDescr;
            }
            set
            {
                if (_rewardDescr != value)
                {
                    _rewardDescr = value;
                    OnPropertyChanged("RewardDescr");
                }
            }
        }
        private string _rewardDescr;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Created on first read and wired to FixupOnlineForms, so this property never returns null
        /// and each Add or Remove on the collection sets or clears the child's OnlineFormsName
        /// back-reference.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<global::Dorvolor.DataTypes.DataModel.OnlineForm> OnlineForms
        {
            get
            {
                if (_onlineForms == null)
                {
                    _onlineForms = new TrackableCollection<global::Dorvolor.DataTypes.DataModel.OnlineForm>();
                    _onlineForms.CollectionChanged += FixupOnlineForms;
                }
                return _onlineForms;
            }
            set
            {
                if (!ReferenceEquals(_onlineForms, value))
                {
                    // Replacing the whole collection is allowed only before tracking starts; a
                    // swap records no additions or removals, so doing it while tracking would
                    // leave the tracker's records out of step with the contents.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is detached from the old collection first, so later edits to
                    // that collection no longer touch this object's children or change records.
                    if (_onlineForms != null)
                    {
                        _onlineForms.CollectionChanged -= FixupOnlineForms;
                    }
                    _onlineForms = value;
                    if (_onlineForms != null)
                    {
                        _onlineForms.CollectionChanged += FixupOnlineForms;
                    }
                    // Goes through OnNavigationPropertyChanged, which leaves ChangeTracker.State
                    // alone; only scalar edits move the object to Modified.
                    OnNavigationPropertyChanged("OnlineForms");
                }
            }
        }
        private TrackableCollection<global::Dorvolor.DataTypes.DataModel.OnlineForm> _onlineForms;
    
        /// <summary>
        /// Same lazy creation and guarded replacement as OnlineForms, wired to
        /// FixupOnlineFormsQuestions; OnlineFormsQuestion.FixupOnlineFormsName adds to and removes
        /// from this collection when a question's parent reference changes.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<global::Dorvolor.DataTypes.DataModel.OnlineFormsQuestion> OnlineFormsQuestions
        {
            get
            {
                if (_onlineFormsQuestions == null)
                {
                    _onlineFormsQuestions = new TrackableCollection<global::Dorvolor.DataTypes.DataModel.OnlineFormsQuestion>();
                    _onlineFormsQuestions.CollectionChanged += FixupOnlineFormsQuestions;
                }
                return _onlineFormsQuestions;
            }
            set
            {
                if (!ReferenceEquals(_onlineFormsQuestions, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_onlineFormsQuestions != null)
                    {
                        _onlineFormsQuestions.CollectionChanged -= FixupOnlineFormsQuestions;
                    }
                    _onlineFormsQuestions = value;
                    if (_onlineFormsQuestions != null)
                    {
                        _onlineFormsQuestions.CollectionChanged += FixupOnlineFormsQuestions;
                    }
                    OnNavigationPropertyChanged("OnlineFormsQuestions");
                }
            }
        }
        private TrackableCollection<global::Dorvolor.DataTypes.DataModel.OnlineFormsQuestion> _onlineFormsQuestions;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Added and Deleted are left as they are so that an edit does not overwrite those states;
        /// every other state becomes Modified. Example: an Unchanged object whose Name is set moves
        /// to Modified, then PropertyChanged fires with "Name".
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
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
        /// Raises PropertyChanged without touching State: swapping a reference or collection does
        /// not by itself mark this object Modified; relationship changes are logged through the
        /// tracker's collection and original-value records instead.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Backing delegate for PropertyChanged; the explicit accessors route subscriptions here,
        /// and it stays null until the first subscriber attaches, hence the null checks before
        /// raising.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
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
        /// Created lazily on first access, so reading it never returns null. The setter moves the
        /// ObjectStateChanging subscription from the old tracker to the new one, so only the
        /// current tracker can trigger HandleObjectStateChanging.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Only a move to Deleted is acted on, by calling ClearNavigationProperties; every other
        /// state change is ignored here.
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
        /// True only between the serializer's OnDeserializing and OnDeserialized callbacks; the
        /// fixup handlers return early while it is set, so the serializer filling both ends of each
        /// link does not trigger back-reference updates or change records part-way through the
        /// graph.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [global::System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Set before the serializer writes any member of this object.
            IsDeserializing = true;
        }
    
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Tracking is switched on only after the serializer has filled in this object's
            // members, so those values and collection items are not logged as changes; each
            // deserialized instance therefore comes back with tracking enabled.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Keeps the OnlineForm-to-parent link consistent for each collection change: added forms
        /// get OnlineFormsName pointed at this object and, when this object is tracked, are put
        /// under tracking themselves and logged as additions; removed forms are logged as removals.
        /// </summary>
        private void FixupOnlineForms(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (global::Dorvolor.DataTypes.DataModel.OnlineForm item in e.NewItems)
                {
                    item.OnlineFormsName = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A child joining a tracked parent starts tracking too, so its later edits
                        // are recorded as well.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // Additions are logged only while this parent is tracked; before that,
                        // adding a form just sets its back-reference.
                        ChangeTracker.RecordAdditionToCollectionProperties("OnlineForms", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (global::Dorvolor.DataTypes.DataModel.OnlineForm item in e.OldItems)
                {
                    // The back-reference is cleared only if it still names this object: a child
                    // that was re-parented before being removed from here already points at its
                    // new parent and is left alone.
                    if (ReferenceEquals(item.OnlineFormsName, this))
                    {
                        item.OnlineFormsName = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OnlineForms", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same pattern as FixupOnlineForms for questions. Trace: OnlineFormsQuestions.Add(q)
        /// raises this handler, which sets q.OnlineFormsName to this object; q's setter then runs
        /// q's own fixup, finds q already in this collection so does not add it again, and copies
        /// this object's Id into q.oqOMid.
        /// </summary>
        private void FixupOnlineFormsQuestions(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (global::Dorvolor.DataTypes.DataModel.OnlineFormsQuestion item in e.NewItems)
                {
                    item.OnlineFormsName = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OnlineFormsQuestions", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (global::Dorvolor.DataTypes.DataModel.OnlineFormsQuestion item in e.OldItems)
                {
                    // This guard pairs with OnlineFormsQuestion.FixupOnlineFormsName, which
                    // assigns the new parent before removing the question from the old parent's
                    // collection, so the old parent sees another reference here and does not clear
                    // it.
                    if (ReferenceEquals(item.OnlineFormsName, this))
                    {
                        item.OnlineFormsName = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OnlineFormsQuestions", item);
                    }
                }
            }
        }

        #endregion
    
    }
}
namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// Child side of the OnlineFormsName link and parent of alert lists and answers; the oqOMid
    /// value and the OnlineFormsName reference are kept in step in both directions. IsReference =
    /// true makes the data-contract serializer write each object once and refer back to it on
    /// repeats, so the parent–child cycle can be serialized.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.OnlineFormsName))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.OnlineFormsAlertList))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.OnlineFormsAnswer))]
    public class OnlineFormsQuestion : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Same key rule as OnlineFormsName.Id: changeable only while untracked or in the Added
        /// state.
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
                if (_id != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Question
        {
            get
            {
                return _question;
            }
            set
            {
                if (_question != value)
                {
                    _question = value;
                    OnPropertyChanged("Question");
                }
            }
        }
        private string _question;
    
        /// <summary>
        /// Holds the parent's Id. The old value is passed to RecordOriginalValue before anything
        /// changes. Outside deserialization, a value that disagrees with the current parent's Id
        /// drops the parent reference, which through FixupOnlineFormsName removes this question
        /// from that parent's OnlineFormsQuestions. Example: parent Id 7, set oqOMid to 9,
        /// OnlineFormsName becomes null and the field becomes 9; setting 7 instead leaves the
        /// parent attached.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int oqOMid
        {
            get
            {
                return _oqOMid;
            }
            set
            {
                if (_oqOMid != value)
                {
                    ChangeTracker.RecordOriginalValue("oqOMid", _oqOMid);
                    // While the serializer is still filling values, the reference and this value
                    // may arrive in either order, so the mismatch check is skipped to keep it from
                    // dropping the parent mid-load.
                    if (!IsDeserializing)
                    {
                        if (OnlineFormsName != null && OnlineFormsName.Id != value)
                        {
                            OnlineFormsName = null;
                        }
                    }
                    _oqOMid = value;
                    OnPropertyChanged("oqOMid");
                }
            }
        }
        private int _oqOMid;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }
        private int _type;
    
        /// <summary>
        /// Stored as a byte rather than a bool, so any change of value, including between two
        /// non-zero values, counts as a change and marks the object Modified.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte IsBio
        {
            get
            {
                return _isBio;
            }
            set
            {
                if (_isBio != value)
                {
                    _isBio = value;
                    OnPropertyChanged("IsBio");
                }
            }
        }
        private byte _isBio;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte IsHighlighted
        {
            get
            {
                return _isHighlighted;
            }
            set
            {
                if (_isHighlighted != value)
                {
                    _isHighlighted = value;
                    OnPropertyChanged("IsHighlighted");
                }
            }
        }
        private byte _isHighlighted;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Lazily created and wired to FixupOnlineFormsAlertLists; as with the parent's
        /// collections, replacement is allowed only while tracking is off, and the handler moves to
        /// the new collection.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<global::Dorvolor.DataTypes.DataModel.OnlineFormsAlertList> OnlineFormsAlertLists
        {
            get
            {
                if (_onlineFormsAlertLists == null)
                {
                    _onlineFormsAlertLists = new TrackableCollection<global::Dorvolor.DataTypes.DataModel.OnlineFormsAlertList>();
                    _onlineFormsAlertLists.CollectionChanged += FixupOnlineFormsAlertLists;
                }
                return _onlineFormsAlertLists;
            }
            set
            {
                if (!ReferenceEquals(_onlineFormsAlertLists, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_onlineFormsAlertLists != null)
                    {
                        _onlineFormsAlertLists.CollectionChanged -= FixupOnlineFormsAlertLists;
                    }
                    _onlineFormsAlertLists = value;
                    if (_onlineFormsAlertLists != null)
                    {
                        _onlineFormsAlertLists.CollectionChanged += FixupOnlineFormsAlertLists;
                    }
                    OnNavigationPropertyChanged("OnlineFormsAlertLists");
                }
            }
        }
        private TrackableCollection<global::Dorvolor.DataTypes.DataModel.OnlineFormsAlertList> _onlineFormsAlertLists;
    
        /// <summary>
        /// Same lazy creation and replacement rule, wired to FixupOnlineFormsAnswers.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<global::Dorvolor.DataTypes.DataModel.OnlineFormsAnswer> OnlineFormsAnswers
        {
            get
            {
                if (_onlineFormsAnswers == null)
                {
                    _onlineFormsAnswers = new TrackableCollection<global::Dorvolor.DataTypes.DataModel.OnlineFormsAnswer>();
                    _onlineFormsAnswers.CollectionChanged += FixupOnlineFormsAnswers;
                }
                return _onlineFormsAnswers;
            }
            set
            {
                if (!ReferenceEquals(_onlineFormsAnswers, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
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
        private TrackableCollection<global::Dorvolor.DataTypes.DataModel.OnlineFormsAnswer> _onlineFormsAnswers;
    
        /// <summary>
        /// The field is assigned before FixupOnlineFormsName runs, so when the fixup removes this
        /// question from the old parent, that parent's handler already sees the new reference and
        /// leaves it intact. Assigning the same reference returns without any fixup or event.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dorvolor.DataTypes.DataModel.OnlineFormsName OnlineFormsName
        {
            get
            {
                return _onlineFormsName;
            }
            set
            {
                if (!ReferenceEquals(_onlineFormsName, value))
                {
                    // The fixup needs the old parent both to remove this question from its
                    // collection and to record it as the original value.
                    var previousValue = _onlineFormsName;
                    _onlineFormsName = value;
                    FixupOnlineFormsName(previousValue);
                    OnNavigationPropertyChanged("OnlineFormsName");
                }
            }
        }
        private global::Dorvolor.DataTypes.DataModel.OnlineFormsName _onlineFormsName;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Same state rule as OnlineFormsName.OnPropertyChanged: Added and Deleted stay, any other
        /// state becomes Modified before PropertyChanged is raised.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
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
        /// Lazily created like the parent's tracker; the setter moves the ObjectStateChanging
        /// subscription to the new tracker.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// On a move to Deleted, ClearNavigationProperties empties both child collections and drops
        /// the parent reference, which also takes this question out of the parent's
        /// OnlineFormsQuestions through FixupOnlineFormsName.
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
        /// Also read by the oqOMid setter, which skips its parent-mismatch check while this is
        /// true.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [global::System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Tracking starts only once this question's members are all filled in, so loaded
            // values are not logged as edits.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Clears the child collections first and the parent link last. Setting OnlineFormsName to
        /// null goes through the setter and FixupOnlineFormsName, so the old parent's collection
        /// loses this question and, when tracking, the old parent is recorded as the original
        /// value.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            OnlineFormsAlertLists.Clear();    // This is a no-op if the collection is already empty
            OnlineFormsAnswers.Clear();    // This is a no-op if the collection is already empty
            OnlineFormsName = null;    // This is a no-op if the reference is already null
        }
    
        /// <summary>
        /// Runs after the reference field already holds the new parent. It removes this question
        /// from the previous parent's collection, adds it to the new parent's collection if
        /// missing, copies the parent Id into oqOMid, and with tracking on updates the recorded
        /// original parent and starts tracking the new parent. Example: moving a question from
        /// parent A (Id 3) to B (Id 5) leaves it only in B.OnlineFormsQuestions with oqOMid 5.
        /// </summary>
        private void FixupOnlineFormsName(global::Dorvolor.DataTypes.DataModel.OnlineFormsName previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Removal raises the previous parent's FixupOnlineFormsQuestions; because
            // OnlineFormsName already names the new parent or null, that handler does not reset
            // it. The Contains check avoids a Remove when the question was never in that
            // collection.
            if (previousValue != null && previousValue.OnlineFormsQuestions.Contains(this))
            {
                previousValue.OnlineFormsQuestions.Remove(this);
            }
    
            if (OnlineFormsName != null)
            {
                // When this change started from the parent's collection Add, the question is
                // already present, so the check keeps it from being added a second time.
                if (!OnlineFormsName.OnlineFormsQuestions.Contains(this))
                {
                    OnlineFormsName.OnlineFormsQuestions.Add(this);
                }
                // Written only when different; the oqOMid setter then finds the matching parent Id
                // and keeps the reference, and the write marks this question Modified unless it is
                // Added or Deleted.
                if (oqOMid != OnlineFormsName.Id)
                {
                    oqOMid = OnlineFormsName.Id;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original parent matches the new one, the link has been moved back
                // to where it started, so the entry is removed instead of kept as a change;
                // otherwise the previous parent is passed to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("OnlineFormsName")
                    && ChangeTracker.OriginalValues["OnlineFormsName"] == OnlineFormsName)
                {
                    ChangeTracker.OriginalValues.Remove("OnlineFormsName");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OnlineFormsName", previousValue);
                }
                // A parent linked to a tracked question starts tracking too, matching what the
                // collection fixups do for children.
                if (OnlineFormsName != null && !OnlineFormsName.ChangeTracker.ChangeTrackingEnabled)
                {
                    OnlineFormsName.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same pattern as the parent's collection fixups, for alert lists: new items get
        /// OnlineFormsQuestion pointed at this question and, under tracking, are tracked themselves
        /// and logged as additions; removed items lose the reference only if it still names this
        /// question, and are logged as removals.
        /// </summary>
        private void FixupOnlineFormsAlertLists(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (global::Dorvolor.DataTypes.DataModel.OnlineFormsAlertList item in e.NewItems)
                {
                    item.OnlineFormsQuestion = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OnlineFormsAlertLists", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (global::Dorvolor.DataTypes.DataModel.OnlineFormsAlertList item in e.OldItems)
                {
                    if (ReferenceEquals(item.OnlineFormsQuestion, this))
                    {
                        item.OnlineFormsQuestion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OnlineFormsAlertLists", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same handling for answers: added ones are pointed at this question and, under tracking,
        /// tracked and logged with the property name "OnlineFormsAnswers"; removed ones are
        /// unlinked only if they still reference this question.
        /// </summary>
        private void FixupOnlineFormsAnswers(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (global::Dorvolor.DataTypes.DataModel.OnlineFormsAnswer item in e.NewItems)
                {
                    item.OnlineFormsQuestion = this;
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
                foreach (global::Dorvolor.DataTypes.DataModel.OnlineFormsAnswer item in e.OldItems)
                {
                    if (ReferenceEquals(item.OnlineFormsQuestion, this))
                    {
                        item.OnlineFormsQuestion = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OnlineFormsAnswers", item);
                    }
                }
            }
        }

        #endregion
    
    }
}
