/*
 * Defines the ProcedureType entity: a key pyid, a required description, and the Procedure rows
 * linked to it through FK_ProcedureType_Procedures. CreateProcedureType sets the two required
 * values through the setters, which report each change to the change tracker. EntityStateTracker
 * and ChangedReferences are serialized alongside the mapped data, but the context does not track
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Dorvolor.DataTypes.Entities
{
    #region Entities
    
    
    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="ProcedureType")]
    public class ProcedureType : EntityObject, IEntityStateTracking
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new ProcedureType object.
        /// </summary>
        /// <param name="pyid">Initial value of the pyid property.</param>
        /// <param name="pyDescr">Initial value of the pyDescr property.</param>
        public static ProcedureType CreateProcedureType(global::System.Int32 pyid, global::System.String pyDescr)
        {
            // The factory goes through the setters, so a null pyDescr throws here before the
            // object is returned.
            ProcedureType procedureType = new ProcedureType();
            procedureType.pyid = pyid;
            procedureType.pyDescr = pyDescr;
            return procedureType;
        }
        #endregion
        #region Primitive Properties
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int pyid
        {
            get
            {
                return _pyid;
            }
            set
            {
                // Re-assigning the same pyid is skipped, so no key change is reported for an
                // entity that is attached.
                if (_pyid != value)
                {
                    ReportPropertyChanging("pyid");
                    _pyid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("pyid");
                }
            }
        }
        private int _pyid;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string pyDescr
        {
            get
            {
                return _pyDescr;
            }
            set
            {
                ReportPropertyChanging("pyDescr");
                // Null is rejected with a ConstraintException, because pyDescr is not nullable in
                // the model.
                _pyDescr = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("pyDescr");
            }
        }
        private string _pyDescr;
    
        #endregion

    
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_ProcedureType_Procedures", "Procedures")]
        public EntityCollection<Procedure> Procedures
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Procedure>("DorvolorMasterModel.FK_ProcedureType_Procedures", "Procedures");
            }
            set
            {
                // A null value leaves the current collection as it is. A non-null collection is
                // wired in through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Procedure>("DorvolorMasterModel.FK_ProcedureType_Procedures", "Procedures", value);
                }
            }
        }

        #endregion

    
        #region InstanceTracking

        /// <summary>
        /// Unchanged until a caller sets it. This value is independent of the context's own state
        /// for the entity.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;
        /// <summary>
        /// Entity state carried with this ProcedureType.
        /// </summary>
        [DataMember]
        public EntityState EntityStateTracker
        {
            get 
            {
                return _entityState;
            }
            set
            {
                _entityState = value;
            }
        }

        #endregion

        #region Changed References Helper

        /// <summary>
        /// Property for holding references to collection and reference properties that have changed in the graph.
        /// </summary>
        [DataMember]
        public List<DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }

        #endregion
    
    }
    
    #endregion

    
}
