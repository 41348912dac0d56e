/*
 * Maps a late fee row of the DorvolorMasterModel to an Entity Framework entity. The row holds a
 * day count, a dollar amount, a percentage, minimum and floor amounts, an inactive flag, a
 * required description and flags for dollar-based and percent-based fees, plus the
 * ContractTemplate entities that reference it. Setters report each change to the tracker, and
 * lfDescr rejects null. A lazily created shared NoLateFee instance has key 0 and the None message
 * as its description. Equals compares by lfid alone, so that instance matches any LateFee whose
 * key is 0, and serializable state-tracking members carry change information set by code.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Helpers = Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="LateFee")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class LateFee : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new LateFee object.
        /// </summary>
        /// <param name="lfid">Initial value of the lfid property.</param>
        /// <param name="lfNumDays">Initial value of the lfNumDays property.</param>
        /// <param name="lfDollar">Initial value of the lfDollar property.</param>
        /// <param name="lfPercent">Initial value of the lfPercent property.</param>
        /// <param name="lfMinimum">Initial value of the lfMinimum property.</param>
        /// <param name="lfFloor">Initial value of the lfFloor property.</param>
        /// <param name="lfInactive">Initial value of the lfInactive property.</param>
        /// <param name="lfDescr">Initial value of the lfDescr property.</param>
        /// <param name="lfIsDollarBased">Initial value of the lfIsDollarBased property.</param>
        /// <param name="lfIsPercentBased">Initial value of the lfIsPercentBased property.</param>
        public static LateFee CreateLateFee(global::System.Int32 lfid, global::System.Int16 lfNumDays, global::System.Decimal lfDollar, global::System.Double lfPercent, global::System.Decimal lfMinimum, global::System.Decimal lfFloor, global::System.Boolean lfInactive, global::System.String lfDescr, global::System.Boolean lfIsDollarBased, global::System.Boolean lfIsPercentBased)
        {
            // Every argument goes through its setter; because lfDescr is set with
            // SetValidValue(value, false), passing null for the description throws and no LateFee
            // is returned.
            LateFee lateFee = new LateFee();
            lateFee.lfid = lfid;
            lateFee.lfNumDays = lfNumDays;
            lateFee.lfDollar = lfDollar;
            lateFee.lfPercent = lfPercent;
            lateFee.lfMinimum = lfMinimum;
            lateFee.lfFloor = lfFloor;
            lateFee.lfInactive = lfInactive;
            lateFee.lfDescr = lfDescr;
            lateFee.lfIsDollarBased = lfIsDollarBased;
            lateFee.lfIsPercentBased = lfIsPercentBased;
            return lateFee;
        }

        #endregion 

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 lfid
        {
            get
            {
                return _lfid;
            }
            set
            {
                // Skips notification when the current key is assigned again, so assigning the same
                // lfid raises no change on the key.
                if (_lfid != value)
                {
                    ReportPropertyChanging("lfid");
                    _lfid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("lfid");
                }
            }
        }
        private global::System.Int32 _lfid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 lfNumDays
        {
            get
            {
                return _lfNumDays;
            }
            // Int16, so the day count is limited to -32768 to 32767, and no check here rejects
            // zero or negative values.
            set
            {
                ReportPropertyChanging("lfNumDays");
                _lfNumDays = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("lfNumDays");
            }
        }
        private global::System.Int16 _lfNumDays;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal lfDollar
        {
            get
            {
                return _lfDollar;
            }
            // Kept as decimal while lfPercent is a double; nothing in this class ties either
            // amount to the lfIsDollarBased or lfIsPercentBased flags.
            set
            {
                ReportPropertyChanging("lfDollar");
                _lfDollar = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("lfDollar");
            }
        }
        private global::System.Decimal _lfDollar;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double lfPercent
        {
            get
            {
                return _lfPercent;
            }
            // Stored as a double with no range check, so nothing here limits it to 0 to 100 or to
            // 0 to 1.
            set
            {
                ReportPropertyChanging("lfPercent");
                _lfPercent = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("lfPercent");
            }
        }
        private global::System.Double _lfPercent;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal lfMinimum
        {
            get
            {
                return _lfMinimum;
            }
            // Minimum and floor are set independently; this class does not check their relative
            // order or sign.
            set
            {
                ReportPropertyChanging("lfMinimum");
                _lfMinimum = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("lfMinimum");
            }
        }
        private global::System.Decimal _lfMinimum;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal lfFloor
        {
            get
            {
                return _lfFloor;
            }
            set
            {
                ReportPropertyChanging("lfFloor");
                _lfFloor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("lfFloor");
            }
        }
        private global::System.Decimal _lfFloor;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean lfInactive
        {
            get
            {
                return _lfInactive;
            }
            set
            {
                ReportPropertyChanging("lfInactive");
                _lfInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("lfInactive");
            }
        }
        private global::System.Boolean _lfInactive;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String lfDescr
        {
            get
            {
                return _lfDescr;
            }
            // The false argument makes SetValidValue throw on null, matching IsNullable=false,
            // while an empty string is accepted.
            set
            {
                ReportPropertyChanging("lfDescr");
                _lfDescr = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("lfDescr");
            }
        }
        private global::System.String _lfDescr;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean lfIsDollarBased
        {
            get
            {
                return _lfIsDollarBased;
            }
            // The dollar-based and percent-based flags are independent, so both true or both false
            // can be stored.
            set
            {
                ReportPropertyChanging("lfIsDollarBased");
                _lfIsDollarBased = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("lfIsDollarBased");
            }
        }
        private global::System.Boolean _lfIsDollarBased;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean lfIsPercentBased
        {
            get
            {
                return _lfIsPercentBased;
            }
            set
            {
                ReportPropertyChanging("lfIsPercentBased");
                _lfIsPercentBased = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("lfIsPercentBased");
            }
        }
        private global::System.Boolean _lfIsPercentBased;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_ContractTemplate_LateFee", "ContractTemplate")]
        public EntityCollection<ContractTemplate> ContractTemplate
        {
            // Live collection of ContractTemplate entities related through
            // FK_ContractTemplate_LateFee; it contains only those already loaded or added.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContractTemplate>("DorvolorMasterModel.FK_ContractTemplate_LateFee", "ContractTemplate");
            }
            set
            {
                // A null assignment is ignored; a non-null collection is initialized as this
                // relationship's collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContractTemplate>("DorvolorMasterModel.FK_ContractTemplate_LateFee", "ContractTemplate", value);
                }
            }
        }

        #endregion
    
        /// <summary>
        /// Backing field for the shared instance, null until NoLateFee is first read.
        /// </summary>
        private static LateFee _noLateFee;
        public static LateFee NoLateFee
        {
            get
            {

                // Created on first read and returned by every later read, so all callers share the
                // same object and see each other's changes to it.
                if (_noLateFee == null)
                {
                    // The initializer runs the setters: lfid = 0 equals the field's default, so
                    // the key guard raises nothing, and lfDescr takes Messages.None. Every other
                    // scalar keeps its default of 0, 0.0 or false, and the instance is not
                    // attached to any object context here.
                    _noLateFee = new LateFee() { lfDescr = Messages.None, lfid = 0 };
                }

                return _noLateFee;
            }
        }

        /// <summary>
        /// Equality by key only: two LateFee objects with lfid 5 but different descriptions or
        /// amounts are equal, and any LateFee with lfid 0, including a new one whose key was never
        /// set, equals NoLateFee.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Null and objects that are not LateFee instances compare unequal.
            if (obj == null || !(obj is LateFee))
            {
                return false;
            }

            return (obj as LateFee).lfid == this.lfid;
        }
    
        #region EntityState Tracking
        
        /// <summary>
        /// Starts as Unchanged and is separate from the EntityState kept by the object context; it
        /// is serialized as a data member and changes only when code assigns it.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;
        [DataMemberAttribute()]
        public EntityState EntityStateTracker
        {
            get
            {
                return _entityState;
            }
            // Unlike the scalar setters, OnPropertyChanging and OnPropertyChanged only raise the
            // PropertyChanging and PropertyChanged events without going through the change
            // tracker, so setting this does not mark the entity modified, and the events fire even
            // when the value is unchanged.
            set
            {
                OnPropertyChanging("EntityStateTracker");
                _entityState = value;
                OnPropertyChanged("EntityStateTracker");
            }
        }
        
        /// <summary>
        /// Has no initializer, so it is null until a caller assigns a list.
        /// </summary>
        [DataMemberAttribute()]
        public List<Helpers.ChangedEntityReferenceHelper> ChangedReferences
        { get; set; }

        #endregion
    }
}
