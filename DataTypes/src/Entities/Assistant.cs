/*
 * Defines an Entity Framework entity object for the Assistant entity type of the
 * DorvolorMasterModel model. It holds one integer key, audit dates and ids, name and contact
 * strings, eight free text fields, and two collections of related grid column records. Every
 * scalar setter runs the same sequence: a partial Changing hook, ReportPropertyChanging, a checked
 * assignment to the backing field, ReportPropertyChanged, then a partial Changed hook. That
 * sequence lets the context's change tracker and any PropertyChanged listeners see each write. The
 * class is also a reference-preserving data contract. A serialized Assistant therefore carries its
 * related collections, a settable EntityStateTracker value and a ChangedReferences list along with
 * its column data.
 */
namespace Dorvolor.DataTypes.Entities
{
    #region Contexts
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    #endregion
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="Assistant")]
    public partial class Assistant : EntityObject, IEntityStateTracking
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Assistant object.
        /// </summary>
        /// <param name="asid">Initial value of the asid property.</param>
        /// <param name="asOpEntryDate">Initial value of the asOpEntryDate property.</param>
        /// <param name="asOpChangeDate">Initial value of the asOpChangeDate property.</param>
        /// <param name="asInactive">Initial value of the asInactive property.</param>
        public static Assistant CreateAssistant(int asid, global::System.DateTime asOpEntryDate, global::System.DateTime asOpChangeDate, byte asInactive)
        {
            // Only the four properties that are non-nullable in the model are taken as parameters,
            // so an Assistant built here has every required column filled. All nullable strings
            // and numbers start as null, and no related grid column rows are attached. Each
            // assignment below goes through the public setter, so the hooks and notifications run
            // even though the new object is not yet attached to any context.
            Assistant assistant = new Assistant();
            // The key setter compares before assigning, and a new object's key is already 0.
            // CreateAssistant(0, ...) therefore leaves asid at its default without raising
            // notifications, while CreateAssistant(7, ...) raises them once and stores 7.
            assistant.asid = asid;
            assistant.asOpEntryDate = asOpEntryDate;
            assistant.asOpChangeDate = asOpChangeDate;
            assistant.asInactive = asInactive;
            return assistant;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int asid
        {
            get
            {
                return _asid;
            }
            set
            {
                // The equality guard makes re-assigning the current key a no-op with no hooks and
                // no notifications. Entity Framework rejects a real key change on an entity it
                // already tracks, so comparing first keeps a harmless write such as setting asid
                // from 5 to 5 from reaching the change tracker at all.
                if (_asid != value)
                {
                    // The Changing hook runs before ReportPropertyChanging while the old key is
                    // still in the field, so a partial implementation can inspect both values or
                    // throw to stop the write before anything is recorded.
                    Onasid_Changing(value);
                    ReportPropertyChanging("asid");
                    // For an int, SetValidValue returns the value unchanged; it keeps this setter
                    // on the same assignment path as the nullable-aware overloads used by the
                    // string properties.
                    _asid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("asid");
                    Onasid_Changed();
                }
            }
        }
        /// <summary>
        /// Backing field for the entity key, read by the getter and written through the asid
        /// setter.
        /// </summary>
        private int _asid;
        /// <summary>
        /// Partial hooks: if no other part of this partial class implements them, calls to them do
        /// nothing and their arguments are not evaluated.
        /// </summary>
        partial void Onasid_Changing(int value);
        partial void Onasid_Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asAbbr
        {
            get
            {
                return _asAbbr;
            }
            set
            {
                // Unlike asid, the non-key setters have no equality check. Assigning the same
                // string again still runs both hooks and both notifications, and on a tracked
                // entity the change tracker records it as a write to this property.
                OnasAbbrChanging(value);
                ReportPropertyChanging("asAbbr");
                // The second argument true tells SetValidValue that null is allowed, matching
                // IsNullable=true in the attribute, so clearing the abbreviation with null passes
                // through unchanged; no length or format check happens here.
                _asAbbr = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asAbbr");
                OnasAbbrChanged();
            }
        }
        private string _asAbbr;
        partial void OnasAbbrChanging(string value);
        partial void OnasAbbrChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<byte> asOnWeb
        {
            get
            {
                return _asOnWeb;
            }
            set
            {
                OnasOnWebChanging(value);
                ReportPropertyChanging("asOnWeb");
                // Nullable<byte> accepts null for "no value". Any non-null value is limited to 0
                // through 255 by the type itself, so SetValidValue has nothing further to reject.
                _asOnWeb = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("asOnWeb");
                OnasOnWebChanged();
            }
        }
        private Nullable<byte> _asOnWeb;
        partial void OnasOnWebChanging(Nullable<byte> value);
        partial void OnasOnWebChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime asOpEntryDate
        {
            get
            {
                return _asOpEntryDate;
            }
            set
            {
                OnasOpEntryDateChanging(value);
                ReportPropertyChanging("asOpEntryDate");
                // DateTime is not nullable in the model, so an Assistant created with new and
                // never assigned holds DateTime.MinValue here. CreateAssistant takes this value as
                // a parameter, so objects built through it have it set.
                _asOpEntryDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("asOpEntryDate");
                OnasOpEntryDateChanged();
            }
        }
        private global::System.DateTime _asOpEntryDate;
        partial void OnasOpEntryDateChanging(global::System.DateTime value);
        partial void OnasOpEntryDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> asOPidEntry
        {
            get
            {
                return _asOPidEntry;
            }
            set
            {
                OnasOPidEntryChanging(value);
                ReportPropertyChanging("asOPidEntry");
                // Nullable int, so null is a valid stored value; the setter does not check that
                // the number refers to any existing record.
                _asOPidEntry = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("asOPidEntry");
                OnasOPidEntryChanged();
            }
        }
        private Nullable<int> _asOPidEntry;
        partial void OnasOPidEntryChanging(Nullable<int> value);
        partial void OnasOPidEntryChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime asOpChangeDate
        {
            get
            {
                return _asOpChangeDate;
            }
            set
            {
                OnasOpChangeDateChanging(value);
                ReportPropertyChanging("asOpChangeDate");
                // Required like asOpEntryDate; none of the other setters in this class write to
                // it, so it changes only when code assigns it or through CreateAssistant.
                _asOpChangeDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("asOpChangeDate");
                OnasOpChangeDateChanged();
            }
        }
        private global::System.DateTime _asOpChangeDate;
        partial void OnasOpChangeDateChanging(global::System.DateTime value);
        partial void OnasOpChangeDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> asOPidChange
        {
            get
            {
                return _asOPidChange;
            }
            set
            {
                OnasOPidChangeChanging(value);
                ReportPropertyChanging("asOPidChange");
                // Paired by name with asOpChangeDate, but stored independently: setting one does
                // not set or check the other.
                _asOPidChange = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("asOPidChange");
                OnasOPidChangeChanged();
            }
        }
        private Nullable<int> _asOPidChange;
        partial void OnasOPidChangeChanging(Nullable<int> value);
        partial void OnasOPidChangeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asName
        {
            get
            {
                return _asName;
            }
            set
            {
                OnasNameChanging(value);
                ReportPropertyChanging("asName");
                // Each name part (asName, asTitle, asFirstName, asMiddleInitial, asLastName) is a
                // separate nullable string with its own notifications. No combined value is
                // maintained, and changing one leaves the others as they were.
                _asName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asName");
                OnasNameChanged();
            }
        }
        private string _asName;
        partial void OnasNameChanging(string value);
        partial void OnasNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asTitle
        {
            get
            {
                return _asTitle;
            }
            set
            {
                OnasTitleChanging(value);
                ReportPropertyChanging("asTitle");
                _asTitle = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asTitle");
                OnasTitleChanged();
            }
        }
        private string _asTitle;
        partial void OnasTitleChanging(string value);
        partial void OnasTitleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asFirstName
        {
            get
            {
                return _asFirstName;
            }
            set
            {
                OnasFirstNameChanging(value);
                ReportPropertyChanging("asFirstName");
                _asFirstName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asFirstName");
                OnasFirstNameChanged();
            }
        }
        private string _asFirstName;
        partial void OnasFirstNameChanging(string value);
        partial void OnasFirstNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asMiddleInitial
        {
            get
            {
                return _asMiddleInitial;
            }
            set
            {
                OnasMiddleInitialChanging(value);
                ReportPropertyChanging("asMiddleInitial");
                // SetValidValue does not check length, so a value longer than one character is
                // stored here as given; any limit would have to come from a hook or the database.
                _asMiddleInitial = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asMiddleInitial");
                OnasMiddleInitialChanged();
            }
        }
        private string _asMiddleInitial;
        partial void OnasMiddleInitialChanging(string value);
        partial void OnasMiddleInitialChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asLastName
        {
            get
            {
                return _asLastName;
            }
            set
            {
                OnasLastNameChanging(value);
                ReportPropertyChanging("asLastName");
                _asLastName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asLastName");
                OnasLastNameChanged();
            }
        }
        private string _asLastName;
        partial void OnasLastNameChanging(string value);
        partial void OnasLastNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asGreeting
        {
            get
            {
                return _asGreeting;
            }
            set
            {
                OnasGreetingChanging(value);
                ReportPropertyChanging("asGreeting");
                // Same nullable string path as the name parts; null is stored as null.
                _asGreeting = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asGreeting");
                OnasGreetingChanged();
            }
        }
        private string _asGreeting;
        partial void OnasGreetingChanging(string value);
        partial void OnasGreetingChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asSocialTin
        {
            get
            {
                return _asSocialTin;
            }
            set
            {
                OnasSocialTinChanging(value);
                ReportPropertyChanging("asSocialTin");
                // Stored as a plain nullable string with no format check in this setter.
                _asSocialTin = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asSocialTin");
                OnasSocialTinChanged();
            }
        }
        private string _asSocialTin;
        partial void OnasSocialTinChanging(string value);
        partial void OnasSocialTinChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<byte> asSocialTinType
        {
            get
            {
                return _asSocialTinType;
            }
            set
            {
                OnasSocialTinTypeChanging(value);
                ReportPropertyChanging("asSocialTinType");
                // Held independently of asSocialTin: the setter does not require that both are set
                // together or that the byte matches any list of codes.
                _asSocialTinType = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("asSocialTinType");
                OnasSocialTinTypeChanged();
            }
        }
        private Nullable<byte> _asSocialTinType;
        partial void OnasSocialTinTypeChanging(Nullable<byte> value);
        partial void OnasSocialTinTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asLicense
        {
            get
            {
                return _asLicense;
            }
            set
            {
                OnasLicenseChanging(value);
                ReportPropertyChanging("asLicense");
                // Nullable string, accepted as given.
                _asLicense = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asLicense");
                OnasLicenseChanged();
            }
        }
        private string _asLicense;
        partial void OnasLicenseChanging(string value);
        partial void OnasLicenseChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<byte> asSpecialty
        {
            get
            {
                return _asSpecialty;
            }
            set
            {
                OnasSpecialtyChanging(value);
                ReportPropertyChanging("asSpecialty");
                // Nullable<byte>, so null and any value from 0 to 255 are accepted without further
                // checks.
                _asSpecialty = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("asSpecialty");
                OnasSpecialtyChanged();
            }
        }
        private Nullable<byte> _asSpecialty;
        partial void OnasSpecialtyChanging(Nullable<byte> value);
        partial void OnasSpecialtyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asUserDefText1
        {
            get
            {
                return _asUserDefText1;
            }
            set
            {
                OnasUserDefText1Changing(value);
                ReportPropertyChanging("asUserDefText1");
                // asUserDefText1 through asUserDefText8 share identical nullable string setters.
                // Each reports changes under its own property name, and that string must match the
                // property name exactly for the change tracker to find the member.
                _asUserDefText1 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asUserDefText1");
                OnasUserDefText1Changed();
            }
        }
        private string _asUserDefText1;
        partial void OnasUserDefText1Changing(string value);
        partial void OnasUserDefText1Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asUserDefText2
        {
            get
            {
                return _asUserDefText2;
            }
            set
            {
                OnasUserDefText2Changing(value);
                ReportPropertyChanging("asUserDefText2");
                _asUserDefText2 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asUserDefText2");
                OnasUserDefText2Changed();
            }
        }
        private string _asUserDefText2;
        partial void OnasUserDefText2Changing(string value);
        partial void OnasUserDefText2Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asUserDefText3
        {
            get
            {
                return _asUserDefText3;
            }
            set
            {
                OnasUserDefText3Changing(value);
                ReportPropertyChanging("asUserDefText3");
                _asUserDefText3 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asUserDefText3");
                OnasUserDefText3Changed();
            }
        }
        private string _asUserDefText3;
        partial void OnasUserDefText3Changing(string value);
        partial void OnasUserDefText3Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asUserDefText4
        {
            get
            {
                return _asUserDefText4;
            }
            set
            {
                OnasUserDefText4Changing(value);
                ReportPropertyChanging("asUserDefText4");
                _asUserDefText4 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asUserDefText4");
                OnasUserDefText4Changed();
            }
        }
        private string _asUserDefText4;
        partial void OnasUserDefText4Changing(string value);
        partial void OnasUserDefText4Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asUserDefText5
        {
            get
            {
                return _asUserDefText5;
            }
            set
            {
                OnasUserDefText5Changing(value);
                ReportPropertyChanging("asUserDefText5");
                _asUserDefText5 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asUserDefText5");
                OnasUserDefText5Changed();
            }
        }
        private string _asUserDefText5;
        partial void OnasUserDefText5Changing(string value);
        partial void OnasUserDefText5Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asUserDefText6
        {
            get
            {
                return _asUserDefText6;
            }
            set
            {
                OnasUserDefText6Changing(value);
                ReportPropertyChanging("asUserDefText6");
                _asUserDefText6 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asUserDefText6");
                OnasUserDefText6Changed();
            }
        }
        private string _asUserDefText6;
        partial void OnasUserDefText6Changing(string value);
        partial void OnasUserDefText6Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asUserDefText7
        {
            get
            {
                return _asUserDefText7;
            }
            set
            {
                OnasUserDefText7Changing(value);
                ReportPropertyChanging("asUserDefText7");
                _asUserDefText7 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asUserDefText7");
                OnasUserDefText7Changed();
            }
        }
        private string _asUserDefText7;
        partial void OnasUserDefText7Changing(string value);
        partial void OnasUserDefText7Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asUserDefText8
        {
            get
            {
                return _asUserDefText8;
            }
            set
            {
                OnasUserDefText8Changing(value);
                ReportPropertyChanging("asUserDefText8");
                _asUserDefText8 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asUserDefText8");
                OnasUserDefText8Changed();
            }
        }
        private string _asUserDefText8;
        partial void OnasUserDefText8Changing(string value);
        partial void OnasUserDefText8Changed();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public byte asInactive
        {
            get
            {
                return _asInactive;
            }
            set
            {
                OnasInactiveChanging(value);
                ReportPropertyChanging("asInactive");
                // byte and not nullable, so it always holds a value, 0 when never assigned;
                // CreateAssistant takes it as a parameter. Category models its inactive flag as a
                // bool instead.
                _asInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("asInactive");
                OnasInactiveChanged();
            }
        }
        private byte _asInactive;
        partial void OnasInactiveChanging(byte value);
        partial void OnasInactiveChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asEmail
        {
            get
            {
                return _asEmail;
            }
            set
            {
                OnasEmailChanging(value);
                ReportPropertyChanging("asEmail");
                // Stored as given; the setter checks neither format nor uniqueness.
                _asEmail = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asEmail");
                OnasEmailChanged();
            }
        }
        private string _asEmail;
        partial void OnasEmailChanging(string value);
        partial void OnasEmailChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string asNPI
        {
            get
            {
                return _asNPI;
            }
            set
            {
                OnasNPIChanging(value);
                ReportPropertyChanging("asNPI");
                // Nullable string with no format check, like asSocialTin.
                _asNPI = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("asNPI");
                OnasNPIChanged();
            }
        }
        private string _asNPI;
        partial void OnasNPIChanging(string value);
        partial void OnasNPIChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridColumn_2__13", "GridColumn")]
        public EntityCollection<GridColumn> GridColumn
        {
            get
            {
                // Looks up the related collection by the fully qualified relationship name and the
                // target role. The string must equal the model namespace plus the relationship
                // name given in the attribute above, or the lookup fails at run time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridColumn>("DorvolorMasterModel.FK_GridColumn_2__13", "GridColumn");
            }
            set
            {
                // Null is ignored, so assigning null cannot replace the current collection. A
                // non-null value is handed to InitializeRelatedCollection, which is how a
                // deserialized collection is attached to this entity's relationship manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridColumn>("DorvolorMasterModel.FK_GridColumn_2__13", "GridColumn", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DorvolorMasterModel", "FK_GridColumnApplied_Assistant", "GridColumnApplied")]
        public EntityCollection<GridColumnApplied> GridColumnApplied
        {
            get
            {
                // Same pattern as GridColumn but through a different relationship, so the two
                // collections hold separate sets of rows even if both refer to this Assistant.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<GridColumnApplied>("DorvolorMasterModel.FK_GridColumnApplied_Assistant", "GridColumnApplied");
            }
            set
            {
                // Same null guard as the GridColumn setter: only a non-null collection is
                // attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<GridColumnApplied>("DorvolorMasterModel.FK_GridColumnApplied_Assistant", "GridColumnApplied", value);
                }
            }
        }
        #endregion

        #region Entity State
        /// <summary>
        /// Separate from EntityObject.EntityState, which the base class derives from the context
        /// and which cannot be set. This settable property is a data member, so a state value can
        /// be carried with a serialized Assistant.
        /// </summary>
        [DataMember()]
        public EntityState EntityStateTracker
        {
            get { return _entityState; }
            set { _entityState = value; }
        }

        /// <summary>
        /// Initial value for objects created with new or through CreateAssistant. The property
        /// setters' own code never changes it, so an edited Assistant still reports Unchanged here
        /// until code assigns another state.
        /// </summary>
        EntityState _entityState = EntityState.Unchanged;
        #endregion

        /// <summary>
        /// Auto-property with no initializer, so it is null until a list is assigned, and callers
        /// must create the list before adding entries.
        /// </summary>
        [DataMember()]
        public List<Dorvolor.DataTypes.Helpers.ChangedEntityReferenceHelper> ChangedReferences { get; set; }
    }
}
