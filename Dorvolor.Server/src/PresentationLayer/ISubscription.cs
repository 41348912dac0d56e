/*
 * Declares the WCF contract for event subscriptions and also inherits IBaseSubscriptionContract.
 * The older one-way Subscribe is marked Obsolete in favour of Subscribe_Ex. Subscribe_Ex is
 * request-reply and returns SubscriptionDetails. Unsubscribe is one-way as well.
 */
using System;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Entities;
using Dorvolor.Server.PresentationLayer.SubscriptionContracts;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface ISubscription : IBaseSubscriptionContract, 
        IBasePresentationLayerContract
    {
        /// <summary>
        /// One-way, so the caller learns nothing back. Subscribe_Ex takes the same arguments and
        /// replies.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        [Obsolete("Replaced by Subscribe_Ex")]
        void Subscribe(string eventOperation, string computerName);

        [OperationContract]
        SubscriptionDetails Subscribe_Ex(string eventOperation, string computerName);

        [OperationContract(IsOneWay = true)]
        void Unsubscribe(string eventOperation);

        [OperationContract]
        bool CheckIfSubscriptionIsValid();
    }
}
