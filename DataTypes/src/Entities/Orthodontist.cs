/*
 * Represents one record of the model's Orthodontist entity type as an Entity Framework
 * EntityObject, so an ObjectContext can track, load and save it. Each scalar property keeps its
 * value in a private backing field and wraps every write in ReportPropertyChanging and
 * ReportPropertyChanged, which let the change tracker record the original value and flag the
 * property as modified. The two navigation properties hand out collections held by the entity's
 * RelationshipManager rather than by fields of this class. A hand-set state value and a list of
 * changed references are serialized along with the object, apart from the state the context keeps
 * itself.
 */
namespace Dorvolor.DataTypes.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.Helpers;
    using System.Data;
    using System.Printing;
    using System.Printing.IndexedProperties;
    using System.Windows;
    using System.Windows.Documents;
    using Dorvolor.DataTypes;
    using System.Xml.Serialization;
    using System.Data.Objects.DataClasses;
    /// <summary>
    /// Serializable allows runtime binary serialization of the fields. The data contract with
    /// IsReference=true makes DataContractSerializer write each instance once and refer back to it
    /// afterwards, so an object reached again through a related collection does not recurse without
    /// end. EdmEntityTypeAttribute binds the class to the Orthodontist type in the
    /// DorvolorMasterModel namespace, and the framework matches it by these names when it loads the
    /// model metadata.
    /// </summary>
    [Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="Orthodontist")]
    public class Orthodontist : EntityObject, IEntityStateTracking
    {
        #region Factory Method
        /// <summary>
        /// Create a new Orthodontist object.
        /// </summary>
        /// <param name="orid">Initial value of the orid property.</param>
        /// <param name="orInactive">Initial value of the orInactive property.</param>
        /// <param name="orIsSignatureOnFile">Initial value of the orIsSignatureOnFile property.</param>
        public static Orthodontist CreateOrthodontist(int orid, bool orInactive, bool orIsSignatureOnFile)
        {
            // Only the key and the two non-nullable flags are supplied. Every other scalar keeps
            // its default, which is null for the nullable ones, and each navigation collection is
            // created empty the first time it is read.
            Orthodontist orthodontist = new Orthodontist();
            // Assigning through the property rather than the field still raises change
            // notifications, but the new object belongs to no context yet, so nothing is recorded.
            // For orid equal to 0 the setter's equality check skips even the notifications,
            // because the field already starts at 0.
            orthodontist.orid = orid;
            orthodontist.orInactive = orInactive;
            orthodontist.orIsSignatureOnFile = orIsSignatureOnFile;
            return orthodontist;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// EntityKeyProperty=true makes orid the entity key. A context identifies the object by
        /// this value, so two instances with the same orid cannot be attached to one context at the
        /// same time.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int orid
        {
            get
            {
                // Reading returns the backing field directly and never involves the change
                // tracker.
                return _orid;
            }
            set
            {
                // Of all the setters in this class, only this one has an equality guard. Reporting
                // a change on a key property of an object that a context tracks with a permanent
                // key throws, so this guard turns a reassignment of the same key into a no-op
                // instead of a failure. A real change of key on such an object still throws.
                if (_orid != value)
                {
                    // This call has to come before the field is written, because the tracker takes
                    // the current value as the original value at this point.
                    this.ReportPropertyChanging("orid");
                    // For a non-nullable int, SetValidValue returns the value unchanged, so every
                    // value in the int range is accepted, including 0 and negative numbers.
                    _orid = StructuralObject.SetValidValue(value);
                    // This call has to follow the write, because here the tracker marks the
                    // property as modified and PropertyChanged is raised for any bound listener.
                    this.ReportPropertyChanged("orid");
                }
            }
        }
        /// <summary>
        /// Starts at 0 and holds the key until a setter or materialization from a query writes it.
        /// </summary>
        private int _orid;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> orOpEntryDate
        {
            get
            {
                return _orOpEntryDate;
            }
            set
            {
                // Unlike the orid setter, this setter and every later one reports even when the
                // new value equals the old one. Assigning an identical value therefore still
                // raises PropertyChanged and lets a tracking context mark the property as
                // modified.
                this.ReportPropertyChanging("orOpEntryDate");
                // Nullable value types pass through SetValidValue as given, so assigning null
                // clears the date and the column is saved without a value.
                _orOpEntryDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("orOpEntryDate");
            }
        }
        private Nullable<global::System.DateTime> _orOpEntryDate;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> orOPidEntry
        {
            get
            {
                return _orOPidEntry;
            }
            set
            {
                this.ReportPropertyChanging("orOPidEntry");
                // This class never sets this property or the other entry and change fields on its
                // own. They stay null unless a caller assigns them or a query materializes them.
                _orOPidEntry = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("orOPidEntry");
            }
        }
        private Nullable<int> _orOPidEntry;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> orOpChangeDate
        {
            get
            {
                return _orOpChangeDate;
            }
            set
            {
                this.ReportPropertyChanging("orOpChangeDate");
                _orOpChangeDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("orOpChangeDate");
            }
        }
        private Nullable<global::System.DateTime> _orOpChangeDate;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> orOPidChange
        {
            get
            {
                return _orOPidChange;
            }
            set
            {
                this.ReportPropertyChanging("orOPidChange");
                _orOPidChange = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("orOPidChange");
            }
        }
        private Nullable<int> _orOPidChange;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orName
        {
            get
            {
                return _orName;
            }
            set
            {
                this.ReportPropertyChanging("orName");
                // The second argument, true, lets null through. With false, SetValidValue would
                // throw a ConstraintException for null. The setter checks no length, so empty
                // strings and strings of any length are stored as given.
                _orName = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orName");
            }
        }
        private string _orName;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orTitle
        {
            get
            {
                return _orTitle;
            }
            set
            {
                this.ReportPropertyChanging("orTitle");
                _orTitle = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orTitle");
            }
        }
        private string _orTitle;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orFirstName
        {
            get
            {
                return _orFirstName;
            }
            set
            {
                this.ReportPropertyChanging("orFirstName");
                _orFirstName = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orFirstName");
            }
        }
        private string _orFirstName;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orMiddleInitial
        {
            get
            {
                return _orMiddleInitial;
            }
            set
            {
                this.ReportPropertyChanging("orMiddleInitial");
                // As with the other strings, the setter enforces no length here, and a value of
                // any number of characters is accepted.
                _orMiddleInitial = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orMiddleInitial");
            }
        }
        private string _orMiddleInitial;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orLastName
        {
            get
            {
                return _orLastName;
            }
            set
            {
                this.ReportPropertyChanging("orLastName");
                _orLastName = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orLastName");
            }
        }
        private string _orLastName;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orGreeting
        {
            get
            {
                return _orGreeting;
            }
            set
            {
                this.ReportPropertyChanging("orGreeting");
                _orGreeting = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orGreeting");
            }
        }
        private string _orGreeting;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orAbbr
        {
            get
            {
                return _orAbbr;
            }
            set
            {
                this.ReportPropertyChanging("orAbbr");
                _orAbbr = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orAbbr");
            }
        }
        private string _orAbbr;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orSocialTin
        {
            get
            {
                return _orSocialTin;
            }
            set
            {
                this.ReportPropertyChanging("orSocialTin");
                // The setter stores the text exactly as given, with no formatting. The companion
                // byte property orSocialTinType is set separately, and nothing in this class
                // checks that the two are assigned together.
                _orSocialTin = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orSocialTin");
            }
        }
        private string _orSocialTin;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<byte> orSocialTinType
        {
            get
            {
                return _orSocialTinType;
            }
            set
            {
                this.ReportPropertyChanging("orSocialTinType");
                // A Nullable<byte> holds 0 through 255 or null. No range is checked and no meaning
                // for any code is defined in this class.
                _orSocialTinType = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("orSocialTinType");
            }
        }
        private Nullable<byte> _orSocialTinType;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orLicense
        {
            get
            {
                return _orLicense;
            }
            set
            {
                this.ReportPropertyChanging("orLicense");
                _orLicense = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orLicense");
            }
        }
        private string _orLicense;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<byte> orSpecialty
        {
            get
            {
                return _orSpecialty;
            }
            set
            {
                this.ReportPropertyChanging("orSpecialty");
                // This follows the same nullable byte handling as orSocialTinType: any value from
                // 0 to 255, or null, is accepted without a check.
                _orSpecialty = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("orSpecialty");
            }
        }
        private Nullable<byte> _orSpecialty;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orMedicaidIdNumber
        {
            get
            {
                return _orMedicaidIdNumber;
            }
            set
            {
                this.ReportPropertyChanging("orMedicaidIdNumber");
                // The identifier strings in this block are treated as opaque text. The setter does
                // no trimming, validation or format check, so leading spaces and empty strings are
                // stored exactly as passed.
                _orMedicaidIdNumber = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orMedicaidIdNumber");
            }
        }
        private string _orMedicaidIdNumber;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orMedicaidSpecialtyCode
        {
            get
            {
                return _orMedicaidSpecialtyCode;
            }
            set
            {
                this.ReportPropertyChanging("orMedicaidSpecialtyCode");
                _orMedicaidSpecialtyCode = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orMedicaidSpecialtyCode");
            }
        }
        private string _orMedicaidSpecialtyCode;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orMedicaidLocatorCode
        {
            get
            {
                return _orMedicaidLocatorCode;
            }
            set
            {
                this.ReportPropertyChanging("orMedicaidLocatorCode");
                _orMedicaidLocatorCode = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orMedicaidLocatorCode");
            }
        }
        private string _orMedicaidLocatorCode;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orMedicaidGroupIdNumber
        {
            get
            {
                return _orMedicaidGroupIdNumber;
            }
            set
            {
                this.ReportPropertyChanging("orMedicaidGroupIdNumber");
                _orMedicaidGroupIdNumber = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orMedicaidGroupIdNumber");
            }
        }
        private string _orMedicaidGroupIdNumber;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orMedicareIdNumber
        {
            get
            {
                return _orMedicareIdNumber;
            }
            set
            {
                this.ReportPropertyChanging("orMedicareIdNumber");
                _orMedicareIdNumber = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orMedicareIdNumber");
            }
        }
        private string _orMedicareIdNumber;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orBlueShieldIdNumber
        {
            get
            {
                return _orBlueShieldIdNumber;
            }
            set
            {
                this.ReportPropertyChanging("orBlueShieldIdNumber");
                _orBlueShieldIdNumber = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orBlueShieldIdNumber");
            }
        }
        private string _orBlueShieldIdNumber;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orDeltaIdNumber
        {
            get
            {
                return _orDeltaIdNumber;
            }
            set
            {
                this.ReportPropertyChanging("orDeltaIdNumber");
                _orDeltaIdNumber = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orDeltaIdNumber");
            }
        }
        private string _orDeltaIdNumber;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool orInactive
        {
            get
            {
                return _orInactive;
            }
            set
            {
                this.ReportPropertyChanging("orInactive");
                // For a non-nullable bool, SetValidValue simply returns the value. False is also
                // what the field holds when an instance is built with new instead of the factory.
                _orInactive = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("orInactive");
            }
        }
        private bool _orInactive;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orEmail
        {
            get
            {
                return _orEmail;
            }
            set
            {
                this.ReportPropertyChanging("orEmail");
                // The setter checks no address format, so any string, including an empty one, is
                // stored and reported as a change.
                _orEmail = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orEmail");
            }
        }
        private string _orEmail;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<byte> orOnWeb
        {
            get
            {
                return _orOnWeb;
            }
            set
            {
                this.ReportPropertyChanging("orOnWeb");
                // This is a nullable byte rather than a bool. Code that reads it has to treat null
                // separately, since null compares equal to neither 0 nor any other value.
                _orOnWeb = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("orOnWeb");
            }
        }
        private Nullable<byte> _orOnWeb;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orProviderNetworkId
        {
            get
            {
                return _orProviderNetworkId;
            }
            set
            {
                this.ReportPropertyChanging("orProviderNetworkId");
                _orProviderNetworkId = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orProviderNetworkId");
            }
        }
        private string _orProviderNetworkId;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orOrthoBancID
        {
            get
            {
                return _orOrthoBancID;
            }
            set
            {
                this.ReportPropertyChanging("orOrthoBancID");
                _orOrthoBancID = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orOrthoBancID");
            }
        }
        private string _orOrthoBancID;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orNPI
        {
            get
            {
                return _orNPI;
            }
            set
            {
                this.ReportPropertyChanging("orNPI");
                _orNPI = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orNPI");
            }
        }
        private string _orNPI;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orOrthoBancID2
        {
            get
            {
                return _orOrthoBancID2;
            }
            set
            {
                this.ReportPropertyChanging("orOrthoBancID2");
                _orOrthoBancID2 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orOrthoBancID2");
            }
        }
        private string _orOrthoBancID2;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orOrthoBancID3
        {
            get
            {
                return _orOrthoBancID3;
            }
            set
            {
                this.ReportPropertyChanging("orOrthoBancID3");
                _orOrthoBancID3 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orOrthoBancID3");
            }
        }
        private string _orOrthoBancID3;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orOrthoBancID4
        {
            get
            {
                return _orOrthoBancID4;
            }
            set
            {
                this.ReportPropertyChanging("orOrthoBancID4");
                _orOrthoBancID4 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orOrthoBancID4");
            }
        }
        private string _orOrthoBancID4;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orXChargeMID
        {
            get
            {
                return _orXChargeMID;
            }
            set
            {
                this.ReportPropertyChanging("orXChargeMID");
                _orXChargeMID = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orXChargeMID");
            }
        }
        private string _orXChargeMID;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orVancoClientID
        {
            get
            {
                return _orVancoClientID;
            }
            set
            {
                this.ReportPropertyChanging("orVancoClientID");
                _orVancoClientID = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orVancoClientID");
            }
        }
        private string _orVancoClientID;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orVancoUserID
        {
            get
            {
                return _orVancoUserID;
            }
            set
            {
                this.ReportPropertyChanging("orVancoUserID");
                _orVancoUserID = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orVancoUserID");
            }
        }
        private string _orVancoUserID;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orVancoPassword
        {
            get
            {
                return _orVancoPassword;
            }
            set
            {
                this.ReportPropertyChanging("orVancoPassword");
                _orVancoPassword = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orVancoPassword");
            }
        }
        private string _orVancoPassword;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orXChargeMID2
        {
            get
            {
                return _orXChargeMID2;
            }
            set
            {
                this.ReportPropertyChanging("orXChargeMID2");
                _orXChargeMID2 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orXChargeMID2");
            }
        }
        private string _orXChargeMID2;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string orVancoIFrameID
        {
            get
            {
                return _orVancoIFrameID;
            }
            set
            {
                this.ReportPropertyChanging("orVancoIFrameID");
                _orVancoIFrameID = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("orVancoIFrameID");
            }
        }
        private string _orVancoIFrameID;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool orIsSignatureOnFile
        {
            get
            {
                return _orIsSignatureOnFile;
            }
            set
            {
                this.ReportPropertyChanging("orIsSignatureOnFile");
                // The factory sets this property together with orInactive. Both are non-nullable
                // in the model, so a saved row always carries a value for them, false by default.
                _orIsSignatureOnFile = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("orIsSignatureOnFile");
            }
        }
        private bool _orIsSignatureOnFile;

        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// XmlIgnore and SoapIgnore keep XmlSerializer and SOAP formatting from walking into the
        /// related objects. DataMember still lets DataContractSerializer include them, and
        /// IsReference on the class handles the references back to this object.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridColumn_5__13", "GridColumn")]
        public EntityCollection<GridColumn> GridColumn
        {
            get
            {
                // The collection lives in the RelationshipManager, not in a field, and the first
                // read creates it empty. The association name and role are plain strings that have
                // to match the model metadata exactly, so a mismatch fails only at run time. For a
                // tracked entity the collection holds only the related objects already loaded or
                // added.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridColumn>("DorvolorMasterModel.FK_GridColumn_5__13", "GridColumn");
            }
            set
            {
                // A null assignment is ignored and leaves the current collection in place. A
                // non-null collection is taken over as this end of the association, which lets a
                // deserializer restore the related objects through this setter.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridColumn>("DorvolorMasterModel.FK_GridColumn_5__13", "GridColumn", value);
                }
            }
        }
        
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridColumnApplied_Orthodontist", "GridColumnApplied")]
        public EntityCollection<GridColumnApplied> GridColumnApplied
        {
            get
            {
                // This property uses the FK_GridColumnApplied_Orthodontist association, a
                // different one from the GridColumn property above. The two collections are
                // therefore tracked independently, and adding an item to one does not change the
                // other.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridColumnApplied>("DorvolorMasterModel.FK_GridColumnApplied_Orthodontist", "GridColumnApplied");
            }
            set
            {
                // This setter follows the same rule as the GridColumn setter: null is skipped and
                // a non-null collection is taken over.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridColumnApplied>("DorvolorMasterModel.FK_GridColumnApplied_Orthodontist", "GridColumnApplied", value);
                }
            }
        }

        #endregion

        #region IEntityTracking
        /// <summary>
        /// As a DataMember, this value is included in a serialized copy. It is a plain field, not
        /// linked to the EntityState that the context maintains, and it changes only when code
        /// assigns it.
        /// </summary>
        [DataMemberAttribute()]
        public System.Data.EntityState EntityStateTracker
        {
            get { return _entityState; }
            set { _entityState = value; }
        }
        /// <summary>
        /// New instances start as Unchanged. DataContractSerializer and binary deserialization do
        /// not run field initializers, so if the serialized data lacks this member the field ends
        /// up as 0, which is not the value of any named EntityState member (Detached is 1,
        /// Unchanged is 2).
        /// </summary>
        private System.Data.EntityState _entityState = System.Data.EntityState.Unchanged;
        /// <summary>
        /// This auto-property has no initializer, so it is null until a list is assigned, and
        /// callers have to check for null before adding to it or iterating it.
        /// </summary>
        [DataMemberAttribute()]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set; }
        #endregion
    }
}
