/*
 * One-way callback contract of the inter-server publish service, holding one parameterless Check
 * call.
 */
using System.ServiceModel;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface IInterServerPublishEvents : IBaseEventContract
    {
        [OperationContract(IsOneWay = true)]
        void Check();
    }
}
