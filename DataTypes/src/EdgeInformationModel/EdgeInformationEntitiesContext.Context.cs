/*
 * Exposes an Entity Framework object context over the EdgeInformationEntities container, with one
 * lazily created object set per entity type. All three constructors pass the same container name
 * and then call Initialize, which turns off proxy creation and subscribes to the materialization
 * event. Every entity loaded from the store that implements IObjectWithChangeTracker is marked
 * unchanged, keeps its previous change-tracking flag, and has its reference key values stored
 * before callers see it.
 */
using System.Data.Objects;
using System.Data.EntityClient;
using System.Xml.Serialization;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes.EdgeInformationModel
{
    public class EdgeInformationEntities : ObjectContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework read the named connection string from the
        /// application configuration instead of treating this text as a raw connection string.
        /// </summary>
        public const string ConnectionString = "name=EdgeInformationEntities";
        /// <summary>
        /// Passed as the default container to every base constructor, so the entity set names given
        /// to CreateObjectSet below resolve inside this container.
        /// </summary>
        public const string ContainerName = "EdgeInformationEntities";
    
        #region Constructors
    
        public EdgeInformationEntities()
            : base(ConnectionString, ContainerName)
        {
            // Each constructor calls Initialize exactly once, so a context instance subscribes a
            // single materialization handler no matter which overload built it.
            Initialize();
        }
    
        public EdgeInformationEntities(string connectionString)
            : base(connectionString, ContainerName)
        {
            Initialize();
        }
    
        public EdgeInformationEntities(EntityConnection connection)
            : base(connection, ContainerName)
        {
            Initialize();
        }
    
        #endregion
    
        /// <summary>
        /// Kept separate so the three constructors share one setup path; adding a constructor
        /// without calling it would leave loaded entities without the materialization handling.
        /// </summary>
        private void Initialize()
        {
            // With proxies off, queries return instances of the plain entity classes rather than
            // generated subclasses.
            this.ContextOptions.ProxyCreationEnabled = false;
            ObjectMaterialized += new ObjectMaterializedEventHandler(HandleObjectMaterialized);
        }
    
        /// <summary>
        /// Runs for every object the context builds from query results, before the query hands it
        /// back.
        /// </summary>
        private void HandleObjectMaterialized(object sender, ObjectMaterializedEventArgs e)
        {
            // Entities that do not implement the tracker interface pass through untouched.
            var entity = e.Entity as IObjectWithChangeTracker;
            if (entity != null)
            {
                // The flag is captured first because MarkAsUnchanged may alter it; the finally
                // block puts it back even if that call throws, so a freshly loaded entity keeps
                // the tracking state it had.
                bool originalValue = entity.ChangeTracker.ChangeTrackingEnabled;
                try {
                    entity.MarkAsUnchanged();
                } finally {
                    entity.ChangeTracker.ChangeTrackingEnabled = originalValue;
                }
                // Runs only after the flag has been restored, and is skipped for entities without
                // a change tracker.
                this.StoreReferenceKeyValues(entity);
            }
        }

        #region ObjectSet Properties
    
        private ObjectSet<ImageCache> _imageCaches;
        public ObjectSet<ImageCache> ImageCaches
        {
            // The first read creates the set and caches it in the field; later reads on the same
            // context return that same instance. The string must match the entity set name in the
            // container.
            get { return _imageCaches  ?? (_imageCaches = CreateObjectSet<ImageCache>("ImageCaches")); }
        }

        private ObjectSet<ProductKeyUpdateRequest> _productKeyUpdateRequests;
        public ObjectSet<ProductKeyUpdateRequest> ProductKeyUpdateRequests
        {
            get { return _productKeyUpdateRequests  ?? (_productKeyUpdateRequests = CreateObjectSet<ProductKeyUpdateRequest>("ProductKeyUpdateRequests")); }
        }

        private ObjectSet<UpdateLocation> _updateLocations;
        public ObjectSet<UpdateLocation> UpdateLocations
        {
            get { return _updateLocations  ?? (_updateLocations = CreateObjectSet<UpdateLocation>("UpdateLocations")); }
        }

        private ObjectSet<Integration> _integrations;
        public ObjectSet<Integration> Integrations
        {
            get { return _integrations  ?? (_integrations = CreateObjectSet<Integration>("Integrations")); }
        }

        private ObjectSet<Integration2IntegrationMachine> _integration2IntegrationMachine;
        public ObjectSet<Integration2IntegrationMachine> Integration2IntegrationMachine
        {
            // Unlike most sets here, the property, field and entity set name are all singular, and
            // the string must stay exactly as the container names it.
            get { return _integration2IntegrationMachine  ?? (_integration2IntegrationMachine = CreateObjectSet<Integration2IntegrationMachine>("Integration2IntegrationMachine")); }
        }

        private ObjectSet<IntegrationMachine> _integrationMachines;
        public ObjectSet<IntegrationMachine> IntegrationMachines
        {
            get { return _integrationMachines  ?? (_integrationMachines = CreateObjectSet<IntegrationMachine>("IntegrationMachines")); }
        }

        private ObjectSet<Machine> _machines;
        public ObjectSet<Machine> Machines
        {
            get { return _machines  ?? (_machines = CreateObjectSet<Machine>("Machines")); }
        }

        private ObjectSet<MachineConfiguration> _machineConfigurations;
        public ObjectSet<MachineConfiguration> MachineConfigurations
        {
            get { return _machineConfigurations  ?? (_machineConfigurations = CreateObjectSet<MachineConfiguration>("MachineConfigurations")); }
        }

        private ObjectSet<OperatingSystemInfo> _operatingSystemInfoes;
        public ObjectSet<OperatingSystemInfo> OperatingSystemInfoes
        {
            // Same lazy pattern: the set is null until first accessed, then reused for the
            // lifetime of this context.
            get { return _operatingSystemInfoes  ?? (_operatingSystemInfoes = CreateObjectSet<OperatingSystemInfo>("OperatingSystemInfoes")); }
        }

        private ObjectSet<OperatingSystemLookup> _operatingSystemLookups;
        public ObjectSet<OperatingSystemLookup> OperatingSystemLookups
        {
            get { return _operatingSystemLookups  ?? (_operatingSystemLookups = CreateObjectSet<OperatingSystemLookup>("OperatingSystemLookups")); }
        }

        private ObjectSet<WordInfo> _wordInfoes;
        public ObjectSet<WordInfo> WordInfoes
        {
            get { return _wordInfoes  ?? (_wordInfoes = CreateObjectSet<WordInfo>("WordInfoes")); }
        }

        private ObjectSet<WordVersionLookup> _wordVersionLookups;
        public ObjectSet<WordVersionLookup> WordVersionLookups
        {
            get { return _wordVersionLookups  ?? (_wordVersionLookups = CreateObjectSet<WordVersionLookup>("WordVersionLookups")); }
        }

        private ObjectSet<FeatureUsageLog> _featureUsageLogs;
        public ObjectSet<FeatureUsageLog> FeatureUsageLogs
        {
            get { return _featureUsageLogs  ?? (_featureUsageLogs = CreateObjectSet<FeatureUsageLog>("FeatureUsageLogs")); }
        }

        private ObjectSet<EdgeClientPublishLog> _edgeClientPublishLogs;
        public ObjectSet<EdgeClientPublishLog> EdgeClientPublishLogs
        {
            get { return _edgeClientPublishLogs  ?? (_edgeClientPublishLogs = CreateObjectSet<EdgeClientPublishLog>("EdgeClientPublishLogs")); }
        }

        private ObjectSet<ServerFileLog> _serverFileLogs;
        public ObjectSet<ServerFileLog> ServerFileLogs
        {
            get { return _serverFileLogs  ?? (_serverFileLogs = CreateObjectSet<ServerFileLog>("ServerFileLogs")); }
        }

        private ObjectSet<ServerAppVersion> _serverAppVersions;
        public ObjectSet<ServerAppVersion> ServerAppVersions
        {
            get { return _serverAppVersions  ?? (_serverAppVersions = CreateObjectSet<ServerAppVersion>("ServerAppVersions")); }
        }

        private ObjectSet<ServerConfiguration> _serverConfigurations;
        public ObjectSet<ServerConfiguration> ServerConfigurations
        {
            // The last set follows the same rule; each new entity set needs its own backing field,
            // property and a name string that matches the model.
            get { return _serverConfigurations  ?? (_serverConfigurations = CreateObjectSet<ServerConfiguration>("ServerConfigurations")); }
        }

        #endregion
    }
}
