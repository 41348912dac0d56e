/*
 * Represents a treatment sequence list and its text lines as two Entity Framework entity classes.
 * A TreatmentSequenceList reaches three collections through the RelationshipManager: sequence
 * details, list details and template details. Each TreatmentSequenceListDetail points back to its
 * list through the same relationship name, so a change on either side is seen from the other.
 * Scalar setters report changes around each write, and the factories fill only the non-nullable
 * columns, with name and text flagged as non-nullable to StructuralObject. Both classes add an
 * unmapped, serialized EntityStateTracker and ChangedReferences list, and the list class also
 * defines equality by its key.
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
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="TreatmentSequenceList")]
    [Serializable()]
    public class TreatmentSequenceList : EntityObject, IEntityStateTracking
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new TreatmentSequenceList object.
        /// </summary>
        /// <param name="tslid">Initial value of the tslid property.</param>
        /// <param name="tslName">Initial value of the tslName property.</param>
        /// <param name="tslInactive">Initial value of the tslInactive property.</param>
        public static TreatmentSequenceList CreateTreatmentSequenceList(int tslid, string tslName, byte tslInactive)
        {
            // tslName goes through its non-nullable setter, so the null rule on the name applies
            // as soon as the object is created.
            TreatmentSequenceList treatmentSequenceList = new TreatmentSequenceList();
            treatmentSequenceList.tslid = tslid;
            treatmentSequenceList.tslName = tslName;
            treatmentSequenceList.tslInactive = tslInactive;
            return treatmentSequenceList;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int tslid
        {
            get
            {
                return _tslid;
            }
            set
            {
                // The equality guard keeps a repeated assignment of the same tslid silent.
                if (_tslid != value)
                {
                    ReportPropertyChanging("tslid");
                    _tslid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("tslid");
                }
            }
        }
        private int _tslid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string tslName
        {
            get
            {
                return _tslName;
            }
            set
            {
                ReportPropertyChanging("tslName");
                // The false flag marks the name as non-nullable to StructuralObject, matching
                // IsNullable=false on the attribute.
                _tslName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("tslName");
            }
        }
        private string _tslName;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte tslInactive
        {
            get
            {
                return _tslInactive;
            }
            set
            {
                // tslInactive is a byte, not a bool, and any value from 0 to 255 is accepted here
                // without a check.
                ReportPropertyChanging("tslInactive");
                _tslInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("tslInactive");
            }
        }
        private byte _tslInactive;
        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceDetail_TreatmentSequenceList", "TreatmentSequenceDetail")]
        public EntityCollection<TreatmentSequenceDetail> TreatmentSequenceDetail
        {
            get
            {
                // Holds the sequence details whose TreatmentSequenceList reference points to this
                // list, through the same relationship that reference uses.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TreatmentSequenceDetail>("DorvolorMasterModel.FK_TreatmentSequenceDetail_TreatmentSequenceList", "TreatmentSequenceDetail");
            }
            set
            {
                // A null assignment is ignored, and a non-null collection is initialized into the
                // relationship manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TreatmentSequenceDetail>("DorvolorMasterModel.FK_TreatmentSequenceDetail_TreatmentSequenceList", "TreatmentSequenceDetail", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceListDetail_TreatmentSequenceList", "TreatmentSequenceListDetail")]
        public EntityCollection<TreatmentSequenceListDetail> TreatmentSequenceListDetail
        {
            get
            {
                // This is the other end of TreatmentSequenceListDetail.TreatmentSequenceList
                // below, and the relationship manager keeps the two in step.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TreatmentSequenceListDetail>("DorvolorMasterModel.FK_TreatmentSequenceListDetail_TreatmentSequenceList", "TreatmentSequenceListDetail");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TreatmentSequenceListDetail>("DorvolorMasterModel.FK_TreatmentSequenceListDetail_TreatmentSequenceList", "TreatmentSequenceListDetail", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceTemplateDetail_TreatmentSequenceList", "TreatmentSequenceTemplateDetail")]
        public EntityCollection<TreatmentSequenceTemplateDetail> TreatmentSequenceTemplateDetail
        {
            get
            {
                // Reached through FK_TreatmentSequenceTemplateDetail_TreatmentSequenceList. Adding
                // an item here relates that template detail to this list.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TreatmentSequenceTemplateDetail>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_TreatmentSequenceList", "TreatmentSequenceTemplateDetail");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TreatmentSequenceTemplateDetail>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_TreatmentSequenceList", "TreatmentSequenceTemplateDetail", value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Defaults to Unchanged and is kept apart from the EntityState the object context
        /// maintains.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;
        /// <summary>
        /// Raises only the property-change events, with no report to the change tracker, since this
        /// is not a mapped column.
        /// </summary>
        [DataMember]
        public EntityState EntityStateTracker { get { return _entityState; } set { OnPropertyChanging("EntityStateTracker"); _entityState = value; OnPropertyChanged("EntityStateTracker"); } }

        /// <summary>
        /// Stays null until a caller assigns a list.
        /// </summary>
        [DataMember]
        public List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }
    
        /// <summary>
        /// Equality rests on tslid alone: two lists with tslid 7 are equal even if their names or
        /// inactive flags differ. Anything that is not a TreatmentSequenceList is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The is test fails for null, so the cast on the next line always yields a non-null
            // list.
            if (!(obj is TreatmentSequenceList)) { return false; }
            return this.tslid == (obj as TreatmentSequenceList).tslid;
        }
        
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="TreatmentSequenceListDetail")]
    [Serializable()]
    public class TreatmentSequenceListDetail : EntityObject, IEntityStateTracking
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new TreatmentSequenceListDetail object.
        /// </summary>
        /// <param name="tsldid">Initial value of the tsldid property.</param>
        /// <param name="tsldText">Initial value of the tsldText property.</param>
        /// <param name="tsldOrder">Initial value of the tsldOrder property.</param>
        public static TreatmentSequenceListDetail CreateTreatmentSequenceListDetail(int tsldid, string tsldText, int tsldOrder)
        {
            // tsldText passes through its non-nullable setter here, so the text rule holds from
            // creation.
            TreatmentSequenceListDetail treatmentSequenceListDetail = new TreatmentSequenceListDetail();
            treatmentSequenceListDetail.tsldid = tsldid;
            treatmentSequenceListDetail.tsldText = tsldText;
            treatmentSequenceListDetail.tsldOrder = tsldOrder;
            return treatmentSequenceListDetail;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int tsldid
        {
            get
            {
                return _tsldid;
            }
            set
            {
                // Writing the same tsldid again raises no notifications.
                if (_tsldid != value)
                {
                    ReportPropertyChanging("tsldid");
                    _tsldid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("tsldid");
                }
            }
        }
        private int _tsldid;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string tsldText
        {
            get
            {
                return _tsldText;
            }
            set
            {
                ReportPropertyChanging("tsldText");
                // The false flag marks the text as non-nullable, matching the column attribute.
                _tsldText = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("tsldText");
            }
        }
        private string _tsldText;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int tsldOrder
        {
            get
            {
                return _tsldOrder;
            }
            set
            {
                // No range or per-list uniqueness check is made on the order value here.
                ReportPropertyChanging("tsldOrder");
                _tsldOrder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("tsldOrder");
            }
        }
        private int _tsldOrder;
        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceListDetail_TreatmentSequenceList", "TreatmentSequenceList")]
        public TreatmentSequenceList TreatmentSequenceList
        {
            get
            {
                // Returns the owning list, or null when none is related or it has not been loaded.
                // Setting the list also places this detail in that list's
                // TreatmentSequenceListDetail collection.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceList>("DorvolorMasterModel.FK_TreatmentSequenceListDetail_TreatmentSequenceList", "TreatmentSequenceList").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceList>("DorvolorMasterModel.FK_TreatmentSequenceListDetail_TreatmentSequenceList", "TreatmentSequenceList").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceList>("DorvolorMasterModel.FK_TreatmentSequenceListDetail_TreatmentSequenceList", "TreatmentSequenceList");
            }
            set
            {
                // Null is ignored so that the existing reference stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<TreatmentSequenceList>("DorvolorMasterModel.FK_TreatmentSequenceListDetail_TreatmentSequenceList", "TreatmentSequenceList", value);
                }
            }
        }
        #endregion
    
        /// <summary>
        /// Starts as Unchanged, independent of the context's own state.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;
        /// <summary>
        /// Notifies listeners without marking a mapped column as modified.
        /// </summary>
        [DataMember]
        public EntityState EntityStateTracker { get { return _entityState; } set { OnPropertyChanging("EntityStateTracker"); _entityState = value; OnPropertyChanged("EntityStateTracker"); } }

        /// <summary>
        /// Null on a new instance until assigned.
        /// </summary>
        [DataMember]
        public List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }
    }
    
    #endregion

}
