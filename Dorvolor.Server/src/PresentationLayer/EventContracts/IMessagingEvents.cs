/*
 * One-way events for instant messages received or deleted, each scoped by customer id; the global
 * event contract repeats both.
 */
using System.ServiceModel;

using Dorvolor.DataTypes;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface IMessagingEvents : IBaseEventContract
    {
        [OperationContract(IsOneWay = true)]
        void OnMessageReceived(int customerId, InstantMessage message);

        [OperationContract(IsOneWay = true)]
        void OnMessageDeleted(int customerId, int operatorId, int messageId);
    }
}
