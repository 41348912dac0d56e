/*
 * Holds one transaction report log entry as a self-tracking entity: scalar values, a non-nullable
 * key and reference to an Operator, and an optional key and reference to an Office, all serialized
 * as a data contract. Each setter ignores assignments that change nothing. Scalar changes go
 * through OnPropertyChanged, which marks the ChangeTracker Modified unless the entity is Added or
 * Deleted. Navigation setters call a Fixup method that keeps the related entity's back-collection
 * and this entity's foreign key in step and gives original values to the tracker. Foreign-key
 * setters work the other way, dropping a loaded object whose Id no longer matches. All fixups
 * pause while IsDeserializing is set, and tracking is switched on once deserialization ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference makes the data contract serializer keep shared references as single objects, so
    /// the cycle between this log and the Operator and Office collections that contain it can be
    /// serialized.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Operator))]
    [KnownType(typeof(Office))]
    public class TransactionReportLog : IObjectWithChangeTracker, INotifyPropertyChanged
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
                    // Key changes are allowed only while tracking is off or the entity is still
                    // Added; any other tracked state throws before the field is touched.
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
        public int ReportNumber
        {
            get { return _reportNumber; }
            set
            {
                // The equality test keeps a repeated assignment from raising PropertyChanged and
                // from marking the entity Modified.
                if (_reportNumber != value)
                {
                    _reportNumber = value;
                    OnPropertyChanged("ReportNumber");
                }
            }
        }
        private int _reportNumber;
    
        [DataMember]
        public DateTimeOffset DateTime
        {
            get { return _dateTime; }
            set
            {
                if (_dateTime != value)
                {
                    _dateTime = value;
                    OnPropertyChanged("DateTime");
                }
            }
        }
        private DateTimeOffset _dateTime;
    
        [DataMember]
        public int OperatorId
        {
            get { return _operatorId; }
            set
            {
                if (_operatorId != value)
                {
                    // The old key goes to the tracker before anything else changes, so it is
                    // recorded even when the step below clears Operator.
                    ChangeTracker.RecordOriginalValue("OperatorId", _operatorId);
                    if (!IsDeserializing)
                    {
                        // A loaded Operator whose Id differs from the new key is detached; setting
                        // Operator to null runs FixupOperator, which removes this log from that
                        // operator's TransactionReportLogs and leaves the key alone for the
                        // assignment below.
                        if (Operator != null && Operator.Id != value)
                        {
                            Operator = null;
                        }
                    }
                    _operatorId = value;
                    OnPropertyChanged("OperatorId");
                }
            }
        }
        private int _operatorId;
    
        [DataMember]
        public Nullable<int> OfficeId
        {
            get { return _officeId; }
            set
            {
                if (_officeId != value)
                {
                    ChangeTracker.RecordOriginalValue("OfficeId", _officeId);
                    if (!IsDeserializing)
                    {
                        // Comparing Office.Id with a nullable value is true when value is null, so
                        // assigning null also detaches the Office. Clearing Office runs
                        // FixupOffice, which sets OfficeId to null through this same setter; the
                        // outer call then overwrites _officeId, so moving from 3 to 5 with
                        // Office.Id 3 passes through null and ends at 5.
                        if (Office != null && Office.Id != value)
                        {
                            Office = null;
                        }
                    }
                    _officeId = value;
                    OnPropertyChanged("OfficeId");
                }
            }
        }
        private Nullable<int> _officeId;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public Office Office
        {
            get { return _office; }
            set
            {
                // Reference identity decides whether the link changed; the old value is kept so
                // FixupOffice can take this log out of its collection.
                if (!ReferenceEquals(_office, value))
                {
                    var previousValue = _office;
                    _office = value;
                    FixupOffice(previousValue);
                    // Navigation changes do not mark the entity Modified themselves; that happens
                    // only if FixupOffice's key assignment actually changes OfficeId.
                    OnNavigationPropertyChanged("Office");
                }
            }
        }
        private Office _office;
    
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

        public event PropertyChangedEventHandler PropertyChanged;

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created on first use and subscribed at once, so state changes
                // reach HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unsubscribing from the old tracker keeps a replaced tracker from still clearing
                // this entity's links when it moves to Deleted.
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
    
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept as they are; any other state becomes Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        private void HandleObjectStateChanging(Object sender, ObjectStateChangingEventArgs e)
        {
            // Entering Deleted sets Office and Operator to null, and their fixups remove this log
            // from both collections.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// Set only between the OnDeserializing and OnDeserialized callbacks; the key setters and
        /// fixups test it so members assigned while the graph is being read do not rewire it.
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
            // Tracking is switched on only after all members have been read.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            Office = null;
            Operator = null;
        }

        private void FixupOffice(Office previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks stop the collection from being changed twice when the Office
            // side has already added or removed this log.
            if (previousValue != null && previousValue.TranzactionReportLogs.Contains(this))
            {
                previousValue.TranzactionReportLogs.Remove(this);
            }
    
            if (Office != null)
            {
                if (!Office.TranzactionReportLogs.Contains(this))
                {
                    Office.TranzactionReportLogs.Add(this);
                }
    
                // This reenters the OfficeId setter; since Office.Id now equals the new key, that
                // setter keeps the link instead of clearing it.
                OfficeId = Office.Id;
            }
            else if (!skipKeys)
            {
                // With no Office the nullable key is cleared unless skipKeys is true; the setter's
                // call uses the default false.
                OfficeId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the tracker's recorded original Office is the one now set, the link was
                // changed and then restored, so the entry is dropped; otherwise the previous
                // Office is passed to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("Office")
                    && ChangeTracker.OriginalValues["Office"] == Office)
                {
                    ChangeTracker.OriginalValues.Remove("Office");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Office", previousValue);
                }
                // A newly linked Office that is not tracked yet gets StartTracking, so what joins
                // a tracked log is tracked too.
                if (Office != null && !Office.ChangeTracker.ChangeTrackingEnabled)
                {
                    Office.StartTracking();
                }
            }
        }
    
        private void FixupOperator(Operator previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.TransactionReportLogs.Contains(this))
            {
                previousValue.TransactionReportLogs.Remove(this);
            }
    
            // Unlike FixupOffice, a null Operator leaves OperatorId as it is, because that key is
            // a non-nullable int.
            if (Operator != null)
            {
                if (!Operator.TransactionReportLogs.Contains(this))
                {
                    Operator.TransactionReportLogs.Add(this);
                }
    
                OperatorId = Operator.Id;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Operator")
                    && ChangeTracker.OriginalValues["Operator"] == Operator)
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

        #region Custom Helpers

        /// <summary>
        /// Converts the stored offset time to the machine's local zone: 12:00 +00:00 read on a
        /// machine at +02:00 gives 14:00 local. It has no DataMember attribute, so it is not
        /// serialized.
        /// </summary>
        public DateTime ReportFinalizedLocalTimeStamp
        {
            get 
            {
                return DateTime.LocalDateTime;
            }
        }

        #endregion
    }
}
