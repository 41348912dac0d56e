namespace Dorvolor.Server.PresentationLayer
{
  using System;
  using System.Collections.Generic;
  using System.ServiceModel;
  using Dorvolor.DataTypes;
  using Dorvolor.Server;

  /// <summary>
  /// Interface which Defines the methods that handle the messaging between  
  /// operators
  /// </summary>
  [ServiceContract]
  public interface IMessaging : IBasePresentationLayerContract, IBaseServiceContract
  {
    /// <summary>
    /// Returns the all possible message recipients
    /// </summary>
    /// <returns>List of message operators</returns>
    [OperationContract]
    List<MessageOperator> GetMessageOperators();

    /// <summary>
    /// returns a list of message operator groups
    /// </summary>
    /// <returns>a list of message groups</returns>
    [OperationContract]
    List<MessageOperator> GetMessageGroups();

    /// <summary>
    /// Saves an instant message group
    /// </summary>
    /// <param name="group">the group to save</param>
    /// <returns>the new pk for the group</returns>
    [OperationContract]
    int SaveMessageGroup(MessageOperator group);

    /// <summary>
    /// Deletes a message group
    /// </summary>
    /// <param name="groupId">pk for the groups tbl</param>
    [OperationContract]
    void DeleteMessageGroup(int groupId);

    /// <summary>
    /// Gets the messages to populate the grid.
    /// </summary>
    /// <returns>Collection of InstantMessage</returns>
    [OperationContract]
    List<InstantMessage> GetMessages();

    /// <summary>
    /// Gets a single message for the specified operator
    /// </summary>
    /// <param name="messageId">the message to get</param>
    /// <param name="professionalId">the professional who wants the message</param>
    /// <returns>InstantMessage</returns>
    [OperationContract]
    InstantMessage GetMessage(int messageId, int? professionalId);

    /// <summary>
    /// Gets all sent messages and thier status
    /// </summary>
    /// <returns>Collection of InstantMessage</returns>
    [OperationContract]
    List<InstantMessage> GetAllSentMessages();

    /// <summary>
    /// Gets the messages to populate the grid.
    /// </summary>
    /// <returns>COllection of InstantMessage</returns>
    [OperationContract]
    List<InstantMessage> GetSentMessages();

    /// <summary>
    /// Marks a message as viewed by the specified operator
    /// </summary>
    /// <param name="messageId">PK for the message</param>
    [OperationContract]
    void SetViewed(int messageId);

    /// <summary>
    ///  Marks a message as viewed by the specified professional
    /// </summary>
    /// <param name="messageId">PK for the message</param>
    /// <param name="professionalId">PK for the professional marking the message as viewed</param>
    [OperationContract]
    void SetProfessionalViewed(int messageId, int professionalId);

    /// <summary>
    /// Marks a message as hidden by the specified operator
    /// </summary>
    /// <param name="messageId">PK for the message</param>
    [OperationContract]
    void DeleteMessage(int messageId);

    /// <summary>
    /// Marks a message as hidden by the specified professional
    /// </summary>
    /// <param name="messageId">The message to be removed</param>
    /// <param name="professionalId">The professional making the delete</param>
    [OperationContract]
    void DeleteProfessionalMessage(int messageId, int professionalId);

    /// <summary>
    /// Gets the count of unread messages.
    /// </summary>
    /// <returns>Count of the unviewed messages for the operator
    /// </returns>
    [OperationContract]
    int GetUnreadMessageCount();

    /// <summary>
    /// Sends a new message to the recipients listed in the given message object
    /// </summary>
    /// <param name="message">Message including recipient list and message text</param>
    /// <returns>Success or failure of the message send</returns>
    [OperationContract]
    int SendMessage(InstantMessage message);

    /// <summary>
    /// Returns a byte[] representation of the file which the user requests
    /// </summary>
    /// <param name="attachmentId">AttachmentId of the file the user wants</param>
    /// <returns>Byte array of requested file</returns>
    [OperationContract]
    byte[] GetAttachmentBytes(int attachmentId);
  }
}
