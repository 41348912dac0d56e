/*
 * Represents one link between two PatientModel objects, keyed by the pair PatientId and
 * LinkedPatientId and carrying an optional FamilyRelationship. It keeps keys, references and the
 * inverse collections on the related objects in step while reporting changes to an
 * ObjectChangeTracker. Assigning a reference runs a Fixup method that moves this object from the
 * old principal's collection to the new one, copies the principal's Id into the key, and records
 * or drops the original reference. Setting a key to an Id that no longer matches the loaded
 * reference detaches that reference. Fixup is suspended between the deserialization callbacks, and
 * tracking is switched on when they finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference makes shared and circular references, such as this object sitting in its
    /// patients' collections, round-trip as one instance.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.FamilyRelationship))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.PatientModel))]
    public class Patient2Patient : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
        /// <summary>
        /// First half of the composite key. Once tracking is on, it may change only in the Added
        /// state; otherwise the setter throws before anything is modified.
        /// </summary>
        [DataMember]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'PatientId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    if (!IsDeserializing)
                    {
                        // A loaded Patient whose Id no longer matches the new key is detached,
                        // which through FixupPatient also removes this link from that patient's
                        // Patient2Patient collection. This is skipped while deserialization
                        // suspends fixup.
                        if (Patient != null)
                        {
                            if (Patient.Id != value)
                            {
                                Patient = null;
                            }
                        }
                    }
                    // Assigned after the reference is cleared; the nested fixup leaves the key
                    // alone because FixupPatient writes PatientId only when Patient is not null.
                    _patientId = value;
                    OnPropertyChanged("PatientId");
                }
            }
        }
        private int _patientId;
    
        /// <summary>
        /// Second half of the key, guarded and kept in step with LinkedPatient exactly as PatientId
        /// is with Patient.
        /// </summary>
        [DataMember]
        public int LinkedPatientId
        {
            get { return _linkedPatientId; }
            set
            {
                if (_linkedPatientId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'LinkedPatientId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    if (!IsDeserializing)
                    {
                        if (LinkedPatient != null)
                        {
                            if (LinkedPatient.Id != value)
                            {
                                LinkedPatient = null;
                            }
                        }
                    }
                    _linkedPatientId = value;
                    OnPropertyChanged("LinkedPatientId");
                }
            }
        }
        private int _linkedPatientId;
    
        /// <summary>
        /// Optional foreign key: unlike the two key properties it may change in any tracking state,
        /// and the old value is recorded first.
        /// </summary>
        [DataMember]
        public Nullable<int> FamilyRelationshipId
        {
            get { return _familyRelationshipId; }
            set
            {
                if (_familyRelationshipId != value)
                {
                    ChangeTracker.RecordOriginalValue("FamilyRelationshipId", _familyRelationshipId);
                    if (!IsDeserializing)
                    {
                        if (FamilyRelationship != null)
                        {
                            // Example: with FamilyRelationship.Id 3, setting 5 clears the
                            // reference; its fixup sets this property to null through a nested
                            // call, and the assignment below then overwrites that null with 5.
                            if (FamilyRelationship.Id != value)
                            {
                                FamilyRelationship = null;
                            }
                        }
                    }
                    _familyRelationshipId = value;
                    OnPropertyChanged("FamilyRelationshipId");
                }
            }
        }
        private Nullable<int> _familyRelationshipId;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Reference equality means reassigning the same instance does nothing: no fixup and no
        /// notification.
        /// </summary>
        [DataMember]
        public Dorvolor.DataTypes.DataModel.FamilyRelationship FamilyRelationship
        {
            get { return _familyRelationship; }
            set
            {
                if (!ReferenceEquals(_familyRelationship, value))
                {
                    var previousValue = _familyRelationship;
                    _familyRelationship = value;
                    // The field is written before fixup because the fixup reads the new value
                    // through the property.
                    FixupFamilyRelationship(previousValue);
                    // Reference changes only notify; the object becomes Modified only if the fixup
                    // writes a different key through OnPropertyChanged.
                    OnNavigationPropertyChanged("FamilyRelationship");
                }
            }
        }
        private Dorvolor.DataTypes.DataModel.FamilyRelationship _familyRelationship;
    
        /// <summary>
        /// Principal of an identifying relationship: while tracked and not Added, only an instance
        /// whose Id equals PatientId may be assigned, so the key cannot change this way. Null
        /// passes the check.
        /// </summary>
        [DataMember]
        public Dorvolor.DataTypes.DataModel.PatientModel Patient
        {
            get { return _patient; }
            set
            {
                if (!ReferenceEquals(_patient, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added && value != null && PatientId != value.Id)
                    {
                        throw new InvalidOperationException("The principal end of an identifying relationship can only be changed when the dependent end is in the Added state.");
                    }
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Dorvolor.DataTypes.DataModel.PatientModel _patient;
    
        /// <summary>
        /// LinkedPatient obeys the same rule against LinkedPatientId. Its inverse collection on
        /// PatientModel is Patient2Patient1.
        /// </summary>
        [DataMember]
        public Dorvolor.DataTypes.DataModel.PatientModel LinkedPatient
        {
            get { return _linkedPatient; }
            set
            {
                if (!ReferenceEquals(_linkedPatient, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added && value != null && LinkedPatientId != value.Id)
                    {
                        throw new InvalidOperationException("The principal end of an identifying relationship can only be changed when the dependent end is in the Added state.");
                    }
                    var previousValue = _linkedPatient;
                    _linkedPatient = value;
                    FixupLinkedPatient(previousValue);
                    OnNavigationPropertyChanged("LinkedPatient");
                }
            }
        }
        private Dorvolor.DataTypes.DataModel.PatientModel _linkedPatient;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Any scalar change moves the state to Modified, except that Added and Deleted are left as
        /// they are.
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
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Explicit accessors route subscriptions to the private delegate that both notification
        /// methods invoke.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
    
        /// <summary>
        /// Created lazily on first read, so the getter never returns null. The setter moves the
        /// state-change subscription from the old tracker to the new one, so deletion handling
        /// follows whichever tracker is attached.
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
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// When this object is about to become Deleted, clearing its references removes it from
        /// each principal's inverse collection through the fixup methods.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Handler that marks this object deleted when the sender reports a move to Deleted; it
        /// subscribes to nothing itself.
        /// </summary>
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }
        /// <summary>
        /// True between the two serialization callbacks. While set, fixups return at once and key
        /// setters keep mismatched references, so members can be restored without triggering each
        /// other.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is switched on once the object is restored; from then on the key setters
            // throw unless the state is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each reference is set to null through its setter, so every fixup runs and unhooks this
        /// link from its principals.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            FamilyRelationship = null;
            Patient = null;
            LinkedPatient = null;
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Leaves the old relationship's collection, joins the new one without adding a duplicate,
        /// and copies the new relationship's Id into the foreign key.
        /// </summary>
        private void FixupFamilyRelationship(FamilyRelationship previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Patient2Patient.Contains(this))
            {
                previousValue.Patient2Patient.Remove(this);
            }
    
            if (FamilyRelationship != null)
            {
                if (!FamilyRelationship.Patient2Patient.Contains(this))
                {
                    FamilyRelationship.Patient2Patient.Add(this);
                }
                FamilyRelationshipId = FamilyRelationship.Id;
            }
            else if (!skipKeys)
            {
                // With no relationship, the foreign key is cleared too unless skipKeys asks to
                // keep it.
                FamilyRelationshipId = null;
            }
    
            // If the stored original equals the current reference, the change was undone and the
            // entry is removed. Otherwise the previous reference is passed to RecordOriginalValue.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("FamilyRelationship")
                    && (ChangeTracker.OriginalValues["FamilyRelationship"] == FamilyRelationship))
                {
                    ChangeTracker.OriginalValues.Remove("FamilyRelationship");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("FamilyRelationship", previousValue);
                }
                // A newly attached relationship that is not tracking yet is started, so tracking
                // extends to related objects.
                if (FamilyRelationship != null && !FamilyRelationship.ChangeTracker.ChangeTrackingEnabled)
                {
                    FamilyRelationship.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Unlike the family relationship, a null Patient leaves PatientId unchanged, since this
        /// key is never cleared here.
        /// </summary>
        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Patient2Patient.Contains(this))
            {
                previousValue.Patient2Patient.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Patient2Patient.Contains(this))
                {
                    Patient.Patient2Patient.Add(this);
                }
                // Normally a no-op under tracking: the Patient setter already rejected a
                // mismatched Id, so with PatientId 7 and Patient.Id 7 the value 7 is written again
                // and the key setter returns early.
                PatientId = Patient.Id;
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
    
        /// <summary>
        /// Mirrors FixupPatient but uses Patient2Patient1, so the two roles sit in separate
        /// collections. A patient linked to itself appears in both.
        /// </summary>
        private void FixupLinkedPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Patient2Patient1.Contains(this))
            {
                previousValue.Patient2Patient1.Remove(this);
            }
    
            if (LinkedPatient != null)
            {
                if (!LinkedPatient.Patient2Patient1.Contains(this))
                {
                    LinkedPatient.Patient2Patient1.Add(this);
                }
                LinkedPatientId = LinkedPatient.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("LinkedPatient")
                    && (ChangeTracker.OriginalValues["LinkedPatient"] == LinkedPatient))
                {
                    ChangeTracker.OriginalValues.Remove("LinkedPatient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("LinkedPatient", previousValue);
                }
                if (LinkedPatient != null && !LinkedPatient.ChangeTracker.ChangeTrackingEnabled)
                {
                    LinkedPatient.StartTracking();
                }
            }
        }

        #endregion
    }
}
