/*
 * Holds one report record as a data-contract entity that reports its own changes: scalar setters
 * raise PropertyChanged and, through OnPropertyChanged, move the attached ObjectChangeTracker to
 * Modified. The ReportType and FormType references, the roRTid and FormTypeId keys, and the
 * FormTypes collection are kept in step by the Fixup methods, which update the other side's
 * Reports collection or DefaultReport and copy the related Id into the key. Setting a key to an Id
 * that differs from the loaded reference drops that reference. During deserialization every fixup
 * is skipped; OnDeserializedMethod then switches tracking on, and from then on replacing FormTypes
 * throws and a move to Deleted clears the navigation properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference=true lets the data contract serializer keep shared references and cycles, such
    /// as a ReportType whose Reports list points back here, instead of writing duplicate copies.
    /// The KnownType entries name the related entity types that can appear in this graph.
    /// </summary>
    [KnownType(typeof(FormType))]
    [KnownType(typeof(ReportType))]
    [DataContract(IsReference=true)]
    public class EdgeReport: INotifyPropertyChanged, IObjectWithChangeTracker
    {
        /// <summary>
        /// Id is the key: once tracking is on, it may only change while the tracker state is Added,
        /// so a stored row cannot be re-keyed. Before tracking starts, for example while building
        /// the object by hand, any value is accepted.
        /// </summary>
        [DataMember]
        public Int32 Id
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
        private Int32 _id;
    
        /// <summary>
        /// Besides recording the old key value, this setter keeps the key and the loaded ReportType
        /// reference from disagreeing. For example, with ReportType.Id at 5, setting roRTid to 7
        /// sets ReportType to null. Setting it to 5 keeps the reference. The check is skipped while
        /// deserializing, because the key and the reference can arrive in either order.
        /// </summary>
        [DataMember]
        public Int32 roRTid
        {
            get { return _roRTid; }
            set
            {
                if (_roRTid != value)
                {
                    ChangeTracker.RecordOriginalValue("roRTid", _roRTid);
                    if (!IsDeserializing)
                    {
                        if (ReportType != null)
                        {
                            if (ReportType.Id != value)
                            {
                                ReportType = null;
                            }
                        }
                    }
                    _roRTid = value;
                    OnPropertyChanged("roRTid");
                }
            }
        }
        private Int32 _roRTid;
    
        /// <summary>
        /// Plain scalar pattern used by the following properties: a setter does nothing when the
        /// value is unchanged, so assigning an equal string or flag never marks the object
        /// Modified. Strings compare by value here, not by reference.
        /// </summary>
        [DataMember]
        public string FileName
        {
            get { return _fileName; }
            set
            {
                if (_fileName != value)
                {
                    _fileName = value;
                    OnPropertyChanged("FileName");
                }
            }
        }
        private string _fileName;
    
        [DataMember]
        public string SettingsClass
        {
            get { return _settingsClass; }
            set
            {
                if (_settingsClass != value)
                {
                    _settingsClass = value;
                    OnPropertyChanged("SettingsClass");
                }
            }
        }
        private string _settingsClass;
    
        [DataMember]
        public string Description
        {
            get { return _description; }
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
        public Boolean IsInactive
        {
            get { return _isInactive; }
            set
            {
                if (_isInactive != value)
                {
                    _isInactive = value;
                    OnPropertyChanged("IsInactive");
                }
            }
        }
        private Boolean _isInactive;
    
        [DataMember]
        public string UiClass
        {
            get { return _uiClass; }
            set
            {
                if (_uiClass != value)
                {
                    _uiClass = value;
                    OnPropertyChanged("UiClass");
                }
            }
        }
        private string _uiClass;
    
        [DataMember]
        public Boolean IsSubgroupAllowed
        {
            get { return _isSubgroupAllowed; }
            set
            {
                if (_isSubgroupAllowed != value)
                {
                    _isSubgroupAllowed = value;
                    OnPropertyChanged("IsSubgroupAllowed");
                }
            }
        }
        private Boolean _isSubgroupAllowed;
    
        [DataMember]
        public Boolean IsHistoryRecorded
        {
            get { return _isHistoryRecorded; }
            set
            {
                if (_isHistoryRecorded != value)
                {
                    _isHistoryRecorded = value;
                    OnPropertyChanged("IsHistoryRecorded");
                }
            }
        }
        private Boolean _isHistoryRecorded;
    
        [DataMember]
        public Nullable<Int32> CustomerId
        {
            get { return _customerId; }
            set
            {
                if (_customerId != value)
                {
                    _customerId = value;
                    OnPropertyChanged("CustomerId");
                }
            }
        }
        private Nullable<Int32> _customerId;
    
        [DataMember]
        public string Details
        {
            get { return _details; }
            set
            {
                if (_details != value)
                {
                    _details = value;
                    OnPropertyChanged("Details");
                }
            }
        }
        private string _details;
    
        /// <summary>
        /// Works like roRTid but is nullable. FixupFormType also writes it back, and that nested
        /// call does not loop. With FormType.Id at 3, FixupFormType assigns 3. The setter then
        /// finds FormType.Id equal to the new value and keeps the reference. Setting it to null
        /// while FormType is loaded drops FormType, because its Id never equals null.
        /// </summary>
        [DataMember]
        public Nullable<Int32> FormTypeId
        {
            get { return _formTypeId; }
            set
            {
                if (_formTypeId != value)
                {
                    ChangeTracker.RecordOriginalValue("FormTypeId", _formTypeId);
                    if (!IsDeserializing)
                    {
                        if (FormType != null)
                        {
                            if (FormType.Id != value)
                            {
                                FormType = null;
                            }
                        }
                    }
                    _formTypeId = value;
                    OnPropertyChanged("FormTypeId");
                }
            }
        }
        private Nullable<Int32> _formTypeId;
    
        [DataMember]
        public Nullable<Int32> roSGTid
        {
            get { return _roSGTid; }
            set
            {
                if (_roSGTid != value)
                {
                    _roSGTid = value;
                    OnPropertyChanged("roSGTid");
                }
            }
        }
        private Nullable<Int32> _roSGTid;
    
        [DataMember]
        public Nullable<Int32> SecurityId
        {
            get { return _securityId; }
            set
            {
                if (_securityId != value)
                {
                    _securityId = value;
                    OnPropertyChanged("SecurityId");
                }
            }
        }
        private Nullable<Int32> _securityId;
    
        [DataMember]
        public Boolean ShowInScheduler
        {
            get { return _showInScheduler; }
            set
            {
                if (_showInScheduler != value)
                {
                    _showInScheduler = value;
                    OnPropertyChanged("ShowInScheduler");
                }
            }
        }
        private Boolean _showInScheduler;

        /// <summary>
        /// The reference is compared by identity, not Equals. The field is assigned before
        /// FixupFormType-style fixup runs, so FixupReportType sees the new value through the
        /// property and gets the old one as an argument.
        /// </summary>
        [DataMember]
        public ReportType ReportType
        {
            get { return _reportType; }
            set
            {
                if (!ReferenceEquals(_reportType, value))
                {
                    var previousValue = _reportType;
                    _reportType = value;
                    FixupReportType(previousValue);
                    OnNavigationPropertyChanged("ReportType");
                }
            }
        }
        private ReportType _reportType;
    
        /// <summary>
        /// The getter creates the collection on first use and hooks FixupFormTypes, so adding or
        /// removing items always updates DefaultReport on them. Replacing the whole collection is
        /// only allowed while tracking is off, for example during setup. The handler is moved from
        /// the old instance to the new one so that only the current collection drives fixups.
        /// </summary>
        [DataMember]
        public TrackableCollection<FormType> FormTypes
        {
            get
            {
                if (_formTypes == null)
                {
                    _formTypes = new TrackableCollection<FormType>();
                    _formTypes.CollectionChanged += FixupFormTypes;
                }
                return _formTypes;
            }
            set
            {
                if (!ReferenceEquals(_formTypes, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_formTypes != null)
                    {
                        _formTypes.CollectionChanged -= FixupFormTypes;
                    }
                    _formTypes = value;
                    if (_formTypes != null)
                    {
                        _formTypes.CollectionChanged += FixupFormTypes;
                    }
                    OnNavigationPropertyChanged("FormTypes");
                }
            }
        }
        private TrackableCollection<FormType> _formTypes;
    
        /// <summary>
        /// Same identity check and order as ReportType: store the new reference, then let
        /// FixupFormType rewire both ends and the FormTypeId key.
        /// </summary>
        [DataMember]
        public FormType FormType
        {
            get { return _formType; }
            set
            {
                if (!ReferenceEquals(_formType, value))
                {
                    var previousValue = _formType;
                    _formType = value;
                    FixupFormType(previousValue);
                    OnNavigationPropertyChanged("FormType");
                }
            }
        }
        private FormType _formType;

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
    
        /// <summary>
        /// Only scalar changes go through here. An Unchanged object becomes Modified, but Added and
        /// Deleted are kept, so a new or removed row is not turned into an update.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Navigation changes only notify listeners. The tracker state is left alone, because the
        /// fixup methods record those changes in the tracker themselves.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    
        #region ChangeTracking
        #region ChangeTracking
    
        /// <summary>
        /// The getter creates a tracker on first access, so ChangeTracker is never null when read.
        /// The setter moves the ObjectStateChanging subscription to the new tracker, so a tracker
        /// that arrives through deserialization still drives HandleObjectStateChanging.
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
        private ObjectChangeTracker _changeTracker;     
    
        /// <summary>
        /// When the object is about to become Deleted, every link to related entities is cut first.
        /// </summary>
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion
    
        /// <summary>
        /// Set only by the two serialization callbacks below. While it is true, the key setters and
        /// Fixup methods leave related objects and keys untouched.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// The serializer calls this before it sets any member, so the fixups stay off while the
        /// graph is still half built.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// After the members are set, fixups are turned back on and tracking starts. Any later edit
        /// to a deserialized report is therefore recorded.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Setting each reference to null runs its fixup, which removes this report from the old
        /// side's Reports list.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            ReportType = null;
            FormTypes.Clear();
            FormType = null;
        }
        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Keeps both ends of the ReportType link in step and records the change. Unlike
        /// FixupFormType, it leaves roRTid as it is when the new value is null, because that key is
        /// not nullable.
        /// </summary>
        private void FixupReportType(ReportType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Unlink from the previous ReportType first, so the report is never listed under two
            // types.
            if (previousValue != null && previousValue.Reports.Contains(this))
            {
                previousValue.Reports.Remove(this);
            }
    
            if (ReportType != null)
            {
                if (!ReportType.Reports.Contains(this))
                {
                    ReportType.Reports.Add(this);
                }
                // Copy the key from the new reference. For example, assigning a ReportType with Id
                // 9 makes roRTid 9.
                if (roRTid != ReportType.Id)
                {
                    roRTid = ReportType.Id;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new reference matches the stored original, the change was undone, so the
                // entry is dropped. Otherwise the previous reference is handed to the tracker as
                // the original.
                if (ChangeTracker.OriginalValues.ContainsKey("ReportType")
                    && ChangeTracker.OriginalValues["ReportType"] == ReportType)
                {
                    ChangeTracker.OriginalValues.Remove("ReportType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ReportType", previousValue);
                }
                // A related entity attached while this one is tracked is made to track too, so the
                // edits made to it are not lost.
                if (ReportType != null && !ReportType.ChangeTracker.ChangeTrackingEnabled)
                {
                    ReportType.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same steps as FixupReportType for the nullable FormType link. Clearing FormType also
        /// clears FormTypeId unless skipKeys is true. The members shown here always call it with
        /// skipKeys false.
        /// </summary>
        private void FixupFormType(FormType previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Reports.Contains(this))
            {
                previousValue.Reports.Remove(this);
            }
    
            if (FormType != null)
            {
                if (!FormType.Reports.Contains(this))
                {
                    FormType.Reports.Add(this);
                }
                if (FormTypeId != FormType.Id)
                {
                    FormTypeId = FormType.Id;
                }
            }
            else if (!skipKeys)
            {
                // Only the nullable key is reset when FormType is cleared, for example when the
                // report becomes Deleted.
                FormTypeId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("FormType")
                    && ChangeTracker.OriginalValues["FormType"] == FormType)
                {
                    ChangeTracker.OriginalValues.Remove("FormType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("FormType", previousValue);
                }
                if (FormType != null && !FormType.ChangeTracker.ChangeTrackingEnabled)
                {
                    FormType.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Runs for each change to FormTypes. Added items get this report as their DefaultReport,
        /// and removed items lose it. Both kinds of change are also recorded in the tracker under
        /// the "FormTypes" key.
        /// </summary>
        private void FixupFormTypes(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems.Cast<FormType>())
                {
                    // Assigning DefaultReport runs that type's own setter, which may in turn add
                    // or remove items in this collection.
                    item.DefaultReport = this;
    
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("FormTypes", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems.Cast<FormType>())
                {
                    // Only clear the back-reference if it still points here. An item already moved
                    // to another report keeps its new owner.
                    if (ReferenceEquals(item.DefaultReport, this))
                    {
                        item.DefaultReport = null;
                    }
    
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("FormTypes", item);
                    }
                }
            }
        }
    
        #endregion

        /// <summary>
        /// A typed view of FormTypeId that is computed, not serialized. A null key gives
        /// ReportFormType.None. Any other number is cast straight to the enum, with no range check.
        /// </summary>
        public ReportFormType ReportFormType
        {
            get
            {
                if (FormTypeId == null)
                    return ReportFormType.None;
                return ((ReportFormType) FormTypeId);
            }
        }
    }
}
