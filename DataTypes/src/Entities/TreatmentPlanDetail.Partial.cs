/*
 * Represents a treatment plan detail as an Entity Framework EntityObject in the
 * DorvolorMasterModel model. The factory fills the four non-nullable columns through the property
 * setters. Each setter wraps its field write in ReportPropertyChanging and ReportPropertyChanged
 * so the object context's change tracking sees the edit. Navigation properties hold no fields of
 * their own: they look up their related ends in the RelationshipManager by relationship name and
 * role, linking this detail to one TreatmentSequenceTemplate and to many TreatmentSequenceDetail
 * entities. Data contract serialization keeps object references (IsReference=true), so the two-way
 * link with TreatmentSequenceDetail can be serialized without looping.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Dorvolor.DataTypes.Entities
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="TreatmentPlanDetail")]
    [Serializable()]
    public class TreatmentPlanDetail : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new TreatmentPlanDetail object.
        /// </summary>
        /// <param name="tpdid">Initial value of the tpdid property.</param>
        /// <param name="tpdPAid">Initial value of the tpdPAid property.</param>
        /// <param name="tpdPlanNumber">Initial value of the tpdPlanNumber property.</param>
        /// <param name="tpdDate">Initial value of the tpdDate property.</param>
        public static TreatmentPlanDetail CreateTreatmentPlanDetail(int tpdid, int tpdPAid, int tpdPlanNumber, global::System.DateTimeOffset tpdDate)
        {
            // Values are assigned through the setters, not the backing fields, so creation raises
            // the same change notifications that any later edit would.
            TreatmentPlanDetail treatmentPlanDetail = new TreatmentPlanDetail();
            treatmentPlanDetail.tpdid = tpdid;
            treatmentPlanDetail.tpdPAid = tpdPAid;
            treatmentPlanDetail.tpdPlanNumber = tpdPlanNumber;
            treatmentPlanDetail.tpdDate = tpdDate;
            return treatmentPlanDetail;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int tpdid
        {
            get
            {
                return _tpdid;
            }
            set
            {
                // The guard makes assigning the current key a no-op with no notifications. The
                // non-key setters below have no such check and report a change even when the same
                // value is written again.
                if (_tpdid != value)
                {
                    ReportPropertyChanging("tpdid");
                    _tpdid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("tpdid");
                }
            }
        }
        private int _tpdid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int tpdPAid
        {
            get
            {
                return _tpdPAid;
            }
            set
            {
                // Changing is reported before the field is written and Changed after it, so
                // listeners see the old value first and the new one second. Swapping the order
                // would break that pairing.
                ReportPropertyChanging("tpdPAid");
                _tpdPAid = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("tpdPAid");
            }
        }
        private int _tpdPAid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int tpdPlanNumber
        {
            get
            {
                return _tpdPlanNumber;
            }
            set
            {
                ReportPropertyChanging("tpdPlanNumber");
                _tpdPlanNumber = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("tpdPlanNumber");
            }
        }
        private int _tpdPlanNumber;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTimeOffset tpdDate
        {
            get
            {
                return _tpdDate;
            }
            set
            {
                ReportPropertyChanging("tpdDate");
                _tpdDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("tpdDate");
            }
        }
        private global::System.DateTimeOffset _tpdDate;
        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentPlanDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplate")]
        public TreatmentSequenceTemplate TreatmentSequenceTemplate
        {
            get
            {
                // GetRelatedReference finds the reference end by the fully qualified relationship
                // name and the target role, and both strings must match the model exactly. Value
                // is null when no template is related or it has not been loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceTemplate>("DorvolorMasterModel.FK_TreatmentPlanDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplate").Value;
            }
            // Setting Value relates this detail to the given template in the relationship manager,
            // and assigning null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceTemplate>("DorvolorMasterModel.FK_TreatmentPlanDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplate").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<TreatmentSequenceTemplate> TreatmentSequenceTemplateReference
        {
            get
            {
                // Returns the EntityReference object itself rather than its Value, which lets
                // callers load the template explicitly or inspect the reference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceTemplate>("DorvolorMasterModel.FK_TreatmentPlanDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplate");
            }
            set
            {
                // A null assignment is ignored and leaves the current reference in place. A
                // non-null reference is handed to InitializeRelatedReference, which wires it into
                // this entity's relationship manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<TreatmentSequenceTemplate>("DorvolorMasterModel.FK_TreatmentPlanDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplate", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceDetail_TreatmentPlanDetail", "TreatmentSequenceDetail")]
        public EntityCollection<TreatmentSequenceDetail> TreatmentSequenceDetail
        {
            get
            {
                // This is the many side of the same relationship that
                // TreatmentSequenceDetail.TreatmentPlanDetail reads from the other end. The
                // collection holds the attached or loaded sequence details related to this plan
                // detail.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TreatmentSequenceDetail>("DorvolorMasterModel.FK_TreatmentSequenceDetail_TreatmentPlanDetail", "TreatmentSequenceDetail");
            }
            set
            {
                // As with the reference setter, null is ignored and a non-null collection is
                // handed to InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TreatmentSequenceDetail>("DorvolorMasterModel.FK_TreatmentSequenceDetail_TreatmentPlanDetail", "TreatmentSequenceDetail", value);
                }
            }
        }

        #endregion
    }
    
    #endregion

}
