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
    
    
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="TxCols")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class TxCols : EntityObject, IEntityStateTracking
    {
        private static TxLists _blankTxLists;

        public static TxCols CreateTxCols(int tcid, int tcBackColor, int tcTextColor, byte tcBold, byte tcItalic, byte tcUnderlined, short tcFontSize, string tcFontStyle, double tcWidth, byte tcPlan, int tcType, byte tcRTF, byte tcSynched)
        {
            return new TxCols {
                tcid = tcid, 
                tcBackColor = tcBackColor, 
                tcTextColor = tcTextColor, 
                tcBold = tcBold, 
                tcItalic = tcItalic, 
                tcUnderlined = tcUnderlined, 
                tcFontSize = tcFontSize, 
                tcFontStyle = tcFontStyle, 
                tcWidth = tcWidth, 
                tcPlan = tcPlan, 
                tcType = tcType, 
                tcRTF = tcRTF, 
                tcSynched = tcSynched};
        }

        #region Primitive Properties

        private int _tcid;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int tcid
        {
            get
            {
                return _tcid;
            }
            set
            {
                if (_tcid != value)
                {
                    this.ReportPropertyChanging("tcid");
                    _tcid = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("tcid");
                }
            }
        }

        private int _tcBackColor;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int tcBackColor
        {
            get
            {
                return _tcBackColor;
            }
            set
            {
                this.ReportPropertyChanging("tcBackColor");
                _tcBackColor = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tcBackColor");
            }
        }

        private int _tcTextColor;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int tcTextColor
        {
            get
            {
                return _tcTextColor;
            }
            set
            {
                this.ReportPropertyChanging("tcTextColor");
                _tcTextColor = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tcTextColor");
            }
        }

        private byte _tcBold;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte tcBold
        {
            get
            {
                return _tcBold;
            }
            set
            {
                this.ReportPropertyChanging("tcBold");
                _tcBold = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tcBold");
            }
        }

        private byte _tcItalic;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public byte tcItalic
        {
            get
            {
                return _tcItalic;
            }
            set
            {
                this.ReportPropertyChanging("tcItalic");
                _tcItalic = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tcItalic");
            }
        }

        private byte _tcUnderlined;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte tcUnderlined
        {
            get
            {
                return _tcUnderlined;
            }
            set
            {
                this.ReportPropertyChanging("tcUnderlined");
                _tcUnderlined = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tcUnderlined");
            }
        }

        private short _tcFontSize;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public short tcFontSize
        {
            get
            {
                return _tcFontSize;
            }
            set
            {
                this.ReportPropertyChanging("tcFontSize");
                _tcFontSize = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tcFontSize");
            }
        }

        private string _tcFontStyle;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public string tcFontStyle
        {
            get
            {
                return _tcFontStyle;
            }
            set
            {
                this.ReportPropertyChanging("tcFontStyle");
                _tcFontStyle = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("tcFontStyle");
            }
        }

        private double _tcWidth;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double tcWidth
        {
            get
            {
                return _tcWidth;
            }
            set
            {
                this.ReportPropertyChanging("tcWidth");
                _tcWidth = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tcWidth");
            }
        }

        private byte _tcPlan;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public byte tcPlan
        {
            get
            {
                return _tcPlan;
            }
            set
            {
                this.ReportPropertyChanging("tcPlan");
                _tcPlan = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tcPlan");
            }
        }

        private string _tcText;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string tcText
        {
            get
            {
                return _tcText;
            }
            set
            {
                this.ReportPropertyChanging("tcText");
                _tcText = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("tcText");
            }
        }

        private int _tcType;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int tcType
        {
            get
            {
                return _tcType;
            }
            set
            {
                this.ReportPropertyChanging("tcType");
                _tcType = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tcType");
            }
        }

        private Nullable<int> _tcPosition;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> tcPosition
        {
            get
            {
                return _tcPosition;
            }
            set
            {
                this.ReportPropertyChanging("tcPosition");
                _tcPosition = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tcPosition");
            }
        }

        private byte _tcRTF;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte tcRTF
        {
            get
            {
                return _tcRTF;
            }
            set
            {
                this.ReportPropertyChanging("tcRTF");
                _tcRTF = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tcRTF");
            }
        }

        private byte _tcSynched;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte tcSynched
        {
            get
            {
                return _tcSynched;
            }
            set
            {
                this.ReportPropertyChanging("tcSynched");
                _tcSynched = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("tcSynched");
            }
        }
        #endregion

        #region Navigation Properties

        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TxCols_TxLists1", "TxLists")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMember()]
        public TxLists TxLists
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TxLists>("DorvolorMasterModel.FK_TxCols_TxLists1", "TxLists").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TxLists>("DorvolorMasterModel.FK_TxCols_TxLists1", "TxLists").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<TxLists> TxListsReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TxLists>("DorvolorMasterModel.FK_TxCols_TxLists1", "TxLists");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<TxLists>("DorvolorMasterModel.FK_TxCols_TxLists1", "TxLists", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TxCols_TxStyles", "TxStyles")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public TxStyles TxStyles
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TxStyles>("DorvolorMasterModel.FK_TxCols_TxStyles", "TxStyles").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TxStyles>("DorvolorMasterModel.FK_TxCols_TxStyles", "TxStyles").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<TxStyles> TxStylesReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TxStyles>("DorvolorMasterModel.FK_TxCols_TxStyles", "TxStyles");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<TxStyles>("DorvolorMasterModel.FK_TxCols_TxStyles", "TxStyles", value);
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
                _entityState = value;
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

        public TxLists TxListsWrapper
        {
            get
            {
                if (TxLists == null)
                {
                    if (_blankTxLists == null)
                    {
                        _blankTxLists = new TxLists();
                        _blankTxLists.tzName = Messages.None;
                        _blankTxLists.tzid = 0;
                    }
                    return _blankTxLists;
                }
                else
                {
                    return TxLists;
                }
            }
            set
            {
                EntityStateTracker = System.Data.EntityState.Modified;

                if (value == null || value.tzid == 0)
                {
                    TxLists = null;
                }
                else
                {
                    TxLists = value;
                }
            }
        }
        #endregion
    }
}
