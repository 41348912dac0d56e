/*
 * Declares the WCF service contract for responsible-party data. It covers reads and writes of the
 * party record, address, email, password and photo, duplicate checks, and a set of credential and
 * verification calls. It extends IBaseDataLayerContract, and every member carries
 * OperationContract, so each one is callable across the service boundary and its parameter and
 * return types must be serializable by WCF.
 */
using System.Collections.Generic;
using System.ServiceModel;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IResponsibleParty : IBaseDataLayerContract
    {
        [OperationContract]
        DuplicateInformation CheckForDuplicateResPartyInformation(ResponsibleParty resparty);

        [OperationContract]
        void DeleteResponsibleParty(int resPartyId);

        [OperationContract]
        string GetEmailById(int rpid);

        [OperationContract]
        string GetIntegratorResponsiblePartyXml(ResPartyFilter filter);

        [OperationContract]
        List<int> GetLinkedPatientIds(int responsiblePartyId);

        [OperationContract]
        Address GetResponsiblePartyAddress(int respartyId);

        [OperationContract]
        string GetResponsiblePartyFullFamily(int responsiblePartyId);

        [OperationContract]
        ResponsibleParty GetResponsiblePartyHeader(int responsiblePartyId);

        [OperationContract]
        int GetResponsiblePartyIdFromFirstLast(int patientId, string firstName, string lastName);

        /// <summary>
        /// Returns the ids as a single string, unlike GetLinkedPatientIds, which returns
        /// List&lt;int&gt;, so the caller receives text rather than a list.
        /// </summary>
        [OperationContract]
        string GetResponsiblePartyIds(int patientId);

        [OperationContract]
        ResponsiblePartyMemberDetail GetResponsiblePartyMemberDetail(int resPartyId);

        /// <summary>
        /// The photo travels as a raw byte array in both directions, paired with
        /// SetResponsiblePartyPhoto.
        /// </summary>
        [OperationContract]
        byte[] GetResponsiblePartyPhoto(int responsiblePartyId);

        [OperationContract]
        string GetResponsiblePartyRelationships(int patientId);

        [OperationContract]
        int GetResposiblePartyIdByCredentials(ResponsiblePartyCredentials credentials);

        [OperationContract]
        List<ResPartyUserDef1> GetUserDefinedList1();

        [OperationContract]
        void SaveAddress(int respartyId, Address address);

        /// <summary>
        /// Returns an int, unlike SaveAddress, which returns nothing.
        /// </summary>
        [OperationContract]
        int SaveResponsibleParty(ResponsibleParty responsibleParty);

        [OperationContract]
        void SetEmailForId(int rpid, string emailAddress);

        [OperationContract]
        void SetPassword(int resPartyId, string password);

        [OperationContract]
        void SetResponsiblePartyPhoto(int responsiblePartyId, byte[] imageBytes);

        [OperationContract]
        ResponsiblePartyValidationResponse ValidateResposiblePartyByCredentials(ResponsiblePartyCredentials credentials);

        [OperationContract]
        ResponsiblePartyValidationResponse ValidateResposiblePartyByEmailPhone(ResponsiblePartyCredentials credentials);

        [OperationContract]
        bool CheckPhoneExists(ResponsiblePartyCredentials credentials);

        [OperationContract]
        bool CheckEmailExists(ResponsiblePartyCredentials credentials);

        /// <summary>
        /// Takes email, password and code as plain strings rather than a
        /// ResponsiblePartyCredentials object, unlike the other credential calls.
        /// </summary>
        [OperationContract]
        bool VerifyResponsibleParty(string email, string password, string code);

        /// <summary>
        /// NewVerifyRPCode and InsertUnverifiedRequestIntoTable take the same four parameters:
        /// credentials, the bemail and bphone flags and a custident string. Both return a bool.
        /// </summary>
        [OperationContract]
        bool NewVerifyRPCode(ResponsiblePartyCredentials credentials, bool bemail, bool bphone, string custident);

        [OperationContract]
        bool InsertUnverifiedRequestIntoTable(ResponsiblePartyCredentials credentials, bool bemail, bool bphone, string custident);

        /// <summary>
        /// This and CheckOpenVerificationStatus are keyed only by an email string.
        /// </summary>
        [OperationContract]
        bool CheckExpiredVerificationStatus(string email);

        [OperationContract]
        bool CheckOpenVerificationStatus(string email);

    }
}
