/*
 * Declares the WCF contract for mail merge: stored merge documents, a queue of documents with
 * attachments, printer types, and the lookups that fill merge fields and gather email addresses.
 * Each [OperationContract] method can be called remotely, and the interface also carries the
 * operations of the two inherited contracts. Documents, queue entries and attachments are
 * addressed by integer ids. SaveMergeDocument returns one int and AddMergeQueueAttachments returns
 * a list of ints.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;


namespace Dorvolor.Server.DataLayer {
    [ServiceContract]
    public interface IMailMerge : IBaseDataLayerContract, IBaseServiceContract{

        [OperationContract]
        List<MergeDocument> GetMergeDocuments();

        /// <summary>
        /// The bool decides whether document bytes travel in the reply, and large byte content
        /// counts against the WCF binding's message size quota.
        /// </summary>
        [OperationContract]
        MergeDocument GetMergeDocument(int documentId, bool includeDocumentBytes);

        [OperationContract]
        int SaveMergeDocument(MergeDocument document);

        /// <summary>
        /// Merge values come back as one string. subgroupResponses is keyed by int, and recordId
        /// and subgroupId are plain ints, so none of these ids can be passed as null.
        /// </summary>
        [OperationContract]
        string GetMergeData(int outputTableId,
                            List<ReportField> mergeFields,
                            int recordId, 
                            int subgroupId, 
                            Dictionary<int, string> subgroupResponses);

        [OperationContract]
        string GetQueueList();
    
        [OperationContract]
        void DeleteMergeDocument(int documentId);

        [OperationContract]
        void AddQueueDocument(QueueDocument document);

        [OperationContract]
        void DeleteQueueDocument(int documentId);

        /// <summary>
        /// Batch counterpart of DeleteQueueDocument that takes a list of ids in one call.
        /// </summary>
        [OperationContract]
        void DeleteQueueDocuments(List<int> documentIds);

        [OperationContract]
        List<QueueDocument> GetQueueDocuments(List<int> documentIds, bool includeAttachments);

        [OperationContract]
        void SaveQueueDocument(QueueDocument document);

        [OperationContract]
        List<PrinterType> GetPrinterTypes();

        [OperationContract]
        void SavePrinterTypes(List<PrinterType> printerTypes);

        [OperationContract]
        void SaveMergeDocumentProperties(List<MergeDocument> mergeDocuments);

        [OperationContract]
        string GetEmailAddresses(int outputTableId, int emailTableId, List<int> recordIds);
    
        [OperationContract]
        void SaveMailMergeQueueDetails(Dorvolor.DataTypes.DataClasses.MailMergeQueueDocumentDetail detail);
    
        [OperationContract]
        List<MergeQueueAttachment> GetMergeQueueAttachments(int queueDocumentId);
    
        [OperationContract]
        void DeleteMergeQueueAttachments(List<int> queueAttachmentIds);
    
        [OperationContract]
        List<int> AddMergeQueueAttachments(List<MergeQueueAttachment> attachments);
    
        [OperationContract]
        void SaveMergeQueueAttachment(MergeQueueAttachment attachment);

        [OperationContract]
        void LogQueueDocumentAccess(List<int> queueDocumentIds, int operatorId);
    }
}
