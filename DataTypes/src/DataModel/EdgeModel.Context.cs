/*
 * Exposes an Entity Framework ObjectContext, EdgeEntities, that opens the EdgeEntities entity
 * container and offers one lazily created ObjectSet per entity set, through which callers query,
 * add and delete rows. Every constructor ends in Initialize, which first applies the command
 * timeout from Globals.SqlTimeout, then turns off proxy creation, then subscribes to
 * ObjectMaterialized. From then on, each entity the context builds from store data passes through
 * HandleObjectMaterialized. Entities implementing IObjectWithChangeTracker get MarkAsUnchanged,
 * with their ChangeTrackingEnabled flag put back as it was, and then StoreReferenceKeyValues. The
 * set properties share nothing but the context, and each caches its set in its own private field
 * on first read.
 */
#pragma warning disable 1591

namespace Dorvolor.DataTypes.DataModel
{
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class EdgeEntities : ObjectContext
    {
    	/// <summary>
    	/// The "name=" prefix tells EntityClient to treat the rest as a key into the
    	/// connectionStrings section of the application configuration, not as a literal connection
    	/// string. Only the parameterless constructor uses this value, so renaming that
    	/// configuration entry means changing this string too, or that constructor fails when it
    	/// looks up the key.
    	/// </summary>
    	public const string ConnectionString = "name=EdgeEntities";
    	/// <summary>
    	/// Passed as the default container by all three constructors. Every set name given to
    	/// CreateObjectSet below is resolved inside this container, so this value must match the
    	/// container name in the model metadata the connection points at.
    	/// </summary>
    	public const string ContainerName = "EdgeEntities";
    
    	#region Constructors
    	/// <summary>
    	/// Called first by Initialize, so the timeout is in place before any query can run,
    	/// whichever constructor was used. Because it is protected virtual, a subclass override
    	/// replaces the timeout step unless it calls the base method. The override runs during base
    	/// construction, before the subclass constructor body, so it must not rely on state that
    	/// body sets. Wrapping Globals.SqlTimeout in a non-null int? means the provider's default
    	/// timeout is never used once this runs.
    	/// </summary>
    	protected virtual void SetPartialClassProperties()
    	{
    	   // Set CommandTimeout to SqlTimeout.
    		this.CommandTimeout = new int?(Globals.SqlTimeout);
    	}
    
        /// <summary>
        /// Initializes a new EdgeEntities object using the connection string found in the 'EdgeEntities' section of the application configuration file.
        /// </summary>
        public EdgeEntities()
            : base(ConnectionString, ContainerName)
        {
            // Each constructor must call Initialize itself, because the three do not chain to one
            // another. A new constructor that left out this call would keep the default timeout,
            // keep proxy creation on, and never run HandleObjectMaterialized for the entities it
            // loads.
            this.Initialize();
        }
    
        /// <summary>
        /// Initialize a new EdgeEntities object.
        /// </summary>
        public EdgeEntities(string connectionString)
            : base(connectionString, ContainerName)
        {
            // The argument may be a full EntityClient connection string, with metadata, provider
            // and provider connection string, or a "name=" reference like ConnectionString. In
            // both cases the default container is still ContainerName, so the set names used below
            // must exist in whatever model that connection describes.
            this.Initialize();
        }
    
        /// <summary>
        /// Initialize a new EdgeEntities object.
        /// </summary>
        public EdgeEntities(EntityConnection connection) : base(connection, ContainerName)
        {
            // This overload takes an EntityConnection the caller has already built, for example
            // one opened elsewhere and shared. The container is still forced to ContainerName, and
            // Initialize runs just as it does for the other two constructors.
            this.Initialize();
        }
    
       /// <summary>
       /// Runs once per constructed context. Calling it a second time on the same instance would
       /// attach HandleObjectMaterialized twice, and each materialized entity would then be reset
       /// and have StoreReferenceKeyValues run twice.
       /// </summary>
       private void Initialize()
        {
    	   // The timeout comes before the event subscription. No query can run until construction
    	   // returns, so the order among these three steps matters only to a subclass override of
    	   // SetPartialClassProperties, which runs before proxies are turned off and before the
    	   // handler is attached.
    	   SetPartialClassProperties();
           // With proxy creation off, queries return instances of the entity classes themselves
           // and never runtime-derived proxy subclasses. As a result, an entity's GetType() is its
           // declared class, and navigation properties are not filled in lazily through proxy
           // overrides. Related data must be requested explicitly, for instance through Include or
           // LoadProperty, or it stays unloaded.
           this.ContextOptions.ProxyCreationEnabled = false;
            // ObjectMaterialized is raised when the context creates an entity object from store
            // data during a query or a load, after the scalar values are set and before the entity
            // reaches the caller. Entities that callers construct themselves and then add or
            // attach do not pass through this handler.
            this.ObjectMaterialized += HandleObjectMaterialized;
        }
    
        /// <summary>
        /// Runs synchronously inside query enumeration for each materialized entity. Anything
        /// thrown here, including from MarkAsUnchanged or StoreReferenceKeyValues, comes out of the
        /// enumeration or load call that triggered it.
        /// </summary>
        private void HandleObjectMaterialized(object sender, ObjectMaterializedEventArgs e)
        {
    		// The "as" cast yields null for entity types that do not implement
    		// IObjectWithChangeTracker. Those entities skip every step below and keep the state
    		// the context gave them.
    		var entity = e.Entity as IObjectWithChangeTracker;
    		if ((entity != null))
    		{
    			// Reads the flag before MarkAsUnchanged so it can be put back afterward, whatever
    			// MarkAsUnchanged does to it. For example, if the flag is false here and
    			// MarkAsUnchanged turns tracking on, the finally block sets it back to false. If
    			// it was true, it stays true. The entity therefore leaves materialization with the
    			// same tracking switch it arrived with, now in the unchanged state.
    			bool acceptChangesDuringMaterialization = entity.ChangeTracker.ChangeTrackingEnabled;
    			// The try/finally ensures the flag is restored even when MarkAsUnchanged throws.
    			// In that case the exception still propagates and StoreReferenceKeyValues is not
    			// reached for this entity.
    			try
    			{
    				entity.MarkAsUnchanged();
    			}
    			finally
    			{
    				// Writes back the value captured before the reset. It sits in finally so that
    				// a failure in MarkAsUnchanged cannot leave the flag changed.
    				entity.ChangeTracker.ChangeTrackingEnabled = acceptChangesDuringMaterialization;
    			}
    			// Runs only for entities that implement IObjectWithChangeTracker and only after
    			// MarkAsUnchanged has returned normally and the flag has been restored. It is
    			// called on this context, with the freshly materialized entity as its argument.
    			this.StoreReferenceKeyValues(entity);
    		}
        }
    	#endregion
        #region ObjectSet Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<TranzactionAdjustment> TranzactionAdjustments
        {
            // Creates the set on first read and caches it. The first get finds
            // _tranzactionAdjustments null, calls CreateObjectSet with the name
            // "TranzactionAdjustments", stores the result and returns it. Every later get returns
            // that same instance. The string is an entity set name looked up in ContainerName and
            // must match the model exactly. If it does not, CreateObjectSet fails on that first
            // read, not when the context is constructed.
            get  { return _tranzactionAdjustments  ?? (_tranzactionAdjustments = CreateObjectSet<TranzactionAdjustment>("TranzactionAdjustments")); }
        }
        /// <summary>
        /// Backing cache for TranzactionAdjustments. It starts null and is only ever assigned by
        /// the getter above, so each context builds at most one set for this entity set in normal
        /// single-threaded use.
        /// </summary>
        private ObjectSet<TranzactionAdjustment> _tranzactionAdjustments;


        /// <summary>
        /// Like every property below, this repeats the lazy pattern of TranzactionAdjustments with
        /// its own cache field. Adding a new entity set means adding a matching property and field
        /// pair with the set name spelled exactly as in the model.
        /// </summary>
        public ObjectSet<TranzactionAdjustmentClassification> TranzactionAdjustmentClassifications
        {
            get  { return _tranzactionAdjustmentClassifications  ?? (_tranzactionAdjustmentClassifications = CreateObjectSet<TranzactionAdjustmentClassification>("TranzactionAdjustmentClassifications")); }
        }
        private ObjectSet<TranzactionAdjustmentClassification> _tranzactionAdjustmentClassifications;


        /// <summary>
        /// The set name string uses the same "Tranzaction" spelling as its class. Here the entity
        /// set name and the property name coincide, but the string passed to CreateObjectSet, not
        /// the property name, is what selects the set.
        /// </summary>
        public ObjectSet<TranzactionAdjustmentType> TranzactionAdjustmentTypes
        {
            get  { return _tranzactionAdjustmentTypes  ?? (_tranzactionAdjustmentTypes = CreateObjectSet<TranzactionAdjustmentType>("TranzactionAdjustmentTypes")); }
        }
        private ObjectSet<TranzactionAdjustmentType> _tranzactionAdjustmentTypes;


        /// <summary>
        /// Queries through this set are tracked by this context, and HandleObjectMaterialized runs
        /// on each CreditCardDetail it returns if that class implements IObjectWithChangeTracker.
        /// </summary>
        public ObjectSet<CreditCardDetail> CreditCardDetails
        {
            get  { return _creditCardDetails  ?? (_creditCardDetails = CreateObjectSet<CreditCardDetail>("CreditCardDetails")); }
        }
        private ObjectSet<CreditCardDetail> _creditCardDetails;


        public ObjectSet<EftDetail> EftDetails
        {
            get  { return _eftDetails  ?? (_eftDetails = CreateObjectSet<EftDetail>("EftDetails")); }
        }
        private ObjectSet<EftDetail> _eftDetails;


        public ObjectSet<BasicTransactionDetail> BasicTransactionDetails
        {
            get  { return _basicTransactionDetails  ?? (_basicTransactionDetails = CreateObjectSet<BasicTransactionDetail>("BasicTransactionDetails")); }
        }
        private ObjectSet<BasicTransactionDetail> _basicTransactionDetails;


        /// <summary>
        /// The property and set are named InsuranceCompanies, but the element type is Insurance.
        /// CreateObjectSet&lt;T&gt; requires the named set to hold T, so changing either the type
        /// argument or the string alone breaks this property on first read.
        /// </summary>
        public ObjectSet<Insurance> InsuranceCompanies
        {
            get  { return _insuranceCompanies  ?? (_insuranceCompanies = CreateObjectSet<Insurance>("InsuranceCompanies")); }
        }
        private ObjectSet<Insurance> _insuranceCompanies;


        public ObjectSet<InsurancePlan> InsurancePlans
        {
            get  { return _insurancePlans  ?? (_insurancePlans = CreateObjectSet<InsurancePlan>("InsurancePlans")); }
        }
        private ObjectSet<InsurancePlan> _insurancePlans;


        public ObjectSet<Employer> Employers
        {
            get  { return _employers  ?? (_employers = CreateObjectSet<Employer>("Employers")); }
        }
        private ObjectSet<Employer> _employers;


        /// <summary>
        /// Transactions and the sets named with "Tranzaction" are separate entity sets with
        /// separate element types, even though the names are close. Each resolves only its own
        /// string.
        /// </summary>
        public ObjectSet<Transaction> Transactions
        {
            get  { return _transactions  ?? (_transactions = CreateObjectSet<Transaction>("Transactions")); }
        }
        private ObjectSet<Transaction> _transactions;
    
        public ObjectSet<BaseAddress> BaseAddresses
        {
            get  { return _baseAddresses  ?? (_baseAddresses = CreateObjectSet<BaseAddress>("BaseAddresses")); }
        }
        private ObjectSet<BaseAddress> _baseAddresses;


        /// <summary>
        /// The set name puts the plural on the first word, "PaymentsOnFile", while the element type
        /// is PaymentOnFile. The string must keep the model's spelling, not a form derived from the
        /// class name.
        /// </summary>
        public ObjectSet<PaymentOnFile> PaymentsOnFile
        {
            get  { return _paymentsOnFile  ?? (_paymentsOnFile = CreateObjectSet<PaymentOnFile>("PaymentsOnFile")); }
        }
        private ObjectSet<PaymentOnFile> _paymentsOnFile;


        public ObjectSet<ZipCode> ZipCodes
        {
            get  { return _zipCodes  ?? (_zipCodes = CreateObjectSet<ZipCode>("ZipCodes")); }
        }
        private ObjectSet<ZipCode> _zipCodes;


        public ObjectSet<InsuranceDetail> InsuranceDetails
        {
            get  { return _insuranceDetails  ?? (_insuranceDetails = CreateObjectSet<InsuranceDetail>("InsuranceDetails")); }
        }
        private ObjectSet<InsuranceDetail> _insuranceDetails;


        public ObjectSet<Thumbnail> Thumbnails
        {
            get  { return _thumbnails  ?? (_thumbnails = CreateObjectSet<Thumbnail>("Thumbnails")); }
        }
        private ObjectSet<Thumbnail> _thumbnails;


        public ObjectSet<Contract> Contracts
        {
            get  { return _contracts  ?? (_contracts = CreateObjectSet<Contract>("Contracts")); }
        }
        private ObjectSet<Contract> _contracts;


        public ObjectSet<Phase> Phases
        {
            get  { return _phases  ?? (_phases = CreateObjectSet<Phase>("Phases")); }
        }
        private ObjectSet<Phase> _phases;


        /// <summary>
        /// Like every other set here, this one is tied to this context instance. Using it after the
        /// context is disposed fails, and entities queried through it are tracked by this context
        /// and no other.
        /// </summary>
        public ObjectSet<PatientModel> PatientModels
        {
            get  { return _patientModels  ?? (_patientModels = CreateObjectSet<PatientModel>("PatientModels")); }
        }
        private ObjectSet<PatientModel> _patientModels;


        /// <summary>
        /// The property and set are named ResponsibleParties, while the element type is
        /// ResponsiblePartyModel. Code searching for the class name will not find the property by
        /// name.
        /// </summary>
        public ObjectSet<ResponsiblePartyModel> ResponsibleParties
        {
            get  { return _responsibleParties  ?? (_responsibleParties = CreateObjectSet<ResponsiblePartyModel>("ResponsibleParties")); }
        }
        private ObjectSet<ResponsiblePartyModel> _responsibleParties;


        /// <summary>
        /// The property has the same name as its element type. In type positions, such as the
        /// generic argument here and in the field declaration, C# resolves the name to the type. In
        /// member access on a context instance, the same name reaches this property. Other sets
        /// below with the same pattern, such as Patient2Patient and Professional2Notepad, rely on
        /// the same rule.
        /// </summary>
        public ObjectSet<Patient2ResponsibleParty> Patient2ResponsibleParty
        {
            get  { return _patient2ResponsibleParty  ?? (_patient2ResponsibleParty = CreateObjectSet<Patient2ResponsibleParty>("Patient2ResponsibleParty")); }
        }
        private ObjectSet<Patient2ResponsibleParty> _patient2ResponsibleParty;


        public ObjectSet<ContractGroup> ContractGroups
        {
            get  { return _contractGroups  ?? (_contractGroups = CreateObjectSet<ContractGroup>("ContractGroups")); }
        }
        private ObjectSet<ContractGroup> _contractGroups;


        /// <summary>
        /// The property and set carry the suffix "Links", but the element type is
        /// ResponsibleParty2Insurance. The string must stay "ResponsibleParty2InsuranceLinks" to
        /// match the model.
        /// </summary>
        public ObjectSet<ResponsibleParty2Insurance> ResponsibleParty2InsuranceLinks
        {
            get  { return _responsibleParty2InsuranceLinks  ?? (_responsibleParty2InsuranceLinks = CreateObjectSet<ResponsibleParty2Insurance>("ResponsibleParty2InsuranceLinks")); }
        }
        private ObjectSet<ResponsibleParty2Insurance> _responsibleParty2InsuranceLinks;


        public ObjectSet<InsuranceCode> InsuranceCodes
        {
            get  { return _insuranceCodes  ?? (_insuranceCodes = CreateObjectSet<InsuranceCode>("InsuranceCodes")); }
        }
        private ObjectSet<InsuranceCode> _insuranceCodes;


        /// <summary>
        /// FindingsCategories, FindingsResponses and FindingsDetails are three separate sets with
        /// separate caches. Reading one does not create the others.
        /// </summary>
        public ObjectSet<FindingsCategory> FindingsCategories
        {
            get  { return _findingsCategories  ?? (_findingsCategories = CreateObjectSet<FindingsCategory>("FindingsCategories")); }
        }
        private ObjectSet<FindingsCategory> _findingsCategories;


        public ObjectSet<FindingsResponse> FindingsResponses
        {
            get  { return _findingsResponses  ?? (_findingsResponses = CreateObjectSet<FindingsResponse>("FindingsResponses")); }
        }
        private ObjectSet<FindingsResponse> _findingsResponses;


        public ObjectSet<FindingsDetail> FindingsDetails
        {
            get  { return _findingsDetails  ?? (_findingsDetails = CreateObjectSet<FindingsDetail>("FindingsDetails")); }
        }
        private ObjectSet<FindingsDetail> _findingsDetails;


        /// <summary>
        /// Entities returned through this set are reset to unchanged by HandleObjectMaterialized,
        /// provided InsuranceSubscriber implements IObjectWithChangeTracker. Freshly queried rows
        /// therefore start with no pending changes.
        /// </summary>
        public ObjectSet<InsuranceSubscriber> InsuranceSubscribers
        {
            get  { return _insuranceSubscribers  ?? (_insuranceSubscribers = CreateObjectSet<InsuranceSubscriber>("InsuranceSubscribers")); }
        }
        private ObjectSet<InsuranceSubscriber> _insuranceSubscribers;


        public ObjectSet<FamilyRelationship> FamilyRelationships
        {
            get  { return _familyRelationships  ?? (_familyRelationships = CreateObjectSet<FamilyRelationship>("FamilyRelationships")); }
        }
        private ObjectSet<FamilyRelationship> _familyRelationships;


        public ObjectSet<Procedure> Procedures
        {
            get  { return _procedures  ?? (_procedures = CreateObjectSet<Procedure>("Procedures")); }
        }
        private ObjectSet<Procedure> _procedures;


        public ObjectSet<Orthodontist> Orthodontists
        {
            get  { return _orthodontists  ?? (_orthodontists = CreateObjectSet<Orthodontist>("Orthodontists")); }
        }
        private ObjectSet<Orthodontist> _orthodontists;


        /// <summary>
        /// The lazy cache means merely referencing Reminders costs one CreateObjectSet call per
        /// context. No query is sent to the store until the set is enumerated or used in a query.
        /// </summary>
        public ObjectSet<Reminder> Reminders
        {
            get  { return _reminders  ?? (_reminders = CreateObjectSet<Reminder>("Reminders")); }
        }
        private ObjectSet<Reminder> _reminders;


        public ObjectSet<Office> Offices
        {
            get  { return _offices  ?? (_offices = CreateObjectSet<Office>("Offices")); }
        }
        private ObjectSet<Office> _offices;


        public ObjectSet<UserCaption> UserCaptions
        {
            get  { return _userCaptions  ?? (_userCaptions = CreateObjectSet<UserCaption>("UserCaptions")); }
        }
        private ObjectSet<UserCaption> _userCaptions;


        public ObjectSet<PatientCustomItem> PatientCustomItems
        {
            get  { return _patientCustomItems  ?? (_patientCustomItems = CreateObjectSet<PatientCustomItem>("PatientCustomItems")); }
        }
        private ObjectSet<PatientCustomItem> _patientCustomItems;


        public ObjectSet<ResPartyCustomItem> ResPartyCustomItems
        {
            get  { return _resPartyCustomItems  ?? (_resPartyCustomItems = CreateObjectSet<ResPartyCustomItem>("ResPartyCustomItems")); }
        }
        private ObjectSet<ResPartyCustomItem> _resPartyCustomItems;


        /// <summary>
        /// Appointments and ScheduledAppointmentModels near the end are distinct entity sets with
        /// distinct element types. Changes made through one are not visible as entities of the
        /// other.
        /// </summary>
        public ObjectSet<Appointment> Appointments
        {
            get  { return _appointments  ?? (_appointments = CreateObjectSet<Appointment>("Appointments")); }
        }
        private ObjectSet<Appointment> _appointments;


        /// <summary>
        /// The property name matches its element type, as with Patient2ResponsibleParty above. The
        /// same type-versus-member name resolution applies.
        /// </summary>
        public ObjectSet<Patient2Patient> Patient2Patient
        {
            get  { return _patient2Patient  ?? (_patient2Patient = CreateObjectSet<Patient2Patient>("Patient2Patient")); }
        }
        private ObjectSet<Patient2Patient> _patient2Patient;


        public ObjectSet<School> Schools
        {
            get  { return _schools  ?? (_schools = CreateObjectSet<School>("Schools")); }
        }
        private ObjectSet<School> _schools;


        public ObjectSet<Family> Families
        {
            get  { return _families  ?? (_families = CreateObjectSet<Family>("Families")); }
        }
        private ObjectSet<Family> _families;


        public ObjectSet<EdgeReport> EdgeReports
        {
            get  { return _edgeReports  ?? (_edgeReports = CreateObjectSet<EdgeReport>("EdgeReports")); }
        }
        private ObjectSet<EdgeReport> _edgeReports;


        public ObjectSet<ReportType> ReportTypes
        {
            get  { return _reportTypes  ?? (_reportTypes = CreateObjectSet<ReportType>("ReportTypes")); }
        }
        private ObjectSet<ReportType> _reportTypes;


        /// <summary>
        /// Because proxy creation is off in Initialize, EventLog instances from this set are plain
        /// EventLog objects. Any related entities must be loaded explicitly.
        /// </summary>
        public ObjectSet<EventLog> EventLogs
        {
            get  { return _eventLogs  ?? (_eventLogs = CreateObjectSet<EventLog>("EventLogs")); }
        }
        private ObjectSet<EventLog> _eventLogs;
    
        /// <summary>
        /// GridTemplateSchedules, GridTemplateScheduleDetails and GridTemplates are independent
        /// sets. Loading a template through one does not load its schedule rows through the others
        /// unless the query requests them.
        /// </summary>
        public ObjectSet<GridTemplateSchedule> GridTemplateSchedules
        {
            get  { return _gridTemplateSchedules  ?? (_gridTemplateSchedules = CreateObjectSet<GridTemplateSchedule>("GridTemplateSchedules")); }
        }
        private ObjectSet<GridTemplateSchedule> _gridTemplateSchedules;


        public ObjectSet<GridTemplateScheduleDetail> GridTemplateScheduleDetails
        {
            get  { return _gridTemplateScheduleDetails  ?? (_gridTemplateScheduleDetails = CreateObjectSet<GridTemplateScheduleDetail>("GridTemplateScheduleDetails")); }
        }
        private ObjectSet<GridTemplateScheduleDetail> _gridTemplateScheduleDetails;


        public ObjectSet<GridTemplate> GridTemplates
        {
            get  { return _gridTemplates  ?? (_gridTemplates = CreateObjectSet<GridTemplate>("GridTemplates")); }
        }
        private ObjectSet<GridTemplate> _gridTemplates;
    

        /// <summary>
        /// The set is named MiscellaneousCharges, while MiscChargeGroups and the related sets
        /// further down use the shortened "MiscCharge" spelling. Each string must match its own
        /// model name.
        /// </summary>
        public ObjectSet<MiscellaneousCharge> MiscellaneousCharges
        {
            get  { return _miscellaneousCharges  ?? (_miscellaneousCharges = CreateObjectSet<MiscellaneousCharge>("MiscellaneousCharges")); }
        }
        private ObjectSet<MiscellaneousCharge> _miscellaneousCharges;
    
        public ObjectSet<ContractClass> ContractClasses
        {
            get  { return _contractClasses  ?? (_contractClasses = CreateObjectSet<ContractClass>("ContractClasses")); }
        }
        private ObjectSet<ContractClass> _contractClasses;
    
        public ObjectSet<LateFee> LateFees
        {
            get  { return _lateFees  ?? (_lateFees = CreateObjectSet<LateFee>("LateFees")); }
        }
        private ObjectSet<LateFee> _lateFees;
    
        public ObjectSet<TransactionReportLog> TransactionReportLogs
        {
            get  { return _transactionReportLogs  ?? (_transactionReportLogs = CreateObjectSet<TransactionReportLog>("TransactionReportLogs")); }
        }
        private ObjectSet<TransactionReportLog> _transactionReportLogs;

        /// <summary>
        /// Operators follows the same lazy pattern. A null _operators means only that the set has
        /// not been read yet in this context.
        /// </summary>
        public ObjectSet<Operator> Operators
        {
            get  { return _operators  ?? (_operators = CreateObjectSet<Operator>("Operators")); }
        }
        private ObjectSet<Operator> _operators;


        /// <summary>
        /// TxCells, TxCols, TxListDetails, TxLists, TxPhaseStyles, TxRows and TxStyles form one run
        /// of sets with a shared prefix. Each still has its own cache field and set name.
        /// </summary>
        public ObjectSet<TxCell> TxCells
        {
            get  { return _txCells  ?? (_txCells = CreateObjectSet<TxCell>("TxCells")); }
        }
        private ObjectSet<TxCell> _txCells;


        public ObjectSet<TxCol> TxCols
        {
            get  { return _txCols  ?? (_txCols = CreateObjectSet<TxCol>("TxCols")); }
        }
        private ObjectSet<TxCol> _txCols;


        public ObjectSet<TxListDetail> TxListDetails
        {
            get  { return _txListDetails  ?? (_txListDetails = CreateObjectSet<TxListDetail>("TxListDetails")); }
        }
        private ObjectSet<TxListDetail> _txListDetails;


        public ObjectSet<TxList> TxLists
        {
            get  { return _txLists  ?? (_txLists = CreateObjectSet<TxList>("TxLists")); }
        }
        private ObjectSet<TxList> _txLists;


        public ObjectSet<TxPhaseStyle> TxPhaseStyles
        {
            get  { return _txPhaseStyles  ?? (_txPhaseStyles = CreateObjectSet<TxPhaseStyle>("TxPhaseStyles")); }
        }
        private ObjectSet<TxPhaseStyle> _txPhaseStyles;


        public ObjectSet<TxRow> TxRows
        {
            get  { return _txRows  ?? (_txRows = CreateObjectSet<TxRow>("TxRows")); }
        }
        private ObjectSet<TxRow> _txRows;


        public ObjectSet<TxStyle> TxStyles
        {
            get  { return _txStyles  ?? (_txStyles = CreateObjectSet<TxStyle>("TxStyles")); }
        }
        private ObjectSet<TxStyle> _txStyles;


        /// <summary>
        /// ColorThemes and ColorThemeDetails are separate sets. As elsewhere, detail rows are not
        /// loaded along with their parent unless a query includes them.
        /// </summary>
        public ObjectSet<ColorTheme> ColorThemes
        {
            get  { return _colorThemes  ?? (_colorThemes = CreateObjectSet<ColorTheme>("ColorThemes")); }
        }
        private ObjectSet<ColorTheme> _colorThemes;


        public ObjectSet<ColorThemeDetail> ColorThemeDetails
        {
            get  { return _colorThemeDetails  ?? (_colorThemeDetails = CreateObjectSet<ColorThemeDetail>("ColorThemeDetails")); }
        }
        private ObjectSet<ColorThemeDetail> _colorThemeDetails;


        public ObjectSet<TreatmentPlanDetail> TreatmentPlanDetails
        {
            get  { return _treatmentPlanDetails  ?? (_treatmentPlanDetails = CreateObjectSet<TreatmentPlanDetail>("TreatmentPlanDetails")); }
        }
        private ObjectSet<TreatmentPlanDetail> _treatmentPlanDetails;


        public ObjectSet<TreatmentSequenceDetail> TreatmentSequenceDetails
        {
            get  { return _treatmentSequenceDetails  ?? (_treatmentSequenceDetails = CreateObjectSet<TreatmentSequenceDetail>("TreatmentSequenceDetails")); }
        }
        private ObjectSet<TreatmentSequenceDetail> _treatmentSequenceDetails;


        public ObjectSet<TreatmentSequenceList> TreatmentSequenceLists
        {
            get  { return _treatmentSequenceLists  ?? (_treatmentSequenceLists = CreateObjectSet<TreatmentSequenceList>("TreatmentSequenceLists")); }
        }
        private ObjectSet<TreatmentSequenceList> _treatmentSequenceLists;


        public ObjectSet<TreatmentSequenceListDetail> TreatmentSequenceListDetails
        {
            get  { return _treatmentSequenceListDetails  ?? (_treatmentSequenceListDetails = CreateObjectSet<TreatmentSequenceListDetail>("TreatmentSequenceListDetails")); }
        }
        private ObjectSet<TreatmentSequenceListDetail> _treatmentSequenceListDetails;


        public ObjectSet<TreatmentSequenceTemplate> TreatmentSequenceTemplates
        {
            get  { return _treatmentSequenceTemplates  ?? (_treatmentSequenceTemplates = CreateObjectSet<TreatmentSequenceTemplate>("TreatmentSequenceTemplates")); }
        }
        private ObjectSet<TreatmentSequenceTemplate> _treatmentSequenceTemplates;


        public ObjectSet<TreatmentSequenceTemplateDetail> TreatmentSequenceTemplateDetails
        {
            get  { return _treatmentSequenceTemplateDetails  ?? (_treatmentSequenceTemplateDetails = CreateObjectSet<TreatmentSequenceTemplateDetail>("TreatmentSequenceTemplateDetails")); }
        }
        private ObjectSet<TreatmentSequenceTemplateDetail> _treatmentSequenceTemplateDetails;


        /// <summary>
        /// AutoReceiptModels, AutoReceiptDetailModels and PendingAutoReceipts are three independent
        /// sets. The first two keep the "Model" suffix in both the set name and the element type.
        /// </summary>
        public ObjectSet<AutoReceiptModel> AutoReceiptModels
        {
            get  { return _autoReceiptModels  ?? (_autoReceiptModels = CreateObjectSet<AutoReceiptModel>("AutoReceiptModels")); }
        }
        private ObjectSet<AutoReceiptModel> _autoReceiptModels;


        public ObjectSet<AutoReceiptDetailModel> AutoReceiptDetailModels
        {
            get  { return _autoReceiptDetailModels  ?? (_autoReceiptDetailModels = CreateObjectSet<AutoReceiptDetailModel>("AutoReceiptDetailModels")); }
        }
        private ObjectSet<AutoReceiptDetailModel> _autoReceiptDetailModels;


        public ObjectSet<PendingAutoReceipt> PendingAutoReceipts
        {
            get  { return _pendingAutoReceipts  ?? (_pendingAutoReceipts = CreateObjectSet<PendingAutoReceipt>("PendingAutoReceipts")); }
        }
        private ObjectSet<PendingAutoReceipt> _pendingAutoReceipts;
    
        /// <summary>
        /// The set is named AppliedGridTemplates, but the element type is GridTemplateApplied, with
        /// the words in reverse order. Both the string and the type argument must keep these exact
        /// forms.
        /// </summary>
        public ObjectSet<GridTemplateApplied> AppliedGridTemplates
        {
            get  { return _appliedGridTemplates  ?? (_appliedGridTemplates = CreateObjectSet<GridTemplateApplied>("AppliedGridTemplates")); }
        }
        private ObjectSet<GridTemplateApplied> _appliedGridTemplates;
    
        public ObjectSet<GridNoteModel> GridNoteModels
        {
            get  { return _gridNoteModels  ?? (_gridNoteModels = CreateObjectSet<GridNoteModel>("GridNoteModels")); }
        }
        private ObjectSet<GridNoteModel> _gridNoteModels;
    
        /// <summary>
        /// The set names GridColumnApplieds, GridTemplateRegionApplieds and GridRowApplieds add a
        /// plain "s" to the type name. The string literals must keep that spelling.
        /// </summary>
        public ObjectSet<GridColumnApplied> GridColumnApplieds
        {
            get  { return _gridColumnApplieds  ?? (_gridColumnApplieds = CreateObjectSet<GridColumnApplied>("GridColumnApplieds")); }
        }
        private ObjectSet<GridColumnApplied> _gridColumnApplieds;
    
        public ObjectSet<GridTemplateRegionApplied> GridTemplateRegionApplieds
        {
            get  { return _gridTemplateRegionApplieds  ?? (_gridTemplateRegionApplieds = CreateObjectSet<GridTemplateRegionApplied>("GridTemplateRegionApplieds")); }
        }
        private ObjectSet<GridTemplateRegionApplied> _gridTemplateRegionApplieds;
    
        public ObjectSet<GridCell> GridCells
        {
            get  { return _gridCells  ?? (_gridCells = CreateObjectSet<GridCell>("GridCells")); }
        }
        private ObjectSet<GridCell> _gridCells;
    
        public ObjectSet<GridRowApplied> GridRowApplieds
        {
            get  { return _gridRowApplieds  ?? (_gridRowApplieds = CreateObjectSet<GridRowApplied>("GridRowApplieds")); }
        }
        private ObjectSet<GridRowApplied> _gridRowApplieds;


        public ObjectSet<ChairGroup> ChairGroups
        {
            get  { return _chairGroups  ?? (_chairGroups = CreateObjectSet<ChairGroup>("ChairGroups")); }
        }
        private ObjectSet<ChairGroup> _chairGroups;


        /// <summary>
        /// The property and set are named PaymentAccounts, while the element type is
        /// PaymentAccountModel.
        /// </summary>
        public ObjectSet<PaymentAccountModel> PaymentAccounts
        {
            get  { return _paymentAccounts  ?? (_paymentAccounts = CreateObjectSet<PaymentAccountModel>("PaymentAccounts")); }
        }
        private ObjectSet<PaymentAccountModel> _paymentAccounts;


        public ObjectSet<ElectronicClaim> ElectronicClaims
        {
            get  { return _electronicClaims  ?? (_electronicClaims = CreateObjectSet<ElectronicClaim>("ElectronicClaims")); }
        }
        private ObjectSet<ElectronicClaim> _electronicClaims;


        public ObjectSet<PhaseDate> PhaseDates
        {
            get  { return _phaseDates  ?? (_phaseDates = CreateObjectSet<PhaseDate>("PhaseDates")); }
        }
        private ObjectSet<PhaseDate> _phaseDates;


        public ObjectSet<PendingEftTransaction> PendingEftTransactions
        {
            get  { return _pendingEftTransactions  ?? (_pendingEftTransactions = CreateObjectSet<PendingEftTransaction>("PendingEftTransactions")); }
        }
        private ObjectSet<PendingEftTransaction> _pendingEftTransactions;


        public ObjectSet<OperatoryColumn> OperatoryColumns
        {
            get  { return _operatoryColumns  ?? (_operatoryColumns = CreateObjectSet<OperatoryColumn>("OperatoryColumns")); }
        }
        private ObjectSet<OperatoryColumn> _operatoryColumns;


        public ObjectSet<OperatoryView> OperatoryViews
        {
            get  { return _operatoryViews  ?? (_operatoryViews = CreateObjectSet<OperatoryView>("OperatoryViews")); }
        }
        private ObjectSet<OperatoryView> _operatoryViews;


        public ObjectSet<OperatoryViewDetail> OperatoryViewDetails
        {
            get  { return _operatoryViewDetails  ?? (_operatoryViewDetails = CreateObjectSet<OperatoryViewDetail>("OperatoryViewDetails")); }
        }
        private ObjectSet<OperatoryViewDetail> _operatoryViewDetails;


        /// <summary>
        /// OnlineForms and the five OnlineForms* sets after it are independent, each with its own
        /// cache field and set name string.
        /// </summary>
        public ObjectSet<OnlineForm> OnlineForms
        {
            get  { return _onlineForms  ?? (_onlineForms = CreateObjectSet<OnlineForm>("OnlineForms")); }
        }
        private ObjectSet<OnlineForm> _onlineForms;


        public ObjectSet<OnlineFormsAlertList> OnlineFormsAlertLists
        {
            get  { return _onlineFormsAlertLists  ?? (_onlineFormsAlertLists = CreateObjectSet<OnlineFormsAlertList>("OnlineFormsAlertLists")); }
        }
        private ObjectSet<OnlineFormsAlertList> _onlineFormsAlertLists;


        public ObjectSet<OnlineFormsAnswer> OnlineFormsAnswers
        {
            get  { return _onlineFormsAnswers  ?? (_onlineFormsAnswers = CreateObjectSet<OnlineFormsAnswer>("OnlineFormsAnswers")); }
        }
        private ObjectSet<OnlineFormsAnswer> _onlineFormsAnswers;


        public ObjectSet<OnlineFormsDocument> OnlineFormsDocuments
        {
            get  { return _onlineFormsDocuments  ?? (_onlineFormsDocuments = CreateObjectSet<OnlineFormsDocument>("OnlineFormsDocuments")); }
        }
        private ObjectSet<OnlineFormsDocument> _onlineFormsDocuments;


        public ObjectSet<OnlineFormsName> OnlineFormsNames
        {
            get  { return _onlineFormsNames  ?? (_onlineFormsNames = CreateObjectSet<OnlineFormsName>("OnlineFormsNames")); }
        }
        private ObjectSet<OnlineFormsName> _onlineFormsNames;


        public ObjectSet<OnlineFormsQuestion> OnlineFormsQuestions
        {
            get  { return _onlineFormsQuestions  ?? (_onlineFormsQuestions = CreateObjectSet<OnlineFormsQuestion>("OnlineFormsQuestions")); }
        }
        private ObjectSet<OnlineFormsQuestion> _onlineFormsQuestions;


        /// <summary>
        /// Entities queried through BulkPayments are tracked by this context like any other set's.
        /// Saving changes to them goes through this context's SaveChanges.
        /// </summary>
        public ObjectSet<BulkPayment> BulkPayments
        {
            get  { return _bulkPayments  ?? (_bulkPayments = CreateObjectSet<BulkPayment>("BulkPayments")); }
        }
        private ObjectSet<BulkPayment> _bulkPayments;


        public ObjectSet<MiscChargeGroup> MiscChargeGroups
        {
            get  { return _miscChargeGroups  ?? (_miscChargeGroups = CreateObjectSet<MiscChargeGroup>("MiscChargeGroups")); }
        }
        private ObjectSet<MiscChargeGroup> _miscChargeGroups;


        public ObjectSet<MiscChargeGroupDetail> MiscChargeGroupDetails
        {
            get  { return _miscChargeGroupDetails  ?? (_miscChargeGroupDetails = CreateObjectSet<MiscChargeGroupDetail>("MiscChargeGroupDetails")); }
        }
        private ObjectSet<MiscChargeGroupDetail> _miscChargeGroupDetails;


        /// <summary>
        /// The longest name in the MiscChargeGroup run. The property, the field and the string all
        /// spell out MiscChargeGroupDetailAdjustments in full, and they must stay in step.
        /// </summary>
        public ObjectSet<MiscChargeGroupDetailAdjustment> MiscChargeGroupDetailAdjustments
        {
            get  { return _miscChargeGroupDetailAdjustments  ?? (_miscChargeGroupDetailAdjustments = CreateObjectSet<MiscChargeGroupDetailAdjustment>("MiscChargeGroupDetailAdjustments")); }
        }
        private ObjectSet<MiscChargeGroupDetailAdjustment> _miscChargeGroupDetailAdjustments;


        public ObjectSet<ContactCategory> ContactCategories
        {
            get  { return _contactCategories  ?? (_contactCategories = CreateObjectSet<ContactCategory>("ContactCategories")); }
        }
        private ObjectSet<ContactCategory> _contactCategories;


        public ObjectSet<ContactDetail> ContactDetails
        {
            get  { return _contactDetails  ?? (_contactDetails = CreateObjectSet<ContactDetail>("ContactDetails")); }
        }
        private ObjectSet<ContactDetail> _contactDetails;


        public ObjectSet<Assistant> Assistants
        {
            get  { return _assistants  ?? (_assistants = CreateObjectSet<Assistant>("Assistants")); }
        }
        private ObjectSet<Assistant> _assistants;


        public ObjectSet<ProcedureClass> ProcedureClasses
        {
            get  { return _procedureClasses  ?? (_procedureClasses = CreateObjectSet<ProcedureClass>("ProcedureClasses")); }
        }
        private ObjectSet<ProcedureClass> _procedureClasses;


        /// <summary>
        /// GridColumns, GridEmptyCells, GridRows and GridTemplateRegions are separate from the
        /// Applied sets above. For example, GridColumns holds GridColumn while GridColumnApplieds
        /// holds GridColumnApplied.
        /// </summary>
        public ObjectSet<GridColumn> GridColumns
        {
            get  { return _gridColumns  ?? (_gridColumns = CreateObjectSet<GridColumn>("GridColumns")); }
        }
        private ObjectSet<GridColumn> _gridColumns;


        public ObjectSet<GridEmptyCell> GridEmptyCells
        {
            get  { return _gridEmptyCells  ?? (_gridEmptyCells = CreateObjectSet<GridEmptyCell>("GridEmptyCells")); }
        }
        private ObjectSet<GridEmptyCell> _gridEmptyCells;


        public ObjectSet<GridRow> GridRows
        {
            get  { return _gridRows  ?? (_gridRows = CreateObjectSet<GridRow>("GridRows")); }
        }
        private ObjectSet<GridRow> _gridRows;


        public ObjectSet<GridTemplateRegion> GridTemplateRegions
        {
            get  { return _gridTemplateRegions  ?? (_gridTemplateRegions = CreateObjectSet<GridTemplateRegion>("GridTemplateRegions")); }
        }
        private ObjectSet<GridTemplateRegion> _gridTemplateRegions;


        public ObjectSet<Biometric> Biometrics
        {
            get  { return _biometrics  ?? (_biometrics = CreateObjectSet<Biometric>("Biometrics")); }
        }
        private ObjectSet<Biometric> _biometrics;


        public ObjectSet<Security> Securities
        {
            get  { return _securities  ?? (_securities = CreateObjectSet<Security>("Securities")); }
        }
        private ObjectSet<Security> _securities;


        /// <summary>
        /// TranzactionAudits uses the "Tranzaction" spelling, like the adjustment sets at the top.
        /// It has its own element type and cache.
        /// </summary>
        public ObjectSet<TranzactionAudit> TranzactionAudits
        {
            get  { return _tranzactionAudits  ?? (_tranzactionAudits = CreateObjectSet<TranzactionAudit>("TranzactionAudits")); }
        }
        private ObjectSet<TranzactionAudit> _tranzactionAudits;


        public ObjectSet<Professional> Professionals
        {
            get  { return _professionals  ?? (_professionals = CreateObjectSet<Professional>("Professionals")); }
        }
        private ObjectSet<Professional> _professionals;


        /// <summary>
        /// The property name matches its element type, as with Patient2ResponsibleParty.
        /// Professional2Professional and Patient2Professional below follow the same pattern.
        /// </summary>
        public ObjectSet<Professional2Notepad> Professional2Notepad
        {
            get  { return _professional2Notepad  ?? (_professional2Notepad = CreateObjectSet<Professional2Notepad>("Professional2Notepad")); }
        }
        private ObjectSet<Professional2Notepad> _professional2Notepad;


        public ObjectSet<ProfessionalType> ProfessionalTypes
        {
            get  { return _professionalTypes  ?? (_professionalTypes = CreateObjectSet<ProfessionalType>("ProfessionalTypes")); }
        }
        private ObjectSet<ProfessionalType> _professionalTypes;


        public ObjectSet<FormType> FormTypes
        {
            get  { return _formTypes  ?? (_formTypes = CreateObjectSet<FormType>("FormTypes")); }
        }
        private ObjectSet<FormType> _formTypes;


        public ObjectSet<ReceiptDetail> ReceiptDetails
        {
            get  { return _receiptDetails  ?? (_receiptDetails = CreateObjectSet<ReceiptDetail>("ReceiptDetails")); }
        }
        private ObjectSet<ReceiptDetail> _receiptDetails;


        public ObjectSet<SubgroupTable> SubgroupTables
        {
            get  { return _subgroupTables  ?? (_subgroupTables = CreateObjectSet<SubgroupTable>("SubgroupTables")); }
        }
        private ObjectSet<SubgroupTable> _subgroupTables;


        public ObjectSet<Patient2Professional> Patient2Professional
        {
            get  { return _patient2Professional  ?? (_patient2Professional = CreateObjectSet<Patient2Professional>("Patient2Professional")); }
        }
        private ObjectSet<Patient2Professional> _patient2Professional;


        /// <summary>
        /// This and the four sets after it share one name prefix. Each resolves only its own set
        /// name, and reading one does not create the others.
        /// </summary>
        public ObjectSet<OrthoBancCredential> OrthoBancCredentials
        {
            get  { return _orthoBancCredentials  ?? (_orthoBancCredentials = CreateObjectSet<OrthoBancCredential>("OrthoBancCredentials")); }
        }
        private ObjectSet<OrthoBancCredential> _orthoBancCredentials;


        public ObjectSet<SoonerIfPossibleExclude> SoonerIfPossibleExcludes
        {
            get  { return _soonerIfPossibleExcludes  ?? (_soonerIfPossibleExcludes = CreateObjectSet<SoonerIfPossibleExclude>("SoonerIfPossibleExcludes")); }
        }
        private ObjectSet<SoonerIfPossibleExclude> _soonerIfPossibleExcludes;


        public ObjectSet<OrthoBancLink> OrthoBancLinks
        {
            get  { return _orthoBancLinks  ?? (_orthoBancLinks = CreateObjectSet<OrthoBancLink>("OrthoBancLinks")); }
        }
        private ObjectSet<OrthoBancLink> _orthoBancLinks;


        public ObjectSet<OrthoBancAccount> OrthoBancAccounts
        {
            get  { return _orthoBancAccounts  ?? (_orthoBancAccounts = CreateObjectSet<OrthoBancAccount>("OrthoBancAccounts")); }
        }
        private ObjectSet<OrthoBancAccount> _orthoBancAccounts;


        public ObjectSet<OrthoBancDeposit> OrthoBancDeposits
        {
            get  { return _orthoBancDeposits  ?? (_orthoBancDeposits = CreateObjectSet<OrthoBancDeposit>("OrthoBancDeposits")); }
        }
        private ObjectSet<OrthoBancDeposit> _orthoBancDeposits;


        public ObjectSet<OrthoBancPendingDeposit> OrthoBancPendingDeposits
        {
            get  { return _orthoBancPendingDeposits  ?? (_orthoBancPendingDeposits = CreateObjectSet<OrthoBancPendingDeposit>("OrthoBancPendingDeposits")); }
        }
        private ObjectSet<OrthoBancPendingDeposit> _orthoBancPendingDeposits;


        /// <summary>
        /// Statuses and StatusCategories are separate sets. A Status read here does not bring its
        /// category with it unless the query includes it.
        /// </summary>
        public ObjectSet<Status> Statuses
        {
            get  { return _statuses  ?? (_statuses = CreateObjectSet<Status>("Statuses")); }
        }
        private ObjectSet<Status> _statuses;


        public ObjectSet<StatusCategory> StatusCategories
        {
            get  { return _statusCategories  ?? (_statusCategories = CreateObjectSet<StatusCategory>("StatusCategories")); }
        }
        private ObjectSet<StatusCategory> _statusCategories;


        /// <summary>
        /// Like the other sets, this one is created on first read and reused for the rest of this
        /// context's life.
        /// </summary>
        public ObjectSet<InsuranceDetailServiceRecord> InsuranceDetailServiceRecords
        {
            get  { return _insuranceDetailServiceRecords  ?? (_insuranceDetailServiceRecords = CreateObjectSet<InsuranceDetailServiceRecord>("InsuranceDetailServiceRecords")); }
        }
        private ObjectSet<InsuranceDetailServiceRecord> _insuranceDetailServiceRecords;


        public ObjectSet<Referral> Referrals
        {
            get  { return _referrals  ?? (_referrals = CreateObjectSet<Referral>("Referrals")); }
        }
        private ObjectSet<Referral> _referrals;


        public ObjectSet<Professional2Professional> Professional2Professional
        {
            get  { return _professional2Professional  ?? (_professional2Professional = CreateObjectSet<Professional2Professional>("Professional2Professional")); }
        }
        private ObjectSet<Professional2Professional> _professional2Professional;


        public ObjectSet<Workflow> Workflows
        {
            get  { return _workflows  ?? (_workflows = CreateObjectSet<Workflow>("Workflows")); }
        }
        private ObjectSet<Workflow> _workflows;


        public ObjectSet<WorkflowLookup> WorkflowLookups
        {
            get  { return _workflowLookups  ?? (_workflowLookups = CreateObjectSet<WorkflowLookup>("WorkflowLookups")); }
        }
        private ObjectSet<WorkflowLookup> _workflowLookups;


        /// <summary>
        /// The set is named AppliedTemplateClassifications, with "Applied" first, matching its
        /// element type AppliedTemplateClassification. The Grid*Applied sets above put "Applied"
        /// last.
        /// </summary>
        public ObjectSet<AppliedTemplateClassification> AppliedTemplateClassifications
        {
            get  { return _appliedTemplateClassifications  ?? (_appliedTemplateClassifications = CreateObjectSet<AppliedTemplateClassification>("AppliedTemplateClassifications")); }
        }
        private ObjectSet<AppliedTemplateClassification> _appliedTemplateClassifications;


        public ObjectSet<WorkflowTimeTrigger> WorkflowTimeTriggers
        {
            get  { return _workflowTimeTriggers  ?? (_workflowTimeTriggers = CreateObjectSet<WorkflowTimeTrigger>("WorkflowTimeTriggers")); }
        }
        private ObjectSet<WorkflowTimeTrigger> _workflowTimeTriggers;


        /// <summary>
        /// TreatmentFeeTotalAdjustments and TreatmentFeeTotalAdjustmentDetails are independent
        /// sets, each cached separately.
        /// </summary>
        public ObjectSet<TreatmentFeeTotalAdjustment> TreatmentFeeTotalAdjustments
        {
            get  { return _treatmentFeeTotalAdjustments  ?? (_treatmentFeeTotalAdjustments = CreateObjectSet<TreatmentFeeTotalAdjustment>("TreatmentFeeTotalAdjustments")); }
        }
        private ObjectSet<TreatmentFeeTotalAdjustment> _treatmentFeeTotalAdjustments;


        public ObjectSet<TreatmentFeeTotalAdjustmentDetail> TreatmentFeeTotalAdjustmentDetails
        {
            get  { return _treatmentFeeTotalAdjustmentDetails  ?? (_treatmentFeeTotalAdjustmentDetails = CreateObjectSet<TreatmentFeeTotalAdjustmentDetail>("TreatmentFeeTotalAdjustmentDetails")); }
        }
        private ObjectSet<TreatmentFeeTotalAdjustmentDetail> _treatmentFeeTotalAdjustmentDetails;


        public ObjectSet<InsuranceElectronicLog> InsuranceElectronicLogs
        {
            get  { return _insuranceElectronicLogs  ?? (_insuranceElectronicLogs = CreateObjectSet<InsuranceElectronicLog>("InsuranceElectronicLogs")); }
        }
        private ObjectSet<InsuranceElectronicLog> _insuranceElectronicLogs;


        /// <summary>
        /// The set name adds "s" to the type name PracticeInfoData, giving "PracticeInfoDatas". The
        /// string must keep that form.
        /// </summary>
        public ObjectSet<PracticeInfoData> PracticeInfoDatas
        {
            get  { return _practiceInfoDatas  ?? (_practiceInfoDatas = CreateObjectSet<PracticeInfoData>("PracticeInfoDatas")); }
        }
        private ObjectSet<PracticeInfoData> _practiceInfoDatas;


        public ObjectSet<PracticeInfoItem> PracticeInfoItems
        {
            get  { return _practiceInfoItems  ?? (_practiceInfoItems = CreateObjectSet<PracticeInfoItem>("PracticeInfoItems")); }
        }
        private ObjectSet<PracticeInfoItem> _practiceInfoItems;


        public ObjectSet<PracticeInfoType> PracticeInfoTypes
        {
            get  { return _practiceInfoTypes  ?? (_practiceInfoTypes = CreateObjectSet<PracticeInfoType>("PracticeInfoTypes")); }
        }
        private ObjectSet<PracticeInfoType> _practiceInfoTypes;


        /// <summary>
        /// PatientRewardCards through PatientRewardPrizeRequests are five separate sets with five
        /// separate cache fields.
        /// </summary>
        public ObjectSet<PatientRewardCard> PatientRewardCards
        {
            get  { return _patientRewardCards  ?? (_patientRewardCards = CreateObjectSet<PatientRewardCard>("PatientRewardCards")); }
        }
        private ObjectSet<PatientRewardCard> _patientRewardCards;


        public ObjectSet<PatientRewardPrize> PatientRewardPrizes
        {
            get  { return _patientRewardPrizes  ?? (_patientRewardPrizes = CreateObjectSet<PatientRewardPrize>("PatientRewardPrizes")); }
        }
        private ObjectSet<PatientRewardPrize> _patientRewardPrizes;


        public ObjectSet<PatientRewardSetting> PatientRewardSettings
        {
            get  { return _patientRewardSettings  ?? (_patientRewardSettings = CreateObjectSet<PatientRewardSetting>("PatientRewardSettings")); }
        }
        private ObjectSet<PatientRewardSetting> _patientRewardSettings;


        public ObjectSet<PatientRewardTracking> PatientRewardTrackings
        {
            get  { return _patientRewardTrackings  ?? (_patientRewardTrackings = CreateObjectSet<PatientRewardTracking>("PatientRewardTrackings")); }
        }
        private ObjectSet<PatientRewardTracking> _patientRewardTrackings;


        public ObjectSet<PatientRewardPrizeRequest> PatientRewardPrizeRequests
        {
            get  { return _patientRewardPrizeRequests  ?? (_patientRewardPrizeRequests = CreateObjectSet<PatientRewardPrizeRequest>("PatientRewardPrizeRequests")); }
        }
        private ObjectSet<PatientRewardPrizeRequest> _patientRewardPrizeRequests;


        public ObjectSet<ProcedureGroup> ProcedureGroups
        {
            get  { return _procedureGroups  ?? (_procedureGroups = CreateObjectSet<ProcedureGroup>("ProcedureGroups")); }
        }
        private ObjectSet<ProcedureGroup> _procedureGroups;


        /// <summary>
        /// The property name matches its element type Procedures2ProcedureGroup, plural first word
        /// included, as with the other singular-named link sets.
        /// </summary>
        public ObjectSet<Procedures2ProcedureGroup> Procedures2ProcedureGroup
        {
            get  { return _procedures2ProcedureGroup  ?? (_procedures2ProcedureGroup = CreateObjectSet<Procedures2ProcedureGroup>("Procedures2ProcedureGroup")); }
        }
        private ObjectSet<Procedures2ProcedureGroup> _procedures2ProcedureGroup;


        public ObjectSet<TranzactionTypeView> TranzactionTypeViews
        {
            get  { return _tranzactionTypeViews  ?? (_tranzactionTypeViews = CreateObjectSet<TranzactionTypeView>("TranzactionTypeViews")); }
        }
        private ObjectSet<TranzactionTypeView> _tranzactionTypeViews;


        public ObjectSet<FileStorage> FileStorages
        {
            get  { return _fileStorages  ?? (_fileStorages = CreateObjectSet<FileStorage>("FileStorages")); }
        }
        private ObjectSet<FileStorage> _fileStorages;


        public ObjectSet<OfficeContact> OfficeContacts
        {
            get  { return _officeContacts  ?? (_officeContacts = CreateObjectSet<OfficeContact>("OfficeContacts")); }
        }
        private ObjectSet<OfficeContact> _officeContacts;


        public ObjectSet<PhaseClassification> PhaseClassifications
        {
            get  { return _phaseClassifications  ?? (_phaseClassifications = CreateObjectSet<PhaseClassification>("PhaseClassifications")); }
        }
        private ObjectSet<PhaseClassification> _phaseClassifications;


        /// <summary>
        /// The cache field lowercases only the first letter, giving _hRVacationAccruals. The
        /// property and the set name keep the HR prefix.
        /// </summary>
        public ObjectSet<HRVacationAccrual> HRVacationAccruals
        {
            get  { return _hRVacationAccruals  ?? (_hRVacationAccruals = CreateObjectSet<HRVacationAccrual>("HRVacationAccruals")); }
        }
        private ObjectSet<HRVacationAccrual> _hRVacationAccruals;


        public ObjectSet<HRVacationStartingPoint> HRVacationStartingPoints
        {
            get  { return _hRVacationStartingPoints  ?? (_hRVacationStartingPoints = CreateObjectSet<HRVacationStartingPoint>("HRVacationStartingPoints")); }
        }
        private ObjectSet<HRVacationStartingPoint> _hRVacationStartingPoints;


        public ObjectSet<ScheduledAppointmentModel> ScheduledAppointmentModels
        {
            get  { return _scheduledAppointmentModels  ?? (_scheduledAppointmentModels = CreateObjectSet<ScheduledAppointmentModel>("ScheduledAppointmentModels")); }
        }
        /// <summary>
        /// The last cache field. Like all the others, it lives only as long as this context, so a
        /// new EdgeEntities instance starts with every set uncreated and builds each one again on
        /// its first read.
        /// </summary>
        private ObjectSet<ScheduledAppointmentModel> _scheduledAppointmentModels;

        #endregion
    }
}
#pragma warning restore 1591
