using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Dorvolor.DataTypes.DataTypesCore;

namespace Dorvolor.DataTypes.DataModel 
{
    [KnownType(typeof(PatientRewardTracking))]
    [KnownType(typeof(OnlineFormsAnswer))]
    [KnownType(typeof(PatientModel))]
    [KnownType(typeof(OnlineForm))]
    [KnownType(typeof(OnlineFormsDocument))]
    [DataContract(IsReference=true)]
    public partial class OnlineFormsName : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        /// <summary>
        /// Form template that OnlineForm rows reference through onOMid. Only OnlineForms is kept in
        /// step with the forms' own link. The tracker is created on first use and re-hooked when
        /// replaced, so deletion still clears the collections.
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
            // Deleting a template empties its collections. Through FixupOnlineForms, this sets
            // each form's OnlineFormsName and onOMid to null.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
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
                    // The key may change only while the object is untracked or still Added.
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
        public string OnlineType
        {
            get
            {
                return _onlineType;
            }
            set
            {
                if (_onlineType != value)
                {
                    _onlineType = value;
                    OnPropertyChanged("OnlineType");
                }
            }
        }
        private string _onlineType;
    
        [DataMember]
        public string OnlineName
        {
            get
            {
                return _onlineName;
            }
            set
            {
                if (_onlineName != value)
                {
                    _onlineName = value;
                    OnPropertyChanged("OnlineName");
                }
            }
        }
        private string _onlineName;
    
        [DataMember]
        public Nullable<int> OrderCounter
        {
            get
            {
                return _orderCounter;
            }
            set
            {
                if (_orderCounter != value)
                {
                    _orderCounter = value;
                    OnPropertyChanged("OrderCounter");
                }
            }
        }
        private Nullable<int> _orderCounter;
    
        [DataMember]
        public string ProductCode
        {
            get
            {
                return _productCode;
            }
            set
            {
                if (_productCode != value)
                {
                    _productCode = value;
                    OnPropertyChanged("ProductCode");
                }
            }
        }
        private string _productCode;
    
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
        public System.DateTime ImportDate
        {
            get
            {
                return _importDate;
            }
            set
            {
                if (_importDate != value)
                {
                    _importDate = value;
                    OnPropertyChanged("ImportDate");
                }
            }
        }
        private System.DateTime _importDate;
        /// <summary>
        /// As an auto-property, Exam raises no PropertyChanged and does not mark the object
        /// Modified, so a change here is not recorded as an edit.
        /// </summary>
        [DataMember]
        public byte[] Exam { get; set; }
        /// <summary>
        /// Like Exam, REWARD1 bypasses PropertyChanged and the Modified state.
        /// </summary>
        [DataMember]
        public int REWARD1 { get; set; } 
        #endregion
    
        #region Navigation Properties
    
        [DataMember]
        public TrackableCollection<OnlineForm> OnlineForms
        {
            get
            {
                // The collection is created on first read with its fixup handler attached, so
                // OnlineForms is never null when read.
                if (_onlineForms == null)
                {
                    _onlineForms = new TrackableCollection<OnlineForm>();
                    _onlineForms.CollectionChanged += FixupOnlineForms;
                }
                return _onlineForms;
            }
            set
            {
                if (!ReferenceEquals(_onlineForms, value))
                {
                    // Replacing the collection is refused while tracking is on. The handler moves
                    // to the new instance so only the current collection drives fixup.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_onlineForms != null)
                    {
                        _onlineForms.CollectionChanged -= FixupOnlineForms;
                    }
                    _onlineForms = value;
                    if (_onlineForms != null)
                    {
                        _onlineForms.CollectionChanged += FixupOnlineForms;
                    }
                    OnNavigationPropertyChanged("OnlineForms");
                }
            }
        }
        private TrackableCollection<OnlineForm> _onlineForms;
    
        /// <summary>
        /// This has no backing field or handler. It stays null until assigned, and adding or
        /// removing items runs no fixup and records nothing.
        /// </summary>
        [DataMember]
        public TrackableCollection<OnlineFormsAnswer> OnlineFormsAnswers
        {
            get;
            set;
        }
    
        [DataMember]
        public TrackableCollection<OnlineFormsDocument> OnlineFormsDocuments
        {
            get;
            set;
        }

        #endregion
    
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted objects keep their state; any other state becomes Modified.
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
    
        #region INotifyPropertyChanged Members
    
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

        #endregion
    
        #region Association Fixup
    
        private void FixupOnlineForms(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (OnlineForm item in e.NewItems)
                {
                    // Setting the form's link runs its FixupOnlineFormsName. That finds the form
                    // already in this collection, so it is not added twice, and sets the form's
                    // onOMid to this Id.
                    item.OnlineFormsName = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OnlineForms", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (OnlineForm item in e.OldItems)
                {
                    // A removed form is unlinked only if it still points here. A form already
                    // moved to another template keeps its new link.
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
    
        protected virtual void ClearNavigationProperties()
        {
            // OnlineForms always returns a collection, but the two auto-property collections may
            // be null, hence the checks.
            OnlineForms.Clear();
            if (OnlineFormsAnswers != null)
            {
                OnlineFormsAnswers.Clear();
            }
            if (OnlineFormsDocuments != null)
            {
                OnlineFormsDocuments.Clear();
            }
        }

        #endregion
    }
}
