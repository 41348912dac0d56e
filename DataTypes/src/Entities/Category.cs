/*
 * Defines the Category entity of the DorvolorMasterModel model: an integer key, a nullable name
 * and sort order, five required bool flags, and links to one Heading, one DataFrame and many
 * Response records. Scalar setters follow the same sequence as the other entities: hook, notify,
 * assign, notify, hook. Each single-valued link is exposed twice, once as the related object and
 * once as the EntityReference that holds it. Unlike Assistant, Category does not implement
 * IEntityStateTracking and carries no serialized state value or changed-reference list.
 */
namespace Dorvolor.DataTypes.Entities
{
    #region Contexts
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    #endregion
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="Category")]
    public partial class Category : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Category object.
        /// </summary>
        /// <param name="caid">Initial value of the caid property.</param>
        /// <param name="caIncludeOnInsurance">Initial value of the caIncludeOnInsurance property.</param>
        /// <param name="caOption">Initial value of the caOption property.</param>
        /// <param name="caInactive">Initial value of the caInactive property.</param>
        /// <param name="caAllowTyped">Initial value of the caAllowTyped property.</param>
        /// <param name="caExportToTxPlan">Initial value of the caExportToTxPlan property.</param>
        public static Category CreateCategory(int caid, bool caIncludeOnInsurance, bool caOption, bool caInactive, bool caAllowTyped, bool caExportToTxPlan)
        {
            // The six parameters are the key and the five columns that are non-nullable in the
            // model. caCategory and caSortOrder start as null, and no Heading, DataFrame or
            // Response is related until code sets one.
            Category category = new Category();
            // caid goes through the guarded key setter. CreateCategory(0, ...) leaves the key at
            // its default without notifications, while any other value raises them once.
            category.caid = caid;
            // Each bool assignment raises notifications even when it passes false, because only
            // the key setter compares against the current value.
            category.caIncludeOnInsurance = caIncludeOnInsurance;
            category.caOption = caOption;
            category.caInactive = caInactive;
            category.caAllowTyped = caAllowTyped;
            category.caExportToTxPlan = caExportToTxPlan;
            return category;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int caid
        {
            get
            {
                return _caid;
            }
            set
            {
                // Skips the whole setter when the key is unchanged, so re-assigning the same caid
                // to a tracked Category never reaches the change tracker, where a real key change
                // would be refused.
                if (_caid != value)
                {
                    OncaidChanging(value);
                    ReportPropertyChanging("caid");
                    // For an int, SetValidValue returns the value unchanged.
                    _caid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("caid");
                    OncaidChanged();
                }
            }
        }
        /// <summary>
        /// Backing field for the entity key.
        /// </summary>
        private int _caid;
        partial void OncaidChanging(int value);
        partial void OncaidChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string caCategory
        {
            get
            {
                return _caCategory;
            }
            set
            {
                OncaCategoryChanging(value);
                ReportPropertyChanging("caCategory");
                // true marks the name as nullable, so null is stored as null; no length or
                // uniqueness check happens here.
                _caCategory = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("caCategory");
                OncaCategoryChanged();
            }
        }
        private string _caCategory;
        partial void OncaCategoryChanging(string value);
        partial void OncaCategoryChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public bool caIncludeOnInsurance
        {
            get
            {
                return _caIncludeOnInsurance;
            }
            set
            {
                OncaIncludeOnInsuranceChanging(value);
                ReportPropertyChanging("caIncludeOnInsurance");
                // Non-nullable bool with no equality check: assigning the current value still
                // notifies and counts as a write on a tracked entity.
                _caIncludeOnInsurance = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("caIncludeOnInsurance");
                OncaIncludeOnInsuranceChanged();
            }
        }
        private bool _caIncludeOnInsurance;
        partial void OncaIncludeOnInsuranceChanging(bool value);
        partial void OncaIncludeOnInsuranceChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> caSortOrder
        {
            get
            {
                return _caSortOrder;
            }
            set
            {
                OncaSortOrderChanging(value);
                ReportPropertyChanging("caSortOrder");
                // Nullable, so a category with no sort order holds null. This class neither orders
                // categories nor checks that sort values are unique.
                _caSortOrder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("caSortOrder");
                OncaSortOrderChanged();
            }
        }
        private Nullable<int> _caSortOrder;
        partial void OncaSortOrderChanging(Nullable<int> value);
        partial void OncaSortOrderChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public bool caOption
        {
            get
            {
                return _caOption;
            }
            set
            {
                OncaOptionChanging(value);
                ReportPropertyChanging("caOption");
                // Required bool, set through CreateCategory or directly; no hook logic is defined
                // in the code here.
                _caOption = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("caOption");
                OncaOptionChanged();
            }
        }
        private bool _caOption;
        partial void OncaOptionChanging(bool value);
        partial void OncaOptionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public bool caInactive
        {
            get
            {
                return _caInactive;
            }
            set
            {
                OncaInactiveChanging(value);
                ReportPropertyChanging("caInactive");
                // Required bool. Unlike Assistant's byte asInactive, it can hold only true or
                // false.
                _caInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("caInactive");
                OncaInactiveChanged();
            }
        }
        private bool _caInactive;
        partial void OncaInactiveChanging(bool value);
        partial void OncaInactiveChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public bool caAllowTyped
        {
            get
            {
                return _caAllowTyped;
            }
            set
            {
                OncaAllowTypedChanging(value);
                ReportPropertyChanging("caAllowTyped");
                // Required bool, independent of the other flags; setting it changes none of them.
                _caAllowTyped = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("caAllowTyped");
                OncaAllowTypedChanged();
            }
        }
        private bool _caAllowTyped;
        partial void OncaAllowTypedChanging(bool value);
        partial void OncaAllowTypedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public bool caExportToTxPlan
        {
            get
            {
                return _caExportToTxPlan;
            }
            set
            {
                OncaExportToTxPlanChanging(value);
                ReportPropertyChanging("caExportToTxPlan");
                // Required bool, stored and reported like the other flags.
                _caExportToTxPlan = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("caExportToTxPlan");
                OncaExportToTxPlanChanged();
            }
        }
        private bool _caExportToTxPlan;
        partial void OncaExportToTxPlanChanging(bool value);
        partial void OncaExportToTxPlanChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK__Category__caHEid__6A9ADA9D", "Heading")]
        public Heading Heading
        {
            get
            {
                // Returns the Value of the Heading end of the relationship, which is null when no
                // Heading is related to this Category in memory.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Heading>("DorvolorMasterModel.FK__Category__caHEid__6A9ADA9D", "Heading").Value;
            }
            // Setting Value relates this Category to the given Heading, and setting null removes
            // the link. The class exposes no scalar foreign key property, so this relationship can
            // only be changed through the relationship manager.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Heading>("DorvolorMasterModel.FK__Category__caHEid__6A9ADA9D", "Heading").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Heading> HeadingReference
        {
            get
            {
                // Exposes the EntityReference itself, so callers can load the Heading explicitly
                // or check whether it is loaded. Browsable(false) keeps it out of designer
                // property grids.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Heading>("DorvolorMasterModel.FK__Category__caHEid__6A9ADA9D", "Heading");
            }
            set
            {
                // Only a non-null reference is attached; assigning null leaves the existing
                // reference in place rather than clearing it.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Heading>("DorvolorMasterModel.FK__Category__caHEid__6A9ADA9D", "Heading", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK__Response__rsCAid__6B8EFED6", "Response")]
        public EntityCollection<Response> Response
        {
            get
            {
                // Returns the collection of Response rows related through their foreign key to
                // this Category. The relationship string must match the attribute's name exactly.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Response>("DorvolorMasterModel.FK__Response__rsCAid__6B8EFED6", "Response");
            }
            set
            {
                // Null is ignored; a non-null collection, for example one produced by
                // deserialization, is attached through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Response>("DorvolorMasterModel.FK__Response__rsCAid__6B8EFED6", "Response", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_Category_2__15", "DataFrame")]
        public DataFrame DataFrame
        {
            get
            {
                // Same single-valued pattern as Heading, through a separate relationship, so a
                // Category can point to one DataFrame and one Heading at the same time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataFrame>("DorvolorMasterModel.FK_Category_2__15", "DataFrame").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataFrame>("DorvolorMasterModel.FK_Category_2__15", "DataFrame").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DataFrame> DataFrameReference
        {
            get
            {
                // Reference object for the DataFrame link, used to load or inspect it without
                // reading Value.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataFrame>("DorvolorMasterModel.FK_Category_2__15", "DataFrame");
            }
            set
            {
                // As with HeadingReference, null is ignored and only a non-null reference is
                // attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DataFrame>("DorvolorMasterModel.FK_Category_2__15", "DataFrame", value);
                }
            }
        }

        #endregion
    }
}
