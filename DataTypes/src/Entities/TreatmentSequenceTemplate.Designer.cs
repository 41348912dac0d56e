namespace Dorvolor.DataTypes.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="TreatmentSequenceTemplate")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class TreatmentSequenceTemplate : EntityObject, IEntityStateTracking
    {
        public static TreatmentSequenceTemplate CreateTreatmentSequenceTemplate(int tstid, string tstName, byte tstInactive)
        {
            return new TreatmentSequenceTemplate {
                tstid = tstid, 
                tstName = tstName,
                tstInactive = tstInactive};
        }

        private int _tstid;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public int tstid
        {
            get
            {
                return _tstid;
            }
            set
            {
                if (_tstid != value)
                {
                    this.ReportPropertyChanging("tstid");
                    _tstid = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("tstid");
                }
            }
        }

        private string _tstName;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string tstName
        {
            get
            {
                return _tstName;
            }
            set
            {
                this.ReportPropertyChanging("tstName");
                _tstName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("tstName");
            }
        }

        private byte _tstInactive;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public byte tstInactive
        {
            get
            {
                return _tstInactive;
            }
            set
            {
                this.ReportPropertyChanging("tstInactive");
                _tstInactive = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tstInactive");
            }
        }

    	[EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentPlanDetail_TreatmentSequenceTemplate", "TreatmentPlanDetail")]
    	[XmlIgnoreAttribute()]
    	[SoapIgnoreAttribute()]
    	[DataMember()]
    	public EntityCollection<TreatmentPlanDetail> TreatmentPlanDetail
    	{
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TreatmentPlanDetail>("DorvolorMasterModel.FK_TreatmentPlanDetail_TreatmentSequenceTemplate", "TreatmentPlanDetail");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TreatmentPlanDetail>("DorvolorMasterModel.FK_TreatmentPlanDetail_TreatmentSequenceTemplate", "TreatmentPlanDetail", value);
                }
            }
    	}

        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceTemplateDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplateDetail")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMember()]
        public EntityCollection<TreatmentSequenceTemplateDetail> TreatmentSequenceTemplateDetail
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TreatmentSequenceTemplateDetail>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplateDetail");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TreatmentSequenceTemplateDetail>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_TreatmentSequenceTemplate", "TreatmentSequenceTemplateDetail", value);
                }
            }
        }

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
    }
}
