#region Imports

using System.ServiceModel;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    /// <summary>
    /// A contract that all other interfaces for the business layer should inherit from
    /// </summary>
    [ServiceContract]
    public interface IBaseBusinessLayerContract : IBaseServiceContract
    {
        /// <summary>
        /// Every business layer contract inherits this interface, so every one of those endpoints
        /// also exposes this operation.
        /// </summary>
        [OperationContract]
        int CountBytes(byte[] bytes);
    }
}
