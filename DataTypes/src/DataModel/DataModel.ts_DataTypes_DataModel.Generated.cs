/*
 * Self-tracking data classes that keep scalar values, foreign keys and the objects on both ends of
 * each relationship in step, while recording changes in an ObjectChangeTracker. Scalar setters
 * compare the new value with the old one, then go through OnPropertyChanged, which raises
 * PropertyChanged and moves an Unchanged or Modified entity to Modified. Navigation setters and
 * collection handlers call Fixup methods that update the inverse collection, copy keys and record
 * original values. Data-contract deserialization sets IsDeserializing so that fixups are skipped
 * while incoming members are populated, and then switches tracking on. When the tracker's state
 * moves to Deleted, ClearNavigationProperties detaches the entity from its related objects.
 */
namespace Dorvolor.DataTypes.DataModel {
    using System;
    using System.ComponentModel;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// There are no comments for Dorvolor.DataTypes.DataModel.Referral in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [DataContractAttribute(IsReference=true)]
    [KnownTypeAttribute(typeof(PatientModel))]
    [KnownTypeAttribute(typeof(Professional))]
    [KnownTypeAttribute(typeof(PatientRewardTracking))]
    public class Referral : IObjectWithChangeTracker, INotifyPropertyChanged {
        /// <summary>
        /// Key field; once tracking is on it can change only while the tracker is in the Added
        /// state.
        /// </summary>
        private int _Id;
        
        private System.Nullable<int> _ReferringPatientId;
        
        private System.Nullable<int> _ReferringProfessionalId;
        
        private System.Nullable<int> _OtherReferrerId;
        
        private bool _IsPrimary;
        
        private System.DateTime _EntryDate;
        
        private System.Nullable<int> _EntryOperatorId;
        
        private int _PatientId;
        
        private PatientModel _ReferringPatient;
        
        private PatientModel _Patient;
        
        private Professional _Professional;
        
        private TrackableCollection<PatientRewardTracking> _PatientRewardTrackings;
        
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public int Id {
            get {
                return this._Id;
            }
            set {
                if ((this._Id != value)) {
                    // Example: a tracked Referral in the Modified state with Id 5, set to 6,
                    // throws; the same change on an Added or untracked entity goes through.
                    if ((this.ChangeTracker.ChangeTrackingEnabled && (this.ChangeTracker.State != ObjectState.Added))) {
                        throw new InvalidOperationException("The property \'Id\' is part of the object\'s key and cannot be changed. Changes to key p" +
                                "roperties can only be made when the object is not being tracked or is in the Added" +
                                " state.");
                    }
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property ReferringPatientId in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<int> ReferringPatientId {
            get {
                return this._ReferringPatientId;
            }
            set {
                if ((this._ReferringPatientId != value)) {
                    // The old key is handed to the tracker before it is overwritten, so the value
                    // from before this edit is what gets recorded.
                    this.ChangeTracker.RecordOriginalValue("ReferringPatientId", this._ReferringPatientId);
                    // A loaded ReferringPatient whose Id differs from the new key is dropped, so
                    // the key and the reference never disagree. Setting it to null runs
                    // FixupReferringPatient, which sets this key to null through this same setter.
                    // That is why the assignment below comes after this block. Example: key 7 with
                    // patient 7, set to 9: the patient is cleared, the key briefly becomes null,
                    // then it becomes 9.
                    if (((this.IsDeserializing == false) 
                                && (this.ReferringPatient != null))) {
                        if ((this.ReferringPatient.Id != value)) {
                            this.ReferringPatient = null;
                        }
                    }
                    this._ReferringPatientId = value;
                    this.OnPropertyChanged("ReferringPatientId");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property ReferringProfessionalId in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<int> ReferringProfessionalId {
            get {
                return this._ReferringProfessionalId;
            }
            set {
                if ((this._ReferringProfessionalId != value)) {
                    // ReferringProfessionalId pairs with the Professional navigation property
                    // rather than with a property of a matching name.
                    this.ChangeTracker.RecordOriginalValue("ReferringProfessionalId", this._ReferringProfessionalId);
                    // A loaded Professional whose Id no longer matches is cleared; its fixup nulls
                    // this key, and the line after this block then stores the new value.
                    if (((this.IsDeserializing == false) 
                                && (this.Professional != null))) {
                        if ((this.Professional.Id != value)) {
                            this.Professional = null;
                        }
                    }
                    this._ReferringProfessionalId = value;
                    this.OnPropertyChanged("ReferringProfessionalId");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property OtherReferrerId in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<int> OtherReferrerId {
            get {
                return this._OtherReferrerId;
            }
            set {
                // No navigation property or original-value entry is tied to this key; the change
                // only passes through OnPropertyChanged.
                if ((this._OtherReferrerId != value)) {
                    this._OtherReferrerId = value;
                    this.OnPropertyChanged("OtherReferrerId");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property IsPrimary in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public bool IsPrimary {
            get {
                return this._IsPrimary;
            }
            set {
                // Equal values return early, so assigning the current flag neither raises
                // PropertyChanged nor marks the entity Modified.
                if ((this._IsPrimary != value)) {
                    this._IsPrimary = value;
                    this.OnPropertyChanged("IsPrimary");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property EntryDate in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public System.DateTime EntryDate {
            get {
                return this._EntryDate;
            }
            set {
                // DateTime comparison is by value, so writing back the same instant is ignored.
                if ((this._EntryDate != value)) {
                    this._EntryDate = value;
                    this.OnPropertyChanged("EntryDate");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property EntryOperatorId in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public System.Nullable<int> EntryOperatorId {
            get {
                return this._EntryOperatorId;
            }
            set {
                if ((this._EntryOperatorId != value)) {
                    this._EntryOperatorId = value;
                    this.OnPropertyChanged("EntryOperatorId");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property PatientId in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public int PatientId {
            get {
                return this._PatientId;
            }
            set {
                if ((this._PatientId != value)) {
                    // PatientId is a non-nullable int, so the Patient fixup never resets it. A
                    // mismatched Patient is still cleared here before the new key is stored.
                    this.ChangeTracker.RecordOriginalValue("PatientId", this._PatientId);
                    if (((this.IsDeserializing == false) 
                                && ((this.Patient != null) 
                                && (this.Patient.Id != value)))) {
                        this.Patient = null;
                    }
                    this._PatientId = value;
                    this.OnPropertyChanged("PatientId");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for ReferringPatient in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public PatientModel ReferringPatient {
            get {
                return this._ReferringPatient;
            }
            set {
                // Reference comparison: assigning a different PatientModel instance with the same
                // Id still counts as a change and runs the fixup.
                if ((object.ReferenceEquals(this._ReferringPatient, value) == false)) {
                    // The previous object is captured so the fixup can take this Referral out of
                    // that object's inverse collection.
                    PatientModel previousValue = this._ReferringPatient;
                    this._ReferringPatient = value;
                    this.FixupReferringPatient(previousValue);
                    // A navigation change raises PropertyChanged without touching the state; any
                    // Modified marking comes from the key setter that the fixup calls.
                    this.OnNavigationPropertyChanged("ReferringPatient");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Patient in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public PatientModel Patient {
            get {
                return this._Patient;
            }
            set {
                // Patient and ReferringPatient both point at PatientModel; FixupPatient uses its
                // Referrals1 collection, while ReferringPatient uses Referrals.
                if ((object.ReferenceEquals(this._Patient, value) == false)) {
                    PatientModel previousValue = this._Patient;
                    this._Patient = value;
                    this.FixupPatient(previousValue);
                    this.OnNavigationPropertyChanged("Patient");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Professional in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public Professional Professional {
            get {
                return this._Professional;
            }
            set {
                if ((object.ReferenceEquals(this._Professional, value) == false)) {
                    Professional previousValue = this._Professional;
                    this._Professional = value;
                    this.FixupProfessional(previousValue);
                    this.OnNavigationPropertyChanged("Professional");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for PatientRewardTrackings in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public TrackableCollection<PatientRewardTracking> PatientRewardTrackings {
            get {
                // The collection is created on first read, with FixupPatientRewardTrackings
                // attached, so items added through this getter get their back-reference set.
                if ((this._PatientRewardTrackings == null)) {
                    this._PatientRewardTrackings = new TrackableCollection<PatientRewardTracking>();
                    this._PatientRewardTrackings.CollectionChanged += this.FixupPatientRewardTrackings;
                }
                return this._PatientRewardTrackings;
            }
            set {
                if ((object.ReferenceEquals(this._PatientRewardTrackings, value) == false)) {
                    // The whole collection can be replaced only while tracking is off. During
                    // data-contract deserialization that holds, because tracking is enabled only
                    // afterwards in OnDeserializedMethod.
                    if (this.ChangeTracker.ChangeTrackingEnabled) {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved from the old collection to the new one, so edits to a
                    // detached collection no longer reach this entity.
                    if ((this._PatientRewardTrackings != null)) {
                        this._PatientRewardTrackings.CollectionChanged -= this.FixupPatientRewardTrackings;
                    }
                    this._PatientRewardTrackings = value;
                    if ((this._PatientRewardTrackings != null)) {
                        this._PatientRewardTrackings.CollectionChanged += this.FixupPatientRewardTrackings;
                    }
                    // Items already in the assigned collection raise no CollectionChanged, so no
                    // fixup runs for them; only the change notification is sent.
                    this.OnNavigationPropertyChanged("PatientRewardTrackings");
                }
            }
        }
        
        /// <summary>
        /// Used by scalar setters; navigation setters use OnNavigationPropertyChanged instead.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName) {
            // Added and Deleted states are kept as they are; any other state becomes Modified.
            // Example: Unchanged goes to Modified, and Added stays Added after an edit.
            if (((this.ChangeTracker.State != ObjectState.Added) 
                        && (this.ChangeTracker.State != ObjectState.Deleted))) {
                this.ChangeTracker.State = ObjectState.Modified;
            }
            // Without subscribers the private event field is null and nothing is raised.
            if ((this._propertyChanged != null)) {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        protected virtual void OnNavigationPropertyChanged(string propertyName) {
            if ((this._propertyChanged != null)) {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in the private _propertyChanged field, and the On…Changed
        /// methods invoke that field.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                this._propertyChanged = ((PropertyChangedEventHandler)(System.Delegate.Combine(this._propertyChanged, value)));
            }
            remove {
                this._propertyChanged = ((PropertyChangedEventHandler)(System.Delegate.Remove(this._propertyChanged, value)));
            }
        }
        
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        
        /// <summary>
        /// Backing store for the tracker; it stays null until the ChangeTracker property is first
        /// read or assigned.
        /// </summary>
        private ObjectChangeTracker _ChangeTracker;
        
        /// <summary>
        /// Serialized as a data member, so state and recorded originals travel with the entity.
        /// </summary>
        [DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker {
            get {
                // Lazy creation: the first setter or fixup that touches ChangeTracker creates it
                // and subscribes to its state changes.
                if ((this._ChangeTracker == null)) {
                    this._ChangeTracker = new ObjectChangeTracker();
                    this._ChangeTracker.ObjectStateChanging += this.HandleObjectStateChanging;
                }
                return this._ChangeTracker;
            }
            // Assigning a tracker moves the ObjectStateChanging subscription from the old instance
            // to the new one. Assigning null leaves the next read to create a fresh tracker.
            set {
                if ((this._ChangeTracker != null)) {
                    this._ChangeTracker.ObjectStateChanging -= this.HandleObjectStateChanging;
                }
                this._ChangeTracker = value;
                if ((this._ChangeTracker != null)) {
                    this._ChangeTracker.ObjectStateChanging += this.HandleObjectStateChanging;
                }
            }
        }
        
        /// <summary>
        /// Moving to Deleted clears every navigation property, so related patients and the
        /// professional drop this Referral from their collections.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e) {
            if ((e.NewState == ObjectState.Deleted)) {
                this.ClearNavigationProperties();
            }
        }
        
        /// <summary>
        /// True between the deserializing and deserialized callbacks; the Fixup methods return
        /// early while it is set.
        /// </summary>
        private bool _isDeserializing;
        
        protected bool IsDeserializing {
            get {
                return _isDeserializing;
            }
            private set {
                _isDeserializing = value;
            }
        }
        
        /// <summary>
        /// Runs before the serializer fills members, so the key setters keep mismatched references
        /// and fixups leave related collections alone during loading.
        /// </summary>
        [OnDeserializingAttribute()]
        public void OnDeserializingMethod(StreamingContext context) {
            this.IsDeserializing = true;
        }
        
        [OnDeserializedAttribute()]
        public void OnDeserializedMethod(StreamingContext context) {
            // After loading, tracking is enabled. From then on Id changes throw unless the state
            // is Added, and fixups record original values.
            this.IsDeserializing = false;
            this.ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        /// <summary>
        /// Each assignment runs its fixup. ReferringPatient and Professional also null their keys,
        /// PatientId stays as it was, and Clear empties the reward-tracking collection through the
        /// getter, creating it first if needed.
        /// </summary>
        protected virtual void ClearNavigationProperties() {
            this.ReferringPatient = null;
            this.Patient = null;
            this.Professional = null;
            this.PatientRewardTrackings.Clear();
        }
        
        /// <summary>
        /// The ReferringPatient setter passes only previousValue, so skipKeys is false there and
        /// clearing the reference also clears ReferringPatientId.
        /// </summary>
        private void FixupReferringPatient(PatientModel previousValue, bool skipKeys = false) {
            if (this.IsDeserializing) {
                return;
            }
            // The Contains check avoids calling Remove on a collection that no longer holds this
            // Referral.
            if (((previousValue != null) 
                        && previousValue.Referrals.Contains(this))) {
                previousValue.Referrals.Remove(this);
            }
            if ((this.ReferringPatient != null)) {
                // The add is guarded so this Referral is not listed twice in the patient's
                // Referrals.
                if ((this.ReferringPatient.Referrals.Contains(this) == false)) {
                    this.ReferringPatient.Referrals.Add(this);
                }
                // This copies the key from the referenced object. In the key setter the Ids match,
                // so the reference just assigned is kept.
                this.ReferringPatientId = this.ReferringPatient.Id;
            }
            else {
                if ((skipKeys == false)) {
                    this.ReferringPatientId = default(Nullable<int>);
                }
            }
            // Original-value bookkeeping happens only when tracking is on. If the recorded
            // original already equals the current reference, the edit has been reverted and the
            // entry is removed; otherwise previousValue is passed to RecordOriginalValue.
            if (this.ChangeTracker.ChangeTrackingEnabled) {
                if ((this.ChangeTracker.OriginalValues.ContainsKey("ReferringPatient") 
                            && (this.ChangeTracker.OriginalValues["ReferringPatient"] == this.ReferringPatient))) {
                    this.ChangeTracker.OriginalValues.Remove("ReferringPatient");
                }
                else {
                    this.ChangeTracker.RecordOriginalValue("ReferringPatient", previousValue);
                }
                // A newly attached patient that is not yet tracked starts tracking, so its own
                // later edits are recorded too.
                if (((this.ReferringPatient != null) 
                            && (this.ReferringPatient.ChangeTracker.ChangeTrackingEnabled == false))) {
                    this.ReferringPatient.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Unlike the other two fixups there is no skipKeys and no else branch: setting Patient to
        /// null leaves the non-nullable PatientId unchanged.
        /// </summary>
        private void FixupPatient(PatientModel previousValue) {
            if (this.IsDeserializing) {
                return;
            }
            // The inverse collection here is Referrals1 on PatientModel.
            if (((previousValue != null) 
                        && previousValue.Referrals1.Contains(this))) {
                previousValue.Referrals1.Remove(this);
            }
            if ((this.Patient != null)) {
                if ((this.Patient.Referrals1.Contains(this) == false)) {
                    this.Patient.Referrals1.Add(this);
                }
                // Goes through the PatientId setter, which marks the entity Modified when the Id
                // differs and keeps this Patient, because the Ids now match.
                this.PatientId = this.Patient.Id;
            }
            // Same revert-or-record rule as in FixupReferringPatient, under the "Patient" key.
            if (this.ChangeTracker.ChangeTrackingEnabled) {
                if ((this.ChangeTracker.OriginalValues.ContainsKey("Patient") 
                            && (this.ChangeTracker.OriginalValues["Patient"] == this.Patient))) {
                    this.ChangeTracker.OriginalValues.Remove("Patient");
                }
                else {
                    this.ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                if (((this.Patient != null) 
                            && (this.Patient.ChangeTracker.ChangeTrackingEnabled == false))) {
                    this.Patient.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Mirrors FixupReferringPatient for the Professional reference and its
        /// ReferringProfessionalId key, using Professional.Referrals as the inverse collection.
        /// </summary>
        private void FixupProfessional(Professional previousValue, bool skipKeys = false) {
            if (this.IsDeserializing) {
                return;
            }
            if (((previousValue != null) 
                        && previousValue.Referrals.Contains(this))) {
                previousValue.Referrals.Remove(this);
            }
            if ((this.Professional != null)) {
                if ((this.Professional.Referrals.Contains(this) == false)) {
                    this.Professional.Referrals.Add(this);
                }
                // The referenced professional's Id becomes ReferringProfessionalId; the key setter
                // then keeps the reference, since the Ids match.
                this.ReferringProfessionalId = this.Professional.Id;
            }
            else {
                // With the default skipKeys of false, removing the professional also nulls the
                // key.
                if ((skipKeys == false)) {
                    this.ReferringProfessionalId = default(Nullable<int>);
                }
            }
            // Records previousValue under "Professional" unless the current reference equals the
            // recorded original, in which case the entry is dropped.
            if (this.ChangeTracker.ChangeTrackingEnabled) {
                if ((this.ChangeTracker.OriginalValues.ContainsKey("Professional") 
                            && (this.ChangeTracker.OriginalValues["Professional"] == this.Professional))) {
                    this.ChangeTracker.OriginalValues.Remove("Professional");
                }
                else {
                    this.ChangeTracker.RecordOriginalValue("Professional", previousValue);
                }
                if (((this.Professional != null) 
                            && (this.Professional.ChangeTracker.ChangeTrackingEnabled == false))) {
                    this.Professional.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Raised by the PatientRewardTrackings collection; it keeps each item's Referral
        /// back-reference in step with membership.
        /// </summary>
        private void FixupPatientRewardTrackings(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            if (this.IsDeserializing) {
                return;
            }
            if ((e.NewItems != null)) {
                foreach (PatientRewardTracking item in e.NewItems) {
                    // The added item is pointed at this Referral, whatever it referenced before.
                    item.Referral = this;
                    if (this.ChangeTracker.ChangeTrackingEnabled) {
                        // Items joining a tracked collection start tracking before the addition is
                        // recorded under "PatientRewardTrackings".
                        if ((item.ChangeTracker.ChangeTrackingEnabled == false)) {
                            item.StartTracking();
                        }
                        this.ChangeTracker.RecordAdditionToCollectionProperties("PatientRewardTrackings", item);
                    }
                }
            }
            if ((e.OldItems != null)) {
                foreach (PatientRewardTracking item in e.OldItems) {
                    // The back-reference is cleared only if it still points here, so an item
                    // already moved to another Referral keeps its new owner.
                    if (object.ReferenceEquals(item.Referral, this)) {
                        item.Referral = null;
                    }
                    // Removals are recorded only while tracking is on; untracked removals leave no
                    // trace in the tracker.
                    if (this.ChangeTracker.ChangeTrackingEnabled) {
                        this.ChangeTracker.RecordRemovalFromCollectionProperties("PatientRewardTrackings", item);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// There are no comments for Dorvolor.DataTypes.DataModel.ReportType in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [DataContractAttribute(IsReference=true)]
    [KnownTypeAttribute(typeof(EdgeReport))]
    public class ReportType : IObjectWithChangeTracker, INotifyPropertyChanged {
        /// <summary>
        /// Key field of ReportType; like Referral.Id, it cannot change once tracked unless the
        /// state is Added.
        /// </summary>
        private int _Id;
        
        private string _Description;
        
        private TrackableCollection<EdgeReport> _Reports;
        
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public int Id {
            get {
                return this._Id;
            }
            set {
                if ((this._Id != value)) {
                    // Example: a tracked ReportType in the Modified state throws on an Id change,
                    // while a newly Added one accepts it.
                    if ((this.ChangeTracker.ChangeTrackingEnabled && (this.ChangeTracker.State != ObjectState.Added))) {
                        throw new InvalidOperationException("The property \'Id\' is part of the object\'s key and cannot be changed. Changes to key p" +
                                "roperties can only be made when the object is not being tracked or is in the Added" +
                                " state.");
                    }
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public string Description {
            get {
                return this._Description;
            }
            set {
                // String != compares text, so assigning equal content, or null over null, is
                // ignored.
                if ((this._Description != value)) {
                    this._Description = value;
                    this.OnPropertyChanged("Description");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Reports in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public TrackableCollection<EdgeReport> Reports {
            get {
                // Created on first read with FixupReports attached, so reports added through this
                // getter get ReportType set to this instance.
                if ((this._Reports == null)) {
                    this._Reports = new TrackableCollection<EdgeReport>();
                    this._Reports.CollectionChanged += this.FixupReports;
                }
                return this._Reports;
            }
            set {
                if ((object.ReferenceEquals(this._Reports, value) == false)) {
                    // Replacing the collection is rejected once tracking is on; before that, the
                    // handler moves to the new collection.
                    if (this.ChangeTracker.ChangeTrackingEnabled) {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if ((this._Reports != null)) {
                        this._Reports.CollectionChanged -= this.FixupReports;
                    }
                    this._Reports = value;
                    if ((this._Reports != null)) {
                        this._Reports.CollectionChanged += this.FixupReports;
                    }
                    this.OnNavigationPropertyChanged("Reports");
                }
            }
        }
        
        protected virtual void OnPropertyChanged(string propertyName) {
            // Scalar edits move an Unchanged or Modified ReportType to Modified; Added and Deleted
            // are left alone.
            if (((this.ChangeTracker.State != ObjectState.Added) 
                        && (this.ChangeTracker.State != ObjectState.Deleted))) {
                this.ChangeTracker.State = ObjectState.Modified;
            }
            if ((this._propertyChanged != null)) {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        protected virtual void OnNavigationPropertyChanged(string propertyName) {
            if ((this._propertyChanged != null)) {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                this._propertyChanged = ((PropertyChangedEventHandler)(System.Delegate.Combine(this._propertyChanged, value)));
            }
            remove {
                this._propertyChanged = ((PropertyChangedEventHandler)(System.Delegate.Remove(this._propertyChanged, value)));
            }
        }
        
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        
        private ObjectChangeTracker _ChangeTracker;
        
        [DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker {
            get {
                // Lazily created tracker, subscribed so that a move to Deleted clears Reports.
                if ((this._ChangeTracker == null)) {
                    this._ChangeTracker = new ObjectChangeTracker();
                    this._ChangeTracker.ObjectStateChanging += this.HandleObjectStateChanging;
                }
                return this._ChangeTracker;
            }
            set {
                if ((this._ChangeTracker != null)) {
                    this._ChangeTracker.ObjectStateChanging -= this.HandleObjectStateChanging;
                }
                this._ChangeTracker = value;
                if ((this._ChangeTracker != null)) {
                    this._ChangeTracker.ObjectStateChanging += this.HandleObjectStateChanging;
                }
            }
        }
        
        /// <summary>
        /// On deletion every report is removed from Reports, and FixupReports clears their
        /// ReportType where it still points here.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e) {
            if ((e.NewState == ObjectState.Deleted)) {
                this.ClearNavigationProperties();
            }
        }
        
        private bool _isDeserializing;
        
        protected bool IsDeserializing {
            get {
                return _isDeserializing;
            }
            private set {
                _isDeserializing = value;
            }
        }
        
        /// <summary>
        /// While this flag is set, FixupReports returns at once, so reports read from the stream
        /// keep their ReportType as serialized.
        /// </summary>
        [OnDeserializingAttribute()]
        public void OnDeserializingMethod(StreamingContext context) {
            this.IsDeserializing = true;
        }
        
        [OnDeserializedAttribute()]
        public void OnDeserializedMethod(StreamingContext context) {
            // Tracking starts only after the object graph is fully populated.
            this.IsDeserializing = false;
            this.ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        /// <summary>
        /// Reports is the only navigation property, so clearing it detaches every report from this
        /// type.
        /// </summary>
        protected virtual void ClearNavigationProperties() {
            this.Reports.Clear();
        }
        
        /// <summary>
        /// Adds set each report's ReportType to this one and record the addition when tracking is
        /// on; removals clear the back-reference only if it still points here.
        /// </summary>
        private void FixupReports(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            if (this.IsDeserializing) {
                return;
            }
            if ((e.NewItems != null)) {
                foreach (EdgeReport item in e.NewItems) {
                    item.ReportType = this;
                    if (this.ChangeTracker.ChangeTrackingEnabled) {
                        // Reports joining a tracked ReportType start tracking before the addition
                        // is recorded under "Reports".
                        if ((item.ChangeTracker.ChangeTrackingEnabled == false)) {
                            item.StartTracking();
                        }
                        this.ChangeTracker.RecordAdditionToCollectionProperties("Reports", item);
                    }
                }
            }
            if ((e.OldItems != null)) {
                foreach (EdgeReport item in e.OldItems) {
                    // A report already reassigned to another ReportType is left pointing at that
                    // type.
                    if (object.ReferenceEquals(item.ReportType, this)) {
                        item.ReportType = null;
                    }
                    if (this.ChangeTracker.ChangeTrackingEnabled) {
                        this.ChangeTracker.RecordRemovalFromCollectionProperties("Reports", item);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// There are no comments for Dorvolor.DataTypes.DataModel.ResPartyCustomItem in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [DataContractAttribute(IsReference=true)]
    public class ResPartyCustomItem : IObjectWithChangeTracker, INotifyPropertyChanged {
        /// <summary>
        /// Key field; like the Id properties of the other classes, it is locked once tracking is on
        /// unless the state is Added.
        /// </summary>
        private int _Id;
        
        private string _Description;
        
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public int Id {
            get {
                return this._Id;
            }
            set {
                if ((this._Id != value)) {
                    // Example: after deserialization tracking is on, so changing Id on an entity
                    // that is not Added throws InvalidOperationException.
                    if ((this.ChangeTracker.ChangeTrackingEnabled && (this.ChangeTracker.State != ObjectState.Added))) {
                        throw new InvalidOperationException("The property \'Id\' is part of the object\'s key and cannot be changed. Changes to key p" +
                                "roperties can only be made when the object is not being tracked or is in the Added" +
                                " state.");
                    }
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [DataMemberAttribute()]
        public string Description {
            get {
                return this._Description;
            }
            set {
                // An unchanged description is ignored; any other value passes through
                // OnPropertyChanged, which marks an Unchanged entity Modified.
                if ((this._Description != value)) {
                    this._Description = value;
                    this.OnPropertyChanged("Description");
                }
            }
        }
        
        /// <summary>
        /// The same state rule as in the other classes: Added and Deleted stay, and anything else
        /// becomes Modified.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName) {
            if (((this.ChangeTracker.State != ObjectState.Added) 
                        && (this.ChangeTracker.State != ObjectState.Deleted))) {
                this.ChangeTracker.State = ObjectState.Modified;
            }
            if ((this._propertyChanged != null)) {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        protected virtual void OnNavigationPropertyChanged(string propertyName) {
            if ((this._propertyChanged != null)) {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                this._propertyChanged = ((PropertyChangedEventHandler)(System.Delegate.Combine(this._propertyChanged, value)));
            }
            remove {
                this._propertyChanged = ((PropertyChangedEventHandler)(System.Delegate.Remove(this._propertyChanged, value)));
            }
        }
        
        private event System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        
        private ObjectChangeTracker _ChangeTracker;
        
        [DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker {
            // The first read creates the tracker and subscribes HandleObjectStateChanging to it.
            get {
                if ((this._ChangeTracker == null)) {
                    this._ChangeTracker = new ObjectChangeTracker();
                    this._ChangeTracker.ObjectStateChanging += this.HandleObjectStateChanging;
                }
                return this._ChangeTracker;
            }
            set {
                if ((this._ChangeTracker != null)) {
                    this._ChangeTracker.ObjectStateChanging -= this.HandleObjectStateChanging;
                }
                this._ChangeTracker = value;
                if ((this._ChangeTracker != null)) {
                    this._ChangeTracker.ObjectStateChanging += this.HandleObjectStateChanging;
                }
            }
        }
        
        /// <summary>
        /// Deletion calls ClearNavigationProperties, which has nothing to detach in this class.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e) {
            if ((e.NewState == ObjectState.Deleted)) {
                this.ClearNavigationProperties();
            }
        }
        
        private bool _isDeserializing;
        
        protected bool IsDeserializing {
            get {
                return _isDeserializing;
            }
            private set {
                _isDeserializing = value;
            }
        }
        
        [OnDeserializingAttribute()]
        public void OnDeserializingMethod(StreamingContext context) {
            this.IsDeserializing = true;
        }
        
        [OnDeserializedAttribute()]
        public void OnDeserializedMethod(StreamingContext context) {
            // Tracking is switched on after loading, so Id is locked from then on unless the state
            // is Added.
            this.IsDeserializing = false;
            this.ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        /// <summary>
        /// This class has no navigation properties, so there is nothing to clear on deletion.
        /// </summary>
        protected virtual void ClearNavigationProperties() {
        }
    }
}
