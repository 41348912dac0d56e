/*
 * Represents the assignment of a PatientModel to a Professional, keyed by PatientId and
 * ProfessionalId and also carrying a ppid value. It keeps keys, references and both sides'
 * Patient2Professional collections in step while reporting changes to an ObjectChangeTracker.
 * Assigning Patient or Professional runs a fixup that moves this object from the old principal's
 * collection to the new one, copies the principal's Id into the key, and records or drops the
 * original reference. Key setters refuse changes once tracked unless the object is Added, and they
 * drop a loaded reference whose Id no longer matches. Fixup is suspended between the
 * deserialization callbacks, after which tracking is switched on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference keeps this object a single instance when it is reached from both a patient's and
    /// a professional's collection during serialization.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.Professional))]
    [KnownType(typeof(Dorvolor.DataTypes.DataModel.PatientModel))]
    public class Patient2Professional : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
        /// <summary>
        /// Key part: after tracking starts it is writable only in the Added state; otherwise the
        /// setter throws without changing anything.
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
                        // Drops a Patient whose Id differs from the new key, which also takes this
                        // object out of that patient's collection. FixupPatient does not touch
                        // PatientId when Patient is null, so the assignment below stands.
                        if (Patient != null)
                        {
                            if (Patient.Id != value)
                            {
                                Patient = null;
                            }
                        }
                    }
                    _patientId = value;
                    OnPropertyChanged("PatientId");
                }
            }
        }
        private int _patientId;
    
        /// <summary>
        /// ProfessionalId follows the same rules against Professional.
        /// </summary>
        [DataMember]
        public int ProfessionalId
        {
            get { return _professionalId; }
            set
            {
                if (_professionalId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ProfessionalId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    if (!IsDeserializing)
                    {
                        if (Professional != null)
                        {
                            if (Professional.Id != value)
                            {
                                Professional = null;
                            }
                        }
                    }
                    _professionalId = value;
                    OnPropertyChanged("ProfessionalId");
                }
            }
        }
        private int _professionalId;
    
        /// <summary>
        /// Not part of the key and tied to no reference, so it can change in any state; a change
        /// goes through OnPropertyChanged like any scalar.
        /// </summary>
        [DataMember]
        public int ppid
        {
            get { return _ppid; }
            set
            {
                if (_ppid != value)
                {
                    _ppid = value;
                    OnPropertyChanged("ppid");
                }
            }
        }
        private int _ppid;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Identifying relationship: while tracked and not Added, only a Patient whose Id equals
        /// PatientId can be assigned, so the key cannot change through this path. Null passes the
        /// check.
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
                    // The field is written before fixup because the fixup reads the new reference
                    // through the property.
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Dorvolor.DataTypes.DataModel.PatientModel _patient;
    
        /// <summary>
        /// Professional obeys the same identifying rule against ProfessionalId.
        /// </summary>
        [DataMember]
        public Dorvolor.DataTypes.DataModel.Professional Professional
        {
            get { return _professional; }
            set
            {
                if (!ReferenceEquals(_professional, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added && value != null && ProfessionalId != value.Id)
                    {
                        throw new InvalidOperationException("The principal end of an identifying relationship can only be changed when the dependent end is in the Added state.");
                    }
                    var previousValue = _professional;
                    _professional = value;
                    FixupProfessional(previousValue);
                    OnNavigationPropertyChanged("Professional");
                }
            }
        }
        private Dorvolor.DataTypes.DataModel.Professional _professional;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Any scalar change moves the state to Modified unless it is Added or Deleted, which stay
        /// as they are.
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
    
        /// <summary>
        /// Reference changes only notify; the state changes only if the fixup writes a different
        /// key.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
    
        /// <summary>
        /// Lazily created, so never null when read. Swapping trackers moves the state-change
        /// subscription to the new one.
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
        /// On deletion, clearing both references runs the fixups, which remove this object from the
        /// patient's and the professional's collections.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Cascades deletion: marks this object deleted when the sender reports a move to Deleted.
        /// </summary>
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }
        /// <summary>
        /// While true, fixups return immediately and key setters keep mismatched references, so
        /// properties can be restored in any order.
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
            // From here on tracking is on, so key setters throw unless the state is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            Patient = null;
            Professional = null;
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Leaves the old patient's collection, joins the new one once, and copies the patient's Id
        /// into PatientId. A null Patient keeps the key.
        /// </summary>
        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Patient2Professional.Contains(this))
            {
                previousValue.Patient2Professional.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Patient2Professional.Contains(this))
                {
                    Patient.Patient2Professional.Add(this);
                }
                // Example: PatientId 12 and a tracked Patient with Id 12 writes 12 again, which
                // the key setter ignores, because a mismatch was already rejected by the Patient
                // setter. When untracked, the key simply takes the new Id.
                PatientId = Patient.Id;
            }
    
            // An original equal to the current reference means the change was undone, so that
            // entry is removed; otherwise the previous reference is recorded.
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
                // Starts tracking on a newly attached patient that is not tracking yet.
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for the Professional side, using the professional's Patient2Professional
        /// collection and ProfessionalId.
        /// </summary>
        private void FixupProfessional(Professional previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Patient2Professional.Contains(this))
            {
                previousValue.Patient2Professional.Remove(this);
            }
    
            if (Professional != null)
            {
                if (!Professional.Patient2Professional.Contains(this))
                {
                    Professional.Patient2Professional.Add(this);
                }
                ProfessionalId = Professional.Id;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Professional")
                    && (ChangeTracker.OriginalValues["Professional"] == Professional))
                {
                    ChangeTracker.OriginalValues.Remove("Professional");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Professional", previousValue);
                }
                if (Professional != null && !Professional.ChangeTracker.ChangeTrackingEnabled)
                {
                    Professional.StartTracking();
                }
            }
        }

        #endregion
    }
}
