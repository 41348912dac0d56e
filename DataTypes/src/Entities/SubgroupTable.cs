/*
 * Defines the SubgroupTable entity: a key sgtid, required strings sgtTable and sgtPrimaryKey,
 * optional sgtNameField, sgtEmailField, sgtDescr and sgtSECid, and a self-association. Each setter
 * notifies the change tracker before and after storing and uses SetValidValue to enforce the
 * nullability declared in its EdmScalarProperty attribute. The association
 * FK_SubgroupTable_SubgroupTable has two single-valued ends, SubgroupTable1 and SubgroupTable, so
 * unlike Subgroup's self-association neither side is a collection. SubgroupTable1 and
 * SubgroupTable2 navigate to opposite ends, and each has a matching ...Reference wrapper.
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
    [DataContractAttribute(IsReference=true), EdmEntityType(NamespaceName="DorvolorMasterModel", Name="SubgroupTable")]
    public class SubgroupTable : EntityObject {
        /// <summary>
        /// Create a new SubgroupTable object.
        /// </summary>
        /// <param name="sgtid">Initial value of the sgtid property.</param>
        /// <param name="sgtTable">Initial value of the sgtTable property.</param>
        /// <param name="sgtPrimaryKey">Initial value of the sgtPrimaryKey property.</param>
        public static SubgroupTable CreateSubgroupTable(global::System.Int32 sgtid, global::System.String sgtTable, global::System.String sgtPrimaryKey) {
            // Sets only the required values. The four nullable properties and both references
            // start empty, and a null sgtTable or sgtPrimaryKey throws from its setter.
            SubgroupTable subgroupTable = new SubgroupTable();
            subgroupTable.sgtid = sgtid;
            subgroupTable.sgtTable = sgtTable;
            subgroupTable.sgtPrimaryKey = sgtPrimaryKey;
            return subgroupTable;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 sgtid {
            get {
                return _sgtid;
            }
            set {
                // Same key guard as the other entities: an unchanged sgtid raises nothing, while a
                // changed one is refused by the change tracker once the entity is attached.
                if (_sgtid != value) {
                    ReportPropertyChanging("sgtid");
                    _sgtid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("sgtid");
                }
            }
        }
        private global::System.Int32 _sgtid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String sgtTable {
            get {
                return _sgtTable;
            }
            set {
                ReportPropertyChanging("sgtTable");
                // sgtTable is held as a plain string; no check here ties it to sgtPrimaryKey or to
                // any actual table.
                _sgtTable = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("sgtTable");
            }
        }
        private global::System.String _sgtTable;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String sgtPrimaryKey {
            get {
                return _sgtPrimaryKey;
            }
            set {
                ReportPropertyChanging("sgtPrimaryKey");
                // A null sgtPrimaryKey throws a ConstraintException after the changing
                // notification but before the field is updated.
                _sgtPrimaryKey = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("sgtPrimaryKey");
            }
        }
        private global::System.String _sgtPrimaryKey;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String sgtNameField {
            get {
                return _sgtNameField;
            }
            set {
                ReportPropertyChanging("sgtNameField");
                // Nullable strings pass true to SetValidValue, so assigning null clears the field
                // without an error.
                _sgtNameField = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sgtNameField");
            }
        }
        private global::System.String _sgtNameField;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String sgtEmailField {
            get {
                return _sgtEmailField;
            }
            set {
                ReportPropertyChanging("sgtEmailField");
                // The value is stored without any format check; any string, including an empty
                // one, is accepted.
                _sgtEmailField = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sgtEmailField");
            }
        }
        private global::System.String _sgtEmailField;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String sgtDescr {
            get {
                return _sgtDescr;
            }
            set {
                ReportPropertyChanging("sgtDescr");
                _sgtDescr = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sgtDescr");
            }
        }
        private global::System.String _sgtDescr;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> sgtSECid {
            get {
                return _sgtSECid;
            }
            set {
                ReportPropertyChanging("sgtSECid");
                // Because this is Nullable<Int32>, null and any integer are stored unchanged.
                _sgtSECid = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sgtSECid");
            }
        }
        private Nullable<global::System.Int32> _sgtSECid;

        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_SubgroupTable_SubgroupTable", "SubgroupTable1")]
        public SubgroupTable SubgroupTable1 {
            get {
                // Reads the related SubgroupTable at the SubgroupTable1 end. It is null when none
                // is attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubgroupTable>("DorvolorMasterModel.FK_SubgroupTable_SubgroupTable", "SubgroupTable1").Value;
            }
            // Because the association links two entities, setting A.SubgroupTable1 to B also makes
            // A reachable from B through SubgroupTable2, since that property reads the
            // SubgroupTable role on B.
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubgroupTable>("DorvolorMasterModel.FK_SubgroupTable_SubgroupTable", "SubgroupTable1").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SubgroupTable> SubgroupTable1Reference {
            get {
                // Returns the wrapper for the SubgroupTable1 end, giving access to Load, IsLoaded
                // and EntityKey.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubgroupTable>("DorvolorMasterModel.FK_SubgroupTable_SubgroupTable", "SubgroupTable1");
            }
            set {
                // Null is ignored. A non-null reference is installed through
                // InitializeRelatedReference.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SubgroupTable>("DorvolorMasterModel.FK_SubgroupTable_SubgroupTable", "SubgroupTable1", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_SubgroupTable_SubgroupTable", "SubgroupTable")]
        public SubgroupTable SubgroupTable2 {
            get {
                // Navigates the opposite end of the same association as SubgroupTable1, the role
                // named SubgroupTable.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubgroupTable>("DorvolorMasterModel.FK_SubgroupTable_SubgroupTable", "SubgroupTable").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubgroupTable>("DorvolorMasterModel.FK_SubgroupTable_SubgroupTable", "SubgroupTable").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SubgroupTable> SubgroupTable2Reference {
            get {
                // Returns the wrapper for the SubgroupTable role. The role name differs from the
                // property name SubgroupTable2, so code that names the role directly must use
                // SubgroupTable.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubgroupTable>("DorvolorMasterModel.FK_SubgroupTable_SubgroupTable", "SubgroupTable");
            }
            set {
                // Null is ignored here as well, leaving the existing reference in place.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SubgroupTable>("DorvolorMasterModel.FK_SubgroupTable_SubgroupTable", "SubgroupTable", value);
                }
            }
        }
        #endregion
    }
}
