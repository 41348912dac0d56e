using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.Server.PresentationLayer.EventContracts;

namespace Dorvolor.Server.PresentationLayer.SubscriptionContracts
{
    /// <summary>
    /// Duplex contract: publishing servers must implement the IInterServerPublishEvents callback.
    /// Publish is not one-way, so the sender waits for the call to complete and sees service
    /// faults.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IInterServerPublishEvents))]
    public interface IInterServerPublish : IBaseServiceContract
    {
        /// <summary>
        /// This method will publish InterServer Messages between Dorvolor Servers.
        /// It will also route the messages to the intended destination.
        /// </summary>
        /// <param name="clientToken">Client token that classes and contains individual subscriber/publish tokens.This provides callback information for destination server.</param>
        /// <param name="publishToken">Publish token of the sender</param>
        /// <param name="type">Optional param that represents type of interserver message for subscibers to read and decide how to use.Helps resend messages</param>
        /// <param name="method">Optional method may be used to provide delegation to subscriber</param>
        /// <param name="parameters">Parameters of the data that is contained in message</param>
        [OperationContract]
        void Publish(ClientToken clientToken, PublishToken publishToken, string type, string method, List<InterServerPublishParameter> parameters);
    }
}
