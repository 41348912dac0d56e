/*
 * Declares a WCF service contract for text messages. It records sent and received messages, reads
 * them singly or by foreign number, lists cell numbers for patients, responsible parties and
 * professionals, and marks a message inactive.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface ISms : IBaseDataLayerContract
    {
        /// <summary>
        /// SmsReceived and SmsSent share one signature (reminder key, to and from numbers, text and
        /// date) and each returns an int, so calling the wrong one still compiles.
        /// </summary>
        [OperationContract]
        int SmsReceived(int patientReminderKey, string to, string from, string message, DateTime date);

        [OperationContract]
        int SmsSent(int patientReminderKey, string to, string from, string message, DateTime date);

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
