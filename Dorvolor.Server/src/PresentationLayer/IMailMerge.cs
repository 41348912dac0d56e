using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer
{
  #region Contract

  /// <summary>
  /// Interface representation of the MailMerge service class
  /// </summary>
  [ServiceContract]
  public interface IMailMerge : IBasePresentationLayerContract, IBaseServiceContract
  {
    #region Methods

    /// <summary>Gets a list of merge documents</summary>
    /// <returns>List of MergeDocuments</returns>
    [OperationContract]
    List<MergeDocument> GetMergeDocuments();

    /// <summary>Gets a single merge document</summary>
    /// <param name="documentId">the mail merge document's primary key</param>
    /// <param name="includeDocumentBytes">whether or not DocBytes should be populated</param>
    /// <returns>MergeDocument</returns>
    [OperationContract]
    MergeDocument GetMergeDocument(Int32 documentId, Boolean includeDocumentBytes);

    /// <summary>Save or update a document</summary>
    /// <param name="document">the document to save</param>
    /// <returns>the primary key of the saved document</returns>
    [OperationContract]
    int SaveMergeDocument(MergeDocument document);

    /// <summary>Gets the data for the specified mergeFields and recordId</summary>
    /// <param name="outputTableId">the output table (patient, prof ref, resp party)</param>
    /// <param name="mergeFields">the fields needed for the merge</param>
    /// <param name="recordId">the pk of the record's fields that we need data for</param>
    /// <param name="subgroupId">the subgroupId from the procedure</param>
    /// <returns>a delimited string with the data</returns>
    [OperationContract]
    string GetMergeData(int outputTableId, List<ReportField> mergeFields, int recordId, int subgroupId);

    /// <summary>Gets the merge data for the specified merge fields and record</summary>
    /// <param name="outputTableId">OutputTableId</param>
    /// <param name="mergeFields">List of ReportFields</param>
    /// <param name="recordId">The recordId of the patient/prof ref/resp party</param>
    /// <param name="subgroupId">The subgroupId for the subgroup owned user defined fields</param>
    /// <param name="subgroupResponses">The subgroup user defined field responses</param>
    /// <returns>string with the merge data</returns>
    [OperationContract]
    string GetMergeData2(int outputTableId, List<ReportField> mergeFields, int recordId, int subgroupId, Dictionary<int, string> subgroupResponses);

    /// <summary>
    /// Gets the list of records that are sitting in the QueueDocument table, ready to be sent to queues
    /// </summary>
    /// <returns>string containing results</returns>
    [OperationContract]
    string GetQueueList();

    /// <summary>
    /// Delete the document with the passed in id
    /// </summary>
    /// <param name="documentId">The pk to use in deleting</param>
    [OperationContract]
    void DeleteMergeDocument(int documentId);

    /// <summary>
    /// Inserts a queue document into the queue document table
    /// </summary>
    /// <param name="document">The queue document to insert</param>
    [OperationContract]
    void AddQueueDocument(QueueDocument document);

    /// <summary>
    /// Deletes the passed in queue document from the queue table
    /// </summary>
    /// <param name="documentId">The id of the queue document to remove</param>
    [OperationContract]
    void DeleteQueueDocument(int documentId);

    /// <summary>
    ///  Delete the list of queue documents
    /// </summary>
    /// <param name="documentIds">the list of pks to delete</param>
    [OperationContract]
    void DeleteQueueDocuments(List<int> documentIds);

    /// <summary>
    /// Returns the queue documents with the specified ids.
    /// </summary>
    /// <param name="documentIds">The documents to retrieve</param>
    /// <returns>List of QueueDocument</returns>
    [OperationContract]
    List<QueueDocument> GetQueueDocuments(List<int> documentIds);

    /// <summary>
    /// Returns the queue documents with the specified ids.
    /// </summary>
    /// <param name="documentIds">The documents to retrieve</param>
    /// <param name="includeAttachments">whether or not attachments should be included</param>
    /// <returns>List of QueueDocument</returns>
    [OperationContract]
    List<QueueDocument> GetQueueDocuments2(List<int> documentIds, bool includeAttachments);

    /// <summary>
    /// Saves the given queue document
    /// </summary>
    /// <param name="document">The queue document to save</param>
    [OperationContract]
    void SaveQueueDocument(QueueDocument document);

    /// <summary>Gets the printer types for the merge document screen</summary>
    /// <returns>List of PrinterType data</returns>
    [OperationContract]
    List<PrinterType> GetPrinterTypes();

    /// <summary>Saves the list of printer types dragged onto the Merge Documents screen</summary>
    /// <param name="printerTypes">List of printer types</param>
    [OperationContract]
    void SavePrinterTypes(List<PrinterType> printerTypes);

    /// <summary>Saves a list of MergeDocuments that ONLY needs the MergeDocument_AllProperties data saved</summary>
    /// <param name="mergeDocuments">MergeDocument records to save</param>
    [OperationContract]
    void SaveMergeDocumentProperties(List<MergeDocument> mergeDocuments);

    /// <summary>Sends back a csv string of email data to the client</summary>
    /// <param name="outputTableId">The output table</param>
    /// <param name="emailTableId">The email table</param>
    /// <param name="recordIds">The records to get the data for</param>
    [OperationContract]
    string GetEmailAddresses(int outputTableId, int emailTableId, List<int> recordIds);

    /// <summary>
    /// Saves the mail merge queue document details.
    /// </summary>
    /// <param name="detail">Holds mail merge queue output information.</param>
    [OperationContract]
    void SaveMailMergeQueueDetails(MailMergeQueueDocumentDetail detail);

    /// <summary>
    /// Gets email attachments.
    /// </summary>
    /// <param name="queueDocumentId">Id of the queue document.</param>
    /// <returns>List of attachments.</returns>
    [OperationContract]
    List<MergeQueueAttachment> GetMergeQueueAttachments(int queueDocumentId);

    /// <summary>
    /// Deletes the merge queue attachments.
    /// </summary>
    /// <param name="queueAttachmentIds">List of queue attachment Ids.</param>
    [OperationContract]
    void DeleteMergeQueueAttachments(List<int> queueAttachmentIds);

    /// <summary>
    /// Adds the merge queue attachments.
    /// </summary>
    /// <param name="attachments">Queue attachments.</param>
    /// <returns>List of unsuccessfully added queue attachment ids.</returns>
    [OperationContract]
    List<int> AddMergeQueueAttachments(List<MergeQueueAttachment> attachments);

    /// <summary>
    /// Logs the queue document access to the eventlog.
    /// </summary>
    /// <param name="queueDocumentIds">List of queue Ids.</param>
    /// <param name="operatorId">Id of the operator.</param>
    [OperationContract]
    void LogQueueDocumentAccess(List<int> queueDocumentIds, int operatorId);

    #endregion
  }

  #endregion
}
