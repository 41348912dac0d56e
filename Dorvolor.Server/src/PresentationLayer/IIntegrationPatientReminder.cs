namespace Dorvolor.Server.PresentationLayer
{
	using System;
	using System.Collections.Generic;
	using Dorvolor.DataTypes;
	using Dorvolor.DataTypes.DataClasses;
	using System.Linq;
	using Dorvolor.DataTypes.Enumerations;
	using Twilio;


    /// <summary>
    /// WCF contract for text-message reminders and the SMS cache.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IIntegrationPatientReminder : IBasePresentationLayerContract, IBaseServiceContract
    {
        /// <summary>
        /// One-way operation: the caller gets no reply and sees no server-side fault, so errors are
        /// not reported back.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true)]
        void SmsReceived(int patientReminderKey, string to, string from, string message, DateTime date);
        
        /// <summary>
        /// One-way like SmsReceived; it records an outgoing message without any acknowledgement.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true)]
        void SmsSent(int patientReminderKey, string to, string from, string message, DateTime date);
		
        /// <summary>
        /// Retrieves an SMS from cache
        /// </summary>
        /// <param name="Id">Id of SMS to retrieve.</param>
        /// <param name="updateAsRead">Should we treat this as a Read and update Date Read for this message's foreign number.</param>
        [System.ServiceModel.OperationContractAttribute()]
        Sms GetSms(int Id, bool updateAsRead);
        
        /// <summary>
        /// Retrieves an SMS from cache
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        List<Sms> GetAllLatestSmsMessages();
        
        /// <summary>
        /// Retrieves all new SMS notifications from cache
        /// </summary>
        /// <param name="foreignNumber">patient or Responsible party phone number</param>
        [System.ServiceModel.OperationContractAttribute()]
        List<Sms> GetLatestSmsMessages(string foreignNumber);
        
        /// <summary>
        /// Retrieves all SMS notifications from cache
        /// </summary>
        /// <param name="foreignNumber">patient or Responsible party phone number</param>
        [System.ServiceModel.OperationContractAttribute()]
        List<Sms> GetAllSmsMessages(string foreignNumber);

        /// <summary>
        /// Used to retrieve the cell phone numbers for this patient in MMS form.  Valid numbers start with +1 (US numbers only).
        /// </summary>
        /// <param name="patientId">Id of the patient.</param>
        /// <returns>MMS-compliant cell phone numbers.</returns>
        [System.ServiceModel.OperationContractAttribute()]
        List<string> GetCellNumbersPatient(int patientId);

        /// <summary>
        /// Used to retrieve the cell phone numbers for this responsible party in MMS form.  Valid numbers start with +1 (US numbers only).
        /// </summary>
        /// <param name="responsiblePartyId">Id of the responsiblePary.</param>
        /// <returns>MMS-compliant cell phone numbers.</returns>
        [System.ServiceModel.OperationContractAttribute()]
        List<string> GetCellNumbersResponsibleParty(int responsiblePartyId);

        /// <summary>
        /// Used to retrieve the cell phone numbers for this professional in MMS form.  Valid numbers start with +1 (US numbers only).
        /// </summary>
        /// <param name="professionalId">Id of the professional.</param>
        /// <returns>MMS-compliant cell phone numbers.</returns>
        [System.ServiceModel.OperationContractAttribute()]
        List<string> GetCellNumbersProfessional(int professionalId);

        /// <summary>
        /// Marks the item as marked for delete
        /// </summary>
        /// <param name="id">The id of the message to mark as inactive.</param>
        [System.ServiceModel.OperationContractAttribute()]
        void MarkSmsInactive(int id);

        /// <summary>
        /// Marks a set of sms messages as inactive.
        /// </summary>
        /// <param name="ids">The smsIds of the messages to mark inactive.</param>
        [System.ServiceModel.OperationContractAttribute()]
        void MarkSmsGroupInactive(int[] ids);

        /// <summary>
        /// Retrieves the number of outstanding sms messages, the number of unread or read messages, as well as an overall text message to be replaced in Twilio presentation.
        /// </summary>
        /// <param name="sgid">The subgroup id to be used in determining sms response text.</param>
        /// <param name="subgroupResponses">Pre-defined subgroup id and responses.</param>
        /// <param name="reportTableType">Indicates whether to use responsible party information, patient information or professional information for merge fields (default).</param>
        /// <returns>A byte array containing unread or read messages, pending sms messages.</returns>
        [System.ServiceModel.OperationContractAttribute()]
		byte[] GetReminderInformation(int sgid, Dictionary<int, string> subgroupResponses, ReportTableType reportTableType);
    }
}
