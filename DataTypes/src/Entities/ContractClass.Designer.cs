using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Dorvolor.DataTypes.Entities
{
    public partial class ContractClass
    {
        private int _ccid;
        private string _ccDescr;
        private bool _ccInactive;

        public static ContractClass CreateContractClass(int ccid, string ccDescr, bool ccInactive)
        {
            return new ContractClass { ccid = ccid, ccDescr = ccDescr, ccInactive = ccInactive };
        }

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        public int ccid
        {
            get
            {
                return _ccid;
            }
            set
            {
                if (_ccid != value)
                {
                    this.ReportPropertyChanging("ccid");
                    _ccid = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ccid");
                }
            }
        }

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public string ccDescr
        {
            get
            {
                return _ccDescr;
            }
            set
            {
                this.ReportPropertyChanging("ccDescr");
                _ccDescr = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("ccDescr");
            }
        }

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public bool ccInactive
        {
            get
            {
                return _ccInactive;
            }
            set
            {
                this.ReportPropertyChanging("ccInactive");
                _ccInactive = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ccInactive");
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_ContractTemplate_ContractClass", "ContractTemplate")]
        public EntityCollection<ContractTemplate> ContractTemplate
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContractTemplate>("DorvolorMasterModel.FK_ContractTemplate_ContractClass", "ContractTemplate");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContractTemplate>("DorvolorMasterModel.FK_ContractTemplate_ContractClass", "ContractTemplate", value);
                }
            }
        }
    }
}
