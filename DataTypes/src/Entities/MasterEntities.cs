/*
 * Defines four Entity Framework entity classes for the DorvolorMasterModel conceptual model
 * (TxListDetail, TxLists, TxStyles and Workflow) and suppresses the compiler warning for public
 * members that lack XML comments. Every class derives from EntityObject, so each scalar setter
 * reports the change to the change tracker, then validates the value with
 * StructuralObject.SetValidValue, then reports the change again. Navigation properties reach
 * related rows through the RelationshipManager by relationship name and role. Each entity also
 * carries a serialized EntityStateTracker and a ChangedReferences list, and overrides Equals to
 * compare entity keys only. TxStyles adds a wrapper that returns a shared placeholder colour theme
 * when none is linked.
 */
#pragma warning disable 1591

namespace Dorvolor.DataTypes.Entities
{
    
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="TxListDetail")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class TxListDetail : global::System.Data.Objects.DataClasses.EntityObject, IEntityStateTracking
    {
    	/// <summary>
    	/// Serialized with the entity so its change state travels over the service, since the
    	/// context's own tracking does not. The setter raises change notifications but does not
    	/// report this unmapped member to the context's change tracking.
    	/// </summary>
    	[System.Runtime.Serialization.DataMemberAttribute()]
    	public System.Data.EntityState EntityStateTracker
    	{
    		// Returns the last value assigned, starting at Unchanged. This value is kept apart
    		// from the inherited EntityState property, and nothing in this class keeps the two in
    		// step.
    		get { return _entityState; }
    		set 
    		{ 
    			// Changing is raised before the field is written and Changed after it, so a
    			// handler of the first event still reads the old state from the getter.
    			this.OnPropertyChanging("EntityStateTracker");
    			_entityState = value;
    			this.OnPropertyChanged("EntityStateTracker");
    		}
    	}
    	/// <summary>
    	/// An instance built with new or with CreateTxListDetail starts as Unchanged rather than
    	/// Added, even though it is in no store yet. Any other state has to be assigned by the
    	/// caller.
    	/// </summary>
    	private System.Data.EntityState _entityState = System.Data.EntityState.Unchanged;
    	/// <summary>
    	/// ChangedReferences has no initializer, so it stays null until something assigns a list.
    	/// Readers must handle null as well as an empty list.
    	/// </summary>
    	[System.Runtime.Serialization.DataMemberAttribute()]
    	public System.Collections.Generic.List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences
    	{
    		get;
    		set;
    	}
        #region Factory Method
        /// <summary>
        /// Create a new TxListDetail object.
        /// </summary>
        /// <param name="tdid">Initial value of the tdid property.</param>
        /// <param name="tdOrder">Initial value of the tdOrder property.</param>
        public static TxListDetail CreateTxListDetail(global::System.Int32 tdid, global::System.Int32 tdOrder)
        {
            // The factory fills only the two non-nullable scalars. tdText, tdBackColor,
            // tdTextColor and the TxLists link are left null on the new instance.
            TxListDetail txListDetail = new TxListDetail();
            // This goes through the guarded key setter. On a fresh object _tdid is 0, so passing
            // tdid 0 skips both change reports.
            txListDetail.tdid = tdid;
            txListDetail.tdOrder = tdOrder;
            // The returned entity is detached, because the factory never adds it to any
            // ObjectContext.
            return txListDetail;
        }
        #endregion
        #region Simple Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 tdid
        {
            get
            {
                return _tdid;
            }
            set
            {
                // The equality guard makes re-assigning the current key a no-op. Entity Framework
                // refuses a reported change to the key of an entity it tracks, so without the
                // guard even writing the same id would go through the changing report.
                if (_tdid != value)
                {
                    // ReportPropertyChanging tells the change tracker and raises PropertyChanging
                    // before the value moves.
                    this.ReportPropertyChanging("tdid");
                    // For an Int32, SetValidValue returns the value unchanged. There is nothing to
                    // reject because the type cannot be null.
                    _tdid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("tdid");
                }
            }
        }
        /// <summary>
        /// Defaults to 0 until the factory or a deserializer sets it.
        /// </summary>
        private global::System.Int32 _tdid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String tdText
        {
            get
            {
                return _tdText;
            }
            set
            {
                // Unlike the key setter, there is no equality check here, so assigning the same
                // text still raises both change reports.
                this.ReportPropertyChanging("tdText");
                // The true argument allows null, which matches IsNullable=true in the attribute. A
                // null stays null and is not turned into an empty string.
                _tdText = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("tdText");
            }
        }
        private global::System.String _tdText;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 tdOrder
        {
            get
            {
                return _tdOrder;
            }
            set
            {
                // tdOrder is a non-nullable Int32 with no range check, so negative values and 0
                // are accepted as written.
                this.ReportPropertyChanging("tdOrder");
                _tdOrder = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tdOrder");
            }
        }
        private global::System.Int32 _tdOrder;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Int32> tdBackColor
        {
            get
            {
                return _tdBackColor;
            }
            set
            {
                // For a nullable Int32, SetValidValue passes null through, so clearing the colour
                // stores null rather than 0.
                this.ReportPropertyChanging("tdBackColor");
                _tdBackColor = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tdBackColor");
            }
        }
        private global::System.Nullable<global::System.Int32> _tdBackColor;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Int32> tdTextColor
        {
            get
            {
                return _tdTextColor;
            }
            set
            {
                // Same as tdBackColor: null is a valid value and no range is enforced on the
                // integer.
                this.ReportPropertyChanging("tdTextColor");
                _tdTextColor = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tdTextColor");
            }
        }
        private global::System.Nullable<global::System.Int32> _tdTextColor;

        #endregion
        #region Contained Entities
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TxListDetail_TxLists", "TxLists")]
        public TxLists TxLists
        {
            get
            {
                // This reads Value from the EntityReference for FK_TxListDetail_TxLists. It is
                // null when no TxLists has been linked or loaded, because this getter never
                // queries the store.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TxLists>("DorvolorMasterModel.FK_TxListDetail_TxLists", "TxLists").Value;
            }
            // Writing Value re-points this side of FK_TxListDetail_TxLists, and writing null
            // removes the link. TxLists.TxListDetails is the other end of the same relationship.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TxLists>("DorvolorMasterModel.FK_TxListDetail_TxLists", "TxLists").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<TxLists> TxListsReference
        {
            get
            {
                // Hands out the EntityReference itself, so callers can reach members such as Load
                // or EntityKey that the TxLists property hides.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TxLists>("DorvolorMasterModel.FK_TxListDetail_TxLists", "TxLists");
            }
            set
            {
                // A null value is ignored, so this setter can never clear the reference object. A
                // non-null reference is handed to InitializeRelatedReference, which serializers
                // use to rebuild the graph.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<TxLists>("DorvolorMasterModel.FK_TxListDetail_TxLists", "TxLists", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Equality rests on the key alone. For example, two details with tdid 7 but different
        /// tdText compare equal, and so do two unsaved instances that both still have tdid 0.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument or an object of another type fails the is test and returns false.
            if (!(obj is TxListDetail))
                return false;

            // The as cast cannot give null here, because the is check above has already passed.
            return tdid == (obj as TxListDetail).tdid;
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="TxLists")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class TxLists : global::System.Data.Objects.DataClasses.EntityObject, IEntityStateTracking
    {
    	/// <summary>
    	/// This tracker behaves like TxListDetail.EntityStateTracker: it is a data member that
    	/// defaults to Unchanged and is set through plain property-change events.
    	/// </summary>
    	[System.Runtime.Serialization.DataMemberAttribute()]
    	public System.Data.EntityState EntityStateTracker
    	{
    		get { return _entityState; }
    		set 
    		{ 
    			this.OnPropertyChanging("EntityStateTracker");
    			_entityState = value;
    			this.OnPropertyChanged("EntityStateTracker");
    		}
    	}
    	private System.Data.EntityState _entityState = System.Data.EntityState.Unchanged;
    	/// <summary>
    	/// Like the other entities, this list is null until assigned.
    	/// </summary>
    	[System.Runtime.Serialization.DataMemberAttribute()]
    	public System.Collections.Generic.List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences
    	{
    		get;
    		set;
    	}
        #region Factory Method
        /// <summary>
        /// Create a new TxLists object.
        /// </summary>
        /// <param name="tzid">Initial value of the tzid property.</param>
        /// <param name="tzInactive">Initial value of the tzInactive property.</param>
        public static TxLists CreateTxLists(global::System.Int32 tzid, global::System.Boolean tzInactive)
        {
            // The factory requires tzInactive because it is a non-nullable Boolean. tzName,
            // tzTextSearch and tzWeeks remain null.
            TxLists txLists = new TxLists();
            txLists.tzid = tzid;
            txLists.tzInactive = tzInactive;
            return txLists;
        }
        #endregion
        #region Simple Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 tzid
        {
            get
            {
                return _tzid;
            }
            set
            {
                // The guard skips the change reports when the same tzid is assigned again, as it
                // does for the other key properties.
                if (_tzid != value)
                {
                    this.ReportPropertyChanging("tzid");
                    _tzid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("tzid");
                }
            }
        }
        private global::System.Int32 _tzid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String tzName
        {
            get
            {
                return _tzName;
            }
            set
            {
                this.ReportPropertyChanging("tzName");
                // Null is allowed here, because the attribute marks tzName nullable and the second
                // argument is true.
                _tzName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("tzName");
            }
        }
        private global::System.String _tzName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Byte> tzTextSearch
        {
            get
            {
                return _tzTextSearch;
            }
            set
            {
                this.ReportPropertyChanging("tzTextSearch");
                // A nullable Byte, so a stored value is limited by its type to 0 through 255, or
                // null.
                _tzTextSearch = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tzTextSearch");
            }
        }
        private global::System.Nullable<global::System.Byte> _tzTextSearch;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Byte> tzWeeks
        {
            get
            {
                return _tzWeeks;
            }
            set
            {
                this.ReportPropertyChanging("tzWeeks");
                // The same nullable Byte shape as tzTextSearch; no other limit is applied in the
                // setter.
                _tzWeeks = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tzWeeks");
            }
        }
        private global::System.Nullable<global::System.Byte> _tzWeeks;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean tzInactive
        {
            get
            {
                return _tzInactive;
            }
            set
            {
                this.ReportPropertyChanging("tzInactive");
                // A non-nullable Boolean, so the factory's argument is its only initial value
                // apart from the default false.
                _tzInactive = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tzInactive");
            }
        }
        private global::System.Boolean _tzInactive;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TxCols_TxLists1", "TxCols")]
        public global::System.Data.Objects.DataClasses.EntityCollection<TxCols> TxCols
        {
            get
            {
                // Returns the collection for FK_TxCols_TxLists1. It holds only what has been added
                // or loaded, because nothing here loads it from the store.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TxCols>("DorvolorMasterModel.FK_TxCols_TxLists1", "TxCols");
            }
            set
            {
                // A null value is skipped. Otherwise InitializeRelatedCollection attaches the
                // given collection, which is the path a deserializer takes.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TxCols>("DorvolorMasterModel.FK_TxCols_TxLists1", "TxCols", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TxListDetail_TxLists", "TxListDetail")]
        public global::System.Data.Objects.DataClasses.EntityCollection<TxListDetail> TxListDetails
        {
            get
            {
                // The role here is TxListDetail, in the singular, on FK_TxListDetail_TxLists.
                // TxListDetail.TxLists navigates this same relationship from the other side.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TxListDetail>("DorvolorMasterModel.FK_TxListDetail_TxLists", "TxListDetail");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TxListDetail>("DorvolorMasterModel.FK_TxListDetail_TxLists", "TxListDetail", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Compares tzid only. A TxLists with tzid 3 equals any other TxLists with tzid 3, whatever
        /// their names or flags.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is TxLists))
                return false;

            return tzid == (obj as TxLists).tzid;
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="TxStyles")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class TxStyles : global::System.Data.Objects.DataClasses.EntityObject, IEntityStateTracking
    {
    	[System.Runtime.Serialization.DataMemberAttribute()]
    	public System.Data.EntityState EntityStateTracker
    	{
    		get { return _entityState; }
    		// Unlike the other three entities, this setter raises no PropertyChanging or
    		// PropertyChanged, so bound views do not see state changes made through it, including
    		// the one in ColorThemeWrapper.
    		set { _entityState = value; }
    	}
    	/// <summary>
    	/// Starts as Unchanged. ColorThemeWrapper's setter is the one place in this class that
    	/// moves it to Modified.
    	/// </summary>
    	private System.Data.EntityState _entityState = System.Data.EntityState.Unchanged;
    	/// <summary>
    	/// Null until assigned, as in the other entities.
    	/// </summary>
    	[System.Runtime.Serialization.DataMemberAttribute()]
    	public System.Collections.Generic.List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences
    	{
    		get;
    		set;
    	}
    	/// <summary>
    	/// A static placeholder shared by every TxStyles instance in the process. It is created the
    	/// first time ColorThemeWrapper finds no linked theme, and it is not a data member.
    	/// </summary>
    	private static ColorTheme _blankColorTheme;
        #region Factory Method
        /// <summary>
        /// Create a new TxStyles object.
        /// </summary>
        /// <param name="tsid">Initial value of the tsid property.</param>
        /// <param name="tsDescr">Initial value of the tsDescr property.</param>
        /// <param name="tsInactive">Initial value of the tsInactive property.</param>
        /// <param name="tsPlan">Initial value of the tsPlan property.</param>
        public static TxStyles CreateTxStyles(global::System.Int32 tsid, global::System.String tsDescr, global::System.Byte tsInactive, global::System.Byte tsPlan)
        {
            // All four arguments are non-nullable in the model. Passing a null tsDescr makes the
            // factory throw from that property's setter.
            TxStyles txStyles = new TxStyles();
            txStyles.tsid = tsid;
            // tsDescr goes through SetValidValue(value, false), so a null string is rejected here.
            txStyles.tsDescr = tsDescr;
            txStyles.tsInactive = tsInactive;
            txStyles.tsPlan = tsPlan;
            return txStyles;
        }
        #endregion
        #region Simple Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 tsid
        {
            get
            {
                return _tsid;
            }
            set
            {
                // The guard keeps an unchanged tsid from producing change reports, as with the
                // other keys.
                if (_tsid != value)
                {
                    this.ReportPropertyChanging("tsid");
                    _tsid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("tsid");
                }
            }
        }
        private global::System.Int32 _tsid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String tsName
        {
            get
            {
                return _tsName;
            }
            set
            {
                this.ReportPropertyChanging("tsName");
                // tsName is the nullable text field. tsDescr below is the one that must be
                // present.
                _tsName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("tsName");
            }
        }
        private global::System.String _tsName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String tsDescr
        {
            get
            {
                return _tsDescr;
            }
            set
            {
                this.ReportPropertyChanging("tsDescr");
                // The false argument makes SetValidValue reject null, which matches
                // IsNullable=false in the attribute. An empty string is still accepted.
                _tsDescr = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("tsDescr");
            }
        }
        private global::System.String _tsDescr;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Byte tsInactive
        {
            get
            {
                return _tsInactive;
            }
            set
            {
                this.ReportPropertyChanging("tsInactive");
                // Stored as a Byte, not a Boolean as tzInactive is on TxLists, so any value from 0
                // to 255 is accepted.
                _tsInactive = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tsInactive");
            }
        }
        private global::System.Byte _tsInactive;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Byte tsPlan
        {
            get
            {
                return _tsPlan;
            }
            set
            {
                this.ReportPropertyChanging("tsPlan");
                // Also a non-nullable Byte with no range check beyond its type.
                _tsPlan = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tsPlan");
            }
        }
        private global::System.Byte _tsPlan;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Int16> tsPosition
        {
            get
            {
                return _tsPosition;
            }
            set
            {
                this.ReportPropertyChanging("tsPosition");
                // A nullable Int16, so values are limited to -32768 through 32767, or null.
                _tsPosition = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tsPosition");
            }
        }
        private global::System.Nullable<global::System.Int16> _tsPosition;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Int16> tsOrder
        {
            get
            {
                return _tsOrder;
            }
            set
            {
                this.ReportPropertyChanging("tsOrder");
                // Also a nullable Int16, whereas TxListDetail.tdOrder is a non-nullable Int32.
                _tsOrder = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tsOrder");
            }
        }
        private global::System.Nullable<global::System.Int16> _tsOrder;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Int32> tsOPidChange
        {
            get
            {
                return _tsOPidChange;
            }
            set
            {
                this.ReportPropertyChanging("tsOPidChange");
                // A nullable Int32 passed through unchanged.
                _tsOPidChange = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tsOPidChange");
            }
        }
        private global::System.Nullable<global::System.Int32> _tsOPidChange;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.DateTime> tsOpChangeDate
        {
            get
            {
                return _tsOpChangeDate;
            }
            set
            {
                this.ReportPropertyChanging("tsOpChangeDate");
                // The DateTime is stored as given, with no time-zone or Kind conversion in this
                // setter, and null clears it.
                _tsOpChangeDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tsOpChangeDate");
            }
        }
        private global::System.Nullable<global::System.DateTime> _tsOpChangeDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Int32> tsType
        {
            get
            {
                return _tsType;
            }
            set
            {
                this.ReportPropertyChanging("tsType");
                // A nullable Int32 with no checks in the setter.
                _tsType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tsType");
            }
        }
        private global::System.Nullable<global::System.Int32> _tsType;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TxStyles_ColorTheme", "ColorTheme")]
        public ColorTheme ColorThemes
        {
            get
            {
                // This is null when no ColorTheme is linked or loaded. ColorThemeWrapper swaps in
                // the placeholder for that case.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ColorTheme>("DorvolorMasterModel.FK_TxStyles_ColorTheme", "ColorTheme").Value;
            }
            // Writing through Value links or, with null, unlinks the theme on
            // FK_TxStyles_ColorTheme.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ColorTheme>("DorvolorMasterModel.FK_TxStyles_ColorTheme", "ColorTheme").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<ColorTheme> ColorThemesReference
        {
            get
            {
                // Returns the raw EntityReference for the theme relationship, hidden from property
                // browsers by BrowsableAttribute(false).
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ColorTheme>("DorvolorMasterModel.FK_TxStyles_ColorTheme", "ColorTheme");
            }
            set
            {
                // A null value is ignored, as in the other reference setters.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ColorTheme>("DorvolorMasterModel.FK_TxStyles_ColorTheme", "ColorTheme", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TxCols_TxStyles", "TxCols")]
        public global::System.Data.Objects.DataClasses.EntityCollection<TxCols> TxCols
        {
            get
            {
                // This collection uses FK_TxCols_TxStyles, a different relationship from the one
                // behind TxLists.TxCols, even though both return TxCols.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TxCols>("DorvolorMasterModel.FK_TxCols_TxStyles", "TxCols");
            }
            set
            {
                // A null value is skipped, and a non-null collection is initialized in place.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TxCols>("DorvolorMasterModel.FK_TxCols_TxStyles", "TxCols", value);
                }
            }
        }
        
        #endregion
        
        #region Custom Properties
        /// <summary>
        /// Acesses the underlying ColorTheme property and if it is null will return a blankColorTheme object which has an id of 1.
        /// </summary>
        public ColorTheme ColorThemeWrapper
        {
            get
            {
                // The placeholder is used only when no real theme is linked. A linked theme is
                // always returned as it is.
                if (ColorThemes == null) {
                    // The placeholder is built on first use and then reused. Later calls get the
                    // same object, so any edit to it is seen by every style that has no theme.
                    if (_blankColorTheme == null) {
                        _blankColorTheme = new ColorTheme();
                        _blankColorTheme.crName = "Default";
                        // crid 1 and the name Default are the only fields set on the placeholder.
                        // It is never linked to this style, so ColorThemes stays null after the
                        // getter returns it.
                        _blankColorTheme.crid = 1;
                    }
                    return _blankColorTheme;
                }

                // Returns the linked entity itself, not a copy.
                return ColorThemes;
            }
            set {
                // The state is set to Modified before any branch runs. Clearing the theme, or
                // assigning the theme that is already linked, still marks the style as changed. No
                // change event is raised, because this tracker's setter raises none.
                this.EntityStateTracker = System.Data.EntityState.Modified;
                // Null, crid 0 and the placeholder from the getter all clear the link, so the
                // placeholder is never stored as the real reference.
                if (value == null || value.crid == 0 || object.ReferenceEquals(value, _blankColorTheme)) {
                    this.ColorThemes = null;
                    return;
                }

                // Any other theme, for example one with crid 5, is linked through the ColorThemes
                // setter.
                this.ColorThemes = value;
            }
        }
        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="Workflow")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class Workflow : global::System.Data.Objects.DataClasses.EntityObject, IEntityStateTracking
    {
    	/// <summary>
    	/// The same serialized tracker pattern as TxListDetail, starting at Unchanged.
    	/// </summary>
    	[System.Runtime.Serialization.DataMemberAttribute()]
    	public System.Data.EntityState EntityStateTracker
    	{
    		get { return _entityState; }
    		set 
    		{ 
    			this.OnPropertyChanging("EntityStateTracker");
    			_entityState = value;
    			this.OnPropertyChanged("EntityStateTracker");
    		}
    	}
    	private System.Data.EntityState _entityState = System.Data.EntityState.Unchanged;
    	/// <summary>
    	/// This list starts as null, the same as on the other entities.
    	/// </summary>
    	[System.Runtime.Serialization.DataMemberAttribute()]
    	public System.Collections.Generic.List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences
    	{
    		get;
    		set;
    	}
        #region Factory Method
        /// <summary>
        /// Create a new Workflow object.
        /// </summary>
        /// <param name="wkid">Initial value of the wkid property.</param>
        /// <param name="wkName">Initial value of the wkName property.</param>
        /// <param name="wkXML">Initial value of the wkXML property.</param>
        public static Workflow CreateWorkflow(global::System.Int32 wkid, global::System.String wkName, global::System.String wkXML)
        {
            // wkName and wkXML are non-nullable strings in the model, so passing null for either
            // makes this factory throw when the property is set.
            Workflow workflow = new Workflow();
            workflow.wkid = wkid;
            workflow.wkName = wkName;
            workflow.wkXML = wkXML;
            return workflow;
        }
        #endregion
        #region Simple Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 wkid
        {
            get
            {
                return _wkid;
            }
            set
            {
                // The guard skips change reports when the current key is assigned again.
                if (_wkid != value)
                {
                    this.ReportPropertyChanging("wkid");
                    _wkid = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("wkid");
                }
            }
        }
        private global::System.Int32 _wkid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String wkName
        {
            get
            {
                return _wkName;
            }
            set
            {
                this.ReportPropertyChanging("wkName");
                // SetValidValue with false rejects null, but an empty name passes.
                _wkName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("wkName");
            }
        }
        private global::System.String _wkName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String wkXML
        {
            get
            {
                return _wkXML;
            }
            set
            {
                this.ReportPropertyChanging("wkXML");
                // The text is stored as a plain string. Nothing here parses it or checks that it
                // is well-formed XML.
                _wkXML = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("wkXML");
            }
        }
        private global::System.String _wkXML;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Cancelled", "Procedures")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Procedure> Procedures
        {
            get
            {
                // Procedures follows FK_Procedures_Workflow_Cancelled. The six Procedure
                // collections share the role name Procedures, so only the relationship name tells
                // them apart.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Procedure>("DorvolorMasterModel.FK_Procedures_Workflow_Cancelled", "Procedures");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Procedure>("DorvolorMasterModel.FK_Procedures_Workflow_Cancelled", "Procedures", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Changed", "Procedures")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Procedure> Procedures1
        {
            get
            {
                // Procedures1 follows FK_Procedures_Workflow_Changed.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Procedure>("DorvolorMasterModel.FK_Procedures_Workflow_Changed", "Procedures");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Procedure>("DorvolorMasterModel.FK_Procedures_Workflow_Changed", "Procedures", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Deleted", "Procedures")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Procedure> Procedures2
        {
            get
            {
                // Procedures2 follows FK_Procedures_Workflow_Deleted.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Procedure>("DorvolorMasterModel.FK_Procedures_Workflow_Deleted", "Procedures");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Procedure>("DorvolorMasterModel.FK_Procedures_Workflow_Deleted", "Procedures", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Kept", "Procedures")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Procedure> Procedures3
        {
            get
            {
                // Procedures3 follows FK_Procedures_Workflow_Kept.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Procedure>("DorvolorMasterModel.FK_Procedures_Workflow_Kept", "Procedures");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Procedure>("DorvolorMasterModel.FK_Procedures_Workflow_Kept", "Procedures", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Made", "Procedures")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Procedure> Procedures4
        {
            get
            {
                // Procedures4 follows FK_Procedures_Workflow_Made.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Procedure>("DorvolorMasterModel.FK_Procedures_Workflow_Made", "Procedures");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Procedure>("DorvolorMasterModel.FK_Procedures_Workflow_Made", "Procedures", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Missed", "Procedures")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Procedure> Procedures5
        {
            get
            {
                // Procedures5 follows FK_Procedures_Workflow_Missed.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Procedure>("DorvolorMasterModel.FK_Procedures_Workflow_Missed", "Procedures");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Procedure>("DorvolorMasterModel.FK_Procedures_Workflow_Missed", "Procedures", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Status_Workflow", "Status")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Status> Status
        {
            get
            {
                // Returns the Status rows linked through FK_Status_Workflow, which is empty until
                // loaded or filled.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Status>("DorvolorMasterModel.FK_Status_Workflow", "Status");
            }
            set
            {
                // A null value is ignored, so the collection cannot be replaced with nothing.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Status>("DorvolorMasterModel.FK_Status_Workflow", "Status", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Compares wkid only. Two workflows with the same wkid are equal even when their names or
        /// XML differ, and null or another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Workflow))
                return false;

            return wkid == (obj as Workflow).wkid;
        }
    }

    #endregion
    
}
