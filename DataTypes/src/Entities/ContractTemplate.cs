/*
 * Maps one ContractTemplate row of the DorvolorMasterModel onto an Entity Framework EntityObject.
 * It holds scalar columns, a link to one ContractClass, a link to one LateFee and a collection of
 * ContractTemplateDetail rows. Each scalar setter calls a partial Changing hook, reports the
 * change to EF's tracker, stores the value, reports again and then calls the Changed hook, so EF
 * and property-change listeners see every write in that order. A hand-written region adds a bool
 * view of the byte inactive flag and wrapper properties that swap a null relation for a
 * placeholder object and back. EntityStateTracker and ChangedReferences are extra DataContract
 * members that travel with the entity when it is serialized.
 */
using System;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// EF4 Entity
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="ContractTemplate")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ContractTemplate : EntityObject, IEntityStateTracking
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ContractTemplate object.
        /// </summary>
        /// <param name="ctmid">Initial value of the ctmid property.</param>
        /// <param name="ctmOpIdEntry">Initial value of the ctmOpIdEntry property.</param>
        /// <param name="ctmOpEntryDate">Initial value of the ctmOpEntryDate property.</param>
        /// <param name="ctmDescr">Initial value of the ctmDescr property.</param>
        /// <param name="ctmInactive">Initial value of the ctmInactive property.</param>
        public static ContractTemplate CreateContractTemplate(int ctmid, int ctmOpIdEntry, global::System.DateTimeOffset ctmOpEntryDate, string ctmDescr, byte ctmInactive)
        {
            // Sets only the non-nullable scalars; ctmOpidChange, ctmOpChangeDate and every
            // relation stay null or empty. Values go through the property setters, so a null
            // ctmDescr makes StructuralObject.SetValidValue throw here, while the object is being
            // built.
            ContractTemplate contracttemplate = new ContractTemplate();
            contracttemplate.ctmid = ctmid;
            contracttemplate.ctmOpIdEntry = ctmOpIdEntry;
            contracttemplate.ctmOpEntryDate = ctmOpEntryDate;
            contracttemplate.ctmDescr = ctmDescr;
            contracttemplate.ctmInactive = ctmInactive;
            return contracttemplate;
        }

        #endregion

	 /// <summary>
	 /// Every new instance starts as Unchanged. The value is independent of EF's own EntityState
	 /// and is written by the EntityStateTracker setter.
	 /// </summary>
	 private EntityState _entityState = EntityState.Unchanged;
        #region Primitive Properties
    
        /// <summary>
        /// Entity key: EntityKeyProperty=true makes EF use this value as the identity of the object
        /// once it is attached to a context.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int ctmid
        {
            get
            {
                return _ctmid;
            }
            set
            {
                // Returns early when the value is unchanged, so writing 5 over 5 raises no hooks
                // or events and never reaches the change tracker; the non-key setters below have
                // no such check.
                if (_ctmid != value)
                {
                    OnctmidChanging(value);
                    ReportPropertyChanging("ctmid");
                    _ctmid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ctmid");
                    OnctmidChanged();
                }
            }
        }
        private int _ctmid;
        /// <summary>
        /// Partial hooks: if no other part of the class implements them, the compiler removes the
        /// calls, so they cost nothing.
        /// </summary>
        partial void OnctmidChanging(int value);
        partial void OnctmidChanged();

    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int ctmOpIdEntry
        {
            get
            {
                return _ctmOpIdEntry;
            }
            set
            {
                // Runs on every assignment, even when the value is the same, so writing 7 over 7
                // still reports a property change to EF and to listeners.
                OnctmOpIdEntryChanging(value);
                ReportPropertyChanging("ctmOpIdEntry");
                _ctmOpIdEntry = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctmOpIdEntry");
                OnctmOpIdEntryChanged();
            }
        }
        private int _ctmOpIdEntry;
        partial void OnctmOpIdEntryChanging(int value);
        partial void OnctmOpIdEntryChanged();

    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTimeOffset ctmOpEntryDate
        {
            get
            {
                return _ctmOpEntryDate;
            }
            set
            {
                OnctmOpEntryDateChanging(value);
                ReportPropertyChanging("ctmOpEntryDate");
                _ctmOpEntryDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctmOpEntryDate");
                OnctmOpEntryDateChanged();
            }
        }
        private global::System.DateTimeOffset _ctmOpEntryDate;
        partial void OnctmOpEntryDateChanging(global::System.DateTimeOffset value);
        partial void OnctmOpEntryDateChanged();

    
        /// <summary>
        /// Nullable, like ctmOpChangeDate below; the factory does not take either, so both stay
        /// null until assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> ctmOpidChange
        {
            get
            {
                return _ctmOpidChange;
            }
            set
            {
                OnctmOpidChangeChanging(value);
                ReportPropertyChanging("ctmOpidChange");
                _ctmOpidChange = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctmOpidChange");
                OnctmOpidChangeChanged();
            }
        }
        private Nullable<int> _ctmOpidChange;
        partial void OnctmOpidChangeChanging(Nullable<int> value);
        partial void OnctmOpidChangeChanged();

    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTimeOffset> ctmOpChangeDate
        {
            get
            {
                return _ctmOpChangeDate;
            }
            set
            {
                OnctmOpChangeDateChanging(value);
                ReportPropertyChanging("ctmOpChangeDate");
                _ctmOpChangeDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctmOpChangeDate");
                OnctmOpChangeDateChanged();
            }
        }
        private Nullable<global::System.DateTimeOffset> _ctmOpChangeDate;
        partial void OnctmOpChangeDateChanging(Nullable<global::System.DateTimeOffset> value);
        partial void OnctmOpChangeDateChanged();

    
        /// <summary>
        /// IsNullable=false is enforced in the setter itself by the SetValidValue(value, false)
        /// call below.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string ctmDescr
        {
            get
            {
                return _ctmDescr;
            }
            set
            {
                OnctmDescrChanging(value);
                ReportPropertyChanging("ctmDescr");
                // The false argument rejects null: assigning null throws a ConstraintException
                // after ReportPropertyChanging has run but before the field is written, so the old
                // text is kept.
                _ctmDescr = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctmDescr");
                OnctmDescrChanged();
            }
        }
        private string _ctmDescr;
        partial void OnctmDescrChanging(string value);
        partial void OnctmDescrChanged();

    
        /// <summary>
        /// Stored as a byte; IsInactive reads it as true only when it equals exactly 1.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public byte ctmInactive
        {
            get
            {
                return _ctmInactive;
            }
            set
            {
                OnctmInactiveChanging(value);
                ReportPropertyChanging("ctmInactive");
                _ctmInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctmInactive");
                OnctmInactiveChanged();
            }
        }
        private byte _ctmInactive;
        partial void OnctmInactiveChanging(byte value);
        partial void OnctmInactiveChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_ContractTemplate_ContractClass", "ContractClass")]
        public ContractClass ContractClass
        {
            get
            {
                // Reads the single related ContractClass through the relationship manager; Value
                // is null when the reference holds no ContractClass, which is the case
                // ContractClassWrapper covers.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContractClass>("DorvolorMasterModel.FK_ContractTemplate_ContractClass", "ContractClass").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContractClass>("DorvolorMasterModel.FK_ContractTemplate_ContractClass", "ContractClass").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [Browsable(false)]
        public EntityReference<ContractClass> ContractClassReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContractClass>("DorvolorMasterModel.FK_ContractTemplate_ContractClass", "ContractClass");
            }
            set
            {
                // A null assignment is ignored rather than clearing the reference; to remove the
                // relation, set ContractClass to null instead.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContractClass>("DorvolorMasterModel.FK_ContractTemplate_ContractClass", "ContractClass", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_ContractTemplate_LateFee", "LateFee")]
        public LateFee LateFee
        {
            get
            {
                // Same pattern as ContractClass: null when no LateFee is held by the reference,
                // and LateFeeWrapper turns that null into a placeholder.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LateFee>("DorvolorMasterModel.FK_ContractTemplate_LateFee", "LateFee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LateFee>("DorvolorMasterModel.FK_ContractTemplate_LateFee", "LateFee").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [Browsable(false)]
        public EntityReference<LateFee> LateFeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LateFee>("DorvolorMasterModel.FK_ContractTemplate_LateFee", "LateFee");
            }
            set
            {
                // Null is ignored here as well; clearing the LateFee relation is done by setting
                // LateFee to null.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LateFee>("DorvolorMasterModel.FK_ContractTemplate_LateFee", "LateFee", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_ContractTemplateDetails_ContractTemplate", "ContractTemplateDetails")]
        public EntityCollection<ContractTemplateDetail> ContractTemplateDetails
        {
            get
            {
                // Returns the live collection. Because ContractTemplateDetail.ContractTemplate
                // uses the same FK_ContractTemplateDetails_ContractTemplate association, adding or
                // removing a detail here also updates that detail's ContractTemplate reference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContractTemplateDetail>("DorvolorMasterModel.FK_ContractTemplateDetails_ContractTemplate", "ContractTemplateDetails");
            }
            set
            {
                // Null is ignored, so the existing collection is never replaced by null.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContractTemplateDetail>("DorvolorMasterModel.FK_ContractTemplateDetails_ContractTemplate", "ContractTemplateDetails", value);
                }
            }
        }

        #endregion

        #region  Data element Functions

        /// <summary>
        /// The getter never returns null despite the bool? type. For example, ctmInactive 1 gives
        /// true, while 0 or 2 gives false.
        /// </summary>
        public bool? IsInactive
        {
            get { return (ctmInactive == 1); }
            set
            {
                OnPropertyChanging("IsInactive");
                // Null is treated as false and stored as 0, and true stores 1. Because this goes
                // through the ctmInactive setter, EF also sees a ctmInactive change, while the
                // surrounding events tell bindings that IsInactive changed.
                this.ctmInactive = (value ?? false) ? (byte)1 : (byte)0;
                OnPropertyChanged("IsInactive");
            }
        }

        /// <summary>
        /// Convenience property for handling NULL ContractClass presentation.
        /// </summary>
        public ContractClass ContractClassWrapper
        {
            get
            {
                // Never returns null: when no ContractClass is related, the shared
                // ContractClass.NoContractClass object is returned in its place.
                if (ContractClass != null)
                    return ContractClass;
                else
                    return Entities.ContractClass.NoContractClass;
            }
            set
            {
                // Events are raised for both names because changing one changes what the other
                // returns. The Changing events come first, and the Changed events follow in
                // reverse order.
                OnPropertyChanging("ContractClassWrapper");
                OnPropertyChanging("ContractClass");
                // Null, or any ContractClass whose ccid is 0, clears the relation instead of being
                // linked; any other value becomes the related ContractClass as given.
                ContractClass = value == null || value.ccid == 0 ? null : value;

                OnPropertyChanged("ContractClass");
                OnPropertyChanged("ContractClassWrapper");
            }
        }
        /// <summary>
        /// Convenience property for handling NULL LateFee presentation.
        /// </summary>
        public LateFee LateFeeWrapper
        {
            get
            {
                // Returns LateFee.NoLateFee in place of null, so callers reading this wrapper
                // always get an object.
                if (LateFee != null)
                    return LateFee;
                else
                    return Entities.LateFee.NoLateFee;
            }
            set
            {
                OnPropertyChanging("LateFeeWrapper");
                OnPropertyChanging("LateFee");
                // Same rule as ContractClassWrapper, keyed on lfid: null or an lfid of 0 clears
                // the LateFee relation, and anything else is linked.
                LateFee = value == null || value.lfid == 0 ? null : value;

                OnPropertyChanged("LateFee");
                OnPropertyChanged("LateFeeWrapper");
            }
        }

        #endregion 

        #region IEntityStateTracking Members

        /// <summary>
        /// Serialized with the entity. The setter raises only OnPropertyChanging and
        /// OnPropertyChanged, which notify listeners but, unlike ReportPropertyChanged, do not
        /// report to EF's tracker, so changing it does not mark the entity Modified.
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
                OnPropertyChanging("EntityStateTracker");
                _entityState = value;
                OnPropertyChanged("EntityStateTracker");
            }
        }

        /// <summary>
        /// Auto-property with no initializer: it is null until a caller assigns a list.
        /// </summary>
        [DataMember]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set; }
        
        #endregion
    }
}
