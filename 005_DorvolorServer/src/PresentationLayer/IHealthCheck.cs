namespace Dorvolor.Server.PresentationLayer
{
	using Dorvolor.AppGlue;
	using Dorvolor.DataTypes;
	using Dorvolor.Server.DataAccessLayer;
	using Dorvolor.DataTypes.DataClasses;
	using Dorvolor.DataTypes.DataModel;
	using Dorvolor.Server.ImagingLogic;
    using Dorvolor.DataTypes.Enumerations;
	using KFramework.Logging;
	using KFramework.Exceptions;



    /// <summary>
    /// Service contract that reports on the health of this service.
    /// </summary>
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
