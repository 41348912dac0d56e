using System.ServiceModel;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// WCF service interface providing health check operations.
    /// </summary>
    [ServiceContract]
    public interface IHealthCheck:IBaseDataLayerContract
    {
        /// <summary>
        /// Checks if the components in the app domain are working correctly. Returns a success message
        /// </summary>
        /// <param name="checkDownstream">When true, this will run the other checks</param>
        [OperationContract]
        string CheckHealth(bool checkDownstream);
    }
}
