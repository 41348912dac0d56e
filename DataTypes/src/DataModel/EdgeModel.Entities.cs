//------------------------------------------------------------------------------
// Self-tracking entities of the EdgeEntities model (EdgeModel.Context.cs) that the other entity files use.
//------------------------------------------------------------------------------

namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [DataContract(IsReference = true)]
    public partial class AppliedTemplateClassification : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class AutoReceiptDetailModel : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public AutoReceiptModel AutoReceipt
        {
            get { return _autoReceipt; }
            set
            {
                if (!ReferenceEquals(_autoReceipt, value))
                {
                    var previousValue = _autoReceipt;
                    _autoReceipt = value;
                    FixupAutoReceipt(previousValue);
                    OnNavigationPropertyChanged("AutoReceipt");
                }
            }
        }
        private AutoReceiptModel _autoReceipt;

        [DataMember]
        public TrackableCollection<Transaction> Tranzactions
        {
            get
            {
                if (_tranzactions == null)
                {
                    _tranzactions = new TrackableCollection<Transaction>();
                    _tranzactions.CollectionChanged += FixupTranzactions;
                }
                return _tranzactions;
            }
            set
            {
                if (!ReferenceEquals(_tranzactions, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged -= FixupTranzactions;
                    }
                    _tranzactions = value;
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged += FixupTranzactions;
                    }
                    OnNavigationPropertyChanged("Tranzactions");
                }
            }
        }
        private TrackableCollection<Transaction> _tranzactions;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            AutoReceipt = null;
            Tranzactions.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupAutoReceipt(AutoReceiptModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.AutoReceiptDetails.Contains(this))
            {
                previousValue.AutoReceiptDetails.Remove(this);
            }

            if (AutoReceipt != null)
            {
                if (!AutoReceipt.AutoReceiptDetails.Contains(this))
                {
                    AutoReceipt.AutoReceiptDetails.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("AutoReceipt")
                    && (ChangeTracker.OriginalValues["AutoReceipt"] == AutoReceipt))
                {
                    ChangeTracker.OriginalValues.Remove("AutoReceipt");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("AutoReceipt", previousValue);
                }
                if (AutoReceipt != null && !AutoReceipt.ChangeTracker.ChangeTrackingEnabled)
                {
                    AutoReceipt.StartTracking();
                }
            }
        }

        private void FixupTranzactions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Transaction item in e.NewItems)
                {
                    item.AutoReceiptDetail = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Tranzactions", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Transaction item in e.OldItems)
                {
                    if (ReferenceEquals(item.AutoReceiptDetail, this))
                    {
                        item.AutoReceiptDetail = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class BaseAddress : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<PaymentOnFile> PaymentsOnFile
        {
            get
            {
                if (_paymentsOnFile == null)
                {
                    _paymentsOnFile = new TrackableCollection<PaymentOnFile>();
                    _paymentsOnFile.CollectionChanged += FixupPaymentsOnFile;
                }
                return _paymentsOnFile;
            }
            set
            {
                if (!ReferenceEquals(_paymentsOnFile, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_paymentsOnFile != null)
                    {
                        _paymentsOnFile.CollectionChanged -= FixupPaymentsOnFile;
                    }
                    _paymentsOnFile = value;
                    if (_paymentsOnFile != null)
                    {
                        _paymentsOnFile.CollectionChanged += FixupPaymentsOnFile;
                    }
                    OnNavigationPropertyChanged("PaymentsOnFile");
                }
            }
        }
        private TrackableCollection<PaymentOnFile> _paymentsOnFile;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            PaymentsOnFile.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPaymentsOnFile(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PaymentOnFile item in e.NewItems)
                {
                    item.Address = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PaymentsOnFile", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (PaymentOnFile item in e.OldItems)
                {
                    if (ReferenceEquals(item.Address, this))
                    {
                        item.Address = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PaymentsOnFile", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class BasicTransactionDetail : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Biometric : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class ChairGroup : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<GridColumnApplied> GridColumnApplieds
        {
            get
            {
                if (_gridColumnApplieds == null)
                {
                    _gridColumnApplieds = new TrackableCollection<GridColumnApplied>();
                    _gridColumnApplieds.CollectionChanged += FixupGridColumnApplieds;
                }
                return _gridColumnApplieds;
            }
            set
            {
                if (!ReferenceEquals(_gridColumnApplieds, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_gridColumnApplieds != null)
                    {
                        _gridColumnApplieds.CollectionChanged -= FixupGridColumnApplieds;
                    }
                    _gridColumnApplieds = value;
                    if (_gridColumnApplieds != null)
                    {
                        _gridColumnApplieds.CollectionChanged += FixupGridColumnApplieds;
                    }
                    OnNavigationPropertyChanged("GridColumnApplieds");
                }
            }
        }
        private TrackableCollection<GridColumnApplied> _gridColumnApplieds;

        [DataMember]
        public TrackableCollection<GridColumn> GridColumns
        {
            get
            {
                if (_gridColumns == null)
                {
                    _gridColumns = new TrackableCollection<GridColumn>();
                    _gridColumns.CollectionChanged += FixupGridColumns;
                }
                return _gridColumns;
            }
            set
            {
                if (!ReferenceEquals(_gridColumns, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_gridColumns != null)
                    {
                        _gridColumns.CollectionChanged -= FixupGridColumns;
                    }
                    _gridColumns = value;
                    if (_gridColumns != null)
                    {
                        _gridColumns.CollectionChanged += FixupGridColumns;
                    }
                    OnNavigationPropertyChanged("GridColumns");
                }
            }
        }
        private TrackableCollection<GridColumn> _gridColumns;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            GridColumnApplieds.Clear();
            GridColumns.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupGridColumnApplieds(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (GridColumnApplied item in e.NewItems)
                {
                    item.ChairGroup = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("GridColumnApplieds", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (GridColumnApplied item in e.OldItems)
                {
                    if (ReferenceEquals(item.ChairGroup, this))
                    {
                        item.ChairGroup = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridColumnApplieds", item);
                    }
                }
            }
        }

        private void FixupGridColumns(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (GridColumn item in e.NewItems)
                {
                    item.ChairGroup = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("GridColumns", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (GridColumn item in e.OldItems)
                {
                    if (ReferenceEquals(item.ChairGroup, this))
                    {
                        item.ChairGroup = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("GridColumns", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class ColorTheme : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class ColorThemeDetail : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class ContractClass : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Contract> Contracts
        {
            get
            {
                if (_contracts == null)
                {
                    _contracts = new TrackableCollection<Contract>();
                    _contracts.CollectionChanged += FixupContracts;
                }
                return _contracts;
            }
            set
            {
                if (!ReferenceEquals(_contracts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged -= FixupContracts;
                    }
                    _contracts = value;
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged += FixupContracts;
                    }
                    OnNavigationPropertyChanged("Contracts");
                }
            }
        }
        private TrackableCollection<Contract> _contracts;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Contracts.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupContracts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Contract item in e.NewItems)
                {
                    if (!item.ContractClasses.Contains(this))
                    {
                        item.ContractClasses.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Contracts", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Contract item in e.OldItems)
                {
                    if (item.ContractClasses.Contains(this))
                    {
                        item.ContractClasses.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Contracts", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class ContractGroup : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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
        public Nullable<int> PhaseId
        {
            get { return _phaseId; }
            set
            {
                if (_phaseId != value)
                {
                    _phaseId = value;
                    OnPropertyChanged("PhaseId");
                }
            }
        }
        private Nullable<int> _phaseId;

        [DataMember]
        public Nullable<int> PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientId", _patientId);
                    if (!IsDeserializing)
                    {
                        if (Patient != null && Patient.Id != value)
                        {
                            Patient = null;
                        }
                    }
                    _patientId = value;
                    OnPropertyChanged("PatientId");
                }
            }
        }
        private Nullable<int> _patientId;

        #endregion

        #region Navigation Properties

        [DataMember]
        public PatientModel Patient
        {
            get { return _patient; }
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
        public TrackableCollection<TreatmentFeeTotalAdjustmentDetail> TreatmentFeeTotalAdjustmentDetails
        {
            get
            {
                if (_treatmentFeeTotalAdjustmentDetails == null)
                {
                    _treatmentFeeTotalAdjustmentDetails = new TrackableCollection<TreatmentFeeTotalAdjustmentDetail>();
                    _treatmentFeeTotalAdjustmentDetails.CollectionChanged += FixupTreatmentFeeTotalAdjustmentDetails;
                }
                return _treatmentFeeTotalAdjustmentDetails;
            }
            set
            {
                if (!ReferenceEquals(_treatmentFeeTotalAdjustmentDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_treatmentFeeTotalAdjustmentDetails != null)
                    {
                        _treatmentFeeTotalAdjustmentDetails.CollectionChanged -= FixupTreatmentFeeTotalAdjustmentDetails;
                    }
                    _treatmentFeeTotalAdjustmentDetails = value;
                    if (_treatmentFeeTotalAdjustmentDetails != null)
                    {
                        _treatmentFeeTotalAdjustmentDetails.CollectionChanged += FixupTreatmentFeeTotalAdjustmentDetails;
                    }
                    OnNavigationPropertyChanged("TreatmentFeeTotalAdjustmentDetails");
                }
            }
        }
        private TrackableCollection<TreatmentFeeTotalAdjustmentDetail> _treatmentFeeTotalAdjustmentDetails;

        [DataMember]
        public TrackableCollection<Contract> Contracts
        {
            get
            {
                if (_contracts == null)
                {
                    _contracts = new TrackableCollection<Contract>();
                    _contracts.CollectionChanged += FixupContracts;
                }
                return _contracts;
            }
            set
            {
                if (!ReferenceEquals(_contracts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged -= FixupContracts;
                    }
                    _contracts = value;
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged += FixupContracts;
                    }
                    OnNavigationPropertyChanged("Contracts");
                }
            }
        }
        private TrackableCollection<Contract> _contracts;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Patient = null;
            TreatmentFeeTotalAdjustmentDetails.Clear();
            Contracts.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ContractGroups.Contains(this))
            {
                previousValue.ContractGroups.Remove(this);
            }

            if (Patient != null)
            {
                if (!Patient.ContractGroups.Contains(this))
                {
                    Patient.ContractGroups.Add(this);
                }
                PatientId = Patient.Id;
            }
            else
            {
                PatientId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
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

        private void FixupTreatmentFeeTotalAdjustmentDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TreatmentFeeTotalAdjustmentDetail item in e.NewItems)
                {
                    item.ContractGroup = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TreatmentFeeTotalAdjustmentDetails", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (TreatmentFeeTotalAdjustmentDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.ContractGroup, this))
                    {
                        item.ContractGroup = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentFeeTotalAdjustmentDetails", item);
                    }
                }
            }
        }

        private void FixupContracts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Contract item in e.NewItems)
                {
                    if (!item.ContractGroups.Contains(this))
                    {
                        item.ContractGroups.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Contracts", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Contract item in e.OldItems)
                {
                    if (item.ContractGroups.Contains(this))
                    {
                        item.ContractGroups.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Contracts", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Employer : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<InsuranceDetail> InsuranceDetails
        {
            get
            {
                if (_insuranceDetails == null)
                {
                    _insuranceDetails = new TrackableCollection<InsuranceDetail>();
                    _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                }
                return _insuranceDetails;
            }
            set
            {
                if (!ReferenceEquals(_insuranceDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged -= FixupInsuranceDetails;
                    }
                    _insuranceDetails = value;
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                    }
                    OnNavigationPropertyChanged("InsuranceDetails");
                }
            }
        }
        private TrackableCollection<InsuranceDetail> _insuranceDetails;

        [DataMember]
        public TrackableCollection<InsurancePlan> InsurancePlans
        {
            get
            {
                if (_insurancePlans == null)
                {
                    _insurancePlans = new TrackableCollection<InsurancePlan>();
                    _insurancePlans.CollectionChanged += FixupInsurancePlans;
                }
                return _insurancePlans;
            }
            set
            {
                if (!ReferenceEquals(_insurancePlans, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_insurancePlans != null)
                    {
                        _insurancePlans.CollectionChanged -= FixupInsurancePlans;
                    }
                    _insurancePlans = value;
                    if (_insurancePlans != null)
                    {
                        _insurancePlans.CollectionChanged += FixupInsurancePlans;
                    }
                    OnNavigationPropertyChanged("InsurancePlans");
                }
            }
        }
        private TrackableCollection<InsurancePlan> _insurancePlans;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            InsuranceDetails.Clear();
            InsurancePlans.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupInsuranceDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    item.Employer = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsuranceDetails", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.Employer, this))
                    {
                        item.Employer = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceDetails", item);
                    }
                }
            }
        }

        private void FixupInsurancePlans(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (InsurancePlan item in e.NewItems)
                {
                    item.Employer = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsurancePlans", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (InsurancePlan item in e.OldItems)
                {
                    if (ReferenceEquals(item.Employer, this))
                    {
                        item.Employer = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsurancePlans", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class EventLog : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public Operator Operator
        {
            get { return _operator; }
            set
            {
                if (!ReferenceEquals(_operator, value))
                {
                    var previousValue = _operator;
                    _operator = value;
                    FixupOperator(previousValue);
                    OnNavigationPropertyChanged("Operator");
                }
            }
        }
        private Operator _operator;

        [DataMember]
        public Operator Operator1
        {
            get { return _operator1; }
            set
            {
                if (!ReferenceEquals(_operator1, value))
                {
                    var previousValue = _operator1;
                    _operator1 = value;
                    FixupOperator1(previousValue);
                    OnNavigationPropertyChanged("Operator1");
                }
            }
        }
        private Operator _operator1;

        [DataMember]
        public PatientModel Patient
        {
            get { return _patient; }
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

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Operator = null;
            Operator1 = null;
            Patient = null;
        }

        #endregion

        #region Association Fixup

        private void FixupOperator(Operator previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.EventLogs.Contains(this))
            {
                previousValue.EventLogs.Remove(this);
            }

            if (Operator != null)
            {
                if (!Operator.EventLogs.Contains(this))
                {
                    Operator.EventLogs.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Operator")
                    && (ChangeTracker.OriginalValues["Operator"] == Operator))
                {
                    ChangeTracker.OriginalValues.Remove("Operator");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Operator", previousValue);
                }
                if (Operator != null && !Operator.ChangeTracker.ChangeTrackingEnabled)
                {
                    Operator.StartTracking();
                }
            }
        }

        private void FixupOperator1(Operator previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.EventLogs1.Contains(this))
            {
                previousValue.EventLogs1.Remove(this);
            }

            if (Operator1 != null)
            {
                if (!Operator1.EventLogs1.Contains(this))
                {
                    Operator1.EventLogs1.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Operator1")
                    && (ChangeTracker.OriginalValues["Operator1"] == Operator1))
                {
                    ChangeTracker.OriginalValues.Remove("Operator1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Operator1", previousValue);
                }
                if (Operator1 != null && !Operator1.ChangeTracker.ChangeTrackingEnabled)
                {
                    Operator1.StartTracking();
                }
            }
        }

        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.EventLogs.Contains(this))
            {
                previousValue.EventLogs.Remove(this);
            }

            if (Patient != null)
            {
                if (!Patient.EventLogs.Contains(this))
                {
                    Patient.EventLogs.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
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

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Family : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<PatientModel> Patients
        {
            get
            {
                if (_patients == null)
                {
                    _patients = new TrackableCollection<PatientModel>();
                    _patients.CollectionChanged += FixupPatients;
                }
                return _patients;
            }
            set
            {
                if (!ReferenceEquals(_patients, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_patients != null)
                    {
                        _patients.CollectionChanged -= FixupPatients;
                    }
                    _patients = value;
                    if (_patients != null)
                    {
                        _patients.CollectionChanged += FixupPatients;
                    }
                    OnNavigationPropertyChanged("Patients");
                }
            }
        }
        private TrackableCollection<PatientModel> _patients;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Patients.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPatients(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PatientModel item in e.NewItems)
                {
                    item.Family = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patients", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (PatientModel item in e.OldItems)
                {
                    if (ReferenceEquals(item.Family, this))
                    {
                        item.Family = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class FamilyRelationship : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Patient2Patient> Patient2Patient
        {
            get
            {
                if (_patient2Patient == null)
                {
                    _patient2Patient = new TrackableCollection<Patient2Patient>();
                    _patient2Patient.CollectionChanged += FixupPatient2Patient;
                }
                return _patient2Patient;
            }
            set
            {
                if (!ReferenceEquals(_patient2Patient, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_patient2Patient != null)
                    {
                        _patient2Patient.CollectionChanged -= FixupPatient2Patient;
                    }
                    _patient2Patient = value;
                    if (_patient2Patient != null)
                    {
                        _patient2Patient.CollectionChanged += FixupPatient2Patient;
                    }
                    OnNavigationPropertyChanged("Patient2Patient");
                }
            }
        }
        private TrackableCollection<Patient2Patient> _patient2Patient;

        [DataMember]
        public TrackableCollection<Patient2ResponsibleParty> Patient2ResParty
        {
            get
            {
                if (_patient2ResParty == null)
                {
                    _patient2ResParty = new TrackableCollection<Patient2ResponsibleParty>();
                    _patient2ResParty.CollectionChanged += FixupPatient2ResParty;
                }
                return _patient2ResParty;
            }
            set
            {
                if (!ReferenceEquals(_patient2ResParty, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_patient2ResParty != null)
                    {
                        _patient2ResParty.CollectionChanged -= FixupPatient2ResParty;
                    }
                    _patient2ResParty = value;
                    if (_patient2ResParty != null)
                    {
                        _patient2ResParty.CollectionChanged += FixupPatient2ResParty;
                    }
                    OnNavigationPropertyChanged("Patient2ResParty");
                }
            }
        }
        private TrackableCollection<Patient2ResponsibleParty> _patient2ResParty;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Patient2Patient.Clear();
            Patient2ResParty.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPatient2Patient(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Patient2Patient item in e.NewItems)
                {
                    item.FamilyRelationship = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patient2Patient", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Patient2Patient item in e.OldItems)
                {
                    if (ReferenceEquals(item.FamilyRelationship, this))
                    {
                        item.FamilyRelationship = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patient2Patient", item);
                    }
                }
            }
        }

        private void FixupPatient2ResParty(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Patient2ResponsibleParty item in e.NewItems)
                {
                    item.FamilyRelationship = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patient2ResParty", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Patient2ResponsibleParty item in e.OldItems)
                {
                    if (ReferenceEquals(item.FamilyRelationship, this))
                    {
                        item.FamilyRelationship = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patient2ResParty", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class FileStorage : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class FindingsCategory : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<FindingsResponse> Responses
        {
            get
            {
                if (_responses == null)
                {
                    _responses = new TrackableCollection<FindingsResponse>();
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
        private TrackableCollection<FindingsResponse> _responses;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Responses.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupResponses(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (FindingsResponse item in e.NewItems)
                {
                    item.Category = this;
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
                foreach (FindingsResponse item in e.OldItems)
                {
                    if (ReferenceEquals(item.Category, this))
                    {
                        item.Category = null;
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

    [DataContract(IsReference = true)]
    public partial class FindingsDetail : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public PatientModel Patient
        {
            get { return _patient; }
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
        public FindingsResponse Response
        {
            get { return _response; }
            set
            {
                if (!ReferenceEquals(_response, value))
                {
                    var previousValue = _response;
                    _response = value;
                    FixupResponse(previousValue);
                    OnNavigationPropertyChanged("Response");
                }
            }
        }
        private FindingsResponse _response;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Patient = null;
            Response = null;
        }

        #endregion

        #region Association Fixup

        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.TreatmentDetails.Contains(this))
            {
                previousValue.TreatmentDetails.Remove(this);
            }

            if (Patient != null)
            {
                if (!Patient.TreatmentDetails.Contains(this))
                {
                    Patient.TreatmentDetails.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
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

        private void FixupResponse(FindingsResponse previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Details.Contains(this))
            {
                previousValue.Details.Remove(this);
            }

            if (Response != null)
            {
                if (!Response.Details.Contains(this))
                {
                    Response.Details.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Response")
                    && (ChangeTracker.OriginalValues["Response"] == Response))
                {
                    ChangeTracker.OriginalValues.Remove("Response");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Response", previousValue);
                }
                if (Response != null && !Response.ChangeTracker.ChangeTrackingEnabled)
                {
                    Response.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class GridTemplateRegion : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public TimeSpan StartTime
        {
            get { return _startTime; }
            set
            {
                if (_startTime != value)
                {
                    _startTime = value;
                    OnPropertyChanged("StartTime");
                }
            }
        }
        private TimeSpan _startTime;

        [DataMember]
        public Nullable<TimeSpan> EndTime
        {
            get { return _endTime; }
            set
            {
                if (_endTime != value)
                {
                    _endTime = value;
                    OnPropertyChanged("EndTime");
                }
            }
        }
        private Nullable<TimeSpan> _endTime;

        [DataMember]
        public int Length
        {
            get { return _length; }
            set
            {
                if (_length != value)
                {
                    _length = value;
                    OnPropertyChanged("Length");
                }
            }
        }
        private int _length;

        [DataMember]
        public int Class
        {
            get { return _class; }
            set
            {
                if (_class != value)
                {
                    _class = value;
                    OnPropertyChanged("Class");
                }
            }
        }
        private int _class;

        [DataMember]
        public int Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        private int _status;

        #endregion

        #region Navigation Properties

        [DataMember]
        public GridColumn GridColumn
        {
            get { return _gridColumn; }
            set
            {
                if (!ReferenceEquals(_gridColumn, value))
                {
                    var previousValue = _gridColumn;
                    _gridColumn = value;
                    FixupGridColumn(previousValue);
                    OnNavigationPropertyChanged("GridColumn");
                }
            }
        }
        private GridColumn _gridColumn;

        [DataMember]
        public GridTemplate GridTemplate
        {
            get { return _gridTemplate; }
            set
            {
                if (!ReferenceEquals(_gridTemplate, value))
                {
                    var previousValue = _gridTemplate;
                    _gridTemplate = value;
                    FixupGridTemplate(previousValue);
                    OnNavigationPropertyChanged("GridTemplate");
                }
            }
        }
        private GridTemplate _gridTemplate;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            GridColumn = null;
            GridTemplate = null;
        }

        #endregion

        #region Association Fixup

        private void FixupGridColumn(GridColumn previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.GridTemplateRegions.Contains(this))
            {
                previousValue.GridTemplateRegions.Remove(this);
            }

            if (GridColumn != null)
            {
                if (!GridColumn.GridTemplateRegions.Contains(this))
                {
                    GridColumn.GridTemplateRegions.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("GridColumn")
                    && (ChangeTracker.OriginalValues["GridColumn"] == GridColumn))
                {
                    ChangeTracker.OriginalValues.Remove("GridColumn");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridColumn", previousValue);
                }
                if (GridColumn != null && !GridColumn.ChangeTracker.ChangeTrackingEnabled)
                {
                    GridColumn.StartTracking();
                }
            }
        }

        private void FixupGridTemplate(GridTemplate previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.GridTemplateRegions.Contains(this))
            {
                previousValue.GridTemplateRegions.Remove(this);
            }

            if (GridTemplate != null)
            {
                if (!GridTemplate.GridTemplateRegions.Contains(this))
                {
                    GridTemplate.GridTemplateRegions.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("GridTemplate")
                    && (ChangeTracker.OriginalValues["GridTemplate"] == GridTemplate))
                {
                    ChangeTracker.OriginalValues.Remove("GridTemplate");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridTemplate", previousValue);
                }
                if (GridTemplate != null && !GridTemplate.ChangeTracker.ChangeTrackingEnabled)
                {
                    GridTemplate.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class GridTemplateRegionApplied : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public TimeSpan StartTime
        {
            get { return _startTime; }
            set
            {
                if (_startTime != value)
                {
                    _startTime = value;
                    OnPropertyChanged("StartTime");
                }
            }
        }
        private TimeSpan _startTime;

        [DataMember]
        public Nullable<TimeSpan> EndTime
        {
            get { return _endTime; }
            set
            {
                if (_endTime != value)
                {
                    _endTime = value;
                    OnPropertyChanged("EndTime");
                }
            }
        }
        private Nullable<TimeSpan> _endTime;

        [DataMember]
        public int Length
        {
            get { return _length; }
            set
            {
                if (_length != value)
                {
                    _length = value;
                    OnPropertyChanged("Length");
                }
            }
        }
        private int _length;

        [DataMember]
        public int Class
        {
            get { return _class; }
            set
            {
                if (_class != value)
                {
                    _class = value;
                    OnPropertyChanged("Class");
                }
            }
        }
        private int _class;

        [DataMember]
        public int Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        private int _status;

        #endregion

        #region Navigation Properties

        [DataMember]
        public GridColumnApplied GridColumnApplied
        {
            get { return _gridColumnApplied; }
            set
            {
                if (!ReferenceEquals(_gridColumnApplied, value))
                {
                    var previousValue = _gridColumnApplied;
                    _gridColumnApplied = value;
                    FixupGridColumnApplied(previousValue);
                    OnNavigationPropertyChanged("GridColumnApplied");
                }
            }
        }
        private GridColumnApplied _gridColumnApplied;

        [DataMember]
        public GridTemplateApplied GridTemplateApplied
        {
            get { return _gridTemplateApplied; }
            set
            {
                if (!ReferenceEquals(_gridTemplateApplied, value))
                {
                    var previousValue = _gridTemplateApplied;
                    _gridTemplateApplied = value;
                    FixupGridTemplateApplied(previousValue);
                    OnNavigationPropertyChanged("GridTemplateApplied");
                }
            }
        }
        private GridTemplateApplied _gridTemplateApplied;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            GridColumnApplied = null;
            GridTemplateApplied = null;
        }

        #endregion

        #region Association Fixup

        private void FixupGridColumnApplied(GridColumnApplied previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.GridTemplateRegionApplieds.Contains(this))
            {
                previousValue.GridTemplateRegionApplieds.Remove(this);
            }

            if (GridColumnApplied != null)
            {
                if (!GridColumnApplied.GridTemplateRegionApplieds.Contains(this))
                {
                    GridColumnApplied.GridTemplateRegionApplieds.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("GridColumnApplied")
                    && (ChangeTracker.OriginalValues["GridColumnApplied"] == GridColumnApplied))
                {
                    ChangeTracker.OriginalValues.Remove("GridColumnApplied");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridColumnApplied", previousValue);
                }
                if (GridColumnApplied != null && !GridColumnApplied.ChangeTracker.ChangeTrackingEnabled)
                {
                    GridColumnApplied.StartTracking();
                }
            }
        }

        private void FixupGridTemplateApplied(GridTemplateApplied previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.AppliedTemplateRegions.Contains(this))
            {
                previousValue.AppliedTemplateRegions.Remove(this);
            }

            if (GridTemplateApplied != null)
            {
                if (!GridTemplateApplied.AppliedTemplateRegions.Contains(this))
                {
                    GridTemplateApplied.AppliedTemplateRegions.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("GridTemplateApplied")
                    && (ChangeTracker.OriginalValues["GridTemplateApplied"] == GridTemplateApplied))
                {
                    ChangeTracker.OriginalValues.Remove("GridTemplateApplied");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("GridTemplateApplied", previousValue);
                }
                if (GridTemplateApplied != null && !GridTemplateApplied.ChangeTracker.ChangeTrackingEnabled)
                {
                    GridTemplateApplied.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class GridTemplateSchedule : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class GridTemplateScheduleDetail : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class HRVacationAccrual : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public Operator Operator
        {
            get { return _operator; }
            set
            {
                if (!ReferenceEquals(_operator, value))
                {
                    var previousValue = _operator;
                    _operator = value;
                    FixupOperator(previousValue);
                    OnNavigationPropertyChanged("Operator");
                }
            }
        }
        private Operator _operator;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Operator = null;
        }

        #endregion

        #region Association Fixup

        private void FixupOperator(Operator previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.VacationAccruals.Contains(this))
            {
                previousValue.VacationAccruals.Remove(this);
            }

            if (Operator != null)
            {
                if (!Operator.VacationAccruals.Contains(this))
                {
                    Operator.VacationAccruals.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Operator")
                    && (ChangeTracker.OriginalValues["Operator"] == Operator))
                {
                    ChangeTracker.OriginalValues.Remove("Operator");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Operator", previousValue);
                }
                if (Operator != null && !Operator.ChangeTracker.ChangeTrackingEnabled)
                {
                    Operator.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class HRVacationStartingPoint : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public Operator Operator
        {
            get { return _operator; }
            set
            {
                if (!ReferenceEquals(_operator, value))
                {
                    var previousValue = _operator;
                    _operator = value;
                    FixupOperator(previousValue);
                    OnNavigationPropertyChanged("Operator");
                }
            }
        }
        private Operator _operator;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Operator = null;
        }

        #endregion

        #region Association Fixup

        private void FixupOperator(Operator previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.VacationStartingPoints.Contains(this))
            {
                previousValue.VacationStartingPoints.Remove(this);
            }

            if (Operator != null)
            {
                if (!Operator.VacationStartingPoints.Contains(this))
                {
                    Operator.VacationStartingPoints.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Operator")
                    && (ChangeTracker.OriginalValues["Operator"] == Operator))
                {
                    ChangeTracker.OriginalValues.Remove("Operator");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Operator", previousValue);
                }
                if (Operator != null && !Operator.ChangeTracker.ChangeTrackingEnabled)
                {
                    Operator.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Insurance : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<InsuranceDetail> InsuranceDetails
        {
            get
            {
                if (_insuranceDetails == null)
                {
                    _insuranceDetails = new TrackableCollection<InsuranceDetail>();
                    _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                }
                return _insuranceDetails;
            }
            set
            {
                if (!ReferenceEquals(_insuranceDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged -= FixupInsuranceDetails;
                    }
                    _insuranceDetails = value;
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                    }
                    OnNavigationPropertyChanged("InsuranceDetails");
                }
            }
        }
        private TrackableCollection<InsuranceDetail> _insuranceDetails;

        [DataMember]
        public TrackableCollection<InsurancePlan> InsurancePlans
        {
            get
            {
                if (_insurancePlans == null)
                {
                    _insurancePlans = new TrackableCollection<InsurancePlan>();
                    _insurancePlans.CollectionChanged += FixupInsurancePlans;
                }
                return _insurancePlans;
            }
            set
            {
                if (!ReferenceEquals(_insurancePlans, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_insurancePlans != null)
                    {
                        _insurancePlans.CollectionChanged -= FixupInsurancePlans;
                    }
                    _insurancePlans = value;
                    if (_insurancePlans != null)
                    {
                        _insurancePlans.CollectionChanged += FixupInsurancePlans;
                    }
                    OnNavigationPropertyChanged("InsurancePlans");
                }
            }
        }
        private TrackableCollection<InsurancePlan> _insurancePlans;

        [DataMember]
        public TrackableCollection<ResponsibleParty2Insurance> ResponsibleParty2Insurance
        {
            get
            {
                if (_responsibleParty2Insurance == null)
                {
                    _responsibleParty2Insurance = new TrackableCollection<ResponsibleParty2Insurance>();
                    _responsibleParty2Insurance.CollectionChanged += FixupResponsibleParty2Insurance;
                }
                return _responsibleParty2Insurance;
            }
            set
            {
                if (!ReferenceEquals(_responsibleParty2Insurance, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_responsibleParty2Insurance != null)
                    {
                        _responsibleParty2Insurance.CollectionChanged -= FixupResponsibleParty2Insurance;
                    }
                    _responsibleParty2Insurance = value;
                    if (_responsibleParty2Insurance != null)
                    {
                        _responsibleParty2Insurance.CollectionChanged += FixupResponsibleParty2Insurance;
                    }
                    OnNavigationPropertyChanged("ResponsibleParty2Insurance");
                }
            }
        }
        private TrackableCollection<ResponsibleParty2Insurance> _responsibleParty2Insurance;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            InsuranceDetails.Clear();
            InsurancePlans.Clear();
            ResponsibleParty2Insurance.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupInsuranceDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    item.Insurance = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsuranceDetails", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.Insurance, this))
                    {
                        item.Insurance = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceDetails", item);
                    }
                }
            }
        }

        private void FixupInsurancePlans(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (InsurancePlan item in e.NewItems)
                {
                    item.Insurance = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsurancePlans", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (InsurancePlan item in e.OldItems)
                {
                    if (ReferenceEquals(item.Insurance, this))
                    {
                        item.Insurance = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsurancePlans", item);
                    }
                }
            }
        }

        private void FixupResponsibleParty2Insurance(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ResponsibleParty2Insurance item in e.NewItems)
                {
                    item.Insurance = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ResponsibleParty2Insurance", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ResponsibleParty2Insurance item in e.OldItems)
                {
                    if (ReferenceEquals(item.Insurance, this))
                    {
                        item.Insurance = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ResponsibleParty2Insurance", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class InsuranceDetailServiceRecord : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public InsuranceDetail InsuranceDetail
        {
            get { return _insuranceDetail; }
            set
            {
                if (!ReferenceEquals(_insuranceDetail, value))
                {
                    var previousValue = _insuranceDetail;
                    _insuranceDetail = value;
                    FixupInsuranceDetail(previousValue);
                    OnNavigationPropertyChanged("InsuranceDetail");
                }
            }
        }
        private InsuranceDetail _insuranceDetail;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            InsuranceDetail = null;
        }

        #endregion

        #region Association Fixup

        private void FixupInsuranceDetail(InsuranceDetail previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ServiceRecords.Contains(this))
            {
                previousValue.ServiceRecords.Remove(this);
            }

            if (InsuranceDetail != null)
            {
                if (!InsuranceDetail.ServiceRecords.Contains(this))
                {
                    InsuranceDetail.ServiceRecords.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("InsuranceDetail")
                    && (ChangeTracker.OriginalValues["InsuranceDetail"] == InsuranceDetail))
                {
                    ChangeTracker.OriginalValues.Remove("InsuranceDetail");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("InsuranceDetail", previousValue);
                }
                if (InsuranceDetail != null && !InsuranceDetail.ChangeTracker.ChangeTrackingEnabled)
                {
                    InsuranceDetail.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class InsuranceElectronicLog : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public Operator Operator
        {
            get { return _operator; }
            set
            {
                if (!ReferenceEquals(_operator, value))
                {
                    var previousValue = _operator;
                    _operator = value;
                    FixupOperator(previousValue);
                    OnNavigationPropertyChanged("Operator");
                }
            }
        }
        private Operator _operator;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Operator = null;
        }

        #endregion

        #region Association Fixup

        private void FixupOperator(Operator previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.InsuranceElectronicLogs.Contains(this))
            {
                previousValue.InsuranceElectronicLogs.Remove(this);
            }

            if (Operator != null)
            {
                if (!Operator.InsuranceElectronicLogs.Contains(this))
                {
                    Operator.InsuranceElectronicLogs.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Operator")
                    && (ChangeTracker.OriginalValues["Operator"] == Operator))
                {
                    ChangeTracker.OriginalValues.Remove("Operator");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Operator", previousValue);
                }
                if (Operator != null && !Operator.ChangeTracker.ChangeTrackingEnabled)
                {
                    Operator.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class LateFee : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Contract> Contracts
        {
            get
            {
                if (_contracts == null)
                {
                    _contracts = new TrackableCollection<Contract>();
                    _contracts.CollectionChanged += FixupContracts;
                }
                return _contracts;
            }
            set
            {
                if (!ReferenceEquals(_contracts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged -= FixupContracts;
                    }
                    _contracts = value;
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged += FixupContracts;
                    }
                    OnNavigationPropertyChanged("Contracts");
                }
            }
        }
        private TrackableCollection<Contract> _contracts;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Contracts.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupContracts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Contract item in e.NewItems)
                {
                    item.LateFee = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Contracts", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Contract item in e.OldItems)
                {
                    if (ReferenceEquals(item.LateFee, this))
                    {
                        item.LateFee = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Contracts", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class MiscChargeGroup : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<MiscChargeGroupDetail> MiscChargeGroupDetails
        {
            get
            {
                if (_miscChargeGroupDetails == null)
                {
                    _miscChargeGroupDetails = new TrackableCollection<MiscChargeGroupDetail>();
                    _miscChargeGroupDetails.CollectionChanged += FixupMiscChargeGroupDetails;
                }
                return _miscChargeGroupDetails;
            }
            set
            {
                if (!ReferenceEquals(_miscChargeGroupDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_miscChargeGroupDetails != null)
                    {
                        _miscChargeGroupDetails.CollectionChanged -= FixupMiscChargeGroupDetails;
                    }
                    _miscChargeGroupDetails = value;
                    if (_miscChargeGroupDetails != null)
                    {
                        _miscChargeGroupDetails.CollectionChanged += FixupMiscChargeGroupDetails;
                    }
                    OnNavigationPropertyChanged("MiscChargeGroupDetails");
                }
            }
        }
        private TrackableCollection<MiscChargeGroupDetail> _miscChargeGroupDetails;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            MiscChargeGroupDetails.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupMiscChargeGroupDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (MiscChargeGroupDetail item in e.NewItems)
                {
                    item.MiscChargeGroup = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("MiscChargeGroupDetails", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (MiscChargeGroupDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.MiscChargeGroup, this))
                    {
                        item.MiscChargeGroup = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("MiscChargeGroupDetails", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class OfficeContact : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class OnlineFormsAlertList : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public OnlineFormsQuestion OnlineFormsQuestion
        {
            get { return _onlineFormsQuestion; }
            set
            {
                if (!ReferenceEquals(_onlineFormsQuestion, value))
                {
                    var previousValue = _onlineFormsQuestion;
                    _onlineFormsQuestion = value;
                    FixupOnlineFormsQuestion(previousValue);
                    OnNavigationPropertyChanged("OnlineFormsQuestion");
                }
            }
        }
        private OnlineFormsQuestion _onlineFormsQuestion;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            OnlineFormsQuestion = null;
        }

        #endregion

        #region Association Fixup

        private void FixupOnlineFormsQuestion(OnlineFormsQuestion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.OnlineFormsAlertLists.Contains(this))
            {
                previousValue.OnlineFormsAlertLists.Remove(this);
            }

            if (OnlineFormsQuestion != null)
            {
                if (!OnlineFormsQuestion.OnlineFormsAlertLists.Contains(this))
                {
                    OnlineFormsQuestion.OnlineFormsAlertLists.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("OnlineFormsQuestion")
                    && (ChangeTracker.OriginalValues["OnlineFormsQuestion"] == OnlineFormsQuestion))
                {
                    ChangeTracker.OriginalValues.Remove("OnlineFormsQuestion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OnlineFormsQuestion", previousValue);
                }
                if (OnlineFormsQuestion != null && !OnlineFormsQuestion.ChangeTracker.ChangeTrackingEnabled)
                {
                    OnlineFormsQuestion.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class OnlineFormsAnswer : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public OnlineForm OnlineForm
        {
            get { return _onlineForm; }
            set
            {
                if (!ReferenceEquals(_onlineForm, value))
                {
                    var previousValue = _onlineForm;
                    _onlineForm = value;
                    FixupOnlineForm(previousValue);
                    OnNavigationPropertyChanged("OnlineForm");
                }
            }
        }
        private OnlineForm _onlineForm;

        [DataMember]
        public OnlineFormsQuestion OnlineFormsQuestion
        {
            get { return _onlineFormsQuestion; }
            set
            {
                if (!ReferenceEquals(_onlineFormsQuestion, value))
                {
                    var previousValue = _onlineFormsQuestion;
                    _onlineFormsQuestion = value;
                    FixupOnlineFormsQuestion(previousValue);
                    OnNavigationPropertyChanged("OnlineFormsQuestion");
                }
            }
        }
        private OnlineFormsQuestion _onlineFormsQuestion;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            OnlineForm = null;
            OnlineFormsQuestion = null;
        }

        #endregion

        #region Association Fixup

        private void FixupOnlineForm(OnlineForm previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.OnlineFormsAnswers.Contains(this))
            {
                previousValue.OnlineFormsAnswers.Remove(this);
            }

            if (OnlineForm != null)
            {
                if (!OnlineForm.OnlineFormsAnswers.Contains(this))
                {
                    OnlineForm.OnlineFormsAnswers.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("OnlineForm")
                    && (ChangeTracker.OriginalValues["OnlineForm"] == OnlineForm))
                {
                    ChangeTracker.OriginalValues.Remove("OnlineForm");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OnlineForm", previousValue);
                }
                if (OnlineForm != null && !OnlineForm.ChangeTracker.ChangeTrackingEnabled)
                {
                    OnlineForm.StartTracking();
                }
            }
        }

        private void FixupOnlineFormsQuestion(OnlineFormsQuestion previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.OnlineFormsAnswers.Contains(this))
            {
                previousValue.OnlineFormsAnswers.Remove(this);
            }

            if (OnlineFormsQuestion != null)
            {
                if (!OnlineFormsQuestion.OnlineFormsAnswers.Contains(this))
                {
                    OnlineFormsQuestion.OnlineFormsAnswers.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("OnlineFormsQuestion")
                    && (ChangeTracker.OriginalValues["OnlineFormsQuestion"] == OnlineFormsQuestion))
                {
                    ChangeTracker.OriginalValues.Remove("OnlineFormsQuestion");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OnlineFormsQuestion", previousValue);
                }
                if (OnlineFormsQuestion != null && !OnlineFormsQuestion.ChangeTracker.ChangeTrackingEnabled)
                {
                    OnlineFormsQuestion.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class OnlineFormsDocument : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public OnlineForm OnlineForm
        {
            get { return _onlineForm; }
            set
            {
                if (!ReferenceEquals(_onlineForm, value))
                {
                    var previousValue = _onlineForm;
                    _onlineForm = value;
                    FixupOnlineForm(previousValue);
                    OnNavigationPropertyChanged("OnlineForm");
                }
            }
        }
        private OnlineForm _onlineForm;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            OnlineForm = null;
        }

        #endregion

        #region Association Fixup

        private void FixupOnlineForm(OnlineForm previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.OnlineFormsDocuments.Contains(this))
            {
                previousValue.OnlineFormsDocuments.Remove(this);
            }

            if (OnlineForm != null)
            {
                if (!OnlineForm.OnlineFormsDocuments.Contains(this))
                {
                    OnlineForm.OnlineFormsDocuments.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("OnlineForm")
                    && (ChangeTracker.OriginalValues["OnlineForm"] == OnlineForm))
                {
                    ChangeTracker.OriginalValues.Remove("OnlineForm");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OnlineForm", previousValue);
                }
                if (OnlineForm != null && !OnlineForm.ChangeTracker.ChangeTrackingEnabled)
                {
                    OnlineForm.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class OperatoryColumn : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class OperatoryView : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class OperatoryViewDetail : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class PatientRewardCard : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public Operator Operator
        {
            get { return _operator; }
            set
            {
                if (!ReferenceEquals(_operator, value))
                {
                    var previousValue = _operator;
                    _operator = value;
                    FixupOperator(previousValue);
                    OnNavigationPropertyChanged("Operator");
                }
            }
        }
        private Operator _operator;

        [DataMember]
        public PatientModel Patient
        {
            get { return _patient; }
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

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Operator = null;
            Patient = null;
        }

        #endregion

        #region Association Fixup

        private void FixupOperator(Operator previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.PatientRewardCards.Contains(this))
            {
                previousValue.PatientRewardCards.Remove(this);
            }

            if (Operator != null)
            {
                if (!Operator.PatientRewardCards.Contains(this))
                {
                    Operator.PatientRewardCards.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Operator")
                    && (ChangeTracker.OriginalValues["Operator"] == Operator))
                {
                    ChangeTracker.OriginalValues.Remove("Operator");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Operator", previousValue);
                }
                if (Operator != null && !Operator.ChangeTracker.ChangeTrackingEnabled)
                {
                    Operator.StartTracking();
                }
            }
        }

        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.PatientRewardCards.Contains(this))
            {
                previousValue.PatientRewardCards.Remove(this);
            }

            if (Patient != null)
            {
                if (!Patient.PatientRewardCards.Contains(this))
                {
                    Patient.PatientRewardCards.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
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

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class PatientRewardPrize : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<PatientRewardTracking> PatientRewardTrackings
        {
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

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            PatientRewardTrackings.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPatientRewardTrackings(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PatientRewardTracking item in e.NewItems)
                {
                    item.PatientRewardPrize = this;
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
                    if (ReferenceEquals(item.PatientRewardPrize, this))
                    {
                        item.PatientRewardPrize = null;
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

    [DataContract(IsReference = true)]
    public partial class PatientRewardPrizeRequest : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public Operator Operator
        {
            get { return _operator; }
            set
            {
                if (!ReferenceEquals(_operator, value))
                {
                    var previousValue = _operator;
                    _operator = value;
                    FixupOperator(previousValue);
                    OnNavigationPropertyChanged("Operator");
                }
            }
        }
        private Operator _operator;

        [DataMember]
        public PatientModel Patient
        {
            get { return _patient; }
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

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Operator = null;
            Patient = null;
        }

        #endregion

        #region Association Fixup

        private void FixupOperator(Operator previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.PatientRewardPrizeRequests.Contains(this))
            {
                previousValue.PatientRewardPrizeRequests.Remove(this);
            }

            if (Operator != null)
            {
                if (!Operator.PatientRewardPrizeRequests.Contains(this))
                {
                    Operator.PatientRewardPrizeRequests.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Operator")
                    && (ChangeTracker.OriginalValues["Operator"] == Operator))
                {
                    ChangeTracker.OriginalValues.Remove("Operator");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Operator", previousValue);
                }
                if (Operator != null && !Operator.ChangeTracker.ChangeTrackingEnabled)
                {
                    Operator.StartTracking();
                }
            }
        }

        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.PatientRewardPrizeRequests.Contains(this))
            {
                previousValue.PatientRewardPrizeRequests.Remove(this);
            }

            if (Patient != null)
            {
                if (!Patient.PatientRewardPrizeRequests.Contains(this))
                {
                    Patient.PatientRewardPrizeRequests.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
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

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class PatientRewardSetting : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Phase : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Contract> Contracts
        {
            get
            {
                if (_contracts == null)
                {
                    _contracts = new TrackableCollection<Contract>();
                    _contracts.CollectionChanged += FixupContracts;
                }
                return _contracts;
            }
            set
            {
                if (!ReferenceEquals(_contracts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged -= FixupContracts;
                    }
                    _contracts = value;
                    if (_contracts != null)
                    {
                        _contracts.CollectionChanged += FixupContracts;
                    }
                    OnNavigationPropertyChanged("Contracts");
                }
            }
        }
        private TrackableCollection<Contract> _contracts;

        [DataMember]
        public TrackableCollection<InsuranceDetail> InsuranceDetails
        {
            get
            {
                if (_insuranceDetails == null)
                {
                    _insuranceDetails = new TrackableCollection<InsuranceDetail>();
                    _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                }
                return _insuranceDetails;
            }
            set
            {
                if (!ReferenceEquals(_insuranceDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged -= FixupInsuranceDetails;
                    }
                    _insuranceDetails = value;
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                    }
                    OnNavigationPropertyChanged("InsuranceDetails");
                }
            }
        }
        private TrackableCollection<InsuranceDetail> _insuranceDetails;

        [DataMember]
        public TrackableCollection<PatientModel> Patients
        {
            get
            {
                if (_patients == null)
                {
                    _patients = new TrackableCollection<PatientModel>();
                    _patients.CollectionChanged += FixupPatients;
                }
                return _patients;
            }
            set
            {
                if (!ReferenceEquals(_patients, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_patients != null)
                    {
                        _patients.CollectionChanged -= FixupPatients;
                    }
                    _patients = value;
                    if (_patients != null)
                    {
                        _patients.CollectionChanged += FixupPatients;
                    }
                    OnNavigationPropertyChanged("Patients");
                }
            }
        }
        private TrackableCollection<PatientModel> _patients;

        [DataMember]
        public TrackableCollection<TxCell> TxCells
        {
            get
            {
                if (_txCells == null)
                {
                    _txCells = new TrackableCollection<TxCell>();
                    _txCells.CollectionChanged += FixupTxCells;
                }
                return _txCells;
            }
            set
            {
                if (!ReferenceEquals(_txCells, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_txCells != null)
                    {
                        _txCells.CollectionChanged -= FixupTxCells;
                    }
                    _txCells = value;
                    if (_txCells != null)
                    {
                        _txCells.CollectionChanged += FixupTxCells;
                    }
                    OnNavigationPropertyChanged("TxCells");
                }
            }
        }
        private TrackableCollection<TxCell> _txCells;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Contracts.Clear();
            InsuranceDetails.Clear();
            Patients.Clear();
            TxCells.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupContracts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Contract item in e.NewItems)
                {
                    item.Phase = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Contracts", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Contract item in e.OldItems)
                {
                    if (ReferenceEquals(item.Phase, this))
                    {
                        item.Phase = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Contracts", item);
                    }
                }
            }
        }

        private void FixupInsuranceDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    item.Phase = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("InsuranceDetails", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.Phase, this))
                    {
                        item.Phase = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceDetails", item);
                    }
                }
            }
        }

        private void FixupPatients(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PatientModel item in e.NewItems)
                {
                    item.Phase = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patients", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (PatientModel item in e.OldItems)
                {
                    if (ReferenceEquals(item.Phase, this))
                    {
                        item.Phase = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }

        private void FixupTxCells(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TxCell item in e.NewItems)
                {
                    item.Phase = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TxCells", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (TxCell item in e.OldItems)
                {
                    if (ReferenceEquals(item.Phase, this))
                    {
                        item.Phase = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TxCells", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class PhaseClassification : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class PhaseDate : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public PatientModel Patient
        {
            get { return _patient; }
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

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Patient = null;
        }

        #endregion

        #region Association Fixup

        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.PhaseDates.Contains(this))
            {
                previousValue.PhaseDates.Remove(this);
            }

            if (Patient != null)
            {
                if (!Patient.PhaseDates.Contains(this))
                {
                    Patient.PhaseDates.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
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

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class PracticeInfoData : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class PracticeInfoItem : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class PracticeInfoType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class ProcedureClass : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Procedure> Procedures
        {
            get
            {
                if (_procedures == null)
                {
                    _procedures = new TrackableCollection<Procedure>();
                    _procedures.CollectionChanged += FixupProcedures;
                }
                return _procedures;
            }
            set
            {
                if (!ReferenceEquals(_procedures, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_procedures != null)
                    {
                        _procedures.CollectionChanged -= FixupProcedures;
                    }
                    _procedures = value;
                    if (_procedures != null)
                    {
                        _procedures.CollectionChanged += FixupProcedures;
                    }
                    OnNavigationPropertyChanged("Procedures");
                }
            }
        }
        private TrackableCollection<Procedure> _procedures;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Procedures.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupProcedures(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Procedure item in e.NewItems)
                {
                    if (!item.Classes.Contains(this))
                    {
                        item.Classes.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Procedures", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Procedure item in e.OldItems)
                {
                    if (item.Classes.Contains(this))
                    {
                        item.Classes.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Procedures", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class ProcedureGroup : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Procedures2ProcedureGroup : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public Procedure Procedure
        {
            get { return _procedure; }
            set
            {
                if (!ReferenceEquals(_procedure, value))
                {
                    var previousValue = _procedure;
                    _procedure = value;
                    FixupProcedure(previousValue);
                    OnNavigationPropertyChanged("Procedure");
                }
            }
        }
        private Procedure _procedure;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Procedure = null;
        }

        // Follows the principal into Deleted; the principal hooks this to its tracker.
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }

        #endregion

        #region Association Fixup

        private void FixupProcedure(Procedure previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Procedures2ProcedureGroup.Contains(this))
            {
                previousValue.Procedures2ProcedureGroup.Remove(this);
            }

            if (Procedure != null)
            {
                if (!Procedure.Procedures2ProcedureGroup.Contains(this))
                {
                    Procedure.Procedures2ProcedureGroup.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Procedure")
                    && (ChangeTracker.OriginalValues["Procedure"] == Procedure))
                {
                    ChangeTracker.OriginalValues.Remove("Procedure");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Procedure", previousValue);
                }
                if (Procedure != null && !Procedure.ChangeTracker.ChangeTrackingEnabled)
                {
                    Procedure.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class ReceiptDetail : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Reminder : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Procedure> AppointmentCardProcedures
        {
            get
            {
                if (_appointmentCardProcedures == null)
                {
                    _appointmentCardProcedures = new TrackableCollection<Procedure>();
                    _appointmentCardProcedures.CollectionChanged += FixupAppointmentCardProcedures;
                }
                return _appointmentCardProcedures;
            }
            set
            {
                if (!ReferenceEquals(_appointmentCardProcedures, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_appointmentCardProcedures != null)
                    {
                        _appointmentCardProcedures.CollectionChanged -= FixupAppointmentCardProcedures;
                    }
                    _appointmentCardProcedures = value;
                    if (_appointmentCardProcedures != null)
                    {
                        _appointmentCardProcedures.CollectionChanged += FixupAppointmentCardProcedures;
                    }
                    OnNavigationPropertyChanged("AppointmentCardProcedures");
                }
            }
        }
        private TrackableCollection<Procedure> _appointmentCardProcedures;

        [DataMember]
        public TrackableCollection<Appointment> Appointments
        {
            get
            {
                if (_appointments == null)
                {
                    _appointments = new TrackableCollection<Appointment>();
                    _appointments.CollectionChanged += FixupAppointments;
                }
                return _appointments;
            }
            set
            {
                if (!ReferenceEquals(_appointments, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_appointments != null)
                    {
                        _appointments.CollectionChanged -= FixupAppointments;
                    }
                    _appointments = value;
                    if (_appointments != null)
                    {
                        _appointments.CollectionChanged += FixupAppointments;
                    }
                    OnNavigationPropertyChanged("Appointments");
                }
            }
        }
        private TrackableCollection<Appointment> _appointments;

        [DataMember]
        public TrackableCollection<Procedure> Procedures
        {
            get
            {
                if (_procedures == null)
                {
                    _procedures = new TrackableCollection<Procedure>();
                    _procedures.CollectionChanged += FixupProcedures;
                }
                return _procedures;
            }
            set
            {
                if (!ReferenceEquals(_procedures, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_procedures != null)
                    {
                        _procedures.CollectionChanged -= FixupProcedures;
                    }
                    _procedures = value;
                    if (_procedures != null)
                    {
                        _procedures.CollectionChanged += FixupProcedures;
                    }
                    OnNavigationPropertyChanged("Procedures");
                }
            }
        }
        private TrackableCollection<Procedure> _procedures;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            AppointmentCardProcedures.Clear();
            Appointments.Clear();
            Procedures.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupAppointmentCardProcedures(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Procedure item in e.NewItems)
                {
                    item.AppointmentCardReminder = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("AppointmentCardProcedures", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Procedure item in e.OldItems)
                {
                    if (ReferenceEquals(item.AppointmentCardReminder, this))
                    {
                        item.AppointmentCardReminder = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("AppointmentCardProcedures", item);
                    }
                }
            }
        }

        private void FixupAppointments(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Appointment item in e.NewItems)
                {
                    item.Reminder = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Appointments", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Appointment item in e.OldItems)
                {
                    if (ReferenceEquals(item.Reminder, this))
                    {
                        item.Reminder = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Appointments", item);
                    }
                }
            }
        }

        private void FixupProcedures(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Procedure item in e.NewItems)
                {
                    item.Reminder = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Procedures", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Procedure item in e.OldItems)
                {
                    if (ReferenceEquals(item.Reminder, this))
                    {
                        item.Reminder = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Procedures", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class ScheduledAppointmentModel : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class School : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<PatientModel> Patients
        {
            get
            {
                if (_patients == null)
                {
                    _patients = new TrackableCollection<PatientModel>();
                    _patients.CollectionChanged += FixupPatients;
                }
                return _patients;
            }
            set
            {
                if (!ReferenceEquals(_patients, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_patients != null)
                    {
                        _patients.CollectionChanged -= FixupPatients;
                    }
                    _patients = value;
                    if (_patients != null)
                    {
                        _patients.CollectionChanged += FixupPatients;
                    }
                    OnNavigationPropertyChanged("Patients");
                }
            }
        }
        private TrackableCollection<PatientModel> _patients;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Patients.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPatients(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PatientModel item in e.NewItems)
                {
                    item.School = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patients", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (PatientModel item in e.OldItems)
                {
                    if (ReferenceEquals(item.School, this))
                    {
                        item.School = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Security : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Operator> Operators
        {
            get
            {
                if (_operators == null)
                {
                    _operators = new TrackableCollection<Operator>();
                    _operators.CollectionChanged += FixupOperators;
                }
                return _operators;
            }
            set
            {
                if (!ReferenceEquals(_operators, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_operators != null)
                    {
                        _operators.CollectionChanged -= FixupOperators;
                    }
                    _operators = value;
                    if (_operators != null)
                    {
                        _operators.CollectionChanged += FixupOperators;
                    }
                    OnNavigationPropertyChanged("Operators");
                }
            }
        }
        private TrackableCollection<Operator> _operators;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Operators.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupOperators(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Operator item in e.NewItems)
                {
                    item.Security = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Operators", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Operator item in e.OldItems)
                {
                    if (ReferenceEquals(item.Security, this))
                    {
                        item.Security = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Operators", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class SoonerIfPossibleExclude : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public Appointment Appointment
        {
            get { return _appointment; }
            set
            {
                if (!ReferenceEquals(_appointment, value))
                {
                    var previousValue = _appointment;
                    _appointment = value;
                    FixupAppointment(previousValue);
                    OnNavigationPropertyChanged("Appointment");
                }
            }
        }
        private Appointment _appointment;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Appointment = null;
        }

        #endregion

        #region Association Fixup

        private void FixupAppointment(Appointment previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.SoonerIfPossibleExcludes.Contains(this))
            {
                previousValue.SoonerIfPossibleExcludes.Remove(this);
            }

            if (Appointment != null)
            {
                if (!Appointment.SoonerIfPossibleExcludes.Contains(this))
                {
                    Appointment.SoonerIfPossibleExcludes.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Appointment")
                    && (ChangeTracker.OriginalValues["Appointment"] == Appointment))
                {
                    ChangeTracker.OriginalValues.Remove("Appointment");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Appointment", previousValue);
                }
                if (Appointment != null && !Appointment.ChangeTracker.ChangeTrackingEnabled)
                {
                    Appointment.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Status : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class StatusCategory : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class SubgroupTable : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Thumbnail : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Operator> Operators
        {
            get
            {
                if (_operators == null)
                {
                    _operators = new TrackableCollection<Operator>();
                    _operators.CollectionChanged += FixupOperators;
                }
                return _operators;
            }
            set
            {
                if (!ReferenceEquals(_operators, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_operators != null)
                    {
                        _operators.CollectionChanged -= FixupOperators;
                    }
                    _operators = value;
                    if (_operators != null)
                    {
                        _operators.CollectionChanged += FixupOperators;
                    }
                    OnNavigationPropertyChanged("Operators");
                }
            }
        }
        private TrackableCollection<Operator> _operators;

        [DataMember]
        public TrackableCollection<Professional> Professionals
        {
            get
            {
                if (_professionals == null)
                {
                    _professionals = new TrackableCollection<Professional>();
                    _professionals.CollectionChanged += FixupProfessionals;
                }
                return _professionals;
            }
            set
            {
                if (!ReferenceEquals(_professionals, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_professionals != null)
                    {
                        _professionals.CollectionChanged -= FixupProfessionals;
                    }
                    _professionals = value;
                    if (_professionals != null)
                    {
                        _professionals.CollectionChanged += FixupProfessionals;
                    }
                    OnNavigationPropertyChanged("Professionals");
                }
            }
        }
        private TrackableCollection<Professional> _professionals;

        [DataMember]
        public TrackableCollection<ResponsiblePartyModel> ResParties
        {
            get
            {
                if (_resParties == null)
                {
                    _resParties = new TrackableCollection<ResponsiblePartyModel>();
                    _resParties.CollectionChanged += FixupResParties;
                }
                return _resParties;
            }
            set
            {
                if (!ReferenceEquals(_resParties, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_resParties != null)
                    {
                        _resParties.CollectionChanged -= FixupResParties;
                    }
                    _resParties = value;
                    if (_resParties != null)
                    {
                        _resParties.CollectionChanged += FixupResParties;
                    }
                    OnNavigationPropertyChanged("ResParties");
                }
            }
        }
        private TrackableCollection<ResponsiblePartyModel> _resParties;

        [DataMember]
        public TrackableCollection<Transaction> Tranzactions
        {
            get
            {
                if (_tranzactions == null)
                {
                    _tranzactions = new TrackableCollection<Transaction>();
                    _tranzactions.CollectionChanged += FixupTranzactions;
                }
                return _tranzactions;
            }
            set
            {
                if (!ReferenceEquals(_tranzactions, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged -= FixupTranzactions;
                    }
                    _tranzactions = value;
                    if (_tranzactions != null)
                    {
                        _tranzactions.CollectionChanged += FixupTranzactions;
                    }
                    OnNavigationPropertyChanged("Tranzactions");
                }
            }
        }
        private TrackableCollection<Transaction> _tranzactions;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Operators.Clear();
            Professionals.Clear();
            ResParties.Clear();
            Tranzactions.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupOperators(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Operator item in e.NewItems)
                {
                    item.Thumbnail = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Operators", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Operator item in e.OldItems)
                {
                    if (ReferenceEquals(item.Thumbnail, this))
                    {
                        item.Thumbnail = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Operators", item);
                    }
                }
            }
        }

        private void FixupProfessionals(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Professional item in e.NewItems)
                {
                    item.Thumbnail = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Professionals", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Professional item in e.OldItems)
                {
                    if (ReferenceEquals(item.Thumbnail, this))
                    {
                        item.Thumbnail = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Professionals", item);
                    }
                }
            }
        }

        private void FixupResParties(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ResponsiblePartyModel item in e.NewItems)
                {
                    item.Thumbnail = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ResParties", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ResponsiblePartyModel item in e.OldItems)
                {
                    if (ReferenceEquals(item.Thumbnail, this))
                    {
                        item.Thumbnail = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ResParties", item);
                    }
                }
            }
        }

        private void FixupTranzactions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Transaction item in e.NewItems)
                {
                    item.SignatureThumbnail = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Tranzactions", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Transaction item in e.OldItems)
                {
                    if (ReferenceEquals(item.SignatureThumbnail, this))
                    {
                        item.SignatureThumbnail = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Tranzactions", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TranzactionAdjustmentClassification : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<TranzactionAdjustment> TranzactionAdjustments
        {
            get
            {
                if (_tranzactionAdjustments == null)
                {
                    _tranzactionAdjustments = new TrackableCollection<TranzactionAdjustment>();
                    _tranzactionAdjustments.CollectionChanged += FixupTranzactionAdjustments;
                }
                return _tranzactionAdjustments;
            }
            set
            {
                if (!ReferenceEquals(_tranzactionAdjustments, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_tranzactionAdjustments != null)
                    {
                        _tranzactionAdjustments.CollectionChanged -= FixupTranzactionAdjustments;
                    }
                    _tranzactionAdjustments = value;
                    if (_tranzactionAdjustments != null)
                    {
                        _tranzactionAdjustments.CollectionChanged += FixupTranzactionAdjustments;
                    }
                    OnNavigationPropertyChanged("TranzactionAdjustments");
                }
            }
        }
        private TrackableCollection<TranzactionAdjustment> _tranzactionAdjustments;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            TranzactionAdjustments.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupTranzactionAdjustments(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TranzactionAdjustment item in e.NewItems)
                {
                    item.TranzactionAdjustmentClassification = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TranzactionAdjustments", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (TranzactionAdjustment item in e.OldItems)
                {
                    if (ReferenceEquals(item.TranzactionAdjustmentClassification, this))
                    {
                        item.TranzactionAdjustmentClassification = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TranzactionAdjustments", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TranzactionAdjustmentType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<TranzactionAdjustment> TranzactionAdjustments
        {
            get
            {
                if (_tranzactionAdjustments == null)
                {
                    _tranzactionAdjustments = new TrackableCollection<TranzactionAdjustment>();
                    _tranzactionAdjustments.CollectionChanged += FixupTranzactionAdjustments;
                }
                return _tranzactionAdjustments;
            }
            set
            {
                if (!ReferenceEquals(_tranzactionAdjustments, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_tranzactionAdjustments != null)
                    {
                        _tranzactionAdjustments.CollectionChanged -= FixupTranzactionAdjustments;
                    }
                    _tranzactionAdjustments = value;
                    if (_tranzactionAdjustments != null)
                    {
                        _tranzactionAdjustments.CollectionChanged += FixupTranzactionAdjustments;
                    }
                    OnNavigationPropertyChanged("TranzactionAdjustments");
                }
            }
        }
        private TrackableCollection<TranzactionAdjustment> _tranzactionAdjustments;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            TranzactionAdjustments.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupTranzactionAdjustments(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TranzactionAdjustment item in e.NewItems)
                {
                    item.TranzactionAdjustmentType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TranzactionAdjustments", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (TranzactionAdjustment item in e.OldItems)
                {
                    if (ReferenceEquals(item.TranzactionAdjustmentType, this))
                    {
                        item.TranzactionAdjustmentType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TranzactionAdjustments", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TranzactionTypeView : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TreatmentFeeTotalAdjustment : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<TreatmentFeeTotalAdjustmentDetail> TreatmentFeeTotalAdjustmentDetails
        {
            get
            {
                if (_treatmentFeeTotalAdjustmentDetails == null)
                {
                    _treatmentFeeTotalAdjustmentDetails = new TrackableCollection<TreatmentFeeTotalAdjustmentDetail>();
                    _treatmentFeeTotalAdjustmentDetails.CollectionChanged += FixupTreatmentFeeTotalAdjustmentDetails;
                }
                return _treatmentFeeTotalAdjustmentDetails;
            }
            set
            {
                if (!ReferenceEquals(_treatmentFeeTotalAdjustmentDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_treatmentFeeTotalAdjustmentDetails != null)
                    {
                        _treatmentFeeTotalAdjustmentDetails.CollectionChanged -= FixupTreatmentFeeTotalAdjustmentDetails;
                    }
                    _treatmentFeeTotalAdjustmentDetails = value;
                    if (_treatmentFeeTotalAdjustmentDetails != null)
                    {
                        _treatmentFeeTotalAdjustmentDetails.CollectionChanged += FixupTreatmentFeeTotalAdjustmentDetails;
                    }
                    OnNavigationPropertyChanged("TreatmentFeeTotalAdjustmentDetails");
                }
            }
        }
        private TrackableCollection<TreatmentFeeTotalAdjustmentDetail> _treatmentFeeTotalAdjustmentDetails;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            TreatmentFeeTotalAdjustmentDetails.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupTreatmentFeeTotalAdjustmentDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TreatmentFeeTotalAdjustmentDetail item in e.NewItems)
                {
                    item.TreatmentFeeTotalAdjustment = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TreatmentFeeTotalAdjustmentDetails", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (TreatmentFeeTotalAdjustmentDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.TreatmentFeeTotalAdjustment, this))
                    {
                        item.TreatmentFeeTotalAdjustment = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentFeeTotalAdjustmentDetails", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TreatmentSequenceList : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<TreatmentSequenceDetail> TreatmentSequenceDetails
        {
            get
            {
                if (_treatmentSequenceDetails == null)
                {
                    _treatmentSequenceDetails = new TrackableCollection<TreatmentSequenceDetail>();
                    _treatmentSequenceDetails.CollectionChanged += FixupTreatmentSequenceDetails;
                }
                return _treatmentSequenceDetails;
            }
            set
            {
                if (!ReferenceEquals(_treatmentSequenceDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_treatmentSequenceDetails != null)
                    {
                        _treatmentSequenceDetails.CollectionChanged -= FixupTreatmentSequenceDetails;
                    }
                    _treatmentSequenceDetails = value;
                    if (_treatmentSequenceDetails != null)
                    {
                        _treatmentSequenceDetails.CollectionChanged += FixupTreatmentSequenceDetails;
                    }
                    OnNavigationPropertyChanged("TreatmentSequenceDetails");
                }
            }
        }
        private TrackableCollection<TreatmentSequenceDetail> _treatmentSequenceDetails;

        [DataMember]
        public TrackableCollection<TreatmentSequenceTemplateDetail> TreatmentSequenceTemplateDetails
        {
            get
            {
                if (_treatmentSequenceTemplateDetails == null)
                {
                    _treatmentSequenceTemplateDetails = new TrackableCollection<TreatmentSequenceTemplateDetail>();
                    _treatmentSequenceTemplateDetails.CollectionChanged += FixupTreatmentSequenceTemplateDetails;
                }
                return _treatmentSequenceTemplateDetails;
            }
            set
            {
                if (!ReferenceEquals(_treatmentSequenceTemplateDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_treatmentSequenceTemplateDetails != null)
                    {
                        _treatmentSequenceTemplateDetails.CollectionChanged -= FixupTreatmentSequenceTemplateDetails;
                    }
                    _treatmentSequenceTemplateDetails = value;
                    if (_treatmentSequenceTemplateDetails != null)
                    {
                        _treatmentSequenceTemplateDetails.CollectionChanged += FixupTreatmentSequenceTemplateDetails;
                    }
                    OnNavigationPropertyChanged("TreatmentSequenceTemplateDetails");
                }
            }
        }
        private TrackableCollection<TreatmentSequenceTemplateDetail> _treatmentSequenceTemplateDetails;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            TreatmentSequenceDetails.Clear();
            TreatmentSequenceTemplateDetails.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupTreatmentSequenceDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TreatmentSequenceDetail item in e.NewItems)
                {
                    item.TreatmentSequenceList = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TreatmentSequenceDetails", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (TreatmentSequenceDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.TreatmentSequenceList, this))
                    {
                        item.TreatmentSequenceList = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentSequenceDetails", item);
                    }
                }
            }
        }

        private void FixupTreatmentSequenceTemplateDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TreatmentSequenceTemplateDetail item in e.NewItems)
                {
                    item.TreatmentSequenceList = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TreatmentSequenceTemplateDetails", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (TreatmentSequenceTemplateDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.TreatmentSequenceList, this))
                    {
                        item.TreatmentSequenceList = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentSequenceTemplateDetails", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TreatmentSequenceListDetail : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TreatmentSequenceTemplate : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<TreatmentPlanDetail> TreatmentPlanDetails
        {
            get
            {
                if (_treatmentPlanDetails == null)
                {
                    _treatmentPlanDetails = new TrackableCollection<TreatmentPlanDetail>();
                    _treatmentPlanDetails.CollectionChanged += FixupTreatmentPlanDetails;
                }
                return _treatmentPlanDetails;
            }
            set
            {
                if (!ReferenceEquals(_treatmentPlanDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_treatmentPlanDetails != null)
                    {
                        _treatmentPlanDetails.CollectionChanged -= FixupTreatmentPlanDetails;
                    }
                    _treatmentPlanDetails = value;
                    if (_treatmentPlanDetails != null)
                    {
                        _treatmentPlanDetails.CollectionChanged += FixupTreatmentPlanDetails;
                    }
                    OnNavigationPropertyChanged("TreatmentPlanDetails");
                }
            }
        }
        private TrackableCollection<TreatmentPlanDetail> _treatmentPlanDetails;

        [DataMember]
        public TrackableCollection<TreatmentSequenceTemplateDetail> TreatmentSequenceTemplateDetails
        {
            get
            {
                if (_treatmentSequenceTemplateDetails == null)
                {
                    _treatmentSequenceTemplateDetails = new TrackableCollection<TreatmentSequenceTemplateDetail>();
                    _treatmentSequenceTemplateDetails.CollectionChanged += FixupTreatmentSequenceTemplateDetails;
                }
                return _treatmentSequenceTemplateDetails;
            }
            set
            {
                if (!ReferenceEquals(_treatmentSequenceTemplateDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_treatmentSequenceTemplateDetails != null)
                    {
                        _treatmentSequenceTemplateDetails.CollectionChanged -= FixupTreatmentSequenceTemplateDetails;
                    }
                    _treatmentSequenceTemplateDetails = value;
                    if (_treatmentSequenceTemplateDetails != null)
                    {
                        _treatmentSequenceTemplateDetails.CollectionChanged += FixupTreatmentSequenceTemplateDetails;
                    }
                    OnNavigationPropertyChanged("TreatmentSequenceTemplateDetails");
                }
            }
        }
        private TrackableCollection<TreatmentSequenceTemplateDetail> _treatmentSequenceTemplateDetails;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            TreatmentPlanDetails.Clear();
            TreatmentSequenceTemplateDetails.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupTreatmentPlanDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TreatmentPlanDetail item in e.NewItems)
                {
                    item.TreatmentSequenceTemplate = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TreatmentPlanDetails", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (TreatmentPlanDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.TreatmentSequenceTemplate, this))
                    {
                        item.TreatmentSequenceTemplate = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentPlanDetails", item);
                    }
                }
            }
        }

        private void FixupTreatmentSequenceTemplateDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TreatmentSequenceTemplateDetail item in e.NewItems)
                {
                    item.TreatmentSequenceTemplate = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TreatmentSequenceTemplateDetails", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (TreatmentSequenceTemplateDetail item in e.OldItems)
                {
                    if (ReferenceEquals(item.TreatmentSequenceTemplate, this))
                    {
                        item.TreatmentSequenceTemplate = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TreatmentSequenceTemplateDetails", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TxCol : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TxList : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<TxCell> TxCells
        {
            get
            {
                if (_txCells == null)
                {
                    _txCells = new TrackableCollection<TxCell>();
                    _txCells.CollectionChanged += FixupTxCells;
                }
                return _txCells;
            }
            set
            {
                if (!ReferenceEquals(_txCells, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_txCells != null)
                    {
                        _txCells.CollectionChanged -= FixupTxCells;
                    }
                    _txCells = value;
                    if (_txCells != null)
                    {
                        _txCells.CollectionChanged += FixupTxCells;
                    }
                    OnNavigationPropertyChanged("TxCells");
                }
            }
        }
        private TrackableCollection<TxCell> _txCells;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            TxCells.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupTxCells(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TxCell item in e.NewItems)
                {
                    item.TxList = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TxCells", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (TxCell item in e.OldItems)
                {
                    if (ReferenceEquals(item.TxList, this))
                    {
                        item.TxList = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TxCells", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TxListDetail : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TxPhaseStyle : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public PatientModel Patient
        {
            get { return _patient; }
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

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Patient = null;
        }

        #endregion

        #region Association Fixup

        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.TxPhaseStyles.Contains(this))
            {
                previousValue.TxPhaseStyles.Remove(this);
            }

            if (Patient != null)
            {
                if (!Patient.TxPhaseStyles.Contains(this))
                {
                    Patient.TxPhaseStyles.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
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

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TxRow : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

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

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<PatientRewardTracking> PatientRewardTrackings
        {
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

        [DataMember]
        public TrackableCollection<TxCell> TxCells
        {
            get
            {
                if (_txCells == null)
                {
                    _txCells = new TrackableCollection<TxCell>();
                    _txCells.CollectionChanged += FixupTxCells;
                }
                return _txCells;
            }
            set
            {
                if (!ReferenceEquals(_txCells, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_txCells != null)
                    {
                        _txCells.CollectionChanged -= FixupTxCells;
                    }
                    _txCells = value;
                    if (_txCells != null)
                    {
                        _txCells.CollectionChanged += FixupTxCells;
                    }
                    OnNavigationPropertyChanged("TxCells");
                }
            }
        }
        private TrackableCollection<TxCell> _txCells;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            PatientRewardTrackings.Clear();
            TxCells.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPatientRewardTrackings(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PatientRewardTracking item in e.NewItems)
                {
                    item.TxRow = this;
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
                    if (ReferenceEquals(item.TxRow, this))
                    {
                        item.TxRow = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientRewardTrackings", item);
                    }
                }
            }
        }

        private void FixupTxCells(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (TxCell item in e.NewItems)
                {
                    item.TxRow = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TxCells", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (TxCell item in e.OldItems)
                {
                    if (ReferenceEquals(item.TxRow, this))
                    {
                        item.TxRow = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TxCells", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class TxStyle : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class UserCaption : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class Workflow : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int wkid
        {
            get { return _wkid; }
            set
            {
                if (_wkid != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'wkid' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _wkid = value;
                    OnPropertyChanged("wkid");
                }
            }
        }
        private int _wkid;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Procedure> ProceduresCancelled
        {
            get
            {
                if (_proceduresCancelled == null)
                {
                    _proceduresCancelled = new TrackableCollection<Procedure>();
                    _proceduresCancelled.CollectionChanged += FixupProceduresCancelled;
                }
                return _proceduresCancelled;
            }
            set
            {
                if (!ReferenceEquals(_proceduresCancelled, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_proceduresCancelled != null)
                    {
                        _proceduresCancelled.CollectionChanged -= FixupProceduresCancelled;
                    }
                    _proceduresCancelled = value;
                    if (_proceduresCancelled != null)
                    {
                        _proceduresCancelled.CollectionChanged += FixupProceduresCancelled;
                    }
                    OnNavigationPropertyChanged("ProceduresCancelled");
                }
            }
        }
        private TrackableCollection<Procedure> _proceduresCancelled;

        [DataMember]
        public TrackableCollection<Procedure> ProceduresChanged
        {
            get
            {
                if (_proceduresChanged == null)
                {
                    _proceduresChanged = new TrackableCollection<Procedure>();
                    _proceduresChanged.CollectionChanged += FixupProceduresChanged;
                }
                return _proceduresChanged;
            }
            set
            {
                if (!ReferenceEquals(_proceduresChanged, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_proceduresChanged != null)
                    {
                        _proceduresChanged.CollectionChanged -= FixupProceduresChanged;
                    }
                    _proceduresChanged = value;
                    if (_proceduresChanged != null)
                    {
                        _proceduresChanged.CollectionChanged += FixupProceduresChanged;
                    }
                    OnNavigationPropertyChanged("ProceduresChanged");
                }
            }
        }
        private TrackableCollection<Procedure> _proceduresChanged;

        [DataMember]
        public TrackableCollection<Procedure> ProceduresDeleted
        {
            get
            {
                if (_proceduresDeleted == null)
                {
                    _proceduresDeleted = new TrackableCollection<Procedure>();
                    _proceduresDeleted.CollectionChanged += FixupProceduresDeleted;
                }
                return _proceduresDeleted;
            }
            set
            {
                if (!ReferenceEquals(_proceduresDeleted, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_proceduresDeleted != null)
                    {
                        _proceduresDeleted.CollectionChanged -= FixupProceduresDeleted;
                    }
                    _proceduresDeleted = value;
                    if (_proceduresDeleted != null)
                    {
                        _proceduresDeleted.CollectionChanged += FixupProceduresDeleted;
                    }
                    OnNavigationPropertyChanged("ProceduresDeleted");
                }
            }
        }
        private TrackableCollection<Procedure> _proceduresDeleted;

        [DataMember]
        public TrackableCollection<Procedure> ProceduresKept
        {
            get
            {
                if (_proceduresKept == null)
                {
                    _proceduresKept = new TrackableCollection<Procedure>();
                    _proceduresKept.CollectionChanged += FixupProceduresKept;
                }
                return _proceduresKept;
            }
            set
            {
                if (!ReferenceEquals(_proceduresKept, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_proceduresKept != null)
                    {
                        _proceduresKept.CollectionChanged -= FixupProceduresKept;
                    }
                    _proceduresKept = value;
                    if (_proceduresKept != null)
                    {
                        _proceduresKept.CollectionChanged += FixupProceduresKept;
                    }
                    OnNavigationPropertyChanged("ProceduresKept");
                }
            }
        }
        private TrackableCollection<Procedure> _proceduresKept;

        [DataMember]
        public TrackableCollection<Procedure> ProceduresMade
        {
            get
            {
                if (_proceduresMade == null)
                {
                    _proceduresMade = new TrackableCollection<Procedure>();
                    _proceduresMade.CollectionChanged += FixupProceduresMade;
                }
                return _proceduresMade;
            }
            set
            {
                if (!ReferenceEquals(_proceduresMade, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_proceduresMade != null)
                    {
                        _proceduresMade.CollectionChanged -= FixupProceduresMade;
                    }
                    _proceduresMade = value;
                    if (_proceduresMade != null)
                    {
                        _proceduresMade.CollectionChanged += FixupProceduresMade;
                    }
                    OnNavigationPropertyChanged("ProceduresMade");
                }
            }
        }
        private TrackableCollection<Procedure> _proceduresMade;

        [DataMember]
        public TrackableCollection<Procedure> ProceduresMissed
        {
            get
            {
                if (_proceduresMissed == null)
                {
                    _proceduresMissed = new TrackableCollection<Procedure>();
                    _proceduresMissed.CollectionChanged += FixupProceduresMissed;
                }
                return _proceduresMissed;
            }
            set
            {
                if (!ReferenceEquals(_proceduresMissed, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_proceduresMissed != null)
                    {
                        _proceduresMissed.CollectionChanged -= FixupProceduresMissed;
                    }
                    _proceduresMissed = value;
                    if (_proceduresMissed != null)
                    {
                        _proceduresMissed.CollectionChanged += FixupProceduresMissed;
                    }
                    OnNavigationPropertyChanged("ProceduresMissed");
                }
            }
        }
        private TrackableCollection<Procedure> _proceduresMissed;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            ProceduresCancelled.Clear();
            ProceduresChanged.Clear();
            ProceduresDeleted.Clear();
            ProceduresKept.Clear();
            ProceduresMade.Clear();
            ProceduresMissed.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupProceduresCancelled(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Procedure item in e.NewItems)
                {
                    item.WorkflowCancelled = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProceduresCancelled", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Procedure item in e.OldItems)
                {
                    if (ReferenceEquals(item.WorkflowCancelled, this))
                    {
                        item.WorkflowCancelled = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProceduresCancelled", item);
                    }
                }
            }
        }

        private void FixupProceduresChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Procedure item in e.NewItems)
                {
                    item.WorkflowChanged = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProceduresChanged", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Procedure item in e.OldItems)
                {
                    if (ReferenceEquals(item.WorkflowChanged, this))
                    {
                        item.WorkflowChanged = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProceduresChanged", item);
                    }
                }
            }
        }

        private void FixupProceduresDeleted(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Procedure item in e.NewItems)
                {
                    item.WorkflowDeleted = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProceduresDeleted", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Procedure item in e.OldItems)
                {
                    if (ReferenceEquals(item.WorkflowDeleted, this))
                    {
                        item.WorkflowDeleted = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProceduresDeleted", item);
                    }
                }
            }
        }

        private void FixupProceduresKept(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Procedure item in e.NewItems)
                {
                    item.WorkflowKept = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProceduresKept", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Procedure item in e.OldItems)
                {
                    if (ReferenceEquals(item.WorkflowKept, this))
                    {
                        item.WorkflowKept = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProceduresKept", item);
                    }
                }
            }
        }

        private void FixupProceduresMade(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Procedure item in e.NewItems)
                {
                    item.WorkflowMade = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProceduresMade", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Procedure item in e.OldItems)
                {
                    if (ReferenceEquals(item.WorkflowMade, this))
                    {
                        item.WorkflowMade = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProceduresMade", item);
                    }
                }
            }
        }

        private void FixupProceduresMissed(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Procedure item in e.NewItems)
                {
                    item.WorkflowMissed = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProceduresMissed", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Procedure item in e.OldItems)
                {
                    if (ReferenceEquals(item.WorkflowMissed, this))
                    {
                        item.WorkflowMissed = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProceduresMissed", item);
                    }
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class WorkflowLookup : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class WorkflowTimeTrigger : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Navigation Properties

        [DataMember]
        public Operator Operator
        {
            get { return _operator; }
            set
            {
                if (!ReferenceEquals(_operator, value))
                {
                    var previousValue = _operator;
                    _operator = value;
                    FixupOperator(previousValue);
                    OnNavigationPropertyChanged("Operator");
                }
            }
        }
        private Operator _operator;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Operator = null;
        }

        #endregion

        #region Association Fixup

        private void FixupOperator(Operator previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.WorkflowTimeTriggers.Contains(this))
            {
                previousValue.WorkflowTimeTriggers.Remove(this);
            }

            if (Operator != null)
            {
                if (!Operator.WorkflowTimeTriggers.Contains(this))
                {
                    Operator.WorkflowTimeTriggers.Add(this);
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Operator")
                    && (ChangeTracker.OriginalValues["Operator"] == Operator))
                {
                    ChangeTracker.OriginalValues.Remove("Operator");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Operator", previousValue);
                }
                if (Operator != null && !Operator.ChangeTracker.ChangeTrackingEnabled)
                {
                    Operator.StartTracking();
                }
            }
        }

        #endregion
    }

    [DataContract(IsReference = true)]
    public partial class ZipCode : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region ChangeTracking

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            OnNavigationPropertyChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context) { IsDeserializing = true; }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }
}
