/*
 * Holds one insurance code record: its scalar values, eight child collections, and an
 * ObjectChangeTracker, all serialized through data contracts. Setting a scalar property raises
 * PropertyChanged and moves the tracker to Modified unless it is Added or Deleted. Adding to or
 * removing from any child collection runs a fixup handler that sets or clears the matching
 * back-reference on the child. When tracking is on, the handler also starts tracking on added
 * children and records the change under the collection's name. Deserialization suppresses fixup
 * through IsDeserializing and then turns tracking on, and a move to Deleted clears every
 * collection.
 */
namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.Enumerations;
    
    
    /// <summary>
    /// The KnownType entries let the data contract serializer resolve the child types held in the
    /// collections. IsReference=true keeps object identity, so the cycles between this object and
    /// its children's back-references serialize once each instead of recursing.
    /// </summary>
    [KnownType(typeof(ElectronicClaim))]
    [KnownType(typeof(InsuranceDetail))]
    [KnownType(typeof(MiscellaneousCharge))]
    [DataContract(IsReference=true)]
    public class InsuranceCode : IObjectWithChangeTracker, INotifyPropertyChanged, IEditableObject
    {
        private int _id;
        private string _description;
        private string _code;
        private bool _isInactive;
        private Nullable<decimal> _defaultFee;
        private int _icINCTid;
        /// <summary>
        /// Every collection field starts null and is created on first read by its getter, which
        /// also attaches the fixup handler. Code inside the class must therefore go through the
        /// property, not the field, to be sure a collection exists.
        /// </summary>
        private TrackableCollection<InsuranceDetail> _insuranceDetails;
        private TrackableCollection<MiscellaneousCharge> _miscCharges;
        private TrackableCollection<ElectronicClaim> _insuranceElectronics;
        private TrackableCollection<InsuranceDetail> _recurringInsDetails;
        /// <summary>
        /// The four diagnostic collections all hold InsuranceDetail but map to different
        /// back-references on the child (DiagnosticCode1 to DiagnosticCode4). One detail can
        /// therefore sit in several of these collections at once, each link fixed up on its own.
        /// </summary>
        private TrackableCollection<InsuranceDetail> _diagInsuranceDetails1;
        private TrackableCollection<InsuranceDetail> _diagInsuranceDetails2;
        private TrackableCollection<InsuranceDetail> _diagInsuranceDetails3;
        private TrackableCollection<InsuranceDetail> _diagInsuranceDetails4;
        /// <summary>
        /// Created lazily by the ChangeTracker getter, so it is never null when read through the
        /// property.
        /// </summary>
        private ObjectChangeTracker _changeTracker;
        #region Primitive Properties
        [DataMember()]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                // Only a real change goes on, so assigning the current value neither raises
                // PropertyChanged nor marks the object Modified.
                if (_id != value)
                {
                    // Id is treated as a key: it may change only while tracking is off or while
                    // the object is still Added. For example, once tracking is on and the state is
                    // Unchanged, assigning 5 over 3 throws instead of changing the key.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        
        [DataMember()]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // String inequality compares by value, so setting identical text does not mark the
                // object Modified, while null versus empty string counts as a change.
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        
        [DataMember()]
        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        
        [DataMember()]
        public bool IsInactive
        {
            get
            {
                return _isInactive;
            }
            set
            {
                if (_isInactive != value)
                {
                    _isInactive = value;
                    OnPropertyChanged("IsInactive");
                }
            }
        }
        
        [DataMember()]
        public Nullable<decimal> DefaultFee
        {
            get
            {
                return _defaultFee;
            }
            set
            {
                // Nullable comparison treats null and null as equal but null and 0 as different,
                // so clearing a fee of 0 to null is recorded as a change.
                if (_defaultFee != value)
                {
                    _defaultFee = value;
                    OnPropertyChanged("DefaultFee");
                }
            }
        }
        
        [DataMember()]
        public int icINCTid
        {
            get
            {
                return _icINCTid;
            }
            // The setter is internal. Outside the assembly the value changes through the
            // InsuranceCodeType property, which casts the enum to this int.
            internal set
            {
                if (_icINCTid != value)
                {
                    _icINCTid = value;
                    OnPropertyChanged("icINCTid");
                }
            }
        }

        #endregion
        #region Navigation Properties
        
        [DataMember()]
        public TrackableCollection<InsuranceDetail> InsuranceDetails
        {
            get
            {
                // Lazy creation attaches FixupInsuranceDetails right away, so items added to a
                // freshly read collection still get their back-reference set.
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
                    // Swapping in a whole collection is rejected while tracking is on, because the
                    // swap is not reported as item additions or removals. Items already inside the
                    // assigned collection do not pass through fixup. Only later changes to it
                    // raise CollectionChanged, so their InsuranceCode back-reference is not set by
                    // this assignment.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_insuranceDetails != null)
                    {
                        // Detaching the handler from the old collection stops later edits to it
                        // from changing back-references that point at this object.
                        _insuranceDetails.CollectionChanged -= FixupInsuranceDetails;
                    }
                    _insuranceDetails = value;
                    if (_insuranceDetails != null)
                    {
                        _insuranceDetails.CollectionChanged += FixupInsuranceDetails;
                    }
                    // Navigation changes only notify listeners and leave the tracker state as it
                    // is. Changes to membership are recorded item by item in the fixup handlers.
                    OnNavigationPropertyChanged("InsuranceDetails");
                }
            }
        }
        
        [DataMember()]
        public TrackableCollection<MiscellaneousCharge> MiscCharges
        {
            get
            {
                // Same lazy pattern as InsuranceDetails, wired to FixupMiscCharges, which sets
                // MiscellaneousCharge.InsuranceCode.
                if (_miscCharges == null)
                {
                    _miscCharges = new TrackableCollection<MiscellaneousCharge>();
                    _miscCharges.CollectionChanged += FixupMiscCharges;
                }
                return _miscCharges;
            }
            set
            {
                if (!ReferenceEquals(_miscCharges, value))
                {
                    // Replacement is allowed only with tracking off, for the same reason as the
                    // other collections.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_miscCharges != null)
                    {
                        _miscCharges.CollectionChanged -= FixupMiscCharges;
                    }
                    _miscCharges = value;
                    if (_miscCharges != null)
                    {
                        _miscCharges.CollectionChanged += FixupMiscCharges;
                    }
                    OnNavigationPropertyChanged("MiscCharges");
                }
            }
        }
        
        [DataMember()]
        public TrackableCollection<ElectronicClaim> InsuranceElectronics
        {
            get
            {
                // Holds ElectronicClaim children. Its fixup links them through
                // ElectronicClaim.InsuranceCode.
                if (_insuranceElectronics == null)
                {
                    _insuranceElectronics = new TrackableCollection<ElectronicClaim>();
                    _insuranceElectronics.CollectionChanged += FixupInsuranceElectronics;
                }
                return _insuranceElectronics;
            }
            set
            {
                if (!ReferenceEquals(_insuranceElectronics, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_insuranceElectronics != null)
                    {
                        _insuranceElectronics.CollectionChanged -= FixupInsuranceElectronics;
                    }
                    _insuranceElectronics = value;
                    if (_insuranceElectronics != null)
                    {
                        _insuranceElectronics.CollectionChanged += FixupInsuranceElectronics;
                    }
                    OnNavigationPropertyChanged("InsuranceElectronics");
                }
            }
        }
        
        [DataMember()]
        public TrackableCollection<InsuranceDetail> RecurringInsDetails
        {
            get
            {
                // Holds the same InsuranceDetail type as InsuranceDetails but links through
                // InsuranceCodeRecurring, so the two collections are independent.
                if (_recurringInsDetails == null)
                {
                    _recurringInsDetails = new TrackableCollection<InsuranceDetail>();
                    _recurringInsDetails.CollectionChanged += FixupRecurringInsDetails;
                }
                return _recurringInsDetails;
            }
            set
            {
                if (!ReferenceEquals(_recurringInsDetails, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_recurringInsDetails != null)
                    {
                        _recurringInsDetails.CollectionChanged -= FixupRecurringInsDetails;
                    }
                    _recurringInsDetails = value;
                    if (_recurringInsDetails != null)
                    {
                        _recurringInsDetails.CollectionChanged += FixupRecurringInsDetails;
                    }
                    OnNavigationPropertyChanged("RecurringInsDetails");
                }
            }
        }
        
        [DataMember()]
        public TrackableCollection<InsuranceDetail> DiagInsuranceDetails1
        {
            get
            {
                // Linked through DiagnosticCode1 on each detail.
                if (_diagInsuranceDetails1 == null)
                {
                    _diagInsuranceDetails1 = new TrackableCollection<InsuranceDetail>();
                    _diagInsuranceDetails1.CollectionChanged += FixupDiagInsuranceDetails1;
                }
                return _diagInsuranceDetails1;
            }
            set
            {
                if (!ReferenceEquals(_diagInsuranceDetails1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_diagInsuranceDetails1 != null)
                    {
                        _diagInsuranceDetails1.CollectionChanged -= FixupDiagInsuranceDetails1;
                    }
                    _diagInsuranceDetails1 = value;
                    if (_diagInsuranceDetails1 != null)
                    {
                        _diagInsuranceDetails1.CollectionChanged += FixupDiagInsuranceDetails1;
                    }
                    OnNavigationPropertyChanged("DiagInsuranceDetails1");
                }
            }
        }
        
        [DataMember()]
        public TrackableCollection<InsuranceDetail> DiagInsuranceDetails2
        {
            get
            {
                // Linked through DiagnosticCode2 on each detail.
                if (_diagInsuranceDetails2 == null)
                {
                    _diagInsuranceDetails2 = new TrackableCollection<InsuranceDetail>();
                    _diagInsuranceDetails2.CollectionChanged += FixupDiagInsuranceDetails2;
                }
                return _diagInsuranceDetails2;
            }
            set
            {
                if (!ReferenceEquals(_diagInsuranceDetails2, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_diagInsuranceDetails2 != null)
                    {
                        _diagInsuranceDetails2.CollectionChanged -= FixupDiagInsuranceDetails2;
                    }
                    _diagInsuranceDetails2 = value;
                    if (_diagInsuranceDetails2 != null)
                    {
                        _diagInsuranceDetails2.CollectionChanged += FixupDiagInsuranceDetails2;
                    }
                    OnNavigationPropertyChanged("DiagInsuranceDetails2");
                }
            }
        }
        
        [DataMember()]
        public TrackableCollection<InsuranceDetail> DiagInsuranceDetails3
        {
            get
            {
                // Linked through DiagnosticCode3 on each detail.
                if (_diagInsuranceDetails3 == null)
                {
                    _diagInsuranceDetails3 = new TrackableCollection<InsuranceDetail>();
                    _diagInsuranceDetails3.CollectionChanged += FixupDiagInsuranceDetails3;
                }
                return _diagInsuranceDetails3;
            }
            set
            {
                if (!ReferenceEquals(_diagInsuranceDetails3, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_diagInsuranceDetails3 != null)
                    {
                        _diagInsuranceDetails3.CollectionChanged -= FixupDiagInsuranceDetails3;
                    }
                    _diagInsuranceDetails3 = value;
                    if (_diagInsuranceDetails3 != null)
                    {
                        _diagInsuranceDetails3.CollectionChanged += FixupDiagInsuranceDetails3;
                    }
                    OnNavigationPropertyChanged("DiagInsuranceDetails3");
                }
            }
        }
        
        [DataMember()]
        public TrackableCollection<InsuranceDetail> DiagInsuranceDetails4
        {
            get
            {
                // Linked through DiagnosticCode4 on each detail.
                if (_diagInsuranceDetails4 == null)
                {
                    _diagInsuranceDetails4 = new TrackableCollection<InsuranceDetail>();
                    _diagInsuranceDetails4.CollectionChanged += FixupDiagInsuranceDetails4;
                }
                return _diagInsuranceDetails4;
            }
            set
            {
                if (!ReferenceEquals(_diagInsuranceDetails4, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_diagInsuranceDetails4 != null)
                    {
                        _diagInsuranceDetails4.CollectionChanged -= FixupDiagInsuranceDetails4;
                    }
                    _diagInsuranceDetails4 = value;
                    if (_diagInsuranceDetails4 != null)
                    {
                        _diagInsuranceDetails4.CollectionChanged += FixupDiagInsuranceDetails4;
                    }
                    OnNavigationPropertyChanged("DiagInsuranceDetails4");
                }
            }
        }

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// The state changes whether or not tracking is enabled, and Modified is also written again
        /// when already Modified. For example, Unchanged plus a Description change becomes
        /// Modified, while an Added object stays Added.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
        	// only mark as modified if in the unchanged state (that is, Added, Deleted and Modified
        	// states all trump Unchanged. Therefore there is no need to change the state if it is not
        	// currently Unchanged.
        	if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
        		ChangeTracker.State = ObjectState.Modified;
        
            if (_propertyChanged != null)
            { _propertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }
    
        /// <summary>
        /// Unlike OnPropertyChanged, this leaves the tracker state alone. Derived classes can
        /// override either method to add behavior around the notification.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
        	if (_propertyChanged != null)
            { _propertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }
    
        /// <summary>
        /// Explicit accessors forward to the private event, so the On...Changed methods can invoke
        /// it directly while outside code only subscribes or unsubscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
        	add { _propertyChanged += value; }
        	remove { _propertyChanged -= value; }
        }
    
        private event PropertyChangedEventHandler _propertyChanged;
    
    	/// <summary>
    	/// As a data member, the tracker's state and recorded collection changes travel with the
    	/// object. The getter and setter keep HandleObjectStateChanging attached to whichever
    	/// tracker is current.
    	/// </summary>
    	[DataMember()]
        public ObjectChangeTracker ChangeTracker
        {
            get 
            { 
            	// Lazy creation means reading ChangeTracker on a new object yields a fresh tracker
            	// with the Deleted handler already attached.
            	if (_changeTracker == null)			
            	{
            		_changeTracker = new ObjectChangeTracker();
					_changeTracker.ObjectStateChanging += HandleObjectStateChanging;
            	}
            	return _changeTracker; 
            }
            set
            {
        		// Unhooking the previous tracker stops its later state changes from clearing this
        		// object's collections.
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
    
    	/// <summary>
    	/// Reacts before the state changes. When the new state is Deleted, every collection is
    	/// emptied, and through the fixup handlers each child's back-reference to this object is
    	/// cleared.
    	/// </summary>
    	private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
    	{
    		if (e.NewState == ObjectState.Deleted)
    		{
    			ClearNavigationProperties();		
    		}
    	}
    
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. Each fixup handler
        /// returns early while it is true.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
    	[OnDeserializing]
    	public void OnDeserializingMethod(StreamingContext context)
    	{
    		// Set before the serializer fills the collections, so the serializer's own additions
    		// do not trigger fixup or record changes. Back-references come from the serialized
    		// graph itself, which IsReference keeps intact.
    		IsDeserializing = true;
    	}
    
    	[OnDeserialized]
    	public void OnDeserializedMethod(StreamingContext context)
    	{
    		// Lowers the flag first so later collection edits run fixup again. Tracking is then
    		// switched on, so every object arriving through deserialization records subsequent
    		// changes.
    		IsDeserializing = false;
    		ChangeTracker.ChangeTrackingEnabled = true;	
    	}

        /// <summary>
        /// Reads each property, which creates any still-null collection empty, and then clears it.
        /// Unlinking the children depends on the collection's change notification reaching the
        /// fixup handlers.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            InsuranceDetails.Clear();
            MiscCharges.Clear();
            InsuranceElectronics.Clear();
            RecurringInsDetails.Clear();
            DiagInsuranceDetails1.Clear();
            DiagInsuranceDetails2.Clear();
            DiagInsuranceDetails3.Clear();
            DiagInsuranceDetails4.Clear();
        }

        #endregion

        #region Association Fixup
        
        private void FixupInsuranceDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            // During deserialization, back-references and tracking are left entirely to the
            // serialized data.
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    // Each added detail is pointed at this code, even if it currently points at
                    // another one.
                    item.InsuranceCode = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						// A child joining a tracked parent starts tracking too, so its own later
						// edits are recorded as well.
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						// The name passed here must match the property name, because it is how the
						// tracker identifies which collection gained the item.
						ChangeTracker.RecordAdditionToCollectionProperties("InsuranceDetails", item);
					}
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here. Example: a
                    // detail moved from code A to code B is added to B first, so its InsuranceCode
                    // becomes B. When A then removes it, the check sees B, not A, and leaves the
                    // link to B alone.
                    if (ReferenceEquals(item.InsuranceCode, this))
                    {
                        item.InsuranceCode = null;
                    }
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						// Removal is recorded even if the back-reference already pointed
						// elsewhere, so the tracker still learns that this collection lost the
						// item.
						ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceDetails", item);
					}
                }
            }
        }
        
        private void FixupMiscCharges(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same deserialization guard as the other fixups.
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (MiscellaneousCharge item in e.NewItems)
                {
                    // Links each added charge to this code through
                    // MiscellaneousCharge.InsuranceCode.
                    item.InsuranceCode = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("MiscCharges", item);
					}
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (MiscellaneousCharge item in e.OldItems)
                {
                    // As with details, a charge is unlinked only if it still points at this code.
                    if (ReferenceEquals(item.InsuranceCode, this))
                    {
                        item.InsuranceCode = null;
                    }
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("MiscCharges", item);
					}
                }
            }
        }
        
        private void FixupInsuranceElectronics(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ElectronicClaim item in e.NewItems)
                {
                    // Links each added claim through ElectronicClaim.InsuranceCode, then follows
                    // the same tracking steps as the other fixups.
                    item.InsuranceCode = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("InsuranceElectronics", item);
					}
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ElectronicClaim item in e.OldItems)
                {
                    // Clears the claim's link only when it is still this object.
                    if (ReferenceEquals(item.InsuranceCode, this))
                    {
                        item.InsuranceCode = null;
                    }
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("InsuranceElectronics", item);
					}
                }
            }
        }
        
        private void FixupRecurringInsDetails(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    // Uses InsuranceCodeRecurring rather than InsuranceCode, so adding a detail
                    // here does not affect its membership in InsuranceDetails.
                    item.InsuranceCodeRecurring = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("RecurringInsDetails", item);
					}
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    // The ownership check compares the recurring link only, so a detail's other
                    // links to this code remain.
                    if (ReferenceEquals(item.InsuranceCodeRecurring, this))
                    {
                        item.InsuranceCodeRecurring = null;
                    }
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("RecurringInsDetails", item);
					}
                }
            }
        }
        
        private void FixupDiagInsuranceDetails1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    // Writes DiagnosticCode1 only, leaving the detail's slots 2 to 4 and its other
                    // links untouched.
                    item.DiagnosticCode1 = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("DiagInsuranceDetails1", item);
					}
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    // Clears DiagnosticCode1 only if it still refers to this code.
                    if (ReferenceEquals(item.DiagnosticCode1, this))
                    {
                        item.DiagnosticCode1 = null;
                    }
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("DiagInsuranceDetails1", item);
					}
                }
            }
        }
        
        private void FixupDiagInsuranceDetails2(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    // Writes DiagnosticCode2 only.
                    item.DiagnosticCode2 = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("DiagInsuranceDetails2", item);
					}
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    // Clears DiagnosticCode2 only if it still refers to this code.
                    if (ReferenceEquals(item.DiagnosticCode2, this))
                    {
                        item.DiagnosticCode2 = null;
                    }
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("DiagInsuranceDetails2", item);
					}
                }
            }
        }
        
        private void FixupDiagInsuranceDetails3(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    // Writes DiagnosticCode3 only.
                    item.DiagnosticCode3 = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("DiagInsuranceDetails3", item);
					}
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    // Clears DiagnosticCode3 only if it still refers to this code.
                    if (ReferenceEquals(item.DiagnosticCode3, this))
                    {
                        item.DiagnosticCode3 = null;
                    }
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("DiagInsuranceDetails3", item);
					}
                }
            }
        }
        
        private void FixupDiagInsuranceDetails4(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (InsuranceDetail item in e.NewItems)
                {
                    // Writes DiagnosticCode4 only.
                    item.DiagnosticCode4 = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("DiagInsuranceDetails4", item);
					}
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (InsuranceDetail item in e.OldItems)
                {
                    // Clears DiagnosticCode4 only if it still refers to this code.
                    if (ReferenceEquals(item.DiagnosticCode4, this))
                    {
                        item.DiagnosticCode4 = null;
                    }
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("DiagInsuranceDetails4", item);
					}
                }
            }
        }

        #endregion
        #region Constructors and overriders
    
        /// <summary>
        /// Nothing is set up here. Collections and the tracker are created on first access, and
        /// scalar fields keep their defaults (0, null, false).
        /// </summary>
        public InsuranceCode()
        {
        }
    
        #endregion
        #region enum properties
    
        public InsuranceCodeType InsuranceCodeType
        {
            get
            {
                // A stored 0 is replaced with the Ada member on read, through the icINCTid setter,
                // which raises a change for icINCTid. So on a new Unchanged object whose icINCTid
                // is 0, reading this property writes the Ada value and moves the state to
                // Modified.
                if (icINCTid == 0) { icINCTid = (int)InsuranceCodeType.Ada; }
                return (InsuranceCodeType) icINCTid;
            }
            set
            {
                // The icINCTid setter raises its own notification only when the int differs. The
                // InsuranceCodeType notification below is raised on every assignment, so assigning
                // the current type still runs OnPropertyChanged and marks an Unchanged object
                // Modified.
                icINCTid = (int) value;
                OnPropertyChanged("InsuranceCodeType");
            }
        }
        
    	public override string ToString()
    	{
    		// Returns Code as is, so an object whose Code was never set displays as null.
    		return Code ;
    	}

        #endregion
        #region IEditableObject Support

        /// <summary>
        /// BeginEdit, CancelEdit and EndEdit do nothing. Property edits take effect and are tracked
        /// immediately, and CancelEdit does not restore earlier values.
        /// </summary>
        public void BeginEdit()
        {
        }

        public void CancelEdit()
        {
        }

        public void EndEdit()
        {
        }

        #endregion
    }
}
