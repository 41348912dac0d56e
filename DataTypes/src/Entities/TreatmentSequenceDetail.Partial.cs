/*
 * Represents one step of a treatment sequence as an Entity Framework entity with three parents: a
 * Procedure, a TreatmentPlanDetail and a TreatmentSequenceList. Each parent is reached through the
 * RelationshipManager by relationship name and role. Mapped scalar setters report changes around
 * each write so the object context tracks them, and the factory sets the three non-nullable
 * columns through those setters. The class also carries an EntityStateTracker, a ChangedReferences
 * list and a DueDate. None of these has an EdmScalarProperty attribute, but all are serialized as
 * data members alongside the mapped columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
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
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="TreatmentSequenceDetail")]
    [Serializable()]
    public class TreatmentSequenceDetail : EntityObject, IEntityStateTracking
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new TreatmentSequenceDetail object.
        /// </summary>
        /// <param name="tsdid">Initial value of the tsdid property.</param>
        /// <param name="tsdDaysOffset">Initial value of the tsdDaysOffset property.</param>
        /// <param name="tsdOrder">Initial value of the tsdOrder property.</param>
        public static TreatmentSequenceDetail CreateTreatmentSequenceDetail(int tsdid, int tsdDaysOffset, int tsdOrder)
        {
            // The nullable columns tsdKeptDate, tsdBinaryText and tsdDescr stay null. Only the
            // three required values are set here.
            TreatmentSequenceDetail treatmentSequenceDetail = new TreatmentSequenceDetail();
            treatmentSequenceDetail.tsdid = tsdid;
            treatmentSequenceDetail.tsdDaysOffset = tsdDaysOffset;
            treatmentSequenceDetail.tsdOrder = tsdOrder;
            return treatmentSequenceDetail;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int tsdid
        {
            get
            {
                return _tsdid;
            }
            set
            {
                // Only a real key change raises notifications; writing the same tsdid again does
                // nothing.
                if (_tsdid != value)
                {
                    ReportPropertyChanging("tsdid");
                    _tsdid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("tsdid");
                }
            }
        }
        private int _tsdid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int tsdDaysOffset
        {
            get
            {
                return _tsdDaysOffset;
            }
            set
            {
                // No range check is made here, so zero and negative offsets are stored as given.
                ReportPropertyChanging("tsdDaysOffset");
                _tsdDaysOffset = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("tsdDaysOffset");
            }
        }
        private int _tsdDaysOffset;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> tsdKeptDate
        {
            get
            {
                return _tsdKeptDate;
            }
            // Null is a valid value here, matching IsNullable=true on the attribute.
            set
            {
                ReportPropertyChanging("tsdKeptDate");
                _tsdKeptDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("tsdKeptDate");
            }
        }
        private Nullable<global::System.DateTime> _tsdKeptDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int tsdOrder
        {
            get
            {
                return _tsdOrder;
            }
            set
            {
                // This setter checks neither range nor uniqueness, so two details with the same
                // order value are both accepted.
                ReportPropertyChanging("tsdOrder");
                _tsdOrder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("tsdOrder");
            }
        }
        private int _tsdOrder;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] tsdBinaryText
        {
            get
            {
                // The getter passes the stored array through StructuralObject.GetValidValue
                // instead of returning the field itself.
                return StructuralObject.GetValidValue(_tsdBinaryText);
            }
            set
            {
                ReportPropertyChanging("tsdBinaryText");
                // The true flag tells StructuralObject.SetValidValue that null is allowed for this
                // column, as IsNullable=true declares.
                _tsdBinaryText = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("tsdBinaryText");
            }
        }
        private byte[] _tsdBinaryText;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string tsdDescr
        {
            get
            {
                return _tsdDescr;
            }
            set
            {
                ReportPropertyChanging("tsdDescr");
                // The true flag allows a null description, in line with the nullable column
                // attribute.
                _tsdDescr = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("tsdDescr");
            }
        }
        private string _tsdDescr;
        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceDetail_Procedures", "Procedures")]
        public Procedure Procedures
        {
            get
            {
                // Returns a single Procedure, or null when none is related or it has not been
                // loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Procedure>("DorvolorMasterModel.FK_TreatmentSequenceDetail_Procedures", "Procedures").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Procedure>("DorvolorMasterModel.FK_TreatmentSequenceDetail_Procedures", "Procedures").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Procedure>("DorvolorMasterModel.FK_TreatmentSequenceDetail_Procedures", "Procedures");
            }
            set
            {
                // Null is ignored, so an existing reference is never replaced by nothing. A
                // non-null reference is initialized into the relationship manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Procedure>("DorvolorMasterModel.FK_TreatmentSequenceDetail_Procedures", "Procedures", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceDetail_TreatmentPlanDetail", "TreatmentPlanDetail")]
        public TreatmentPlanDetail TreatmentPlanDetail
        {
            get
            {
                // This is the other end of TreatmentPlanDetail.TreatmentSequenceDetail. Because
                // both ends share one relationship, assigning here also makes this detail appear
                // in that plan detail's collection.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentPlanDetail>("DorvolorMasterModel.FK_TreatmentSequenceDetail_TreatmentPlanDetail", "TreatmentPlanDetail").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentPlanDetail>("DorvolorMasterModel.FK_TreatmentSequenceDetail_TreatmentPlanDetail", "TreatmentPlanDetail").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<TreatmentPlanDetail> TreatmentPlanDetailReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentPlanDetail>("DorvolorMasterModel.FK_TreatmentSequenceDetail_TreatmentPlanDetail", "TreatmentPlanDetail");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<TreatmentPlanDetail>("DorvolorMasterModel.FK_TreatmentSequenceDetail_TreatmentPlanDetail", "TreatmentPlanDetail", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceDetail_TreatmentSequenceList", "TreatmentSequenceList")]
        public TreatmentSequenceList TreatmentSequenceList
        {
            get
            {
                // This is the other end of TreatmentSequenceList.TreatmentSequenceDetail, and the
                // relationship manager keeps the two sides in step.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceList>("DorvolorMasterModel.FK_TreatmentSequenceDetail_TreatmentSequenceList", "TreatmentSequenceList").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceList>("DorvolorMasterModel.FK_TreatmentSequenceDetail_TreatmentSequenceList", "TreatmentSequenceList").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<TreatmentSequenceList> TreatmentSequenceListReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceList>("DorvolorMasterModel.FK_TreatmentSequenceDetail_TreatmentSequenceList", "TreatmentSequenceList");
            }
            set
            {
                // The same null rule applies as in the other reference setters.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<TreatmentSequenceList>("DorvolorMasterModel.FK_TreatmentSequenceDetail_TreatmentSequenceList", "TreatmentSequenceList", value);
                }
            }
        }
        #endregion
    
        /// <summary>
        /// Starts as Unchanged and is a separate field from the EntityState the object context
        /// keeps, so setting it does not change the context by itself.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;
        /// <summary>
        /// The setter raises OnPropertyChanging and OnPropertyChanged rather than
        /// ReportPropertyChanging and ReportPropertyChanged. Listeners hear of the change, while
        /// the property has no EdmScalarProperty attribute and is not a mapped column.
        /// </summary>
        [DataMember]
        public EntityState EntityStateTracker { get { return _entityState; } set { OnPropertyChanging("EntityStateTracker"); _entityState = value; OnPropertyChanged("EntityStateTracker"); } }

        /// <summary>
        /// Has no initializer, so it is null on a new instance until a caller assigns a list.
        /// </summary>
        [DataMember]
        public List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }
        
        /// <summary>
        /// Unmapped and raises no notifications. It defaults to null and keeps whatever a caller
        /// sets; nothing in this class derives it from tsdDaysOffset or tsdKeptDate.
        /// </summary>
        private DateTime? _dueDate = null;
        [DataMember]
        public DateTime? DueDate { get { return _dueDate; } set { _dueDate = value; } }
    
    }
    
    #endregion

}
