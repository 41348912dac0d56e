/*
 * Holds one contact entry, with reminder flags and four nullable foreign keys that each pair with
 * a navigation property: ContactCategory, Patient, ResParty and Professional. Every pair is kept
 * consistent in both directions. Setting a navigation runs its Fixup method, which moves this
 * object between the old and new owners' ContactDetails collections, copies the owner's Id into
 * the key, records the previous reference as an original value and starts tracking the new owner.
 * Setting a key to a value that differs from the current owner's Id drops that navigation. All of
 * this shares one lazily created ObjectChangeTracker and is skipped while the object is being
 * deserialized. Moving to the Deleted state clears all four navigations.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    
    /// <summary>
    /// IsReference=true preserves object identity across serialization, so the cycles between
    /// details and their owners survive a round trip. The KnownType list lets the serializer read
    /// each owner type reachable through the navigation properties.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Professional))]
    [KnownType(typeof(PatientModel))]
    [KnownType(typeof(ResponsiblePartyModel))]
    [KnownType(typeof(ContactCategory))]
    public class ContactDetail: IObjectWithChangeTracker, INotifyPropertyChanged
    {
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
                    // This is the same key guard as on ContactCategory: with tracking on, Id may
                    // change only while the object is Added.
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
    
        [DataMember]
        public Nullable<int> ContactCategoryId
        {
            get
            {
                return _contactCategoryId;
            }
            set
            {
                if (_contactCategoryId != value)
                {
                    // The old key is handed to the tracker before anything changes, so the value
                    // from before this assignment is what gets recorded.
                    ChangeTracker.RecordOriginalValue("ContactCategoryId", _contactCategoryId);
                    if (!IsDeserializing)
                    {
                        // If the linked category has a different Id, the link is dropped. For
                        // example, with a category whose Id is 5, setting ContactCategoryId to 7
                        // clears ContactCategory. Its fixup then sets the key to null through this
                        // same setter, and the outer call finally writes 7. Setting the key to
                        // null also drops the link, because an int Id never equals null.
                        if (ContactCategory != null && ContactCategory.Id != value)
                        {
                            ContactCategory = null;
                        }
                    }
                    _contactCategoryId = value;
                    OnPropertyChanged("ContactCategoryId");
                }
            }
        }
        private Nullable<int> _contactCategoryId;
    
        [DataMember]
        public Nullable<int> PatientId
        {
            get
            {
                return _patientId;
            }
            set
            {
                if (_patientId != value)
                {
                    // This uses the same key-and-navigation pattern as ContactCategoryId: record
                    // the old key, then drop Patient if its Id no longer matches.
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
    
        [DataMember]
        public Nullable<int> ResPartyId
        {
            get
            {
                return _resPartyId;
            }
            set
            {
                if (_resPartyId != value)
                {
                    // Same pattern for the responsible party: a ResPartyId that differs from
                    // ResParty.Id clears ResParty.
                    ChangeTracker.RecordOriginalValue("ResPartyId", _resPartyId);
                    if (!IsDeserializing)
                    {
                        if (ResParty != null && ResParty.Id != value)
                        {
                            ResParty = null;
                        }
                    }
                    _resPartyId = value;
                    OnPropertyChanged("ResPartyId");
                }
            }
        }
        private Nullable<int> _resPartyId;
    
        [DataMember]
        public Nullable<int> ProfessionalId
        {
            get
            {
                return _professionalId;
            }
            set
            {
                if (_professionalId != value)
                {
                    // Same pattern for Professional: the navigation is dropped when its Id stops
                    // matching the new key.
                    ChangeTracker.RecordOriginalValue("ProfessionalId", _professionalId);
                    if (!IsDeserializing)
                    {
                        if (Professional != null && Professional.Id != value)
                        {
                            Professional = null;
                        }
                    }
                    _professionalId = value;
                    OnPropertyChanged("ProfessionalId");
                }
            }
        }
        private Nullable<int> _professionalId;
    
        [DataMember]
        public Nullable<int> ReferralOtherId
        {
            get
            {
                return _referralOtherId;
            }
            set
            {
                if (_referralOtherId != value)
                {
                    // ReferralOtherId has no navigation property and records no original value; a
                    // change only marks the object Modified.
                    _referralOtherId = value;
                    OnPropertyChanged("ReferralOtherId");
                }
            }
        }
        private Nullable<int> _referralOtherId;
    
        [DataMember]
        public bool IsReminderPhone
        {
            get
            {
                return _isReminderPhone;
            }
            set
            {
                // Each reminder flag is a plain boolean, so setting it to its current value raises
                // nothing and leaves the state unchanged.
                if (_isReminderPhone != value)
                {
                    _isReminderPhone = value;
                    OnPropertyChanged("IsReminderPhone");
                }
            }
        }
        private bool _isReminderPhone;
    
        [DataMember]
        public bool IsReminderEmail
        {
            get
            {
                return _isReminderEmail;
            }
            set
            {
                if (_isReminderEmail != value)
                {
                    _isReminderEmail = value;
                    OnPropertyChanged("IsReminderEmail");
                }
            }
        }
        private bool _isReminderEmail;
    
        [DataMember]
        public bool IsReminderSms
        {
            get
            {
                return _isReminderSms;
            }
            set
            {
                if (_isReminderSms != value)
                {
                    _isReminderSms = value;
                    OnPropertyChanged("IsReminderSms");
                }
            }
        }
        private bool _isReminderSms;
    
        [DataMember]
        public string E164Description
        {
            get
            {
                return _e164Description;
            }
            set
            {
                // Like Description, this string is compared by value, so assigning an equal string
                // does not mark the object Modified.
                if (_e164Description != value)
                {
                    _e164Description = value;
                    OnPropertyChanged("E164Description");
                }
            }
        }
        private string _e164Description;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public ContactCategory ContactCategory
        {
            get
            {
                return _contactCategory;
            }
            set
            {
                // Only a different instance triggers fixup. The field is written before
                // FixupContactCategory runs, because the fixup reads the new value through the
                // property and gets the old one as an argument.
                if (!ReferenceEquals(_contactCategory, value))
                {
                    var previousValue = _contactCategory;
                    _contactCategory = value;
                    FixupContactCategory(previousValue);
                    OnNavigationPropertyChanged("ContactCategory");
                }
            }
        }
        private ContactCategory _contactCategory;
    
        [DataMember]
        public PatientModel Patient
        {
            get
            {
                return _patient;
            }
            set
            {
                // The Patient setter works like ContactCategory: store the new value, then fix up
                // against the previous one.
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
        public ResponsiblePartyModel ResParty
        {
            get
            {
                return _resParty;
            }
            set
            {
                // ResParty follows the same order: assign first, then fix up collections and the
                // key from the previous value.
                if (!ReferenceEquals(_resParty, value))
                {
                    var previousValue = _resParty;
                    _resParty = value;
                    FixupResParty(previousValue);
                    OnNavigationPropertyChanged("ResParty");
                }
            }
        }
        private ResponsiblePartyModel _resParty;
    
        [DataMember]
        public Professional Professional
        {
            get
            {
                return _professional;
            }
            set
            {
                // Professional follows the same order: assign, run FixupProfessional with the old
                // owner, then notify.
                if (!ReferenceEquals(_professional, value))
                {
                    var previousValue = _professional;
                    _professional = value;
                    FixupProfessional(previousValue);
                    OnNavigationPropertyChanged("Professional");
                }
            }
        }
        private Professional _professional;

        #endregion

        #region ChangeTracking
        
        #region INotifyPropertyChanged Members
        
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Primitive changes mark the object Modified unless it is Added or Deleted; navigation
            // changes go through OnNavigationPropertyChanged instead.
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
        /// This only notifies listeners. The navigation's history is kept by the Fixup methods
        /// through RecordOriginalValue.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        event PropertyChangedEventHandler _propertyChanged;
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
        
        private ObjectChangeTracker _changeTracker;
        
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created lazily and hooked to HandleObjectStateChanging, so
                // deleting the object always clears its navigations.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is re-subscribed when the tracker is replaced, so only the tracker
                // currently in use reacts to state changes.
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
            // On deletion, this object is removed from all four owners' collections and its keys
            // are set to null.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        
        #endregion
        
        #region Association Fixup
        
        protected Boolean IsDeserializing { get; private set; }
        
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Raised by the serializer before members are read; it silences all four Fixup methods
            // and the navigation check in the key setters.
            IsDeserializing = true;
        }
        
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is enabled only after the whole object is read, so deserialized values are
            // not recorded as edits.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        protected virtual void ClearNavigationProperties()
        {
            // Each assignment runs its Fixup method, which removes this object from the old
            // owner's ContactDetails and sets the matching key to null.
            ContactCategory = null;
            Patient = null;
            ResParty = null;
            Professional = null;
        }
        
        private void FixupContactCategory(ContactCategory previousValue, bool skipKeys = false)
        {
            // The serializer rebuilds both ends of the association itself, so adding to
            // collections here would duplicate work while the graph is incomplete.
            if (IsDeserializing)
            {
                return;
            }
            
            // The old owner loses this detail only if it still holds it. When the removal started
            // from the collection side, the item is already gone, so the Contains check stops the
            // two sides from calling each other forever.
            if (previousValue != null && previousValue.ContactDetails.Contains(this))
            {
                previousValue.ContactDetails.Remove(this);
            }
    
            if (ContactCategory != null)
            {
                // Contains prevents a duplicate entry when the collection itself started the link,
                // because FixupContactDetails has already added the item.
                if (!ContactCategory.ContactDetails.Contains(this))
                {
                    ContactCategory.ContactDetails.Add(this);
                }
    
                // The key follows the navigation. Because ContactCategory now equals the category,
                // the key setter's Id check passes and the link is kept.
                ContactCategoryId = ContactCategory.Id;
            }
            else
            {
                // With skipKeys true, a null navigation leaves ContactCategoryId untouched; by
                // default the key is cleared to match.
                if (!skipKeys)
                {
                    ContactCategoryId = null;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original for this navigation equals the reference just assigned,
                // the link is back where it started, so the entry is dropped. Otherwise
                // previousValue is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("ContactCategory")
                    && ChangeTracker.OriginalValues["ContactCategory"] == ContactCategory)
                {
                    ChangeTracker.OriginalValues.Remove("ContactCategory");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ContactCategory", previousValue);
                }
                // A newly linked category begins tracking along with this detail, so its own
                // changes are also recorded.
                if (ContactCategory != null && !ContactCategory.ChangeTracker.ChangeTrackingEnabled)
                {
                    ContactCategory.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// This is the same fixup as for ContactCategory, applied to the Patient collection,
        /// PatientId and the "Patient" original value.
        /// </summary>
        private void FixupPatient(PatientModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            // This detail is detached from the previous patient's collection only if it is still
            // listed there.
            if (previousValue != null && previousValue.ContactDetails.Contains(this))
            {
                previousValue.ContactDetails.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.ContactDetails.Contains(this))
                {
                    Patient.ContactDetails.Add(this);
                }
    
                // Copying Patient.Id here keeps the key setter's mismatch check from clearing the
                // patient it was just given.
                PatientId = Patient.Id;
            }
            else
            {
                if (!skipKeys)
                {
                    PatientId = null;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A patient reassignment that returns to the stored original removes the entry;
                // otherwise the prior patient is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && ChangeTracker.OriginalValues["Patient"] == Patient)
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
        /// Mirrors FixupPatient for the responsible party: the collection, the ResPartyId key and
        /// the "ResParty" original value.
        /// </summary>
        private void FixupResParty(ResponsiblePartyModel previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (previousValue != null && previousValue.ContactDetails.Contains(this))
            {
                previousValue.ContactDetails.Remove(this);
            }
    
            if (ResParty != null)
            {
                if (!ResParty.ContactDetails.Contains(this))
                {
                    ResParty.ContactDetails.Add(this);
                }
    
                // The key is taken from the linked party, so ResPartyId and ResParty always agree
                // after this call.
                ResPartyId = ResParty.Id;
            }
            else
            {
                if (!skipKeys)
                {
                    ResPartyId = null;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A round trip back to the recorded responsible party cancels the stored original
                // instead of recording another one.
                if (ChangeTracker.OriginalValues.ContainsKey("ResParty")
                    && ChangeTracker.OriginalValues["ResParty"] == ResParty)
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
        /// Mirrors the other fixups for Professional: the collection, the ProfessionalId key, the
        /// original value and tracking of the new owner.
        /// </summary>
        private void FixupProfessional(Professional previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
            
            if (previousValue != null && previousValue.ContactDetails.Contains(this))
            {
                previousValue.ContactDetails.Remove(this);
            }
    
            if (Professional != null)
            {
                if (!Professional.ContactDetails.Contains(this))
                {
                    Professional.ContactDetails.Add(this);
                }
    
                // Matching the key to Professional.Id keeps the key setter from undoing this link.
                ProfessionalId = Professional.Id;
            }
            else
            {
                if (!skipKeys)
                {
                    ProfessionalId = null;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Professional")
                    && ChangeTracker.OriginalValues["Professional"] == Professional)
                {
                    ChangeTracker.OriginalValues.Remove("Professional");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Professional", previousValue);
                }
                // The newly linked professional starts tracking only while this detail is itself
                // tracked.
                if (Professional != null && !Professional.ChangeTracker.ChangeTrackingEnabled)
                {
                    Professional.StartTracking();
                }
            }
        }

        #endregion

        #endregion

    }
}
