/*
 * Declares the WCF contract for text messages. It records sent and received messages, reads them
 * by id or by foreign number, lists cell numbers for patients, responsible parties and
 * professionals, and marks messages inactive.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface ISms : IBaseBusinessLayerContract, IBaseServiceContract
    {
        /// <summary>
        /// SmsReceived and SmsSent take the same parameters, a reminder key, both numbers, the text
        /// and a date, and each returns an int.
        /// </summary>
        [OperationContract]
        int SmsReceived(int patientReminderKey, string to, string from, string message, DateTime date);

        [OperationContract]
        int SmsSent(int patientReminderKey, string to, string from, string message, DateTime date);

        /// <summary>
        /// updateAsRead lets this read also change the message's read state, as its name says.
        /// </summary>
        [OperationContract]
        Sms GetSms(int Id, bool updateAsRead);

        [OperationContract]
        List<Sms> GetAllLatestSmsMessages();

        [OperationContract]
        List<Sms> GetLatestSmsMessages(string foreignNumber);

        [OperationContract]
        List<Sms> GetAllSmsMessages(string foreignNumber);

        [OperationContract]
        List<string> GetCellNumbersPatient(int patientId);

        [OperationContract]
        List<string> GetCellNumbersResponsibleParty(int responsiblePartyId);

        [OperationContract]
        List<string> GetCellNumbersProfessional(int professionalId);

        [OperationContract]
        bool MarkSmsInactive(int id);
    }
}
