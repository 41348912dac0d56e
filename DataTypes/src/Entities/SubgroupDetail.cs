/*
 * Defines the SubgroupDetail entity of DorvolorMasterModel, a row linked through single-valued
 * references to one Subgroup and one SubgroupSmartValue. Its scalar setters notify the change
 * tracker before and after each store and let SetValidValue enforce the model's nullability; only
 * the key sdid is guarded against assignments that change nothing. Each association has two views
 * over the same EntityReference: a property that returns the related object through Value, and a
 * ...Reference property that returns the wrapper. The collections on the other ends are
 * Subgroup.SubgroupDetail and SubgroupSmartValue.SubgroupDetail, and the relationship manager
 * keeps both sides consistent.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data;
using System.Data.Objects;
using System.Data.Objects.DataClasses; //EntityKey, IEntityWithKey and exceptions
namespace Dorvolor.DataTypes.Entities {
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true), EdmEntityType(NamespaceName="DorvolorMasterModel", Name="SubgroupDetail")]
    public class SubgroupDetail : EntityObject {
        /// <summary>
        /// Create a new SubgroupDetail object.
        /// </summary>
        /// <param name="sdid">Initial value of the sdid property.</param>
        /// <param name="sdValue">Initial value of the sdValue property.</param>
        /// <param name="sdHasPrompt">Initial value of the sdHasPrompt property.</param>
        /// <param name="sdOrder">Initial value of the sdOrder property.</param>
        public static SubgroupDetail CreateSubgroupDetail(global::System.Int32 sdid, global::System.String sdValue, global::System.Boolean sdHasPrompt, global::System.Int32 sdOrder) {
            // Sets only the non-nullable scalars sdid, sdValue, sdHasPrompt and sdOrder.
            // sdOperator, sdInterOperator, sdDisplayValue, sdPromptText and sdRFid start null, and
            // neither reference is set. A null sdValue throws here from its setter.
            SubgroupDetail subgroupDetail = new SubgroupDetail();
            subgroupDetail.sdid = sdid;
            subgroupDetail.sdValue = sdValue;
            subgroupDetail.sdHasPrompt = sdHasPrompt;
            subgroupDetail.sdOrder = sdOrder;
            return subgroupDetail;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 sdid {
            get {
                return _sdid;
            }
            set {
                // Guarded so that assigning the same key again raises nothing. A real change goes
                // through ReportPropertyChanging, which Entity Framework refuses for key members
                // of an attached entity.
                if (_sdid != value) {
                    ReportPropertyChanging("sdid");
                    _sdid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("sdid");
                }
            }
        }
        private global::System.Int32 _sdid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String sdOperator {
            get {
                return _sdOperator;
            }
            set {
                ReportPropertyChanging("sdOperator");
                // The true argument lets sdOperator accept null, matching IsNullable=true on its
                // attribute. The argument and the attribute must agree with the model.
                _sdOperator = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sdOperator");
            }
        }
        private global::System.String _sdOperator;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String sdInterOperator {
            get {
                return _sdInterOperator;
            }
            set {
                ReportPropertyChanging("sdInterOperator");
                _sdInterOperator = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sdInterOperator");
            }
        }
        private global::System.String _sdInterOperator;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String sdValue {
            get {
                return _sdValue;
            }
            set {
                ReportPropertyChanging("sdValue");
                // Passing false makes a null sdValue throw a ConstraintException after
                // ReportPropertyChanging has already fired. Listeners can therefore see a changing
                // notification with no matching changed one.
                _sdValue = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("sdValue");
            }
        }
        private global::System.String _sdValue;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String sdDisplayValue {
            get {
                return _sdDisplayValue;
            }
            set {
                ReportPropertyChanging("sdDisplayValue");
                _sdDisplayValue = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sdDisplayValue");
            }
        }
        private global::System.String _sdDisplayValue;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean sdHasPrompt {
            get {
                return _sdHasPrompt;
            }
            set {
                ReportPropertyChanging("sdHasPrompt");
                // A Boolean passes through SetValidValue unchanged. Nothing in this class ties
                // sdHasPrompt to sdPromptText, so either can be set without the other.
                _sdHasPrompt = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sdHasPrompt");
            }
        }
        private global::System.Boolean _sdHasPrompt;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String sdPromptText {
            get {
                return _sdPromptText;
            }
            set {
                ReportPropertyChanging("sdPromptText");
                _sdPromptText = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sdPromptText");
            }
        }
        private global::System.String _sdPromptText;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 sdOrder {
            get {
                return _sdOrder;
            }
            set {
                ReportPropertyChanging("sdOrder");
                // Any Int32 is stored. Ordering among the details of one Subgroup is not enforced
                // here, so two details may share an sdOrder.
                _sdOrder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sdOrder");
            }
        }
        private global::System.Int32 _sdOrder;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> sdRFid {
            get {
                return _sdRFid;
            }
            set {
                ReportPropertyChanging("sdRFid");
                // The Nullable<Int32> overload of SetValidValue stores null as it is. sdRFid is a
                // plain scalar and no navigation property in this class is tied to it.
                _sdRFid = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sdRFid");
            }
        }
        private Nullable<global::System.Int32> _sdRFid;

        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_SubgroupDetail_Subgroup", "Subgroup")]
        public Subgroup Subgroup {
            get {
                // Reads Value of the FK_SubgroupDetail_Subgroup reference. The result is null when
                // no Subgroup is attached or loaded for this detail.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subgroup>("DorvolorMasterModel.FK_SubgroupDetail_Subgroup", "Subgroup").Value;
            }
            // Assigning moves this detail into the SubgroupDetail collection of the new Subgroup
            // and out of the old one's, because both sides share one relationship.
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subgroup>("DorvolorMasterModel.FK_SubgroupDetail_Subgroup", "Subgroup").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Subgroup> SubgroupReference {
            get {
                // Returns the wrapper for the same Subgroup role as the Subgroup property, giving
                // access to Load, IsLoaded and EntityKey.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subgroup>("DorvolorMasterModel.FK_SubgroupDetail_Subgroup", "Subgroup");
            }
            set {
                // Null is ignored. A non-null reference is installed through
                // InitializeRelatedReference, the path used when a deserialized entity restores
                // its link.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Subgroup>("DorvolorMasterModel.FK_SubgroupDetail_Subgroup", "Subgroup", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_SubgroupDetail_SubgroupSmartValue", "SubgroupSmartValue")]
        public SubgroupSmartValue SubgroupSmartValue {
            get {
                // Follows the same pattern over FK_SubgroupDetail_SubgroupSmartValue. A detail
                // with no SubgroupSmartValue attached or loaded reads null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubgroupSmartValue>("DorvolorMasterModel.FK_SubgroupDetail_SubgroupSmartValue", "SubgroupSmartValue").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubgroupSmartValue>("DorvolorMasterModel.FK_SubgroupDetail_SubgroupSmartValue", "SubgroupSmartValue").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SubgroupSmartValue> SubgroupSmartValueReference {
            get {
                // Returns the reference wrapper for the SubgroupSmartValue role, so callers can
                // check IsLoaded or call Load explicitly.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubgroupSmartValue>("DorvolorMasterModel.FK_SubgroupDetail_SubgroupSmartValue", "SubgroupSmartValue");
            }
            set {
                // Null is ignored here, as it is for SubgroupReference.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SubgroupSmartValue>("DorvolorMasterModel.FK_SubgroupDetail_SubgroupSmartValue", "SubgroupSmartValue", value);
                }
            }
        }
        #endregion
    }
}
