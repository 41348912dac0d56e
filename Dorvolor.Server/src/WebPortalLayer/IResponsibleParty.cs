/*
 * Declares the WCF contract for a responsible party's portal view. It has header and photo reads,
 * ledger accounts with or without transactions, correspondence and patient relationships, and
 * writes for e-mail, password and appointment reminder status. Most calls take a responsible-party
 * id; GetLedgerAccountWithTransactions takes a contract id, GetResponsiblePartyIds a patient id
 * and AppointmentReminderUpdate an appointment id.
 */
using System.ServiceModel;
using System.Collections.Generic;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.WebPortalLayer {
    [ServiceContract]
    public interface IResponsibleParty {
        [OperationContract]
        ResponsibleParty GetResponsiblePartyHeader(int responsibleParty);
        [OperationContract]
        byte[] GetResponsiblePartyPhoto(int responsibleParty);
        /// <summary>
        /// Has the same shape as GetLedgerAccountsByResponsibleParty below: an int party id in, a
        /// LedgerAccount list out.
        /// </summary>
        [OperationContract]
        List<LedgerAccount> GetLedgerAccounts(int responsibleParty);
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        LedgerAccount GetLedgerAccountWithTransactions(int contractId);
        [OperationContract]
        string GetAllResponsiblePartyCorrespondence(int responsiblePartyId);
        /// <summary>
        /// Goes from a patient to responsible-party ids, returned as a string rather than a list.
        /// </summary>
        [OperationContract]
        string GetResponsiblePartyIds(int patientId);
        [OperationContract]
        List<LedgerAccount> GetLedgerAccountsByResponsibleParty(int responsiblePartyId);
        [OperationContract]
        string GetPatientRelationships(int responsiblePartyId);
        [OperationContract]
        void AppointmentReminderUpdate(int appointmentId, AppointmentReminderStatus reminderStatus);
        [OperationContract]
        void SetEmailForId(int resPartyId, string emailAddress);
        [OperationContract]
        void SetPassword(int resPartyId, string password);
        [OperationContract]
        string GetEmailById(int resPartyId);
    }
}
