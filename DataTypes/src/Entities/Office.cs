/*
 * Maps one row of the model's Office entity type onto an Entity Framework object that an object
 * context can track and that data contract, XML and binary serializers can carry. Each scalar
 * property wraps a private backing field, and every write runs through ReportPropertyChanging,
 * StructuralObject.SetValidValue and ReportPropertyChanged, so the tracker and any
 * PropertyChanging or PropertyChanged listeners see each assignment. The two collection properties
 * have no field of their own and read and write through the RelationshipManager instead. A
 * separate state value and a list of changed references travel with the object, but they change
 * only when callers set them.
 */
namespace Dorvolor.DataTypes.Entities {
    using System;
    using System.Data;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.Helpers;
    
    #region Entity Proxy Objects
    /// <summary>
    /// Binds the class to the entity type named Office in the DorvolorMasterModel conceptual model.
    /// IsReference=true makes the data contract serializer write each instance once and refer back
    /// to it after that, so a graph that loops from an office to its related rows and back
    /// serializes without repeating or recursing.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="Office")]
    [DataContractAttribute(IsReference=true)]
    [Serializable()]
    public class Office : EntityObject, IEntityStateTracking {

        /// <summary>
        /// Backs EntityStateTracker. It starts as Unchanged, and nothing in this class updates it
        /// when a property changes, so it stays Unchanged until a caller assigns it. It is separate
        /// from the EntityState that the object context keeps on the base class, and as a private
        /// field it is also copied by binary serialization under [Serializable].
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;
        
        /// <summary>
        /// Builds a detached instance with only the key filled in. For example, CreateOffice(7)
        /// gives ofid 7, while every other scalar stays null, EntityStateTracker stays Unchanged
        /// and ChangedReferences stays null. The key goes through the property setter, so change
        /// notifications fire, but with no context or listeners attached yet they have no effect.
        /// </summary>
        public static Office CreateOffice(int ofid) {
            Office office = new Office();
            office.ofid = ofid;
            return office;
        }
        /// <summary>
        /// Marks ofid as the entity key and as the only scalar here that the model declares
        /// non-nullable. Being an int it always holds a value, which is 0 until assigned.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int ofid {
            get {
                return this._ofid;
            }
            set {
                // Only the key setter compares first, so assigning the value it already holds
                // returns without raising either notification. The other setters below skip this
                // check, so writing the same value again to one of them still raises both
                // notifications.
                if ((this._ofid != value)) {
                    // Changing is reported before the field is written and Changed after it, so
                    // the change tracker sees the value both before and after the assignment.
                    // Every setter keeps the pair in this order around its single write.
                    this.ReportPropertyChanging("ofid");
                    // For an int, SetValidValue hands the value back unchanged; the call keeps
                    // every setter on the same pattern.
                    this._ofid = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ofid");
                }
            }
        }
        private int _ofid;
        /// <summary>
        /// Dates and ids like this one are nullable on both the model side and the CLR side, so
        /// null is a legal stored value and clearing one is an ordinary assignment.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<System.DateTime> ofOpEntryDate {
            get {
                return this._ofOpEntryDate;
            }
            // There is no equality check here, so writing the same date again still reports a
            // change through the pair of notifications.
            set {
                this.ReportPropertyChanging("ofOpEntryDate");
                this._ofOpEntryDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ofOpEntryDate");
            }
        }
        private Nullable<System.DateTime> _ofOpEntryDate;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> ofOPidEntry {
            get {
                return this._ofOPidEntry;
            }
            set {
                this.ReportPropertyChanging("ofOPidEntry");
                this._ofOPidEntry = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ofOPidEntry");
            }
        }
        private Nullable<int> _ofOPidEntry;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<System.DateTime> ofOpChangeDate {
            get {
                return this._ofOpChangeDate;
            }
            set {
                this.ReportPropertyChanging("ofOpChangeDate");
                this._ofOpChangeDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ofOpChangeDate");
            }
        }
        private Nullable<System.DateTime> _ofOpChangeDate;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> ofOPidChange {
            get {
                return this._ofOPidChange;
            }
            set {
                this.ReportPropertyChanging("ofOPidChange");
                this._ofOPidChange = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ofOPidChange");
            }
        }
        private Nullable<int> _ofOPidChange;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofName {
            get {
                return this._ofName;
            }
            // Like every string in this class, the value is stored exactly as assigned, with no
            // trimming, length check or format check here.
            set {
                this.ReportPropertyChanging("ofName");
                // The second argument true tells SetValidValue that null is allowed for this
                // string, so null passes through as is; with false it would throw on null. Every
                // string property in this class passes true, matching the IsNullable=true on its
                // attribute.
                this._ofName = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofName");
            }
        }
        private string _ofName;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofAbbr {
            get {
                return this._ofAbbr;
            }
            set {
                this.ReportPropertyChanging("ofAbbr");
                this._ofAbbr = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofAbbr");
            }
        }
        private string _ofAbbr;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofAddr1 {
            get {
                return this._ofAddr1;
            }
            set {
                this.ReportPropertyChanging("ofAddr1");
                this._ofAddr1 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofAddr1");
            }
        }
        private string _ofAddr1;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofAddr2 {
            get {
                return this._ofAddr2;
            }
            set {
                this.ReportPropertyChanging("ofAddr2");
                this._ofAddr2 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofAddr2");
            }
        }
        private string _ofAddr2;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofCity {
            get {
                return this._ofCity;
            }
            set {
                this.ReportPropertyChanging("ofCity");
                this._ofCity = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofCity");
            }
        }
        private string _ofCity;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofState {
            get {
                return this._ofState;
            }
            set {
                this.ReportPropertyChanging("ofState");
                this._ofState = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofState");
            }
        }
        private string _ofState;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofZip {
            get {
                return this._ofZip;
            }
            set {
                this.ReportPropertyChanging("ofZip");
                this._ofZip = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofZip");
            }
        }
        private string _ofZip;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofPhone {
            get {
                return this._ofPhone;
            }
            set {
                this.ReportPropertyChanging("ofPhone");
                this._ofPhone = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofPhone");
            }
        }
        private string _ofPhone;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofEmail {
            get {
                return this._ofEmail;
            }
            set {
                this.ReportPropertyChanging("ofEmail");
                this._ofEmail = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofEmail");
            }
        }
        private string _ofEmail;
        /// <summary>
        /// Nullable&lt;byte&gt; lets the column hold null as well as any value from 0 to 255.
        /// Readers have to treat null separately from 0.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<byte> ofInactive {
            get {
                return this._ofInactive;
            }
            set {
                this.ReportPropertyChanging("ofInactive");
                this._ofInactive = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ofInactive");
            }
        }
        private Nullable<byte> _ofInactive;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<byte> ofOnWeb {
            get {
                return this._ofOnWeb;
            }
            set {
                this.ReportPropertyChanging("ofOnWeb");
                this._ofOnWeb = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ofOnWeb");
            }
        }
        private Nullable<byte> _ofOnWeb;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<byte> ofConnectivityType {
            get {
                return this._ofConnectivityType;
            }
            set {
                this.ReportPropertyChanging("ofConnectivityType");
                this._ofConnectivityType = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ofConnectivityType");
            }
        }
        private Nullable<byte> _ofConnectivityType;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofWebClaimAcctNumb {
            get {
                return this._ofWebClaimAcctNumb;
            }
            set {
                this.ReportPropertyChanging("ofWebClaimAcctNumb");
                this._ofWebClaimAcctNumb = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofWebClaimAcctNumb");
            }
        }
        private string _ofWebClaimAcctNumb;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofWebClaimPassword {
            get {
                return this._ofWebClaimPassword;
            }
            set {
                this.ReportPropertyChanging("ofWebClaimPassword");
                this._ofWebClaimPassword = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofWebClaimPassword");
            }
        }
        private string _ofWebClaimPassword;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<byte> ofProviderNameType {
            get {
                return this._ofProviderNameType;
            }
            set {
                this.ReportPropertyChanging("ofProviderNameType");
                this._ofProviderNameType = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ofProviderNameType");
            }
        }
        private Nullable<byte> _ofProviderNameType;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofOBLoginID {
            get {
                return this._ofOBLoginID;
            }
            set {
                this.ReportPropertyChanging("ofOBLoginID");
                this._ofOBLoginID = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofOBLoginID");
            }
        }
        private string _ofOBLoginID;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofOBPassword {
            get {
                return this._ofOBPassword;
            }
            set {
                this.ReportPropertyChanging("ofOBPassword");
                this._ofOBPassword = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofOBPassword");
            }
        }
        private string _ofOBPassword;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofOBOfficeCode {
            get {
                return this._ofOBOfficeCode;
            }
            set {
                this.ReportPropertyChanging("ofOBOfficeCode");
                this._ofOBOfficeCode = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofOBOfficeCode");
            }
        }
        private string _ofOBOfficeCode;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<byte> ofOBGetRecommendation {
            get {
                return this._ofOBGetRecommendation;
            }
            set {
                this.ReportPropertyChanging("ofOBGetRecommendation");
                this._ofOBGetRecommendation = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ofOBGetRecommendation");
            }
        }
        private Nullable<byte> _ofOBGetRecommendation;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofNPI {
            get {
                return this._ofNPI;
            }
            set {
                this.ReportPropertyChanging("ofNPI");
                this._ofNPI = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofNPI");
            }
        }
        private string _ofNPI;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofXChargeMID {
            get {
                return this._ofXChargeMID;
            }
            set {
                this.ReportPropertyChanging("ofXChargeMID");
                this._ofXChargeMID = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofXChargeMID");
            }
        }
        private string _ofXChargeMID;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofXChargeMID2 {
            get {
                return this._ofXChargeMID2;
            }
            set {
                this.ReportPropertyChanging("ofXChargeMID2");
                this._ofXChargeMID2 = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofXChargeMID2");
            }
        }
        private string _ofXChargeMID2;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofVancoClientID {
            get {
                return this._ofVancoClientID;
            }
            set {
                this.ReportPropertyChanging("ofVancoClientID");
                this._ofVancoClientID = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofVancoClientID");
            }
        }
        private string _ofVancoClientID;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofVancoUserID {
            get {
                return this._ofVancoUserID;
            }
            set {
                this.ReportPropertyChanging("ofVancoUserID");
                this._ofVancoUserID = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofVancoUserID");
            }
        }
        private string _ofVancoUserID;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofVancoPassword {
            get {
                return this._ofVancoPassword;
            }
            set {
                this.ReportPropertyChanging("ofVancoPassword");
                this._ofVancoPassword = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofVancoPassword");
            }
        }
        private string _ofVancoPassword;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofVancoIFrameID {
            get {
                return this._ofVancoIFrameID;
            }
            set {
                this.ReportPropertyChanging("ofVancoIFrameID");
                this._ofVancoIFrameID = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofVancoIFrameID");
            }
        }
        private string _ofVancoIFrameID;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofClaimConnectId {
            get {
                return this._ofClaimConnectId;
            }
            set {
                this.ReportPropertyChanging("ofClaimConnectId");
                this._ofClaimConnectId = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofClaimConnectId");
            }
        }
        private string _ofClaimConnectId;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ofClaimConnectPassword {
            get {
                return this._ofClaimConnectPassword;
            }
            set {
                this.ReportPropertyChanging("ofClaimConnectPassword");
                this._ofClaimConnectPassword = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ofClaimConnectPassword");
            }
        }
        private string _ofClaimConnectPassword;
        /// <summary>
        /// Navigation property for the GridColumn rows related through FK_GridColumn_4__13.
        /// XmlIgnore and SoapIgnore drop it from XML and SOAP serialization, while DataMember keeps
        /// it in data contract serialization, where IsReference=true lets the related rows travel
        /// with the office.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridColumn_4__13", "GridColumn")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public EntityCollection<GridColumn> GridColumn {
            get {
                // There is no backing field: each read asks the RelationshipManager for the
                // collection bound to the named relationship and the target role "GridColumn".
                // Both strings must match the model exactly, or the lookup fails.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<GridColumn>("DorvolorMasterModel.FK_GridColumn_4__13", "GridColumn");
            }
            set {
                // A null assignment is ignored and leaves the current collection in place. A
                // non-null one is handed to InitializeRelatedCollection, which is how a serializer
                // can attach a collection it has rebuilt.
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<GridColumn>("DorvolorMasterModel.FK_GridColumn_4__13", "GridColumn", value);
                }
            }
        }
        /// <summary>
        /// Same pattern as GridColumn, bound to relationship FK_GridColumnApplied_Office with
        /// target role "GridColumnApplied". The strings in the getter and the setter must stay
        /// identical to each other and to the model.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_GridColumnApplied_Office", "GridColumnApplied")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public EntityCollection<GridColumnApplied> GridColumnApplied {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<GridColumnApplied>("DorvolorMasterModel.FK_GridColumnApplied_Office", "GridColumnApplied");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<GridColumnApplied>("DorvolorMasterModel.FK_GridColumnApplied_Office", "GridColumnApplied", value);
                }
            }
        }
        /// <summary>
        /// A plain read and write of _entityState with no notification and no check, so setting it
        /// neither marks the entity changed nor follows the context's own state. As a data member
        /// it is serialized, so a value set on one side of a data contract exchange reaches the
        /// other side.
        /// </summary>
        [DataMemberAttribute()]
        public EntityState EntityStateTracker {
            get {
                return this._entityState;
            }
            set {
                this._entityState = value;
            }
        }
        /// <summary>
        /// Auto-property with no initializer, so it is null on a new instance and after
        /// CreateOffice, and callers must assign a list before adding to it. As a data member,
        /// whatever list is set travels with the serialized office.
        /// </summary>
        [DataMemberAttribute()]
        public System.Collections.Generic.List<ChangedEntityReferenceHelper> ChangedReferences {
            get;
            set;
        }
    }
    #endregion
    
}
