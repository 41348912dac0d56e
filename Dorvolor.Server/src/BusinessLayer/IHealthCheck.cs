using System.ServiceModel;

namespace Dorvolor.Server.BusinessLayer {
    /// <summary>
    /// Provides data access to selected options from the Loader Screen.
    /// </summary>
    [ServiceContract]
    public interface IHealthCheck : IBaseBusinessLayerContract {
        /// <summary>
        /// Recieve confirmation from the server that it's listeners are all running
        /// along with the database connection.  With the GuiReady boolean we also
        /// repurpose this call for the Business Rule Engine health check.
        /// </summary>
        /// <param name="checkDownstream">Should be set for this server health checks subservices too!</param>
        [OperationContract]
        string CheckHealth(bool checkDownstream);
    }
}
