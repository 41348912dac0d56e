namespace Dorvolor.DataTypes.DataModel {
    
    
    /// <summary>
    /// There are no comments for FindingsResponse in the schema.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(FindingsCategory))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(FindingsDetail))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class FindingsResponse : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged {
        private int _id;
        private string _response;
        private global::System.Nullable<int> _categoryId;
        private global::System.Nullable<int> _dataFrameId;
        private string _laymensResponse;
        private global::System.Nullable<int> _sortOrder;
        private global::System.Nullable<int> _rsADid;
        private global::System.Nullable<byte> _rsInactive;
        private global::System.Nullable<byte> _rsTyped;
        private FindingsCategory _category;
        private TrackableCollection<FindingsDetail> _details;
        #region Primitive Properties
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return _id;
            }
            set {
                if ((_id != value)) {
                    if ((ChangeTracker.ChangeTrackingEnabled && (ChangeTracker.State != ObjectState.Added))) {
                        throw new global::System.InvalidOperationException("The property \'Id\' is part of the object\'s key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// There are no comments for Response in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Response {
            get {
                return _response;
            }
            set {
                if ((_response != value)) {
                    _response = value;
                    OnPropertyChanged("Response");
                }
            }
        }
        /// <summary>
        /// There are no comments for CategoryId in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> CategoryId {
            get {
                return _categoryId;
            }
            set {
                if ((_categoryId != value)) {
                    ChangeTracker.RecordOriginalValue("CategoryId", _categoryId);
                    if (((IsDeserializing == false) 
                                && (this.Category != null))) {
                        if ((this.Category.Id != value)) {
                            this.Category = null;
                        }
                    }
                    _categoryId = value;
                    OnPropertyChanged("CategoryId");
                }
            }
        }
        /// <summary>
        /// There are no comments for DataFrameId in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> DataFrameId {
            get {
                return _dataFrameId;
            }
            set {
                if ((_dataFrameId != value)) {
                    _dataFrameId = value;
                    OnPropertyChanged("DataFrameId");
                }
            }
        }
        /// <summary>
        /// There are no comments for LaymensResponse in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LaymensResponse {
            get {
                return _laymensResponse;
            }
            set {
                if ((_laymensResponse != value)) {
                    _laymensResponse = value;
                    OnPropertyChanged("LaymensResponse");
                }
            }
        }
        /// <summary>
        /// There are no comments for SortOrder in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SortOrder {
            get {
                return _sortOrder;
            }
            set {
                if ((_sortOrder != value)) {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> rsADid {
            get {
                return _rsADid;
            }
            set {
                if ((_rsADid != value)) {
                    _rsADid = value;
                    OnPropertyChanged("rsADid");
                }
            }
        }
        /// <summary>
        /// There are no comments for rsInactive in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<byte> rsInactive {
            get {
                return _rsInactive;
            }
            set {
                if ((_rsInactive != value)) {
                    _rsInactive = value;
                    OnPropertyChanged("rsInactive");
                }
            }
        }
        /// <summary>
        /// There are no comments for rsTyped in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<byte> rsTyped {
            get {
                return _rsTyped;
            }
            set {
                if ((_rsTyped != value)) {
                    _rsTyped = value;
                    OnPropertyChanged("rsTyped");
                }
            }
        }
        #endregion
        #region Navigation Properties
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public FindingsCategory Category {
            get {
                return _category;
            }
            set {
                if ((object.ReferenceEquals(_category, value) != true)) {
                    var previousValue = _category;
                    _category = value;
                    FixupCategory(previousValue, false);
                    OnNavigationPropertyChanged("Category");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<FindingsDetail> Details {
            get {
                if ((_details == null)) {
                    _details = new TrackableCollection<FindingsDetail>();
                    _details.CollectionChanged += FixupDetails;
                }
                return _details;
            }
            set {
                if ((object.ReferenceEquals(_details, value) != true)) {
                    if ((ChangeTracker.ChangeTrackingEnabled == true)) {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if ((_details != null)) {
                        _details.CollectionChanged -= FixupDetails;
                    }
                    _details = value;
                    if ((_details != null)) {
                        _details.CollectionChanged += FixupDetails;
                    }
                    OnNavigationPropertyChanged("Details");
                }
            }
        }
        #endregion
        #region ChangeTracking
        
        protected virtual void OnPropertyChanged(string propertyName) {
            if (((ChangeTracker.State != ObjectState.Added) 
                        && (ChangeTracker.State != ObjectState.Deleted))) {
                ChangeTracker.State = ObjectState.Modified;
            }
            var propertyChanged = _propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        protected virtual void OnNavigationPropertyChanged(string propertyName) {
            var propertyChanged = _propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        // This is a private event - it is only listened to and fired locally
        // The event is exposed via a public event and custom event accessors
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        
        // Explicit event accessors to prevent the compiler from generating a public event when generating the partial class method stubs
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                _propertyChanged += value;
            }
            remove {
                _propertyChanged -= value;
            }
        }
        private ObjectChangeTracker _changeTracker;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker {
            get {
                if ((_changeTracker == null)) {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set {
                if ((_changeTracker != null)) {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if ((_changeTracker != null)) {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e) {
            if ((e.NewState == ObjectState.Deleted)) {
                ClearNavigationProperties();
            }
        }
        protected bool IsDeserializing {
            get;
            private set;
        }
        [global::System.Runtime.Serialization.OnDeserializing()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context) {
            IsDeserializing = true;
        }
        [global::System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context) {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        protected virtual void ClearNavigationProperties() {
            Category = null;
            Details.Clear();
        }
        #endregion
        #region Association Fixup
        
        private void FixupCategory(FindingsCategory previousValue, bool skipKeys = false) {
            if (IsDeserializing) {
                return;
            }
            if ((previousValue != null)) {
                if (previousValue.Responses.Contains(this)) {
                    previousValue.Responses.Remove(this);
                }
            }
            if ((Category != null)) {
                if ((Category.Responses.Contains(this) != true)) {
                    Category.Responses.Add(this);
                }
                CategoryId = Category.Id;
            }
            else{
                if ((skipKeys == false)) {
                    CategoryId = null;
                }
            }
            if ((ChangeTracker.ChangeTrackingEnabled == true)) {
                if ((ChangeTracker.OriginalValues.ContainsKey("Category") 
                            && (ChangeTracker.OriginalValues["Category"] == Category))) {
                    ChangeTracker.OriginalValues.Remove("Category");
                }
                else {
                    ChangeTracker.RecordOriginalValue("Category", previousValue);
                }
                if (((Category != null) 
                            && (Category.ChangeTracker.ChangeTrackingEnabled == false))) {
                    Category.StartTracking();
                }
            }
        }
        
        private void FixupDetails(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            if (IsDeserializing) {
                return;
            }
            if ((e.NewItems != null)) {
                foreach (FindingsDetail item in e.NewItems) {
                    item.Response = this;
                    if ((ChangeTracker.ChangeTrackingEnabled == true)) {
                        if ((item.ChangeTracker.ChangeTrackingEnabled == false)) {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Details", item);
                    }
                }
            }
            if ((e.OldItems != null)) {
                foreach (FindingsDetail item in e.OldItems) {
                    if (object.ReferenceEquals(item.Response, this)) {
                        item.Response = null;
                    }
                    if ((ChangeTracker.ChangeTrackingEnabled == true)) {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Details", item);
                    }
                }
            }
        }
        #endregion
    }
}
namespace Dorvolor.DataTypes.DataModel {
    
    
    /// <summary>
    /// There are no comments for FormType in the schema.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(EdgeReport))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class FormType : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged {
        private int _id;
        private string _description;
        private int _defaultReportId;
        private EdgeReport _defaultReport;
        private TrackableCollection<EdgeReport> _reports;
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return _id;
            }
            set {
                if ((_id != value)) {
                    if ((ChangeTracker.ChangeTrackingEnabled && (ChangeTracker.State != ObjectState.Added))) {
                        throw new global::System.InvalidOperationException("The property \'Id\' is part of the object\'s key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return _description;
            }
            set {
                if ((_description != value)) {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        /// <summary>
        /// There are no comments for DefaultReportId in the schema.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DefaultReportId {
            get {
                return _defaultReportId;
            }
            set {
                if ((_defaultReportId != value)) {
                    ChangeTracker.RecordOriginalValue("DefaultReportId", _defaultReportId);
                    if (((IsDeserializing == false) 
                                && (this.DefaultReport != null))) {
                        if ((this.DefaultReport.Id != value)) {
                            this.DefaultReport = null;
                        }
                    }
                    _defaultReportId = value;
                    OnPropertyChanged("DefaultReportId");
                }
            }
        }
        #endregion
        #region Navigation Properties
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public EdgeReport DefaultReport {
            get {
                return _defaultReport;
            }
            set {
                if ((object.ReferenceEquals(_defaultReport, value) != true)) {
                    var previousValue = _defaultReport;
                    _defaultReport = value;
                    FixupDefaultReport(previousValue);
                    OnNavigationPropertyChanged("DefaultReport");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<EdgeReport> Reports {
            get {
                if ((_reports == null)) {
                    _reports = new TrackableCollection<EdgeReport>();
                    _reports.CollectionChanged += FixupReports;
                }
                return _reports;
            }
            set {
                if ((object.ReferenceEquals(_reports, value) != true)) {
                    if ((ChangeTracker.ChangeTrackingEnabled == true)) {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if ((_reports != null)) {
                        _reports.CollectionChanged -= FixupReports;
                    }
                    _reports = value;
                    if ((_reports != null)) {
                        _reports.CollectionChanged += FixupReports;
                    }
                    OnNavigationPropertyChanged("Reports");
                }
            }
        }
        #endregion
        #region ChangeTracking
        
        protected virtual void OnPropertyChanged(string propertyName) {
            if (((ChangeTracker.State != ObjectState.Added) 
                        && (ChangeTracker.State != ObjectState.Deleted))) {
                ChangeTracker.State = ObjectState.Modified;
            }
            var propertyChanged = _propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        protected virtual void OnNavigationPropertyChanged(string propertyName) {
            var propertyChanged = _propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        // This is a private event - it is only listened to and fired locally
        // The event is exposed via a public event and custom event accessors
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        
        // Explicit event accessors to prevent the compiler from generating a public event when generating the partial class method stubs
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                _propertyChanged += value;
            }
            remove {
                _propertyChanged -= value;
            }
        }
        private ObjectChangeTracker _changeTracker;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker {
            get {
                if ((_changeTracker == null)) {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set {
                if ((_changeTracker != null)) {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if ((_changeTracker != null)) {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e) {
            if ((e.NewState == ObjectState.Deleted)) {
                ClearNavigationProperties();
            }
        }
        protected bool IsDeserializing {
            get;
            private set;
        }
        [global::System.Runtime.Serialization.OnDeserializing()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context) {
            IsDeserializing = true;
        }
        [global::System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context) {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        protected virtual void ClearNavigationProperties() {
            DefaultReport = null;
            Reports.Clear();
        }
        #endregion
        #region Association Fixup
        
        private void FixupDefaultReport(EdgeReport previousValue) {
            if (IsDeserializing) {
                return;
            }
            if ((previousValue != null)) {
                if (previousValue.FormTypes.Contains(this)) {
                    previousValue.FormTypes.Remove(this);
                }
            }
            if ((DefaultReport != null)) {
                if ((DefaultReport.FormTypes.Contains(this) != true)) {
                    DefaultReport.FormTypes.Add(this);
                }
                DefaultReportId = DefaultReport.Id;
            }
            if ((ChangeTracker.ChangeTrackingEnabled == true)) {
                if ((ChangeTracker.OriginalValues.ContainsKey("DefaultReport") 
                            && (ChangeTracker.OriginalValues["DefaultReport"] == DefaultReport))) {
                    ChangeTracker.OriginalValues.Remove("DefaultReport");
                }
                else {
                    ChangeTracker.RecordOriginalValue("DefaultReport", previousValue);
                }
                if (((DefaultReport != null) 
                            && (DefaultReport.ChangeTracker.ChangeTrackingEnabled == false))) {
                    DefaultReport.StartTracking();
                }
            }
        }
        
        private void FixupReports(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            if (IsDeserializing) {
                return;
            }
            if ((e.NewItems != null)) {
                foreach (EdgeReport item in e.NewItems) {
                    item.FormType = this;
                    if ((ChangeTracker.ChangeTrackingEnabled == true)) {
                        if ((item.ChangeTracker.ChangeTrackingEnabled == false)) {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Reports", item);
                    }
                }
            }
            if ((e.OldItems != null)) {
                foreach (EdgeReport item in e.OldItems) {
                    if (object.ReferenceEquals(item.FormType, this)) {
                        item.FormType = null;
                    }
                    if ((ChangeTracker.ChangeTrackingEnabled == true)) {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Reports", item);
                    }
                }
            }
        }
        #endregion
    }
}
