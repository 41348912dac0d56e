using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.IntegrationLayer
{
    /// <summary>
    /// Base for integration contracts; its calls take an integration identifier string, not a
    /// token.
    /// </summary>
    [ServiceContract]
    public interface IBaseIntegrationLayerContract : IBaseServiceContract
    {
        /// <summary>
        /// Returns the customers tied to an integration identifier.
        /// </summary>
        [OperationContract]
        IntegrationCustomer[] GetIntegrationCustomers(string integrationIdentifier);

        /// <summary>
        /// Retrieves the service end points allowed are on per end point basis.
        /// </summary>
        /// <param name="integrationIdentifier"></param>
        /// <returns></returns>
        [OperationContract]
        string[] GetAllowedServiceMethods(string integrationIdentifier);
    }
}
