/*
 * Web portal instant messaging service that lists operators and messages, reads, marks viewed and
 * deletes single messages, counts unread ones, sends a message and returns an attachment's bytes.
 * Each Professional variant takes an extra professionalId, and GetMessage takes it as a nullable
 * int.
 */
using System.Collections.Generic;
using System.ServiceModel;

using Dorvolor.DataTypes;

namespace Dorvolor.Server.WebPortalLayer
{
    [ServiceContract]
    public interface IMessaging
    {
        [OperationContract]
        List<MessageOperator> GetMessageOperators();

        [OperationContract]
        List<InstantMessage> GetMessages();

        [OperationContract]
        InstantMessage GetMessage(int messageId, int? professionalId);

        [OperationContract]
        List<InstantMessage> GetProfessionalMessages(int professionalId);

        [OperationContract]
        List<InstantMessage> GetAllSentMessages();

        [OperationContract]
        List<InstantMessage> GetSentMessages();

        [OperationContract]
        void SetViewed(int messageId);

        [OperationContract]
        void SetProfessionalViewed(int messageId, int professionalId);

        [OperationContract]
        void DeleteMessage(int messageId);

        [OperationContract]
        void DeleteProfessionalMessage(int messageId, int professionalId);

        [OperationContract]
        int GetUnreadMessageCount();

        /// <summary>
        /// SendMessage returns an int, unlike the void writes in this contract.
        /// </summary>
        [OperationContract]
        int SendMessage(InstantMessage message);

        [OperationContract]
        byte[] GetAttachmentBytes(int attachmentId);
    }
}
