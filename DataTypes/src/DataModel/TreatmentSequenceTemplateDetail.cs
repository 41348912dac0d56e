/*
 * A serializable entity for one detail row of a treatment sequence template, with an offset in
 * days, an order and a description. It points to a required template and, optionally, a procedure
 * and a treatment sequence list, each held both as an id property and as an object reference.
 * Setting either side keeps the other in step: setting an id drops a related object whose Id no
 * longer matches, and setting an object rewrites the id and moves this row between the related
 * objects' detail collections. An attached ObjectChangeTracker records original values and the
 * object state. Serialization callbacks suspend all of this syncing while the object is being
 * rebuilt.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference makes the serializer keep object identity, so a row reached both directly and
    /// through a related object's detail collection is written once and cycles do not recurse. The
    /// KnownType attributes admit the related types in the graph.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [KnownType(typeof(TreatmentSequenceList))]
    [KnownType(typeof(Procedure))]
    [KnownType(typeof(TreatmentSequenceTemplate))]
    public class TreatmentSequenceTemplateDetail : IObjectWithChangeTracker, INotifyPropertyChanged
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
                    // Once tracking is on, the key may only change while the row is still Added.
                    // This stops a persisted row from being re-keyed.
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
        public Nullable<int> tstdPRid
        {
            get { return _tstdPRid; }
            set
            {
                if (_tstdPRid != value)
                {
                    // The old id is recorded before the reference check below, because clearing
                    // Procedure re-enters this setter through FixupProcedure.
                    ChangeTracker.RecordOriginalValue("tstdPRid", _tstdPRid);
                    if (!IsDeserializing)
                    {
                        // Example: with Procedure.Id 7, setting 9 clears Procedure. FixupProcedure
                        // then sets this property to null, and the outer setter goes on to store
                        // 9, so 9 is the final value. Setting 7 itself leaves Procedure in place,
                        // which is how FixupProcedure assigns the id without undoing itself. A
                        // null value never equals an Id, so it also clears Procedure.
                        if (this.Procedure != null && this.Procedure.Id != value)
                        {
                            this.Procedure = null;
                        }
                    }
                    _tstdPRid = value;
                    OnPropertyChanged("tstdPRid");
                }
            }
        }
        private Nullable<int> _tstdPRid;
    
        /// <summary>
        /// A plain value. It records no original and touches no related object, though
        /// OnPropertyChanged still marks the row Modified.
        /// </summary>
        [DataMember]
        public int DaysOffset
        {
            get { return _daysOffset; }
            set
            {
                if (_daysOffset != value)
                {
                    _daysOffset = value;
                    OnPropertyChanged("DaysOffset");
                }
            }
        }
        private int _daysOffset;
    
        [DataMember]
        public int tstdTSTid
        {
            get { return _tstdTSTid; }
            set
            {
                if (_tstdTSTid != value)
                {
                    // Same pattern as tstdPRid: record the original, then drop a related template
                    // whose Id no longer matches, unless deserializing.
                    ChangeTracker.RecordOriginalValue("tstdTSTid", _tstdTSTid);
                    if (!IsDeserializing)
                    {
                        if (this.TreatmentSequenceTemplate != null && this.TreatmentSequenceTemplate.Id != value)
                        {
                            this.TreatmentSequenceTemplate = null;
                        }
                    }
                    _tstdTSTid = value;
                    OnPropertyChanged("tstdTSTid");
                }
            }
        }
        private int _tstdTSTid;
    
        [DataMember]
        public int Order
        {
            get { return _order; }
            set
            {
                if (_order != value)
                {
                    _order = value;
                    OnPropertyChanged("Order");
                }
            }
        }
        private int _order;
    
        [DataMember]
        public Nullable<int> tstdTSLid
        {
            get { return _tstdTSLid; }
            set
            {
                if (_tstdTSLid != value)
                {
                    ChangeTracker.RecordOriginalValue("tstdTSLid", _tstdTSLid);
                    if (!IsDeserializing)
                    {
                        // A null or mismatched list id detaches TreatmentSequenceList. This
                        // re-enters the setter through FixupTreatmentSequenceList, as traced for
                        // tstdPRid.
                        if (this.TreatmentSequenceList != null && this.TreatmentSequenceList.Id != value)
                        {
                            this.TreatmentSequenceList = null;
                        }
                    }
                    _tstdTSLid = value;
                    OnPropertyChanged("tstdTSLid");
                }
            }
        }
        private Nullable<int> _tstdTSLid;
    
        [DataMember]
        public string Descr
        {
            get { return _descr; }
            set
            {
                if (_descr != value)
                {
                    _descr = value;
                    OnPropertyChanged("Descr");
                }
            }
        }
        private string _descr;

        #endregion

        #region Private Fields
    
        /// <summary>
        /// Backing fields for the navigation properties. They are written directly only in the
        /// setters, so that each change passes through its Fixup method.
        /// </summary>
        private Procedure _procedure;
        private TreatmentSequenceList _treatmentSequenceList;
        private TreatmentSequenceTemplate _treatmentSequenceTemplate;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public Procedure Procedure
        {
            get { return _procedure; }
            set
            {
                // The field is updated before the fixup runs, so the fixup reads the new object
                // through the property and receives the old one as previousValue.
                if (!ReferenceEquals(_procedure, value))
                {
                    var previousValue = _procedure;
                    _procedure = value;
                    FixupProcedure(previousValue);
                    // Reports the change without touching the object state. Any state change comes
                    // from the id setter that the fixup calls.
                    OnNavigationPropertyChanged("Procedure");
                }
            }
        }
    
        [DataMember]
        public TreatmentSequenceList TreatmentSequenceList
        {
            get { return _treatmentSequenceList; }
            set
            {
                if (!ReferenceEquals(_treatmentSequenceList, value))
                {
                    var previousValue = _treatmentSequenceList;
                    _treatmentSequenceList = value;
                    FixupTreatmentSequenceList(previousValue);
                    OnNavigationPropertyChanged("TreatmentSequenceList");
                }
            }
        }
    
        [DataMember]
        public TreatmentSequenceTemplate TreatmentSequenceTemplate
        {
            get { return _treatmentSequenceTemplate; }
            set
            {
                if (!ReferenceEquals(_treatmentSequenceTemplate, value))
                {
                    var previousValue = _treatmentSequenceTemplate;
                    _treatmentSequenceTemplate = value;
                    FixupTreatmentSequenceTemplate(previousValue);
                    OnNavigationPropertyChanged("TreatmentSequenceTemplate");
                }
            }
        }

        #endregion

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted rows keep their state, so an edit to a new row does not turn it
            // into an update, and a deleted row stays deleted.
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
    
        private event PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// The public event forwards subscriptions to the private field, which the two raise
        /// methods invoke.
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
        
        #endregion
        
        #region IObjectWithChangeTracker Members
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // A tracker is created on first read, so ChangeTracker is never null when read,
                // and the deletion handler is attached to it.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Moves the ObjectStateChanging subscription from the old tracker to the new one,
                // so only the current tracker can clear the navigation properties.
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Marking the row Deleted detaches it from every related object. Each null assignment
            // runs a fixup that removes the row from that object's collection.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion
        
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While this flag is set, the id setters skip the reference checks and every fixup
            // returns at once, so a half-built graph is not rewired.
            IsDeserializing = true;
        }
    
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking turns on only after deserialization completes, so values loaded during it
            // are not recorded as changes.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected bool IsDeserializing { get; private set; }

        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// skipKeys is never passed here, so it is always false and detaching always nulls
        /// tstdPRid.
        /// </summary>
        private void FixupProcedure(Procedure previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            // Example: moving from a procedure with Id 3 to one with Id 7 removes the row from 3's
            // collection, adds it to 7's, and sets tstdPRid to 7.
            if (previousValue != null && previousValue.TreatmentSequenceTemplateDetails.Contains(this))
            {
                previousValue.TreatmentSequenceTemplateDetails.Remove(this);
            }
        
            if (Procedure != null)
            {
                // The Contains check stops the row from being added twice to the same collection.
                if (!Procedure.TreatmentSequenceTemplateDetails.Contains(this))
                {
                    Procedure.TreatmentSequenceTemplateDetails.Add(this);
                }
                tstdPRid = Procedure.Id;
            }
            else if (!skipKeys)
            {
                tstdPRid = null;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the row is set back to the object recorded as original, the change is undone,
                // so the entry is removed rather than overwritten.
                if (ChangeTracker.OriginalValues.ContainsKey("Procedure")
                    && ChangeTracker.OriginalValues["Procedure"] == Procedure)
                {
                    ChangeTracker.OriginalValues.Remove("Procedure");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Procedure", previousValue);
                }
                // Starts tracking on a newly attached procedure that is not yet tracked, so
                // changes across the graph are tracked together.
                if (Procedure != null && !Procedure.ChangeTracker.ChangeTrackingEnabled)
                {
                    Procedure.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupProcedure for the optional list. Detaching sets tstdTSLid to null.
        /// </summary>
        private void FixupTreatmentSequenceList(TreatmentSequenceList previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (previousValue != null && previousValue.TreatmentSequenceTemplateDetails.Contains(this))
            {
                previousValue.TreatmentSequenceTemplateDetails.Remove(this);
            }
        
            if (TreatmentSequenceList != null)
            {
                if (!TreatmentSequenceList.TreatmentSequenceTemplateDetails.Contains(this))
                {
                    TreatmentSequenceList.TreatmentSequenceTemplateDetails.Add(this);
                }
                tstdTSLid = TreatmentSequenceList.Id;
            }
            else if (!skipKeys)
            {
                tstdTSLid = null;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TreatmentSequenceList")
                    && ChangeTracker.OriginalValues["TreatmentSequenceList"] == TreatmentSequenceList)
                {
                    ChangeTracker.OriginalValues.Remove("TreatmentSequenceList");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TreatmentSequenceList", previousValue);
                }
                if (TreatmentSequenceList != null && !TreatmentSequenceList.ChangeTracker.ChangeTrackingEnabled)
                {
                    TreatmentSequenceList.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Unlike the other two fixups, detaching leaves tstdTSTid at its last value, because the
        /// id is a non-nullable int and this method has no branch that clears it.
        /// </summary>
        private void FixupTreatmentSequenceTemplate(TreatmentSequenceTemplate previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (previousValue != null && previousValue.TreatmentSequenceTemplateDetails.Contains(this))
            {
                previousValue.TreatmentSequenceTemplateDetails.Remove(this);
            }
        
            if (TreatmentSequenceTemplate != null)
            {
                if (!TreatmentSequenceTemplate.TreatmentSequenceTemplateDetails.Contains(this))
                {
                    TreatmentSequenceTemplate.TreatmentSequenceTemplateDetails.Add(this);
                }
                tstdTSTid = TreatmentSequenceTemplate.Id;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TreatmentSequenceTemplate")
                    && ChangeTracker.OriginalValues["TreatmentSequenceTemplate"] == TreatmentSequenceTemplate)
                {
                    ChangeTracker.OriginalValues.Remove("TreatmentSequenceTemplate");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TreatmentSequenceTemplate", previousValue);
                }
                if (TreatmentSequenceTemplate != null && !TreatmentSequenceTemplate.ChangeTracker.ChangeTrackingEnabled)
                {
                    TreatmentSequenceTemplate.StartTracking();
                }
            }
        }

        /// <summary>
        /// Run on deletion. Each assignment goes through its setter, so all three fixups run.
        /// Afterwards the procedure and list ids are null, while tstdTSTid keeps its value.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Procedure = null;
            TreatmentSequenceList = null;
            TreatmentSequenceTemplate = null;
        }

        #endregion
    }
}
