using System.ServiceModel;
using Dorvolor.Server.PresentationLayer.EventContracts;

namespace Dorvolor.Server.PresentationLayer.SubscriptionContracts
{
    /// <summary>
    /// Duplex subscription that delivers timeclock entries through the ITimeclockEvents callback.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ITimeclockEvents))]
    public interface ITimeclockSubscription : ISubscription
    {
    }
}
