/*
 * Defines the Subgroup entity of the DorvolorMasterModel Entity Framework model: scalar properties
 * mapped to columns, a static factory for the required ones, and navigation properties resolved
 * through the entity's RelationshipManager. Every scalar setter wraps its store in
 * ReportPropertyChanging and ReportPropertyChanged, so the context's change tracker and any
 * PropertyChanged listeners see each assignment, while SetValidValue enforces the declared
 * nullability. Subgroups link to each other through the self-association FK_Subgroup_Subgroup,
 * whose many end is Subgroup1 and single end is Subgroup2, and to their SubgroupDetail rows
 * through FK_SubgroupDetail_Subgroup. DataContract IsReference=true keeps shared and cyclic
 * references intact when a graph is serialized, and the self-association can form such cycles.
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
    [DataContractAttribute(IsReference=true), EdmEntityType(NamespaceName="DorvolorMasterModel", Name="Subgroup")]
    public class Subgroup : EntityObject {
        /// <summary>
        /// Create a new Subgroup object.
        /// </summary>
        /// <param name="snid">Initial value of the snid property.</param>
        /// <param name="snOpEntryDate">Initial value of the snOpEntryDate property.</param>
        /// <param name="snOPidEntry">Initial value of the snOPidEntry property.</param>
        /// <param name="snOpChangedDate">Initial value of the snOpChangedDate property.</param>
        /// <param name="snOPidChanged">Initial value of the snOPidChanged property.</param>
        /// <param name="snName">Initial value of the snName property.</param>
        /// <param name="snIsFolder">Initial value of the snIsFolder property.</param>
        /// <param name="snOrder">Initial value of the snOrder property.</param>
        public static Subgroup CreateSubgroup(global::System.Int32 snid, global::System.DateTimeOffset snOpEntryDate, global::System.Int32 snOPidEntry, global::System.DateTimeOffset snOpChangedDate, global::System.Int32 snOPidChanged, global::System.String snName, global::System.Boolean snIsFolder, global::System.Int32 snOrder) {
            // Fills only the properties the model marks non-nullable; snInterOperator stays null
            // and every navigation property starts empty. Each value goes through its public
            // setter, so a null snName throws here just as a direct assignment would. Because
            // _snid starts at 0, a call with snid = 0 skips the key setter's notifications
            // entirely.
            Subgroup subgroup = new Subgroup();
            subgroup.snid = snid;
            subgroup.snOpEntryDate = snOpEntryDate;
            subgroup.snOPidEntry = snOPidEntry;
            subgroup.snOpChangedDate = snOpChangedDate;
            subgroup.snOPidChanged = snOPidChanged;
            subgroup.snName = snName;
            subgroup.snIsFolder = snIsFolder;
            subgroup.snOrder = snOrder;
            return subgroup;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 snid {
            get {
                return _snid;
            }
            set {
                // The equality guard means assigning the current key again raises no
                // notifications. Only a real change reaches ReportPropertyChanging, and the Entity
                // Framework change tracker refuses that for an attached entity because snid is the
                // entity key.
                if (_snid != value) {
                    ReportPropertyChanging("snid");
                    _snid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("snid");
                }
            }
        }
        private global::System.Int32 _snid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTimeOffset snOpEntryDate {
            get {
                return _snOpEntryDate;
            }
            set {
                // Unlike the key setter, there is no equality check here, so assigning the same
                // DateTimeOffset again still raises both notifications.
                ReportPropertyChanging("snOpEntryDate");
                _snOpEntryDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("snOpEntryDate");
            }
        }
        private global::System.DateTimeOffset _snOpEntryDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 snOPidEntry {
            get {
                return _snOPidEntry;
            }
            set {
                ReportPropertyChanging("snOPidEntry");
                _snOPidEntry = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("snOPidEntry");
            }
        }
        private global::System.Int32 _snOPidEntry;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTimeOffset snOpChangedDate {
            get {
                return _snOpChangedDate;
            }
            set {
                ReportPropertyChanging("snOpChangedDate");
                _snOpChangedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("snOpChangedDate");
            }
        }
        private global::System.DateTimeOffset _snOpChangedDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 snOPidChanged {
            get {
                return _snOPidChanged;
            }
            set {
                ReportPropertyChanging("snOPidChanged");
                _snOPidChanged = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("snOPidChanged");
            }
        }
        private global::System.Int32 _snOPidChanged;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String snName {
            get {
                return _snName;
            }
            set {
                // Passing false makes SetValidValue throw a ConstraintException on null. That
                // happens after ReportPropertyChanging has fired but before the field changes, so
                // no ReportPropertyChanged follows for a rejected value.
                ReportPropertyChanging("snName");
                _snName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("snName");
            }
        }
        private global::System.String _snName;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean snIsFolder {
            get {
                return _snIsFolder;
            }
            set {
                ReportPropertyChanging("snIsFolder");
                _snIsFolder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("snIsFolder");
            }
        }
        private global::System.Boolean _snIsFolder;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String snInterOperator {
            get {
                return _snInterOperator;
            }
            set {
                ReportPropertyChanging("snInterOperator");
                // Passing true lets null through and stores it. This is the only string of
                // Subgroup that the factory leaves unset.
                _snInterOperator = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("snInterOperator");
            }
        }
        private global::System.String _snInterOperator;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 snOrder {
            get {
                return _snOrder;
            }
            set {
                // No range check is applied, so any Int32, including negative values and
                // duplicates of other rows' orders, is stored as given.
                ReportPropertyChanging("snOrder");
                _snOrder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("snOrder");
            }
        }
        private global::System.Int32 _snOrder;
        
        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Subgroup_Subgroup", "Subgroup1")]
        public EntityCollection<Subgroup> Subgroup1 {
            get {
                // Returns the live collection for the Subgroup1 end of FK_Subgroup_Subgroup. Every
                // Subgroup in it has this entity as its Subgroup2, and the relationship manager
                // keeps that other side in step when items are added or removed here.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Subgroup>("DorvolorMasterModel.FK_Subgroup_Subgroup", "Subgroup1");
            }
            set {
                // A null assignment is ignored rather than clearing the collection. A non-null one
                // is handed to InitializeRelatedCollection, which is the path
                // DataContractSerializer uses when it assigns a deserialized collection.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Subgroup>("DorvolorMasterModel.FK_Subgroup_Subgroup", "Subgroup1", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Subgroup> Subgroup2Reference {
            get {
                // Uses the same relationship and role as Subgroup2 but returns the EntityReference
                // wrapper itself, with Load, IsLoaded and EntityKey. The role is named Subgroup,
                // not Subgroup2, and any code that names the role directly must use that string.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subgroup>("DorvolorMasterModel.FK_Subgroup_Subgroup", "Subgroup");
            }
            set {
                // Null is ignored. Otherwise the given reference is installed for the Subgroup
                // role, as happens when a serialized entity is rebuilt.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Subgroup>("DorvolorMasterModel.FK_Subgroup_Subgroup", "Subgroup", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Subgroup_Subgroup", "Subgroup")]
        public Subgroup Subgroup2 {
            get {
                // Value is null when no related Subgroup has been attached or loaded for this
                // entity, so null alone does not prove that the store holds none.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subgroup>("DorvolorMasterModel.FK_Subgroup_Subgroup", "Subgroup").Value;
            }
            // Assigning sets the single end of the self-association. Assigning null removes the
            // link, and this entity then leaves the Subgroup1 collection of the Subgroup it
            // pointed to before.
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subgroup>("DorvolorMasterModel.FK_Subgroup_Subgroup", "Subgroup").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_SubgroupDetail_Subgroup", "SubgroupDetail")]
        public EntityCollection<SubgroupDetail> SubgroupDetail {
            get {
                // Holds the details whose Subgroup property points at this entity.
                // SubgroupDetail.Subgroup and SubgroupDetail.SubgroupReference read the same
                // FK_SubgroupDetail_Subgroup association from the other side.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SubgroupDetail>("DorvolorMasterModel.FK_SubgroupDetail_Subgroup", "SubgroupDetail");
            }
            set {
                // Null is ignored here as well, so the collection cannot be cleared by assigning
                // null.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SubgroupDetail>("DorvolorMasterModel.FK_SubgroupDetail_Subgroup", "SubgroupDetail", value);
                }
            }
        }
        #endregion
    }
}
