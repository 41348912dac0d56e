/*
 * Defines the ProcedureGroup entity, which Entity Framework tracks as one row of the
 * DorvolorMasterModel store and WCF can send across a service boundary. CreateProcedureGroup fills
 * the five required columns through their property setters. Each setter reports the change to the
 * context's change tracker before and after it writes its backing field. Procedures2ProcedureGroup
 * is reached through the relationship manager rather than a field of its own. EntityStateTracker
 * and ChangedReferences are plain serialized data that the context does not track, so the far side
 * of a service call can learn how the entity and its graph have changed.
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
    
    /// <summary>
    /// IsReference=true makes the DataContractSerializer keep object identity. A group and its
    /// Procedures2ProcedureGroup rows point back at each other, and without it that cycle could not
    /// be serialized.
    /// </summary>
    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="ProcedureGroup")]
    public class ProcedureGroup : EntityObject, IEntityStateTracking
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new ProcedureGroup object.
        /// </summary>
        /// <param name="pgid">Initial value of the pgid property.</param>
        /// <param name="pgDescr">Initial value of the pgDescr property.</param>
        /// <param name="pgAbbr">Initial value of the pgAbbr property.</param>
        /// <param name="pgIsProcedureChain">Initial value of the pgIsProcedureChain property.</param>
        /// <param name="pgInactive">Initial value of the pgInactive property.</param>
        public static ProcedureGroup CreateProcedureGroup(global::System.Int32 pgid, global::System.String pgDescr, global::System.String pgAbbr, global::System.Byte pgIsProcedureChain, global::System.Byte pgInactive)
        {
            // Each value goes through its property setter, so the string checks run here too. For
            // example, CreateProcedureGroup(3, null, "X", 0, 0) throws at pgDescr, and the object
            // is never returned.
            ProcedureGroup procedureGroup = new ProcedureGroup();
            procedureGroup.pgid = pgid;
            procedureGroup.pgDescr = pgDescr;
            procedureGroup.pgAbbr = pgAbbr;
            procedureGroup.pgIsProcedureChain = pgIsProcedureChain;
            procedureGroup.pgInactive = pgInactive;
            return procedureGroup;
        }
        #endregion
        #region Primitive Properties
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int pgid
        {
            get
            {
                return _pgid;
            }
            set
            {
                // The key setter does nothing when the value is unchanged. Assigning the same pgid
                // again therefore raises no notifications, so no key change reaches the context,
                // which does not allow the key of an attached entity to change.
                if (_pgid != value)
                {
                    ReportPropertyChanging("pgid");
                    _pgid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("pgid");
                }
            }
        }
        private int _pgid;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string pgDescr
        {
            get
            {
                return _pgDescr;
            }
            set
            {
                ReportPropertyChanging("pgDescr");
                // With the false flag, SetValidValue throws a ConstraintException on null, because
                // the column is declared not nullable. The changing notification has already been
                // raised by this point.
                _pgDescr = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("pgDescr");
            }
        }
        private string _pgDescr;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string pgAbbr
        {
            get
            {
                return _pgAbbr;
            }
            set
            {
                ReportPropertyChanging("pgAbbr");
                _pgAbbr = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("pgAbbr");
            }
        }
        private string _pgAbbr;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte pgIsProcedureChain
        {
            get
            {
                return _pgIsProcedureChain;
            }
            set
            {
                ReportPropertyChanging("pgIsProcedureChain");
                // The property is a byte, not a bool, so any value from 0 to 255 is accepted and
                // stored as it is.
                _pgIsProcedureChain = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("pgIsProcedureChain");
            }
        }
        private byte _pgIsProcedureChain;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte pgInactive
        {
            get
            {
                return _pgInactive;
            }
            set
            {
                ReportPropertyChanging("pgInactive");
                _pgInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("pgInactive");
            }
        }
        private byte _pgInactive;
    
        #endregion

    
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures2ProcedureGroup_ProcedureGroup", "Procedures2ProcedureGroup")]
        public EntityCollection<Procedures2ProcedureGroup> Procedures2ProcedureGroup
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Procedures2ProcedureGroup>("DorvolorMasterModel.FK_Procedures2ProcedureGroup_ProcedureGroup", "Procedures2ProcedureGroup");
            }
            set
            {
                // A null assignment is ignored and the existing related collection stays in place.
                // A non-null collection is attached through InitializeRelatedCollection, which is
                // the path serializers take when they set the property.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Procedures2ProcedureGroup>("DorvolorMasterModel.FK_Procedures2ProcedureGroup_ProcedureGroup", "Procedures2ProcedureGroup", value);
                }
            }
        }

        #endregion

    
        #region InstanceTracking

        /// <summary>
        /// The field is separate from the EntityState the context keeps. It starts as Unchanged and
        /// changes only when a caller assigns it, so it can carry a state across serialization.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;
        /// <summary>
        /// Entity state carried with this ProcedureGroup.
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
                // The setter raises no property-change notification, so the context never sees
                // this assignment.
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
