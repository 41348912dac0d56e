/*
 * One-way notifications that send a named event with loose object parameters to one customer's
 * subscribers, picked by all, by role ids, by operator ids or by computer names, plus cache,
 * system-data, mail-merge queue, session and patient refresh signals. The global event contract
 * repeats these operations in its Generic Events region.
 */
using System;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface IGenericEvents: IBaseEventContract
    {
        /// <summary>
        /// The object[] items are typed only as object on the wire, so each item's runtime type has
        /// to be known to the data contract serializer or the message can't be serialized.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void FireGenericEventAllSubscribers(int custId, string eventName, object[] parameters);

        [OperationContract(IsOneWay = true)]
        void FireGenericEventRoleBased(int custId, string eventName, int[] roles, object[] parameters);

        [OperationContract(IsOneWay = true)]
        void FireGenericEventOperatorBased(int custId, string eventName, int[] operators, object[] parameters);

        [OperationContract(IsOneWay = true)]
        void FireGenericEventComputerBased(int custId, string eventName, String[] computers, object[] parameters);
        
        [OperationContract(IsOneWay = true)]
        void InvalidateCache(string cacheName);

        [OperationContract(IsOneWay = true)]
        void MailMergeQueueChanged(Guid client);

        [OperationContract(IsOneWay = true)]
        void MailMergeQueueDeletedItem(System.Collections.Generic.List<int> deletedIds);

        [OperationContract(IsOneWay = true)]
        void EndSession();

        [OperationContract(IsOneWay = true)]
        void InvalidateSystemData(string name);

        [OperationContract(IsOneWay = true)]
        void RefreshPatient(int patientId);
    }
}
