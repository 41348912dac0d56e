/*
 * Defines serializable entity classes that keep their own change state: a link from a professional
 * to a notepad, a link between two professionals, a professional type that owns a collection of
 * professionals, and two recall subclasses that defer to their base classes. Each class keeps its
 * scalar foreign-key fields and its navigation references in step. Setting a reference runs a
 * fixup that updates the other side's collection, copies the related Id into the key field and
 * records the previous reference in the change tracker. Setting a key that disagrees with the
 * current reference drops that reference. Deserialization suppresses fixups through
 * IsDeserializing and turns tracking on once it finishes.
 */
namespace Dorvolor.DataTypes.DataModel {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Professional))]
    public class Professional2Notepad : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        /// <summary>
        /// First part of the composite key; FixupProfessional keeps it equal to the attached
        /// Professional's Id.
        /// </summary>
        private int _pePFid;
        /// <summary>
        /// Second part of the composite key; it has no navigation reference here, so only the
        /// key-lock rule in its setter applies.
        /// </summary>
        private int _peNOid;
        /// <summary>
        /// Backing field for the identifying reference; it is assigned before FixupProfessional
        /// runs, so the fixup always sees the new value.
        /// </summary>
        private Professional _professional;
        [DataMember()]
        public int pePFid
        {
            get
            {
                return _pePFid;
            }
            set
            {
                // The equality guard means writing the same value neither marks the object
                // Modified nor raises PropertyChanged.
                if (_pePFid != value)
                {
                    // Key lock: once tracking is on and the object is not Added (for example
                    // Unchanged, Modified or Deleted), any real change throws. Example: a tracked
                    // Unchanged link with pePFid 5 rejects 7, but the same link in the Added state
                    // accepts it.
                    if ((ChangeTracker.ChangeTrackingEnabled && (ChangeTracker.State != ObjectState.Added)))
                    {
                        throw new InvalidOperationException("The property \'pePFid\' is part of the object\'s key and cannot be changed. " +
                                "Changes to key properties can only be made when the object is not being tracked" +
                                " or is in the Added state.");
                    }
                    // A key that no longer matches the attached Professional detaches it. This
                    // check is skipped during deserialization because members arrive in any order
                    // and the reference may not be consistent yet.
                    if ((!IsDeserializing 
                                && (Professional != null) 
                                && (Professional.Id != value)))
                    {
                        // Assigning null goes through the Professional setter, whose fixup removes
                        // this link from the old principal's collection; with no new principal,
                        // the fixup does not rewrite pePFid, so the assignment below stands.
                        Professional = null;
                    }
                    _pePFid = value;
                    // Through OnPropertyChanged this also moves a tracked Unchanged or Modified
                    // object to Modified.
                    OnPropertyChanged("pePFid");
                }
            }
        }
        [DataMember()]
        public int peNOid
        {
            get
            {
                return _peNOid;
            }
            set
            {
                if (_peNOid != value)
                {
                    // The same key lock as pePFid: changes are refused while tracked unless the
                    // object is Added.
                    if ((ChangeTracker.ChangeTrackingEnabled && (ChangeTracker.State != ObjectState.Added)))
                    {
                        throw new InvalidOperationException("The property \'peNOid\' is part of the object\'s key and cannot be changed. " +
                                "Changes to key properties can only be made when the object is not being tracked" +
                                " or is in the Added state.");
                    }
                    _peNOid = value;
                    OnPropertyChanged("peNOid");
                }
            }
        }
        [DataMember()]
        public Professional Professional
        {
            get
            {
                return _professional;
            }
            set
            {
                // Reference comparison, so reassigning the same instance is a no-op even if
                // another instance with equal data is passed.
                if ((ReferenceEquals(_professional, value) == false))
                {
                    // Identifying relationship: while tracked and not Added, the new principal
                    // must carry the Id already held in pePFid. Example: with pePFid 5, attaching
                    // a Professional whose Id is 5 is allowed, and one whose Id is 6 throws. A
                    // null value skips the check.
                    if (((ChangeTracker.ChangeTrackingEnabled 
                                && (ChangeTracker.State != ObjectState.Added)) 
                                && (value != null)))
                    {
                        if ((pePFid != value.Id))
                        {
                            throw new InvalidOperationException("The principal end of an identifying relationship can only be changed when t" +
                                    "he dependent end is in the Added state.");
                        }

                    }
                    // The old reference is kept before the overwrite so FixupProfessional can
                    // detach this link from it.
                    Professional previousValue = _professional;
                    _professional = value;
                    FixupProfessional(previousValue);
                    // Navigation changes raise PropertyChanged without touching the state; the
                    // relationship change is recorded in OriginalValues by the fixup instead.
                    OnNavigationPropertyChanged("Professional");
                }
            }
        }
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are left alone so a new or deleted object is not turned into
            // Modified; any other state becomes Modified.
            if (((ChangeTracker.State != ObjectState.Added) 
                        && (ChangeTracker.State != ObjectState.Deleted)))
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // Handlers are invoked only when at least one is subscribed.
            if ((_propertyChanged != null))
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Unlike OnPropertyChanged, this never changes ChangeTracker.State.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if ((_propertyChanged != null))
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Public accessors forward to the private backing event, which is the one
        /// OnPropertyChanged and OnNavigationPropertyChanged raise.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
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
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Backing field for the tracker; null until first read, or when set to null.
        /// </summary>
        private ObjectChangeTracker _changeTracker;
        /// <summary>
        /// The tracker is a data member, so its state and recorded values are serialized with the
        /// entity.
        /// </summary>
        [DataMember()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazy creation: any read, including the reads inside setters, produces a tracker
                // already wired to HandleObjectStateChanging.
                if ((_changeTracker == null))
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is detached from the outgoing tracker first so it cannot call back
                // into this object after the swap.
                if ((_changeTracker != null))
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                // Null is accepted; the next read of the getter then creates and wires a fresh
                // tracker.
                if ((_changeTracker != null))
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        /// <summary>
        /// Runs when the tracker announces a state change; only a change to Deleted matters, and it
        /// clears this object's references.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if ((e.NewState == ObjectState.Deleted))
            {
                ClearNavigationProperties();
            }
        }
        /// <summary>
        /// When attached to another object's ObjectStateChanging event, this marks this link
        /// deleted as soon as the sender moves to Deleted.
        /// </summary>
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            if ((e.NewState == ObjectState.Deleted))
            {
                this.MarkAsDeleted();
            }
        }
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks; setters and fixups
        /// read it to skip relationship syncing.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Set before any data member is assigned, so the fixups stay inactive while the graph
            // is rebuilt.
            IsDeserializing = true;
        }
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Turning tracking on only after all members are populated keeps the deserialization
            // assignments from counting as edits.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        protected virtual void ClearNavigationProperties()
        {
            // Going through the setter runs FixupProfessional, which removes this link from the
            // principal's collection and records the old reference.
            Professional = null;
        }
        private void FixupProfessional(Professional previousValue)
        {
            // During deserialization both sides are restored from data, so no collection or key
            // syncing is attempted.
            if (IsDeserializing)
            {
                return;
            }
            // Detach from the previous principal; the Contains checks keep each link in a
            // collection at most once and make repeat calls harmless.
            if ((previousValue != null 
                        && previousValue.Professional2Notepad.Contains(this)))
            {
                previousValue.Professional2Notepad.Remove(this);
            }
            if ((Professional != null))
            {
                if ((Professional.Professional2Notepad.Contains(this) == false))
                {
                    Professional.Professional2Notepad.Add(this);
                }
                // At this point _professional already holds the new value, so the pePFid setter
                // finds a matching Id and does not clear the reference. Under tracking in a
                // non-Added state, the setter check has already forced the Ids equal, so this
                // write is a no-op.
                pePFid = Professional.Id;
            }
            // Reference bookkeeping: if the link is set back to the instance stored as original,
            // that entry is dropped; otherwise the previous reference is recorded. Example:
            // original P1, set to P2, then back to P1, and the second fixup removes the
            // "Professional" entry.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if ((ChangeTracker.OriginalValues.ContainsKey("Professional") 
                            && (ChangeTracker.OriginalValues["Professional"] == Professional)))
                {
                    ChangeTracker.OriginalValues.Remove("Professional");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Professional", previousValue);
                }
                // A newly attached principal that is not yet tracking starts tracking, so the
                // graph reached from a tracked link is tracked as well.
                if (((Professional != null) 
                            && (Professional.ChangeTracker.ChangeTrackingEnabled == false)))
                {
                    Professional.StartTracking();
                }
            }
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Professional))]
    public class Professional2Professional : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        /// <summary>
        /// Sole key of this link; unlike the two Professional Id fields, it is locked while
        /// tracked.
        /// </summary>
        private int _ppcid;
        /// <summary>
        /// Id of the Professional reference, kept in step by FixupProfessional; this field is not a
        /// key and can change under tracking.
        /// </summary>
        private int _ppcPFid1;
        /// <summary>
        /// Id of the Professional1 reference, kept in step by FixupProfessional1.
        /// </summary>
        private int _ppcPFid2;
        private Professional _professional;
        private Professional _professional1;
        [DataMember()]
        public int ppcid
        {
            get
            {
                return _ppcid;
            }
            set
            {
                if (_ppcid != value)
                {
                    // Key lock: a tracked object that is not Added cannot take a new ppcid.
                    if ((ChangeTracker.ChangeTrackingEnabled && (ChangeTracker.State != ObjectState.Added)))
                    {
                        throw new InvalidOperationException("The property \'ppcid\' is part of the object\'s key and cannot be changed. " +
                                "Changes to key properties can only be made when the object is not being tracked" +
                                " or is in the Added state.");
                    }
                    _ppcid = value;
                    OnPropertyChanged("ppcid");
                }
            }
        }
        [DataMember()]
        public int ppcPFid1
        {
            get
            {
                return _ppcPFid1;
            }
            set
            {
                if (_ppcPFid1 != value)
                {
                    // The old value is passed to the tracker before the overwrite; the call is
                    // made whether or not tracking is enabled.
                    ChangeTracker.RecordOriginalValue("ppcPFid1", _ppcPFid1);
                    // As in the notepad link, a mismatching Id detaches the current Professional
                    // outside deserialization.
                    if ((!IsDeserializing 
                                && (Professional != null) 
                                && (Professional.Id != value)))
                    {
                        // Its fixup removes this link from the old principal's
                        // Professional2Professional collection and leaves ppcPFid1 untouched,
                        // because the new reference is null.
                        Professional = null;
                    }
                    _ppcPFid1 = value;
                    OnPropertyChanged("ppcPFid1");
                }
            }
        }
        [DataMember()]
        public int ppcPFid2
        {
            get
            {
                return _ppcPFid2;
            }
            set
            {
                if (_ppcPFid2 != value)
                {
                    // Mirrors ppcPFid1, but for the second reference and its key field.
                    ChangeTracker.RecordOriginalValue("ppcPFid2", _ppcPFid2);
                    if ((!IsDeserializing 
                                && (Professional1 != null) 
                                && (Professional1.Id != value)))
                    {
                        // Clearing Professional1 runs FixupProfessional1, which removes this link
                        // from the old principal's Professional2Professional1 collection.
                        Professional1 = null;
                    }
                    _ppcPFid2 = value;
                    OnPropertyChanged("ppcPFid2");
                }
            }
        }
        [DataMember()]
        public Professional Professional
        {
            get
            {
                return _professional;
            }
            set
            {
                // No Id check here, unlike the identifying relationship in Professional2Notepad,
                // because these Ids are not part of the key.
                if ((ReferenceEquals(_professional, value) == false))
                {
                    Professional previousValue = _professional;
                    // The field must be assigned before the fixup: the fixup's write to ppcPFid1
                    // compares against Professional.Id, and an older reference there would be
                    // nulled.
                    _professional = value;
                    FixupProfessional(previousValue);
                    OnNavigationPropertyChanged("Professional");
                }
            }
        }
        [DataMember()]
        public Professional Professional1
        {
            get
            {
                return _professional1;
            }
            set
            {
                if ((ReferenceEquals(_professional1, value) == false))
                {
                    Professional previousValue = _professional1;
                    // Same ordering rule as Professional, but for the second reference and its own
                    // collection.
                    _professional1 = value;
                    FixupProfessional1(previousValue);
                    OnNavigationPropertyChanged("Professional1");
                }
            }
        }
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are preserved; any other state becomes Modified on a scalar
            // change.
            if (((ChangeTracker.State != ObjectState.Added) 
                        && (ChangeTracker.State != ObjectState.Deleted)))
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if ((_propertyChanged != null))
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            // Raises the event only; the state is unchanged.
            if ((_propertyChanged != null))
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Forwards subscriptions to the private backing event.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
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
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
        [DataMember()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazily created and wired to HandleObjectStateChanging on first read.
                if ((_changeTracker == null))
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Detach from the old tracker before replacing it, then attach to the new one if
                // it is not null.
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
        /// <summary>
        /// When the tracker announces a move to Deleted, both references are cleared.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if ((e.NewState == ObjectState.Deleted))
            {
                ClearNavigationProperties();
            }
        }
        protected bool IsDeserializing { get; private set; }
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Suppresses fixups and key-driven detaching while members are assigned.
            IsDeserializing = true;
        }
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking starts only after every member is restored.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        protected virtual void ClearNavigationProperties()
        {
            // Each assignment runs its own fixup, removing this link from both principals'
            // collections and recording the old references.
            Professional = null;
            Professional1 = null;
        }
        private void FixupProfessional(Professional previousValue)
        {
            // Skipped during deserialization because both ends are restored from data.
            if (IsDeserializing)
            {
                return;
            }
            // Detach from the old principal's Professional2Professional collection if it is
            // present there.
            if ((previousValue != null 
                        && previousValue.Professional2Professional.Contains(this)))
            {
                previousValue.Professional2Professional.Remove(this);
            }
            if ((Professional != null))
            {
                if ((Professional.Professional2Professional.Contains(this) == false))
                {
                    Professional.Professional2Professional.Add(this);
                }
                // The key write flows through the ppcPFid1 setter. Example: ppcPFid1 3, attach a
                // Professional whose Id is 8: the setter records 3 as original, keeps the
                // reference because 8 matches, stores 8 and marks the object Modified.
                ppcPFid1 = Professional.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // An entry equal to the current reference means the change returned to the
                // original, so the entry is removed; otherwise the previous reference is recorded.
                if ((ChangeTracker.OriginalValues.ContainsKey("Professional") 
                            && (ChangeTracker.OriginalValues["Professional"] == Professional)))
                {
                    ChangeTracker.OriginalValues.Remove("Professional");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Professional", previousValue);
                }
                // The newly attached principal is made to track if it was not already.
                if (((Professional != null) 
                            && (Professional.ChangeTracker.ChangeTrackingEnabled == false)))
                {
                    Professional.StartTracking();
                }
            }
        }
        /// <summary>
        /// Mirrors FixupProfessional for the second reference, using the Professional2Professional1
        /// collection and ppcPFid2.
        /// </summary>
        private void FixupProfessional1(Professional previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if ((previousValue != null 
                        && previousValue.Professional2Professional1.Contains(this)))
            {
                previousValue.Professional2Professional1.Remove(this);
            }
            if ((Professional1 != null))
            {
                if ((Professional1.Professional2Professional1.Contains(this) == false))
                {
                    Professional1.Professional2Professional1.Add(this);
                }
                // The ppcPFid2 setter records the old Id and marks the object Modified only when
                // the Id actually differs.
                ppcPFid2 = Professional1.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the original Professional1 drops its entry; any other change
                // records the previous reference.
                if ((ChangeTracker.OriginalValues.ContainsKey("Professional1") 
                            && (ChangeTracker.OriginalValues["Professional1"] == Professional1)))
                {
                    ChangeTracker.OriginalValues.Remove("Professional1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Professional1", previousValue);
                }
                if (((Professional1 != null) 
                            && (Professional1.ChangeTracker.ChangeTrackingEnabled == false)))
                {
                    Professional1.StartTracking();
                }
            }
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Professional))]
    public class ProfessionalType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        /// <summary>
        /// Key of the type; locked while tracked unless the object is Added.
        /// </summary>
        private int _id;
        private string _name;
        private byte _inactive;
        private string _userDefText1;
        private string _userDefText2;
        private string _userDefText3;
        private string _userDefText4;
        private string _userDefText5;
        private string _userDefText6;
        private string _userDefText7;
        private string _userDefText8;
        private string _userDefDate1;
        private string _userDefDate2;
        private int _emailIndex;
        private bool _isDentist;
        /// <summary>
        /// Owned collection of professionals; created lazily and always wired to FixupProfessionals
        /// while it is held.
        /// </summary>
        private TrackableCollection<Professional> _professionals;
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
                    // Key lock: a tracked, non-Added type refuses a new Id.
                    if ((ChangeTracker.ChangeTrackingEnabled && (ChangeTracker.State != ObjectState.Added)))
                    {
                        throw new InvalidOperationException("The property \'Id\' is part of the object\'s key and cannot be changed. Change" +
                                "s to key properties can only be made when the object is not being tracked or i" +
                                "s in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        [DataMember()]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // String inequality compares text, so writing equal text is a no-op and causes no
                // state change.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        [DataMember()]
        public byte Inactive
        {
            get
            {
                return _inactive;
            }
            set
            {
                // Any change to this byte marks a tracked Unchanged object Modified, like every
                // scalar property here.
                if (_inactive != value)
                {
                    _inactive = value;
                    OnPropertyChanged("Inactive");
                }
            }
        }
        [DataMember()]
        public string UserDefText1
        {
            get
            {
                return _userDefText1;
            }
            set
            {
                if (_userDefText1 != value)
                {
                    _userDefText1 = value;
                    OnPropertyChanged("UserDefText1");
                }
            }
        }
        [DataMember()]
        public string UserDefText2
        {
            get
            {
                return _userDefText2;
            }
            set
            {
                if (_userDefText2 != value)
                {
                    _userDefText2 = value;
                    OnPropertyChanged("UserDefText2");
                }
            }
        }
        [DataMember()]
        public string UserDefText3
        {
            get
            {
                return _userDefText3;
            }
            set
            {
                if (_userDefText3 != value)
                {
                    _userDefText3 = value;
                    OnPropertyChanged("UserDefText3");
                }
            }
        }
        [DataMember()]
        public string UserDefText4
        {
            get
            {
                return _userDefText4;
            }
            set
            {
                if (_userDefText4 != value)
                {
                    _userDefText4 = value;
                    OnPropertyChanged("UserDefText4");
                }
            }
        }
        [DataMember()]
        public string UserDefText5
        {
            get
            {
                return _userDefText5;
            }
            set
            {
                if (_userDefText5 != value)
                {
                    _userDefText5 = value;
                    OnPropertyChanged("UserDefText5");
                }
            }
        }
        [DataMember()]
        public string UserDefText6
        {
            get
            {
                return _userDefText6;
            }
            set
            {
                if (_userDefText6 != value)
                {
                    _userDefText6 = value;
                    OnPropertyChanged("UserDefText6");
                }
            }
        }
        [DataMember()]
        public string UserDefText7
        {
            get
            {
                return _userDefText7;
            }
            set
            {
                if (_userDefText7 != value)
                {
                    _userDefText7 = value;
                    OnPropertyChanged("UserDefText7");
                }
            }
        }
        [DataMember()]
        public string UserDefText8
        {
            get
            {
                return _userDefText8;
            }
            set
            {
                if (_userDefText8 != value)
                {
                    _userDefText8 = value;
                    OnPropertyChanged("UserDefText8");
                }
            }
        }
        [DataMember()]
        public string UserDefDate1
        {
            get
            {
                return _userDefDate1;
            }
            set
            {
                if (_userDefDate1 != value)
                {
                    _userDefDate1 = value;
                    OnPropertyChanged("UserDefDate1");
                }
            }
        }
        [DataMember()]
        public string UserDefDate2
        {
            get
            {
                return _userDefDate2;
            }
            set
            {
                if (_userDefDate2 != value)
                {
                    _userDefDate2 = value;
                    OnPropertyChanged("UserDefDate2");
                }
            }
        }
        [DataMember()]
        public int EmailIndex
        {
            get
            {
                return _emailIndex;
            }
            set
            {
                if (_emailIndex != value)
                {
                    // Same scalar pattern: only a real change triggers state and notification
                    // updates.
                    _emailIndex = value;
                    OnPropertyChanged("EmailIndex");
                }
            }
        }
        [DataMember()]
        public bool IsDentist
        {
            get
            {
                return _isDentist;
            }
            set
            {
                if (_isDentist != value)
                {
                    // Same scalar pattern for the boolean flag.
                    _isDentist = value;
                    OnPropertyChanged("IsDentist");
                }
            }
        }
        [DataMember()]
        public TrackableCollection<Professional> Professionals
        {
            get
            {
                // Lazy creation attaches FixupProfessionals, so edits made through the getter
                // always sync back-references.
                if ((_professionals == null))
                {
                    _professionals = new TrackableCollection<Professional>();
                    _professionals.CollectionChanged += FixupProfessionals;
                }
                return _professionals;
            }
            set
            {
                if ((ReferenceEquals(_professionals, value) == false))
                {
                    // Whole-collection replacement is allowed only while tracking is off; under
                    // tracking, items must be added or removed one by one so each change passes
                    // through FixupProfessionals and is recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The old collection is unhooked so its later edits no longer touch this type.
                    if ((_professionals != null))
                    {
                        _professionals.CollectionChanged -= FixupProfessionals;
                    }
                    _professionals = value;
                    if ((_professionals != null))
                    {
                        _professionals.CollectionChanged += FixupProfessionals;
                    }
                    // A replaced collection raises PropertyChanged without changing the state.
                    OnNavigationPropertyChanged("Professionals");
                }
            }
        }
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // A new or deleted type keeps its state; otherwise a scalar change makes it Modified.
            if (((ChangeTracker.State != ObjectState.Added) 
                        && (ChangeTracker.State != ObjectState.Deleted)))
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if ((_propertyChanged != null))
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if ((_propertyChanged != null))
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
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
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
        [DataMember()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazily created and wired to HandleObjectStateChanging.
                if ((_changeTracker == null))
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unhook from the old tracker, swap, and rehook if the new value is not null.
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
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Deleting the type empties its collection of professionals.
            if ((e.NewState == ObjectState.Deleted))
            {
                ClearNavigationProperties();
            }
        }
        protected bool IsDeserializing { get; private set; }
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Keeps FixupProfessionals from touching the items while the collection is
            // deserialized.
            IsDeserializing = true;
        }
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking is enabled once the type and its collection are fully restored.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        protected virtual void ClearNavigationProperties()
        {
            // Items reach FixupProfessionals only insofar as the collection reports them in
            // OldItems.
            Professionals.Clear();
        }
        /// <summary>
        /// Keeps each professional's ProfessionalType in step with membership in this collection
        /// and, when tracking is on, records the additions and removals.
        /// </summary>
        private void FixupProfessionals(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Collection events raised during deserialization are ignored.
            if (IsDeserializing)
            {
                return;
            }
            if ((e.NewItems != null))
            {
                foreach (Professional addedItem in e.NewItems)
                {
                    // Sets the back-reference on each added item so both sides agree.
                    addedItem.ProfessionalType = this;
                    // Under tracking, an added item starts tracking if it was not already, and the
                    // addition is recorded against "Professionals".
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if ((addedItem.ChangeTracker.ChangeTrackingEnabled == false))
                        {
                            addedItem.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Professionals", addedItem);
                    }
                }
            }
            if ((e.OldItems != null))
            {
                foreach (Professional removedItem in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here. Example: if an
                    // item moves from type A to type B and B is assigned first, A's removal sees B
                    // and leaves it alone.
                    if (ReferenceEquals(removedItem.ProfessionalType, this))
                    {
                        removedItem.ProfessionalType = null;
                    }
                    // Removals are recorded only while this type is tracking.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Professionals", removedItem);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference=true)]
    public class RecallAppointment : Appointment, IObjectWithChangeTracker, INotifyPropertyChanged
    {
        /// <summary>
        /// Adds no references of its own; clearing on delete is left entirely to Appointment.
        /// </summary>
        protected override void ClearNavigationProperties()
        {
            base.ClearNavigationProperties();
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference=true)]
    public class RecallProcedure : Procedure, IObjectWithChangeTracker, INotifyPropertyChanged
    {
        /// <summary>
        /// Adds no references of its own; clearing on delete is left entirely to Procedure.
        /// </summary>
        protected override void ClearNavigationProperties()
        {
            base.ClearNavigationProperties();
        }
    }
}
