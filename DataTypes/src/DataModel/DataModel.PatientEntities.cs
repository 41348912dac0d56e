/*
 * Two change-tracked entities that serialize as data contracts and keep their object references,
 * foreign keys and inverse collections consistent as they are edited. Each scalar setter raises
 * PropertyChanged and moves the object to Modified unless it is Added or Deleted; key setters also
 * record original values in the shared ObjectChangeTracker. Navigation setters call a Fixup method
 * that detaches the object from the old related entity's collection, attaches it to the new one,
 * copies the related Id into the matching key property and records the change. While
 * deserialization runs, IsDeserializing suppresses these fixups, and OnDeserializedMethod then
 * turns tracking on. When the tracker reports a move to Deleted, each entity clears its navigation
 * properties so related collections drop it.
 */
using System;
using System.Collections.Generic;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// Link entity joining one PatientModel to one ResponsiblePartyModel, with an optional
    /// FamilyRelationship; each reference is paired with a key property (PatientId,
    /// ResponsiblePartyId, RelationshipId). IsReference=true lets the serializer write each object
    /// once even though this link also sits in the related entities' Patient2ResParty collections.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.ResponsiblePartyModel))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.FamilyRelationship))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.PatientModel))]
    public class Patient2ResponsibleParty: global::Dorvolor.DataTypes.DataModel.IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                // Assigning the same value is a no-op, so rewriting an unchanged key never throws,
                // even on a tracked object.
                if (_id != value)
                {
                    // A key may change only while tracking is off or the object is Added; for
                    // example a tracked Unchanged link with Id 5 throws when set to 6.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != global::Dorvolor.DataTypes.DataModel.ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to ke" +
                                "y properties can only be made when the object is not being tracked or is in th" +
                                "e Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int PatientId
        {
            get
            {
                return _patientId;
            }
            set
            {
                if (_patientId != value)
                {
                    // The old key is recorded before the field is overwritten, so the tracker sees
                    // the value as it was before this edit.
                    ChangeTracker.RecordOriginalValue("PatientId", _patientId);
                    // During deserialization Patient and PatientId arrive separately and may
                    // disagree for a moment, so the reference is left alone.
                    if (!IsDeserializing)
                    {
                        if (Patient != null)
                        {
                            // A key that no longer matches the loaded Patient means the reference
                            // is stale; setting Patient to null runs FixupPatient, which removes
                            // this link from the old patient's collection. If PatientId is set to
                            // the Id Patient already has, the reference stays.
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ResponsiblePartyId
        {
            get
            {
                return _responsiblePartyId;
            }
            set
            {
                if (_responsiblePartyId != value)
                {
                    // Records the old key before any change, in the same way as PatientId, so that
                    // a changed ResponsiblePartyId can be traced back to its earlier value.
                    ChangeTracker.RecordOriginalValue("ResponsiblePartyId", _responsiblePartyId);
                    if (!IsDeserializing)
                    {
                        // Drops a ResParty whose Id differs from the new key; FixupResParty then
                        // detaches this link from that party's collection.
                        if (ResParty != null)
                        {
                            if (ResParty.Id != value)
                            {
                                ResParty = null;
                            }
                         }
                    }
                    _responsiblePartyId = value;
                    OnPropertyChanged("ResponsiblePartyId");
                }
            }
        }
        private int _responsiblePartyId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> RelationshipId
        {
            get
            {
                return _relationshipId;
            }
            set
            {
                if (_relationshipId != value)
                {
                    ChangeTracker.RecordOriginalValue("RelationshipId", _relationshipId);
                    if (!IsDeserializing)
                    {
                        // RelationshipId is nullable, so setting it to null compares
                        // FamilyRelationship.Id with null, which is unequal for any loaded
                        // relationship and detaches it; setting 7 while relationship 7 is loaded
                        // keeps it.
                        if (FamilyRelationship != null)
                        {
                            if (FamilyRelationship.Id != value)
                            {
                                FamilyRelationship = null;
                            }
                         }
                    }
                    _relationshipId = value;
                    OnPropertyChanged("RelationshipId");
                }
            }
        }
        private Nullable<int> _relationshipId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasContract
        {
            get
            {
                return _hasContract;
            }
            set
            {
                // HasContract and ResponsiblePartyName are plain data: no original value is
                // recorded and no reference is touched, only the Modified state and the change
                // event.
                if (_hasContract != value)
                {
                    _hasContract = value;
                    OnPropertyChanged("HasContract");
                }
            }
        }
        private bool _hasContract;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ResponsiblePartyName
        {
            get
            {
                return _responsiblePartyName;
            }
            set
            {
                if (_responsiblePartyName != value)
                {
                    _responsiblePartyName = value;
                    OnPropertyChanged("ResponsiblePartyName");
                }
            }
        }
        private string _responsiblePartyName;

        #endregion

    #region Navigation Properties

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public PatientModel Patient
        {
            get
            {
                return _patient;
            }
            set
            {
                // Reassigning the same instance exits here, which stops repeated fixup and keeps a
                // second round of collection edits from running.
                if (!object.ReferenceEquals(_patient, value))
                {
                    // The previous patient is captured before the field changes so FixupPatient
                    // can remove this link from that patient's collection and record it as the
                    // original.
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    // Navigation changes raise the event without touching ObjectState; the state
                    // changes through the key setters that the fixup calls.
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private PatientModel _patient;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ResponsiblePartyModel ResParty
        {
            get
            {
                return _resParty;
            }
            set
            {
                if (!object.ReferenceEquals(_resParty, value))
                {
                    var previousValue = _resParty;
                    _resParty = value;
                    // Same pattern as Patient: FixupResParty moves this link between
                    // ResponsiblePartyModel collections and syncs ResponsiblePartyId.
                    FixupResParty(previousValue);
                    OnNavigationPropertyChanged("ResParty");
                }
            }
        }
        private ResponsiblePartyModel _resParty;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public FamilyRelationship FamilyRelationship
        {
            get
            {
                return _familyRelationship;
            }
            set
            {
                if (!object.ReferenceEquals(_familyRelationship, value))
                {
                    var previousValue = _familyRelationship;
                    _familyRelationship = value;
                    // FixupFamilyRelationship is called with skipKeys false, so clearing the
                    // reference also sets RelationshipId to null.
                    FixupFamilyRelationship(previousValue);
                    OnNavigationPropertyChanged("FamilyRelationship");
                }
            }
        }
        private FamilyRelationship _familyRelationship;

        #endregion

    #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted states are kept as they are, because an object still to be
            // inserted or removed must not be downgraded to Modified; any other state becomes
            // Modified on a scalar change.
            if (ChangeTracker.State != global::Dorvolor.DataTypes.DataModel.ObjectState.Added && ChangeTracker.State != global::Dorvolor.DataTypes.DataModel.ObjectState.Deleted)
            {
                ChangeTracker.State = global::Dorvolor.DataTypes.DataModel.ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Unlike OnPropertyChanged this leaves ObjectState untouched and only notifies listeners.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Public event with explicit accessors forwarding to the private _propertyChanged field,
        /// which the raise methods invoke directly.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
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
        
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        
        /// <summary>
        /// Serialized with the entity so state and original values travel with it.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created lazily so every access returns a tracker already wired to
                // HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unhooks the handler from the tracker being replaced so that tracker can no
                // longer clear this object's references on delete.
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
        private global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker _changeTracker;
    
        private void HandleObjectStateChanging(object sender, global::Dorvolor.DataTypes.DataModel.ObjectStateChangingEventArgs e)
        {
            // Only a transition to Deleted acts: ClearNavigationProperties nulls every reference,
            // and each fixup removes this link from the related collections.
            if (e.NewState == global::Dorvolor.DataTypes.DataModel.ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }


        /// <summary>
        /// True between the OnDeserializing and OnDeserialized callbacks; fixup methods and key
        /// setters check it to skip graph repair while members are still being filled in.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [global::System.Runtime.Serialization.OnDeserializing()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }

        [global::System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // The flag is cleared before tracking is enabled, so from this point setters repair
            // the graph and record changes.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Each assignment goes through its setter and fixup, so the link leaves the patient's,
            // party's and relationship's collections.
            Patient = null;
            ResParty = null;
            FamilyRelationship = null;
        }

        
        private void FixupPatient(PatientModel previousValue)
        {
            // Returns early while deserializing; the incoming graph already holds its collections,
            // and editing them now would act on a graph still being built.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains check means a link that was never in the old collection, or was already
            // taken out, is not removed twice.
            if (previousValue != null && previousValue.Patient2ResParty.Contains(this))
            {
                previousValue.Patient2ResParty.Remove(this);
            }
    
            if (Patient != null)
            {
                // Guards against adding the link twice when the patient's collection already holds
                // it.
                if (!Patient.Patient2ResParty.Contains(this))
                {
                    Patient.Patient2ResParty.Add(this);
                }
                // Syncs the key: with Patient.Id 12 this sets PatientId to 12, and that setter
                // sees Patient.Id equal to 12 and keeps the reference.
                PatientId = Patient.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original equals the new value the edit has been undone, so the
                // entry is dropped; for example Patient A to B records A, and setting A again
                // removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && (ChangeTracker.OriginalValues["Patient"] == Patient))
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                // A newly attached untracked patient has tracking started so its later edits are
                // recorded too.
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirror of FixupPatient for ResParty: detach from the old party's collection, attach to
        /// the new one, copy ResParty.Id into ResponsiblePartyId and record the original.
        /// </summary>
        private void FixupResParty(ResponsiblePartyModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Patient2ResParty.Contains(this))
            {
                previousValue.Patient2ResParty.Remove(this);
            }
    
            if (ResParty != null)
            {
                if (!ResParty.Patient2ResParty.Contains(this))
                {
                    ResParty.Patient2ResParty.Add(this);
                }
                // ResponsiblePartyId is not reset when ResParty becomes null; the last key is
                // kept.
                ResponsiblePartyId = ResParty.Id;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("ResParty")
                    && (ChangeTracker.OriginalValues["ResParty"] == ResParty))
                {
                    ChangeTracker.OriginalValues.Remove("ResParty");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ResParty", previousValue);
                }
                if (ResParty != null && !ResParty.ChangeTracker.ChangeTrackingEnabled)
                {
                    ResParty.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirror of FixupPatient for the optional relationship; skipKeys only affects the null
        /// case, choosing whether RelationshipId is cleared as well.
        /// </summary>
        private void FixupFamilyRelationship(FamilyRelationship previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Patient2ResParty.Contains(this))
            {
                previousValue.Patient2ResParty.Remove(this);
            }
    
            if (FamilyRelationship != null)
            {
                if (!FamilyRelationship.Patient2ResParty.Contains(this))
                {
                    FamilyRelationship.Patient2ResParty.Add(this);
                }
                RelationshipId = FamilyRelationship.Id;
            }
            else if (!skipKeys)
            {
                // Because RelationshipId is nullable, clearing the reference also clears the key,
                // which marks the link Modified through OnPropertyChanged.
                RelationshipId = null;
            }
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
                if (FamilyRelationship != null && !FamilyRelationship.ChangeTracker.ChangeTrackingEnabled)
                {
                    FamilyRelationship.StartTracking();
                }
            }
        }

        #endregion

        /// <summary>
        /// Computed each call from the current graph: gathers the ContractGroups across all of
        /// ResParty's contracts whose phase matches the patient's PhaseId and whose PatientId
        /// matches this patient.
        /// </summary>
        public List<ContractGroup> ContractGroupsInCurrentPhase
        {
            get
            {
                List<ContractGroup> ret = new List<ContractGroup>();
                // Without both a patient and a responsible party there is nothing to match, so an
                // empty list is returned, never null.
                if (Patient == null || ResParty == null) return ret;

                int? patPhaseId = this.Patient.PhaseId;

                foreach (var contract in this.ResParty.Contracts)
                {
                    foreach (var cg in contract.ContractGroups)
                    {
                        // A group listed under more than one contract is added once, because
                        // List.Contains finds the earlier entry.
                        if (cg.PhaseId == patPhaseId
                            && cg.PatientId == Patient.Id
                            && !ret.Contains(cg))
                            ret.Add(cg);
                    }
                }

                return ret;
            }
        }
    }

    /// <summary>
    /// Entity with an Id, a description and an IsDeleted flag, holding the PatientModel objects
    /// that point to it through PatientUserDef1.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Dorvolor.DataTypes.DataModel.PatientModel))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class PatientCustomItem: global::Dorvolor.DataTypes.DataModel.IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    // Same key rule as the link entity: once tracked, Id can change only while the
                    // object is Added.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != global::Dorvolor.DataTypes.DataModel.ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to ke" +
                                "y properties can only be made when the object is not being tracked or is in th" +
                                "e Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _description;
            }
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                // IsDeleted is an ordinary flag: changing it marks the object Modified and neither
                // moves it to the Deleted state nor clears Patients.
                if (_isDeleted != value)
                {
                    _isDeleted = value;
                    OnPropertyChanged("IsDeleted");
                }
            }
        }
        private bool _isDeleted;

        #endregion

    #region Navigation Properties

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dorvolor.DataTypes.DataModel.TrackableCollection<PatientModel> Patients
        {
            get
            {
                // Created lazily with FixupPatients attached, so any add or remove on the
                // collection updates each patient's PatientUserDef1.
                if (_patients == null)
                {
                    _patients = new global::Dorvolor.DataTypes.DataModel.TrackableCollection<PatientModel>();
                    _patients.CollectionChanged += FixupPatients;
                }
                return _patients;
            }
            set
            {
                if (!object.ReferenceEquals(_patients, value))
                {
                    // Replacing the whole collection is refused while tracking is on, because
                    // individual additions and removals are recorded through the collection's
                    // change events.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // Moves the handler from the old collection to the new one so only the current
                    // collection drives fixup.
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
        private global::Dorvolor.DataTypes.DataModel.TrackableCollection<PatientModel> _patients;

        #endregion

    #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Same state rule as the link entity: Added and Deleted are kept, any other state
            // becomes Modified.
            if (ChangeTracker.State != global::Dorvolor.DataTypes.DataModel.ObjectState.Added && ChangeTracker.State != global::Dorvolor.DataTypes.DataModel.ObjectState.Deleted)
            {
                ChangeTracker.State = global::Dorvolor.DataTypes.DataModel.ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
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
        
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazily created and wired to HandleObjectStateChanging, like the link entity's
                // tracker.
                if (_changeTracker == null)
                {
                    _changeTracker = new global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker();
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
        private global::Dorvolor.DataTypes.DataModel.ObjectChangeTracker _changeTracker;
    
        private void HandleObjectStateChanging(object sender, global::Dorvolor.DataTypes.DataModel.ObjectStateChangingEventArgs e)
        {
            // On delete the Patients collection is emptied, and FixupPatients clears each
            // patient's back-reference.
            if (e.NewState == global::Dorvolor.DataTypes.DataModel.ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }


        protected bool IsDeserializing { get; private set; }

        [global::System.Runtime.Serialization.OnDeserializing()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }

        [global::System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Fixups resume before tracking turns on, so later collection edits are both repaired
            // and recorded.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Patients.Clear();
        }

        
        private void FixupPatients(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Collection edits made while deserializing are left as they are, with no
            // back-references set and nothing recorded.
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (PatientModel item in e.NewItems)
                {
                    // Sets the patient's back-reference so both ends agree.
                    item.PatientUserDef1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An added untracked patient is brought under tracking before the addition
                        // is recorded.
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
                    // The back-reference is cleared only if it still points here; a patient
                    // already assigned to another item keeps that reference.
                    if (ReferenceEquals(item.PatientUserDef1, this))
                    {
                        item.PatientUserDef1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Removals are recorded per item under the "Patients" property, as
                        // additions are above.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }

        #endregion

    }
}
