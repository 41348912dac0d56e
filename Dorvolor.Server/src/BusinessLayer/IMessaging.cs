/*
 * Declares the messaging operations a WCF client can call: listing message operators and groups,
 * reading, sending, marking and deleting messages, counting unread ones, and reading or saving
 * attachments. Each method is a separate request, so any order between calls rests with the
 * caller.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;

namespace Dorvolor.Server.BusinessLayer {
    /// <summary>
    /// ServiceContract exposes this interface as a WCF contract, and only methods marked
    /// OperationContract become remote operations. Every method here carries it, and their names
    /// stay distinct because WCF rejects two operations with one name.
    /// </summary>
    [ServiceContract]
    public interface IMessaging : IBaseBusinessLayerContract {
        [OperationContract]
        List<MessageOperator> GetMessageOperators();

        [OperationContract]
        List<MessageOperator> GetMessageGroups();

        /// <summary>
        /// A group travels as a MessageOperator, the same type that GetMessageGroups and
        /// GetMessageOperators return, while DeleteMessageGroup takes only a plain int id.
        /// </summary>
        [OperationContract]
        int SaveMessageGroup(MessageOperator group);

        [OperationContract]
        void DeleteMessageGroup(int groupId);

        [OperationContract]
        List<InstantMessage> GetMessages();

        /// <summary>
        /// professionalId is nullable, so a caller can fetch a message with or without one. The
        /// professional variants below take it as a required int.
        /// </summary>
        [OperationContract]
        InstantMessage GetMessage(int messageId, int? professionalId);

        [OperationContract]
        List<InstantMessage> GetProfessionalMessages(int professionalId);

        [OperationContract]
        List<InstantMessage> GetAllSentMessages();

        [OperationContract]
        List<InstantMessage> GetSentMessages();

        /// <summary>
        /// Returns an InstantMessage rather than void, so the caller gets a message object back
        /// from the server.
        /// </summary>
        [OperationContract]
        InstantMessage SendMessage(InstantMessage message);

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

        [OperationContract]
        byte[] GetAttachmentBytes(int attachmentId);

        [OperationContract]
        void SaveAttachment(MessageAttachment attachment);
    }
}
