using System.ServiceModel;
using Dorvolor.Server.PresentationLayer.EventContracts;

namespace Dorvolor.Server.PresentationLayer.SubscriptionContracts
{
    /// <summary>
    /// Duplex subscription that delivers every event through the IGlobalEvents callback.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IGlobalEvents))]
    public interface IGlobalSubscription : ISubscription
    {
    }
}
