using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Dorvolor.DataTypes.Helpers;


namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// Entity Framework object for the OperatoryViewDetails entity type of DorvolorMasterModel,
    /// with one key, one ordinal and two many-to-one links. It is serialized as a data contract
    /// with IsReference set, so an object reached along several paths in one graph is written once
    /// and keeps its identity.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="OperatoryViewDetails")]
    [DataContract(IsReference = true)]
    public class OperatoryViewDetails : EntityObject, IEntityStateTracking
    {
        /// <summary>
        /// Separate from the framework's own EntityState and starting at Unchanged; only
        /// EntityStateTracker reads or writes it here.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;
        /// <summary>
        /// Sets only the two non-nullable scalars; both navigation references are left empty for
        /// the caller to fill.
        /// </summary>
        public static OperatoryViewDetails CreateOperatoryViewDetails(global::System.Int32 ovdid, global::System.Int32 ovdOrdinal)
        {
            OperatoryViewDetails operatoryViewDetails = new OperatoryViewDetails();
            operatoryViewDetails.ovdid = ovdid;
            operatoryViewDetails.ovdOrdinal = ovdOrdinal;
            return operatoryViewDetails;
        }
        private global::System.Int32 _ovdid;
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public global::System.Int32 ovdid
        {
            get
            {
                return _ovdid;
            }
            set
            {
                // Assigning the current key is a no-op, so no change notification is raised for
                // it.
                if (_ovdid != value)
                {
                    // The Changing and Changed calls bracket the assignment so change tracking can
                    // record the old and new values.
                    this.ReportPropertyChanging("ovdid");
                    _ovdid = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ovdid");
                }
            }
        }
        private global::System.Int32 _ovdOrdinal;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public global::System.Int32 ovdOrdinal
        {
            get
            {
                return _ovdOrdinal;
            }
            set
            {
                // There is no equality check here, unlike the key setter, so assigning the same
                // ordinal still reports a change.
                this.ReportPropertyChanging("ovdOrdinal");
                _ovdOrdinal = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ovdOrdinal");
            }
        }
        /// <summary>
        /// Reads and writes go through the RelationshipManager by relationship name and target
        /// role. The getter gives the loaded OperatoryColumn, or null when none is loaded.
        /// XmlIgnore and SoapIgnore keep it out of XML serialization, while DataMember keeps it in
        /// the data contract.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_OperatoryViewDetails_OperatoryColumn", "OperatoryColumn")]
        [DataMember]
        public OperatoryColumn OperatoryColumn
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OperatoryColumn>("DorvolorMasterModel.FK_OperatoryViewDetails_OperatoryColumn", "OperatoryColumn").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OperatoryColumn>("DorvolorMasterModel.FK_OperatoryViewDetails_OperatoryColumn", "OperatoryColumn").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference itself, for example to call Load or to read its EntityKey
        /// without fetching the column.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public EntityReference<OperatoryColumn> OperatoryColumnReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OperatoryColumn>("DorvolorMasterModel.FK_OperatoryViewDetails_OperatoryColumn", "OperatoryColumn");
            }
            set
            {
                // A null value is skipped, so the existing reference stays in place. A non-null
                // one is installed through InitializeRelatedReference, the path a deserializer
                // uses when it rebuilds the object.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<OperatoryColumn>("DorvolorMasterModel.FK_OperatoryViewDetails_OperatoryColumn", "OperatoryColumn", value);
                }
            }
        }
        /// <summary>
        /// This works the same way as OperatoryColumn, but for the owning OperatoryView
        /// relationship.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_OperatoryViewDetails_OperatoryView", "OperatoryView")]
        [DataMember]
        public OperatoryView OperatoryView
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OperatoryView>("DorvolorMasterModel.FK_OperatoryViewDetails_OperatoryView", "OperatoryView").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OperatoryView>("DorvolorMasterModel.FK_OperatoryViewDetails_OperatoryView", "OperatoryView").Value = value;
            }
        }
        [DataMember]
        [Browsable(false)]
        public EntityReference<OperatoryView> OperatoryViewReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OperatoryView>("DorvolorMasterModel.FK_OperatoryViewDetails_OperatoryView", "OperatoryView");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<OperatoryView>("DorvolorMasterModel.FK_OperatoryViewDetails_OperatoryView", "OperatoryView", value);
                }
            }
        }
        /// <summary>
        /// This is a plain field-backed property with no validation, so it is serialized along with
        /// the entity.
        /// </summary>
        [DataMember]
        public EntityState EntityStateTracker
        {
            get { return _entityState; }
            set { _entityState = value; }
        }
        /// <summary>
        /// This auto-property stays null until a caller assigns a list.
        /// </summary>
        [DataMember]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set; }
    }
}
