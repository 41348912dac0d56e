/*
 * Defines the SubgroupSmartValue entity: a key sgsid, required strings sgsDescr and sgsRange1, an
 * optional sgsRange2, and the collection of SubgroupDetail rows that reference it. Scalar setters
 * notify the change tracker around each store and reject null for the required strings through
 * SetValidValue. The collection is read and restored through the RelationshipManager under
 * FK_SubgroupDetail_SubgroupSmartValue, the same association SubgroupDetail.SubgroupSmartValue
 * reads from the other side.
 */
using System;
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
    [DataContractAttribute(IsReference=true), EdmEntityType(NamespaceName="DorvolorMasterModel", Name="SubgroupSmartValue")]
    public class SubgroupSmartValue : EntityObject {
        /// <summary>
        /// Create a new SubgroupSmartValue object.
        /// </summary>
        /// <param name="sgsid">Initial value of the sgsid property.</param>
        /// <param name="sgsDescr">Initial value of the sgsDescr property.</param>
        /// <param name="sgsRange1">Initial value of the sgsRange1 property.</param>
        public static SubgroupSmartValue CreateSubgroupSmartValue(global::System.Int32 sgsid, global::System.String sgsDescr, global::System.String sgsRange1) {
            // Requires the three non-nullable values and leaves sgsRange2 null. A null sgsDescr or
            // sgsRange1 throws from its setter before the object is returned.
            SubgroupSmartValue subgroupSmartValue = new SubgroupSmartValue();
            subgroupSmartValue.sgsid = sgsid;
            subgroupSmartValue.sgsDescr = sgsDescr;
            subgroupSmartValue.sgsRange1 = sgsRange1;
            return subgroupSmartValue;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 sgsid {
            get {
                return _sgsid;
            }
            set {
                // Only a changed key is reported, so the factory's assignment of 0 to a fresh
                // object raises no notifications.
                if (_sgsid != value) {
                    ReportPropertyChanging("sgsid");
                    _sgsid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("sgsid");
                }
            }
        }
        private global::System.Int32 _sgsid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String sgsDescr {
            get {
                return _sgsDescr;
            }
            set {
                ReportPropertyChanging("sgsDescr");
                // Passing false rejects null with a ConstraintException; an empty string is
                // accepted.
                _sgsDescr = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("sgsDescr");
            }
        }
        private global::System.String _sgsDescr;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String sgsRange1 {
            get {
                return _sgsRange1;
            }
            set {
                ReportPropertyChanging("sgsRange1");
                // Stored as an arbitrary string; nothing here parses it or compares it with
                // sgsRange2.
                _sgsRange1 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("sgsRange1");
            }
        }
        private global::System.String _sgsRange1;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String sgsRange2 {
            get {
                return _sgsRange2;
            }
            set {
                ReportPropertyChanging("sgsRange2");
                // Passing true lets sgsRange2 be null, unlike sgsRange1.
                _sgsRange2 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sgsRange2");
            }
        }
        private global::System.String _sgsRange2;

        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_SubgroupDetail_SubgroupSmartValue", "SubgroupDetail")]
        public EntityCollection<SubgroupDetail> SubgroupDetail {
            get {
                // Returns every SubgroupDetail whose SubgroupSmartValue is this entity. Adding a
                // detail here also sets that detail's reference to this entity.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SubgroupDetail>("DorvolorMasterModel.FK_SubgroupDetail_SubgroupSmartValue", "SubgroupDetail");
            }
            set {
                // A null assignment is ignored, so the collection cannot be cleared by setting it
                // to null. A non-null one replaces the tracked collection through
                // InitializeRelatedCollection.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SubgroupDetail>("DorvolorMasterModel.FK_SubgroupDetail_SubgroupSmartValue", "SubgroupDetail", value);
                }
            }
        }
        #endregion
    }
}
