using String = System.String;
using INotifyPropertyChanged = System.ComponentModel.INotifyPropertyChanged;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using PropertyChangedEventHandler = System.ComponentModel.PropertyChangedEventHandler;
using NotifyCollectionChangedEventArgs = System.Collections.Specialized.NotifyCollectionChangedEventArgs;
using DataContractAttribute = System.Runtime.Serialization.DataContractAttribute;
using DataMemberAttribute = System.Runtime.Serialization.DataMemberAttribute;
using EdmEntityTypeAttribute = System.Data.Objects.DataClasses.EdmEntityTypeAttribute;

namespace Dorvolor.DataTypes.DataModel {

    #region InsurancePlan

    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Employer))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Insurance))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(ResponsibleParty2Insurance))]
    [DataContractAttribute(IsReference=true)]
    public partial class InsurancePlan : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMemberAttribute()]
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
                        throw new System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        [DataMemberAttribute()]
        public System.DateTimeOffset EntryDate
        {
            get
            {
                return _entryDate;
            }
            set
            {
                if (_entryDate != value)
                {
                    _entryDate = value;
                    OnPropertyChanged("EntryDate");
                }
            }
        }
        private System.DateTimeOffset _entryDate;
    
        [DataMemberAttribute()]
        public int EntryOperator
        {
            get
            {
                return _entryOperator;
            }
            set
            {
                if (_entryOperator != value)
                {
                    _entryOperator = value;
                    OnPropertyChanged("EntryOperator");
                }
            }
        }
        private int _entryOperator;
    
        [DataMemberAttribute()]
        public int? InsuranceId
        {
            get
            {
                return _insuranceId;
            }
            set
            {
                if (_insuranceId != value)
                {
                    ChangeTracker.RecordOriginalValue("InsuranceId", _insuranceId);
                    if (!IsDeserializing)
                    {
                        if (this.Insurance != null && this.Insurance.Id != value)
                        {
                            this.Insurance = null;
                        }
                    }
                    _insuranceId = value;
                    OnPropertyChanged("InsuranceId");
                }
            }
        }
        private int? _insuranceId;
    
        [DataMemberAttribute()]
        public int? EmployerId
        {
            get
            {
                return _employerId;
            }
            set
            {
                if (_employerId != value)
                {
                    ChangeTracker.RecordOriginalValue("EmployerId", _employerId);
                    if (!IsDeserializing)
                    {
                        if (this.Employer != null && this.Employer.Id != value)
                        {
                            this.Employer = null;
                        }
                    }
                    _employerId = value;
                    OnPropertyChanged("EmployerId");
                }
            }
        }
        private int? _employerId;
    
        [DataMemberAttribute()]
        public bool IsInactive
        {
            get
            {
                return _isInactive;
            }
            set
            {
                if (_isInactive != value)
                {
                    _isInactive = value;
                    OnPropertyChanged("IsInactive");
                }
            }
        }
        private bool _isInactive;
    
        [DataMemberAttribute()]
        public string PolicyNumber
        {
            get
            {
                return _policyNumber;
            }
            set
            {
                if (_policyNumber != value)
                {
                    _policyNumber = value;
                    OnPropertyChanged("PolicyNumber");
                }
            }
        }
        private string _policyNumber;
    
        [DataMemberAttribute()]
        public decimal PolicyMaximum
        {
            get
            {
                return _policyMaximum;
            }
            set
            {
                if (_policyMaximum != value)
                {
                    _policyMaximum = value;
                    OnPropertyChanged("PolicyMaximum");
                }
            }
        }
        private decimal _policyMaximum;
    
        [DataMemberAttribute()]
        public string GroupNumber
        {
            get
            {
                return _groupNumber;
            }
            set
            {
                if (_groupNumber != value)
                {
                    _groupNumber = value;
                    OnPropertyChanged("GroupNumber");
                }
            }
        }
        private string _groupNumber;
    
        [DataMemberAttribute()]
        public string GroupName
        {
            get
            {
                return _groupName;
            }
            set
            {
                if (_groupName != value)
                {
                    _groupName = value;
                    OnPropertyChanged("GroupName");
                }
            }
        }
        private string _groupName;
    
        [DataMemberAttribute()]
        public string CustomLabel1
        {
            get
            {
                return _customLabel1;
            }
            set
            {
                if (_customLabel1 != value)
                {
                    _customLabel1 = value;
                    OnPropertyChanged("CustomLabel1");
                }
            }
        }
        private string _customLabel1;
    
        [DataMemberAttribute()]
        public string CustomData1
        {
            get
            {
                return _customData1;
            }
            set
            {
                if (_customData1 != value)
                {
                    _customData1 = value;
                    OnPropertyChanged("CustomData1");
                }
            }
        }
        private string _customData1;
    
        [DataMemberAttribute()]
        public string CustomLabel2
        {
            get
            {
                return _customLabel2;
            }
            set
            {
                if (_customLabel2 != value)
                {
                    _customLabel2 = value;
                    OnPropertyChanged("CustomLabel2");
                }
            }
        }
        private string _customLabel2;
    
        [DataMemberAttribute()]
        public string CustomData2
        {
            get
            {
                return _customData2;
            }
            set
            {
                if (_customData2 != value)
                {
                    _customData2 = value;
                    OnPropertyChanged("CustomData2");
                }
            }
        }
        private string _customData2;
    
        [DataMemberAttribute()]
        public string CustomLabel3
        {
            get
            {
                return _customLabel3;
            }
            set
            {
                if (_customLabel3 != value)
                {
                    _customLabel3 = value;
                    OnPropertyChanged("CustomLabel3");
                }
            }
        }
        private string _customLabel3;
    
        [DataMemberAttribute()]
        public string CustomData3
        {
            get
            {
                return _customData3;
            }
            set
            {
                if (_customData3 != value)
                {
                    _customData3 = value;
                    OnPropertyChanged("CustomData3");
                }
            }
        }
        private string _customData3;
    
        [DataMemberAttribute()]
        public string CustomLabel4
        {
            get
            {
                return _customLabel4;
            }
            set
            {
                if (_customLabel4 != value)
                {
                    _customLabel4 = value;
                    OnPropertyChanged("CustomLabel4");
                }
            }
        }
        private string _customLabel4;
    
        [DataMemberAttribute()]
        public string CustomData4
        {
            get
            {
                return _customData4;
            }
            set
            {
                if (_customData4 != value)
                {
                    _customData4 = value;
                    OnPropertyChanged("CustomData4");
                }
            }
        }
        private string _customData4;
    
        [DataMemberAttribute()]
        public string CustomLabel5
        {
            get
            {
                return _customLabel5;
            }
            set
            {
                if (_customLabel5 != value)
                {
                    _customLabel5 = value;
                    OnPropertyChanged("CustomLabel5");
                }
            }
        }
        private string _customLabel5;
    
        [DataMemberAttribute()]
        public string CustomData5
        {
            get
            {
                return _customData5;
            }
            set
            {
                if (_customData5 != value)
                {
                    _customData5 = value;
                    OnPropertyChanged("CustomData5");
                }
            }
        }
        private string _customData5;

        #endregion
        #region Navigation Properties
    
        [DataMemberAttribute()]
        public Insurance Insurance
        {
            get
            {
                return _insurance;
            }
            set
            {
                if (!ReferenceEquals(_insurance, value))
                {
                    var previousValue = _insurance;
                    _insurance = value;
                    FixupInsurance(previousValue);
                    OnNavigationPropertyChanged("Insurance");
                }
            }
        }
        private Insurance _insurance;
    
        [DataMemberAttribute()]
        public Employer Employer
        {
            get
            {
                return _employer;
            }
            set
            {
                if (!ReferenceEquals(_employer, value))
                {
                    var previousValue = _employer;
                    _employer = value;
                    FixupEmployer(previousValue);
                    OnNavigationPropertyChanged("Employer");
                }
            }
        }
        private Employer _employer;
    
        [DataMemberAttribute()]
        public TrackableCollection<ResponsibleParty2Insurance> ResParty2Insurance
        {
            get
            {
                if (_resParty2Insurance == null)
                {
                    _resParty2Insurance = new TrackableCollection<ResponsibleParty2Insurance>();
                    _resParty2Insurance.CollectionChanged += FixupResParty2Insurance;
                }
                return _resParty2Insurance;
            }
            set
            {
                if (!ReferenceEquals(_resParty2Insurance, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_resParty2Insurance != null)
                    {
                        _resParty2Insurance.CollectionChanged -= FixupResParty2Insurance;
                    }
                    _resParty2Insurance = value;
                    if (_resParty2Insurance != null)
                    {
                        _resParty2Insurance.CollectionChanged += FixupResParty2Insurance;
                    }
                    OnNavigationPropertyChanged("ResParty2Insurance");
                }
            }
        }
        private TrackableCollection<ResponsibleParty2Insurance> _resParty2Insurance;

        #endregion
        #region ChangeTracking
    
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
        #endregion
        #region INotifyPropertyChanged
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
        #region ObjectStateChangingEventHandling
    
        private global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker _changeTracker;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null) 
                {
                    _changeTracker = new global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                if(_changeTracker != null) {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }

                _changeTracker = value;

                if(_changeTracker != null) {
                     _changeTracker.ObjectStateChanging += HandleObjectStateChanging;   
                }
            }
        }
    
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion
        #region Serialization&Deserialization
        
        protected bool IsDeserializing { get; private set; }
        
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        #endregion

        protected virtual void ClearNavigationProperties()
        {
            this.Insurance = null;
            this.Employer = null;
            ResParty2Insurance.Clear();
        }

        #endregion

        #region Association Fixup
    
        private void FixupInsurance(Insurance previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null 
                && (previousValue.InsurancePlans.Contains(this)))
            {
                previousValue.InsurancePlans.Remove(this);
            }
    
            if (this.Insurance != null)
            {
                if (!this.Insurance.InsurancePlans.Contains(this))
                {
                    this.Insurance.InsurancePlans.Add(this);
                }
                InsuranceId = this.Insurance.Id;
            }
            else if (!skipKeys)
            {
                InsuranceId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Insurance")
                    && (ChangeTracker.OriginalValues["Insurance"] == this.Insurance))
                {
                    ChangeTracker.OriginalValues.Remove("Insurance");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Insurance", previousValue);
                }
                if (this.Insurance != null && !this.Insurance.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.Insurance.StartTracking();
                }
            }
        }
    
        private void FixupEmployer(Employer previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null 
                && (previousValue.InsurancePlans.Contains(this)))
            {
                previousValue.InsurancePlans.Remove(this);
            }
    
            if (this.Employer != null)
            {
                if (!this.Employer.InsurancePlans.Contains(this))
                {
                    this.Employer.InsurancePlans.Add(this);
                }
                EmployerId = this.Employer.Id;
            }
            else if (!skipKeys)
            {
                EmployerId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Employer")
                    && (ChangeTracker.OriginalValues["Employer"] == this.Employer))
                {
                    ChangeTracker.OriginalValues.Remove("Employer");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Employer", previousValue);
                }
                if (this.Employer != null && !this.Employer.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.Employer.StartTracking();
                }
            }
        }
    
        private void FixupResParty2Insurance(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ResponsibleParty2Insurance item in e.NewItems)
                {
                    item.InsurancePlan = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ResParty2Insurance", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ResponsibleParty2Insurance item in e.OldItems)
                {
                    if (ReferenceEquals(item.InsurancePlan, this))
                    {
                        item.InsurancePlan = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ResParty2Insurance", item);
                    }
                }
            }
        }

        #endregion

    }

    #endregion

    #region InsuranceSubscriber

    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(ResponsibleParty2Insurance))]
    [DataContractAttribute(IsReference=true)]
    public partial class InsuranceSubscriber : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMemberAttribute()]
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
                        throw new System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        [DataMemberAttribute()]
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }
        private string _title;
    
        [DataMemberAttribute()]
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                if (_firstName != value)
                {
                    _firstName = value;
                    OnPropertyChanged("FirstName");
                }
            }
        }
        private string _firstName;
    
        [DataMemberAttribute()]
        public string MiddleInitial
        {
            get
            {
                return _middleInitial;
            }
            set
            {
                if (_middleInitial != value)
                {
                    _middleInitial = value;
                    OnPropertyChanged("MiddleInitial");
                }
            }
        }
        private string _middleInitial;
    
        [DataMemberAttribute()]
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    OnPropertyChanged("LastName");
                }
            }
        }
        private string _lastName;
    
        [DataMemberAttribute()]
        public System.DateTime? Birthdate
        {
            get
            {
                return _birthdate;
            }
            set
            {
                if (_birthdate != value)
                {
                    _birthdate = value;
                    OnPropertyChanged("Birthdate");
                }
            }
        }
        private System.DateTime? _birthdate;
    
        [DataMemberAttribute()]
        public string SubscriberId
        {
            get
            {
                return _subscriberId;
            }
            set
            {
                if (_subscriberId != value)
                {
                    _subscriberId = value;
                    OnPropertyChanged("SubscriberId");
                }
            }
        }
        private string _subscriberId;
    
        [DataMemberAttribute()]
        public string Gender
        {
            get
            {
                return _gender;
            }
            set
            {
                if (_gender != value)
                {
                    _gender = value;
                    OnPropertyChanged("Gender");
                }
            }
        }
        private string _gender;

        #endregion
        #region Navigation Properties
    
        [DataMemberAttribute()]
        public TrackableCollection<ResponsibleParty2Insurance> ResParty2Insurance
        {
            get
            {
                if (_resParty2Insurance == null)
                {
                    _resParty2Insurance = new TrackableCollection<ResponsibleParty2Insurance>();
                    _resParty2Insurance.CollectionChanged += FixupResParty2Insurance;
                }
                return _resParty2Insurance;
            }
            set
            {
                if (!ReferenceEquals(_resParty2Insurance, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_resParty2Insurance != null)
                    {
                        _resParty2Insurance.CollectionChanged -= FixupResParty2Insurance;
                    }
                    _resParty2Insurance = value;
                    if (_resParty2Insurance != null)
                    {
                        _resParty2Insurance.CollectionChanged += FixupResParty2Insurance;
                    }
                    OnNavigationPropertyChanged("ResParty2Insurance");
                }
            }
        }
        private TrackableCollection<ResponsibleParty2Insurance> _resParty2Insurance;

        #endregion
        #region ChangeTracking
    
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
        #endregion
        #region INotifyPropertyChanged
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
        #region ObjectStateChangingEventHandling
    
        private global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker _changeTracker;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null) 
                {
                    _changeTracker = new global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                if(_changeTracker != null) {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }

                _changeTracker = value;

                if(_changeTracker != null) {
                     _changeTracker.ObjectStateChanging += HandleObjectStateChanging;   
                }
            }
        }
    
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion
        #region Serialization&Deserialization
        
        protected bool IsDeserializing { get; private set; }
        
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        #endregion

        protected virtual void ClearNavigationProperties()
        {
            ResParty2Insurance.Clear();
        }

        #endregion

        #region Association Fixup
    
        private void FixupResParty2Insurance(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ResponsibleParty2Insurance item in e.NewItems)
                {
                    item.InsuranceSubscriber = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ResParty2Insurance", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ResponsibleParty2Insurance item in e.OldItems)
                {
                    if (ReferenceEquals(item.InsuranceSubscriber, this))
                    {
                        item.InsuranceSubscriber = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ResParty2Insurance", item);
                    }
                }
            }
        }

        #endregion

    }

    #endregion

}
