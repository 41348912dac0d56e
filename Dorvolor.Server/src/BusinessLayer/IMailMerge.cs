using System;
using System.Collections.Generic;
using Dorvolor.DataTypes;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
namespace Dorvolor.Server.BusinessLayer {
    /// <summary>
    /// Provides data access to Mergable document information.
    /// </summary>
    [ServiceContract]
    public interface IMailMerge : IBaseBusinessLayerContract {

        /// <summary>
        /// Gets the mail merge documents.
        /// </summary>
        /// <returns>A list documents with no fields, or data</returns>
        [OperationContract]
        List<MergeDocument> GetMergeDocuments();


        /// <summary>
        /// Gets the mail merge document.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        /// <param name="includeDocumentBytes"></param>
        /// <returns>A document by document id</returns>
        [OperationContract]
        MergeDocument GetMergeDocument(int documentId, bool includeDocumentBytes);

        /// <summary>
        /// Saves a mail merge document.
        /// Returns the new Id for the saved mailmerge document.
        /// </summary>
        /// <param name="document">The document to save.</param>
        /// <returns>DocumentID</returns>
        [OperationContract]
        Int32 SaveMergeDocument(MergeDocument document);


        /// <summary>
        /// Gets the data needed to create a mergable document
        /// </summary>
        /// <param name="outputTableId"></param>
        /// <param name="mergeFields"></param>
        /// <param name="recordId"></param>
        /// <param name="subgroupId"></param>
        /// <param name="subgroupResponses"></param>
        /// <returns>The data needed to create a mergable document</returns>
        [OperationContract]
        string GetMergeData(Int32 outputTableId, List<ReportField> mergeFields, Int32 recordId, Int32 subgroupId,
                            Dictionary<Int32, string> subgroupResponses);


        /// <summary>
        /// Gets the queue list.
        /// </summary>
        /// <returns>A list of merge queue documents.</returns>
        [OperationContract]
        string GetQueueList();

        /// <summary>
        /// Deletes a mail merge document.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        [OperationContract]
        void DeleteMergeDocument(Int32 documentId);


        /// <summary>
        /// Adds a merge queue document.
        /// </summary>
        /// <param name="document">The document.</param>
        [OperationContract]
        void AddQueueDocument(QueueDocument document);


        /// <summary>
        /// Deletes a queue document.
        /// </summary>
        /// <param name="documentId">The document id.</param>
        [OperationContract]
        void DeleteQueueDocument(Int32 documentId);

        /// <summary>
        /// Batch form of DeleteQueueDocument, which removes several queue documents in one call.
        /// </summary>
        [OperationContract]
        void DeleteQueueDocuments(List<Int32> documentIds);

        /// <summary>
        /// Gets a queue queue documents.
        /// </summary>
        /// <param name="documentIds">The list of mergequeue ids.</param>
        /// <param name="includeAttachments">should the attachments be included in the data.</param>
        /// <returns>A list of merge queue documents.</returns>
        [OperationContract]
        List<QueueDocument> GetQueueDocuments(List<Int32> documentIds, bool includeAttachments);


        /// <summary>
        /// Saves a queue document.
        /// </summary>
        /// <param name="document">The document.</param>
        [OperationContract]
        void SaveQueueDocument(QueueDocument document);


        /// <summary>
        /// Gets the document types.
        /// </summary>
        /// <returns>A list of document types.</returns>
        [OperationContract]
        List<PrinterType> GetPrinterTypes();


        /// <summary>
        /// Saves the document types.
        /// </summary>
        /// <param name="printerTypes">The document types.</param>
        [OperationContract]
        void SavePrinterTypes(List<PrinterType> printerTypes);


        /// <summary>
        /// Saves the mail merge document properties.
        /// </summary>
        /// <param name="mergeDocuments">The merge document.</param>
        [OperationContract]
        void SaveMergeDocumentProperties(List<MergeDocument> mergeDocuments);


        /// <summary>
        /// Gets the email addresses.
        /// Gets the email addresses for the selected OutputTableId and the EmailTableId
        /// </summary>
        /// <param name="outputTableId">The output table id.</param>
        /// <param name="emailTableId">The email table id.</param>
        /// <param name="recordIds">The record ids.</param>
        /// <returns>A collection of email addresses for a specific output and email record.</returns>
        [OperationContract]
        string GetEmailAddresses(int outputTableId, int emailTableId, List<int> recordIds);


        /// <summary>
        /// Saves the mail merge queue document details.
        /// </summary>
        /// <param name="detail">The detail to save.</param>
        [OperationContract]
        void SaveMailMergeQueueDetails(MailMergeQueueDocumentDetail detail);

        /// <summary>
        /// Gets the MergeQueueAttachment by QueueDocumentId
        /// </summary>
        /// <param name="queueDocumentId">The queue document id.</param>
        /// <returns>List of MergeQueueAttachment</returns>
        [OperationContract]
        List<MergeQueueAttachment> GetMergeQueueAttachments(Int32 queueDocumentId);

        /// <summary>
        /// Deletes the MergeQueueAttachment using its key for each in a list.
        /// </summary>
        /// <param name="queueAttachmentIds">The queue attachment ids.</param>
        [OperationContract]
        void DeleteMergeQueueAttachments(List<Int32> queueAttachmentIds);

        /// <summary>
        /// Adds lists of MergeQueueAttachment.
        /// </summary>
        /// <param name="attachments">The attachments.</param>
        /// <returns>List of MergeQueueAttachment new Ids</returns>
        [OperationContract]
        List<Int32> AddMergeQueueAttachments(List<MergeQueueAttachment> attachments);

        /// <summary>
        /// Saves the merge queue attachment.
        /// </summary>
        /// <param name="attachment">The attachment.</param>
        [OperationContract]
        void SaveMergeQueueAttachment(MergeQueueAttachment attachment);

        /// <summary>
        /// Logs that the given operator accessed the listed queue documents. Pass every document in
        /// one list so the batch takes a single call.
        /// </summary>
        [OperationContract]
        void LogQueueDocumentAccess(List<int> queueDocumentIds, int operatorId);
    }
}
