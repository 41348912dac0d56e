namespace Dorvolor.DataTypes.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="TreatmentSequenceTemplateDetail")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class TreatmentSequenceTemplateDetail : EntityObject, IEntityStateTracking
    {
        private static TreatmentSequenceList _blankTreatmentSequenceList;

        public static TreatmentSequenceTemplateDetail CreateTreatmentSequenceTemplateDetail(int tstdid, int tstdDaysOffset, int tstdOrder)
        {
            return new TreatmentSequenceTemplateDetail {
                tstdid = tstdid, 
                tstdDaysOffset = tstdDaysOffset,
                tstdOrder = tstdOrder};
        }

        #region Primitive Properties

        private int _tstdid;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public int tstdid
        {
            get
            {
                return _tstdid;
            }
            set
            {
                if (_tstdid != value)
                {
                    this.ReportPropertyChanging("tstdid");
                    _tstdid = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("tstdid");
                }
            }
        }

        private int _tstdDaysOffset;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int tstdDaysOffset
        {
            get
            {
                return _tstdDaysOffset;
            }
            set
            {
                this.ReportPropertyChanging("tstdDaysOffset");
                _tstdDaysOffset = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tstdDaysOffset");
            }
        }

        private int _tstdOrder;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int tstdOrder
        {
            get
            {
                return _tstdOrder;
            }
            set
            {
                this.ReportPropertyChanging("tstdOrder");
                _tstdOrder = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tstdOrder");
            }
        }

        private string _tstdDescr;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string tstdDescr
        {
            get
            {
                return _tstdDescr;
            }
            set
            {
                this.ReportPropertyChanging("tstdDescr");
                _tstdDescr = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("tstdDescr");
            }
        }

        #endregion
        #region Navigation Properties

        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceTemplateDetail_Procedures", "Procedures")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMember()]
        public Procedure Procedures
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Procedure>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_Procedures", "Procedures").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Procedure>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_Procedures", "Procedures").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Procedure> ProceduresReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Procedure>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_Procedures", "Procedures");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Procedure>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_Procedures", "Procedures", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceTemplateDetail_TreatmentSequenceList", "TreatmentSequenceList")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMember()]
        public TreatmentSequenceList TreatmentSequenceList
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceList>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_TreatmentSequenceList", "TreatmentSequenceList").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceList>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_TreatmentSequenceList", "TreatmentSequenceList").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<TreatmentSequenceList> TreatmentSequenceListReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceList>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_TreatmentSequenceList", "TreatmentSequenceList");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<TreatmentSequenceList>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_TreatmentSequenceList", "TreatmentSequenceList", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceTemplateDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplate")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMember()]
        public TreatmentSequenceTemplate TreatmentSequenceTemplate
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceTemplate>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceTemplate>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplate").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<TreatmentSequenceTemplate> TreatmentSequenceTemplateReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentSequenceTemplate>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<TreatmentSequenceTemplate>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplate", value);
                }
            }
        }
        #endregion 

        #region IEntityStateTracking Members

        private System.Data.EntityState _entityState = System.Data.EntityState.Unchanged;

        [DataMember]
        public EntityState EntityStateTracker
        {
            get
            {
                return _entityState;
            }
            set
            {
                this.OnPropertyChanging("EntityStateTracker");
                _entityState = value;
                this.OnPropertyChanged("EntityStateTracker");
            }
        }

        [DataMember]
        public List<Helpers.ChangedEntityReferenceHelper> ChangedReferences
        {
            get;
            set;
        }

        #endregion IEntityStateTracking Members

        #region Custom functions

        public TreatmentSequenceList TreatmentSequenceListWrapper
        {
            get
            {
                if (TreatmentSequenceList == null)
                {
                    if (_blankTreatmentSequenceList == null)
                    {
                        _blankTreatmentSequenceList = new TreatmentSequenceList();
                        _blankTreatmentSequenceList.tslName = Messages.None;
                        _blankTreatmentSequenceList.tslid = 0;
                    }
                    return _blankTreatmentSequenceList;
                }
                else
                {
                    return TreatmentSequenceList;
                }
            }
            set
            {
                EntityStateTracker = System.Data.EntityState.Modified;

                if (value == null || value.tslid == 0)
                {
                    TreatmentSequenceList = null;
                }
                else
                {
                    TreatmentSequenceList = value;
                }
            }
        }
        #endregion
    }
}
