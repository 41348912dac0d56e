/*
 * Defines the link entity that joins one Procedure to one ProcedureGroup. Its identity is a
 * composite key made of all four integer columns. CreateProcedures2ProcedureGroup sets every key
 * part. Each key setter reports a change only when the value actually differs. The two navigation
 * pairs expose each side of the link both as the related entity and as its EntityReference, and
 * both forms go through the same relationship manager entry.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Dorvolor.DataTypes.Entities
{
    #region Entities
    
    /// <summary>
    /// This type does not implement IEntityStateTracking, so it carries no EntityStateTracker or
    /// ChangedReferences.
    /// </summary>
    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="Procedures2ProcedureGroup")]
    public class Procedures2ProcedureGroup : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Procedures2ProcedureGroup object.
        /// </summary>
        /// <param name="ppgPRid">Initial value of the ppgPRid property.</param>
        /// <param name="ppgPGid">Initial value of the ppgPGid property.</param>
        /// <param name="ppgOrdinal">Initial value of the ppgOrdinal property.</param>
        /// <param name="ppgOffset">Initial value of the ppgOffset property.</param>
        public static Procedures2ProcedureGroup CreateProcedures2ProcedureGroup(global::System.Int32 ppgPRid, global::System.Int32 ppgPGid, global::System.Int32 ppgOrdinal, global::System.Int32 ppgOffset)
        {
            // All four arguments are parts of the entity key, so the factory sets the whole
            // identity. There are no strings here, so this path never throws a
            // ConstraintException.
            Procedures2ProcedureGroup procedures2ProcedureGroup = new Procedures2ProcedureGroup();
            procedures2ProcedureGroup.ppgPRid = ppgPRid;
            procedures2ProcedureGroup.ppgPGid = ppgPGid;
            procedures2ProcedureGroup.ppgOrdinal = ppgOrdinal;
            procedures2ProcedureGroup.ppgOffset = ppgOffset;
            return procedures2ProcedureGroup;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// ppgPRid, ppgPGid, ppgOrdinal and ppgOffset together form the EntityKey. Two rows are the
        /// same entity only when all four match.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int ppgPRid
        {
            get
            {
                return _ppgPRid;
            }
            set
            {
                if (_ppgPRid != value)
                {
                    ReportPropertyChanging("ppgPRid");
                    _ppgPRid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ppgPRid");
                }
            }
        }
        private int _ppgPRid;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int ppgPGid
        {
            get
            {
                return _ppgPGid;
            }
            set
            {
                if (_ppgPGid != value)
                {
                    ReportPropertyChanging("ppgPGid");
                    _ppgPGid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ppgPGid");
                }
            }
        }
        private int _ppgPGid;
    
        /// <summary>
        /// Because the ordinal is part of the key, the same ppgPRid and ppgPGid pair with ordinals
        /// 1 and 2 gives two distinct entities, not a duplicate.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int ppgOrdinal
        {
            get
            {
                return _ppgOrdinal;
            }
            set
            {
                if (_ppgOrdinal != value)
                {
                    ReportPropertyChanging("ppgOrdinal");
                    _ppgOrdinal = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ppgOrdinal");
                }
            }
        }
        private int _ppgOrdinal;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int ppgOffset
        {
            get
            {
                return _ppgOffset;
            }
            set
            {
                // As with the other key parts, an unchanged value raises no notifications. A real
                // change to an attached entity would alter its key.
                if (_ppgOffset != value)
                {
                    ReportPropertyChanging("ppgOffset");
                    _ppgOffset = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ppgOffset");
                }
            }
        }
        private int _ppgOffset;
    
        #endregion

    
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures2ProcedureGroup_ProcedureGroup", "ProcedureGroup")]
        [XmlIgnore]
        [SoapIgnore]
        public ProcedureGroup ProcedureGroup
        {
            get
            {
                // Value is null when no related ProcedureGroup has been loaded or assigned. This
                // getter does not load it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProcedureGroup>("DorvolorMasterModel.FK_Procedures2ProcedureGroup_ProcedureGroup", "ProcedureGroup").Value;
            }
            // Writing Value through the shared EntityReference changes the relationship itself, so
            // ProcedureGroupReference.Value reflects the new group at once.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProcedureGroup>("DorvolorMasterModel.FK_Procedures2ProcedureGroup_ProcedureGroup", "ProcedureGroup").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ProcedureGroup> ProcedureGroupReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProcedureGroup>("DorvolorMasterModel.FK_Procedures2ProcedureGroup_ProcedureGroup", "ProcedureGroup");
            }
            set
            {
                // A null reference is ignored. A non-null one is attached with
                // InitializeRelatedReference, which is the path deserialization uses.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ProcedureGroup>("DorvolorMasterModel.FK_Procedures2ProcedureGroup_ProcedureGroup", "ProcedureGroup", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures2ProcedureGroup_Procedures", "Procedures")]
        public Procedure Procedures
        {
            get
            {
                // The plural name returns a single Procedure, because this link row is on the
                // single end of FK_Procedures2ProcedureGroup_Procedures. It is null when nothing
                // is related.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Procedure>("DorvolorMasterModel.FK_Procedures2ProcedureGroup_Procedures", "Procedures").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Procedure>("DorvolorMasterModel.FK_Procedures2ProcedureGroup_Procedures", "Procedures").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Procedure> ProceduresReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Procedure>("DorvolorMasterModel.FK_Procedures2ProcedureGroup_Procedures", "Procedures");
            }
            set
            {
                // Null is skipped here, as it is for ProcedureGroupReference, so the existing
                // reference object is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Procedure>("DorvolorMasterModel.FK_Procedures2ProcedureGroup_Procedures", "Procedures", value);
                }
            }
        }

        #endregion
    
    }
    
    #endregion

    
}
