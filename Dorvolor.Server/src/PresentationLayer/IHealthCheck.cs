/*
 * Declares a single-operation WCF contract that returns its health result as a string and builds
 * on the same two base contracts as the other services.
 */
namespace Dorvolor.Server.PresentationLayer
{
	using Dorvolor.DataTypes;
	using Dorvolor.DataTypes.DataClasses;
	using Dorvolor.DataTypes.DataModel;
    using Dorvolor.DataTypes.Enumerations;



    [System.ServiceModel.ServiceContract()]
    public interface IHealthCheck : IBasePresentationLayerContract, IBaseServiceContract
    {
    
        /// <summary>
        /// Checks the health of this service.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        string CheckHealth(bool checkDownstream);
    }
}
