/*
 * Maps one ContractTemplateDetail row of the DorvolorMasterModel onto an Entity Framework
 * EntityObject. It holds numeric, text and Guid scalars plus a single reference back to its owning
 * ContractTemplate. Each scalar setter follows the same sequence: partial Changing hook,
 * ReportPropertyChanging, store through StructuralObject.SetValidValue, ReportPropertyChanged,
 * partial Changed hook. This keeps EF's tracker and property-change listeners in step. The
 * ContractTemplate reference shares its association with ContractTemplate.ContractTemplateDetails,
 * so EF keeps both ends consistent when either side changes. EntityStateTracker and
 * ChangedReferences are extra DataContract members carried with the entity when it is serialized.
 */
using System;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// EF4 Entity
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="ContractTemplateDetail")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ContractTemplateDetail : EntityObject, IEntityStateTracking
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ContractTemplateDetail object.
        /// </summary>
        /// <param name="ctdid">Initial value of the ctdid property.</param>
        /// <param name="ctdTFTid">Initial value of the ctdTFTid property.</param>
        /// <param name="ctdAmount">Initial value of the ctdAmount property.</param>
        /// <param name="ctdPercent">Initial value of the ctdPercent property.</param>
        /// <param name="ctdIsPercent">Initial value of the ctdIsPercent property.</param>
        /// <param name="ctdDayOfMonth">Initial value of the ctdDayOfMonth property.</param>
        /// <param name="ctdMonthOffset">Initial value of the ctdMonthOffset property.</param>
        /// <param name="ctdPriority">Initial value of the ctdPriority property.</param>
        /// <param name="ctdPaymentInterval">Initial value of the ctdPaymentInterval property.</param>
        public static ContractTemplateDetail CreateContractTemplateDetail(int ctdid, int ctdTFTid, decimal ctdAmount, double ctdPercent, int ctdIsPercent, int ctdDayOfMonth, int ctdMonthOffset, int ctdPriority, int ctdPaymentInterval)
        {
            // Takes every non-nullable scalar; ctdTRAid, ctdDescr, ctdGroupId and the
            // ContractTemplate reference are left null. Values go through the setters, so each one
            // raises its hooks and change events on the new, still-detached object.
            ContractTemplateDetail contracttemplatedetail = new ContractTemplateDetail();
            contracttemplatedetail.ctdid = ctdid;
            contracttemplatedetail.ctdTFTid = ctdTFTid;
            contracttemplatedetail.ctdAmount = ctdAmount;
            contracttemplatedetail.ctdPercent = ctdPercent;
            contracttemplatedetail.ctdIsPercent = ctdIsPercent;
            contracttemplatedetail.ctdDayOfMonth = ctdDayOfMonth;
            contracttemplatedetail.ctdMonthOffset = ctdMonthOffset;
            contracttemplatedetail.ctdPriority = ctdPriority;
            contracttemplatedetail.ctdPaymentInterval = ctdPaymentInterval;
            return contracttemplatedetail;
        }

        #endregion

        /// <summary>
        /// Every instance starts as Unchanged. It is written only through the EntityStateTracker
        /// setter and is unrelated to EF's own EntityState.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;

        #region Primitive Properties
    
        /// <summary>
        /// Entity key; EF uses this value as the object's identity once it is attached.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int ctdid
        {
            get
            {
                return _ctdid;
            }
            set
            {
                // Equal values return early, so re-setting the current key does nothing at all;
                // every other setter in this class always reports a change, even for an equal
                // value.
                if (_ctdid != value)
                {
                    OnctdidChanging(value);
                    ReportPropertyChanging("ctdid");
                    _ctdid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ctdid");
                    OnctdidChanged();
                }
            }
        }
        private int _ctdid;
        partial void OnctdidChanging(int value);
        partial void OnctdidChanged();

    
        /// <summary>
        /// Required int with no range check: zero or negative values are stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int ctdTFTid
        {
            get
            {
                return _ctdTFTid;
            }
            set
            {
                OnctdTFTidChanging(value);
                ReportPropertyChanging("ctdTFTid");
                _ctdTFTid = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctdTFTid");
                OnctdTFTidChanged();
            }
        }
        private int _ctdTFTid;
        partial void OnctdTFTidChanging(int value);
        partial void OnctdTFTidChanged();

    
        /// <summary>
        /// Nullable; null is kept as null and is the value after the factory runs.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> ctdTRAid
        {
            get
            {
                return _ctdTRAid;
            }
            set
            {
                OnctdTRAidChanging(value);
                ReportPropertyChanging("ctdTRAid");
                _ctdTRAid = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctdTRAid");
                OnctdTRAidChanged();
            }
        }
        private Nullable<int> _ctdTRAid;
        partial void OnctdTRAidChanging(Nullable<int> value);
        partial void OnctdTRAidChanged();

    
        /// <summary>
        /// Optional text; unlike ContractTemplate.ctmDescr, null is accepted here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string ctdDescr
        {
            get
            {
                return _ctdDescr;
            }
            set
            {
                OnctdDescrChanging(value);
                ReportPropertyChanging("ctdDescr");
                // The true argument lets null through without a ConstraintException, matching
                // IsNullable=true on the attribute.
                _ctdDescr = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctdDescr");
                OnctdDescrChanged();
            }
        }
        private string _ctdDescr;
        partial void OnctdDescrChanging(string value);
        partial void OnctdDescrChanged();

    
        /// <summary>
        /// The decimal amount and the double ctdPercent are stored independently. Neither setter
        /// looks at ctdIsPercent or the other value, so both can be non-zero at the same time.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public decimal ctdAmount
        {
            get
            {
                return _ctdAmount;
            }
            set
            {
                OnctdAmountChanging(value);
                ReportPropertyChanging("ctdAmount");
                _ctdAmount = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctdAmount");
                OnctdAmountChanged();
            }
        }
        private decimal _ctdAmount;
        partial void OnctdAmountChanging(decimal value);
        partial void OnctdAmountChanged();

    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public double ctdPercent
        {
            get
            {
                return _ctdPercent;
            }
            set
            {
                OnctdPercentChanging(value);
                ReportPropertyChanging("ctdPercent");
                _ctdPercent = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctdPercent");
                OnctdPercentChanged();
            }
        }
        private double _ctdPercent;
        partial void OnctdPercentChanging(double value);
        partial void OnctdPercentChanged();

    
        /// <summary>
        /// Plain int rather than bool; the setter accepts any int, and nothing here limits it to
        /// particular values.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int ctdIsPercent
        {
            get
            {
                return _ctdIsPercent;
            }
            set
            {
                OnctdIsPercentChanging(value);
                ReportPropertyChanging("ctdIsPercent");
                _ctdIsPercent = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctdIsPercent");
                OnctdIsPercentChanged();
            }
        }
        private int _ctdIsPercent;
        partial void OnctdIsPercentChanging(int value);
        partial void OnctdIsPercentChanged();

    
        /// <summary>
        /// Stored without validation: values outside 1..31, such as 0 or 40, are accepted by this
        /// setter.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int ctdDayOfMonth
        {
            get
            {
                return _ctdDayOfMonth;
            }
            set
            {
                OnctdDayOfMonthChanging(value);
                ReportPropertyChanging("ctdDayOfMonth");
                _ctdDayOfMonth = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctdDayOfMonth");
                OnctdDayOfMonthChanged();
            }
        }
        private int _ctdDayOfMonth;
        partial void OnctdDayOfMonthChanging(int value);
        partial void OnctdDayOfMonthChanged();

    
        /// <summary>
        /// Any int, including negative values, is accepted and stored unchanged.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int ctdMonthOffset
        {
            get
            {
                return _ctdMonthOffset;
            }
            set
            {
                OnctdMonthOffsetChanging(value);
                ReportPropertyChanging("ctdMonthOffset");
                _ctdMonthOffset = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctdMonthOffset");
                OnctdMonthOffsetChanged();
            }
        }
        private int _ctdMonthOffset;
        partial void OnctdMonthOffsetChanging(int value);
        partial void OnctdMonthOffsetChanged();

    
        /// <summary>
        /// No ordering or uniqueness among sibling details is enforced here; two details of one
        /// template can hold the same value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int ctdPriority
        {
            get
            {
                return _ctdPriority;
            }
            set
            {
                OnctdPriorityChanging(value);
                ReportPropertyChanging("ctdPriority");
                _ctdPriority = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctdPriority");
                OnctdPriorityChanged();
            }
        }
        private int _ctdPriority;
        partial void OnctdPriorityChanging(int value);
        partial void OnctdPriorityChanged();

    
        /// <summary>
        /// Stored as given; zero and negative values are not rejected.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int ctdPaymentInterval
        {
            get
            {
                return _ctdPaymentInterval;
            }
            set
            {
                OnctdPaymentIntervalChanging(value);
                ReportPropertyChanging("ctdPaymentInterval");
                _ctdPaymentInterval = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctdPaymentInterval");
                OnctdPaymentIntervalChanged();
            }
        }
        private int _ctdPaymentInterval;
        partial void OnctdPaymentIntervalChanging(int value);
        partial void OnctdPaymentIntervalChanged();

    
        /// <summary>
        /// Nullable Guid; it defaults to null and nothing in this class generates one, so a value
        /// appears only when a caller assigns it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Guid> ctdGroupId
        {
            get
            {
                return _ctdGroupId;
            }
            set
            {
                OnctdGroupIdChanging(value);
                ReportPropertyChanging("ctdGroupId");
                _ctdGroupId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctdGroupId");
                OnctdGroupIdChanged();
            }
        }
        private Nullable<global::System.Guid> _ctdGroupId;
        partial void OnctdGroupIdChanging(Nullable<global::System.Guid> value);
        partial void OnctdGroupIdChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_ContractTemplateDetails_ContractTemplate", "ContractTemplate")]
        public ContractTemplate ContractTemplate
        {
            get
            {
                // Null when this detail is not linked to a ContractTemplate. Assigning it moves
                // this detail into the new template's ContractTemplateDetails collection through
                // EF relationship fixup, and null removes it from the old one.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContractTemplate>("DorvolorMasterModel.FK_ContractTemplateDetails_ContractTemplate", "ContractTemplate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContractTemplate>("DorvolorMasterModel.FK_ContractTemplateDetails_ContractTemplate", "ContractTemplate").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [Browsable(false)]
        public EntityReference<ContractTemplate> ContractTemplateReference
        {
            get
            {
                // Returns the same EntityReference object that ContractTemplate reads Value from,
                // so callers can work with the reference itself.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContractTemplate>("DorvolorMasterModel.FK_ContractTemplateDetails_ContractTemplate", "ContractTemplate");
            }
            set
            {
                // A null assignment is ignored; set ContractTemplate to null to detach the detail
                // from its template.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContractTemplate>("DorvolorMasterModel.FK_ContractTemplateDetails_ContractTemplate", "ContractTemplate", value);
                }
            }
        }

        #endregion

        #region IEntityStateTracking Members


        [DataMember]
        public EntityState EntityStateTracker
        {
            get
            {
                return _entityState;
            }
            set
            {
                // OnPropertyChanging and OnPropertyChanged only raise notification events; unlike
                // ReportPropertyChanging, they do not inform EF's change tracker, so this value
                // never marks the entity Modified.
                OnPropertyChanging("EntityStateTracker");
                _entityState = value;
                OnPropertyChanged("EntityStateTracker");
            }
        }

        /// <summary>
        /// Auto-property that starts as null; a caller must create the list before adding entries.
        /// </summary>
        [DataMember]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set; }
        
        #endregion

    }
}
