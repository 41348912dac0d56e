/*
 * Declares the WCF contract for internal messaging: operators and message groups as recipients,
 * and sending, reading, marking viewed and deleting messages. It also covers unread counts and
 * attachments. Several message calls have a professional-scoped variant that takes an extra
 * professionalId.
 */
using System.Collections.Generic;
using System.ServiceModel;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer {
    [ServiceContract]
    public interface IMessaging : IBaseDataLayerContract, IBaseServiceContract {

        [OperationContract]
        List<MessageOperator> GetMessageOperators();

        /// <summary>
        /// Groups come back as MessageOperator objects, the same type as operators, and
        /// SaveMessageGroup takes that type too.
        /// </summary>
        [OperationContract]
        List<MessageOperator> GetMessageGroups();

        [OperationContract]
        int SaveMessageGroup(MessageOperator group);

        [OperationContract]
        void DeleteMessageGroup(int groupId);

        [OperationContract]
        List<InstantMessage> GetMessages();

        /// <summary>
        /// professionalId is an int?, so callers may pass null here, unlike the required id in
        /// GetProfessionalMessages.
        /// </summary>
        [OperationContract]
        InstantMessage GetMessage(int messageId, int? professionalId);

        [OperationContract]
        List<InstantMessage> GetProfessionalMessages(int professionalId);

        [OperationContract]
        List<InstantMessage> GetAllSentMessages();

        [OperationContract]
        List<InstantMessage> GetSentMessages();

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

        /// <summary>
        /// Attachment content is fetched separately by id as raw bytes, and its size is bounded by
        /// the binding's message size quota.
        /// </summary>
        [OperationContract]
        byte[] GetAttachmentBytes(int attachmentId);

        [OperationContract]
        void SaveAttachment(MessageAttachment attachment);
    }
}
