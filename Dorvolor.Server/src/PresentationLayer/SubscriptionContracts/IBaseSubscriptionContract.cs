using System.ServiceModel;

namespace Dorvolor.Server.PresentationLayer.SubscriptionContracts
{
    /// <summary>
    /// The base of every contract that subscribes a client to server events.
    /// </summary>
    [ServiceContract]
    public interface IBaseSubscriptionContract
    {
    }
}
