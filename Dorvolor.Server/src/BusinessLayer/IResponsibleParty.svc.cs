/*
 * Declares the WCF contract for responsible parties. It covers duplicate checks, deletion, headers
 * and detail, addresses, contact text, photos, relationships, saving, and email and password
 * changes. It also covers credential validation and the checks around verification requests.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IResponsibleParty : IBaseBusinessLayerContract, IBaseServiceContract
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
        string GetResponsiblePartyContactInfo(int responsiblePartyId);

        [OperationContract]
        string GetResponsiblePartyFullFamily(int responsiblePartyId);

        [OperationContract]
        ResponsibleParty GetResponsiblePartyHeader(int responsiblePartyId);

        /// <summary>
        /// Resolves a single int id from a patient id and a first and last name.
        /// </summary>
        [OperationContract]
        int GetResponsiblePartyIdFromFirstLast(int patientId, string firstName, string lastName);

        /// <summary>
        /// Returns the ids as a string, while GetLinkedPatientIds returns a typed list of ints.
        /// </summary>
        [OperationContract]
        string GetResponsiblePartyIds(int patientId);

        /// <summary>
        /// Names DataTypes.ResponsiblePartyMemberDetail in full, which pins it to that namespace.
        /// </summary>
        [OperationContract]
        Dorvolor.DataTypes.ResponsiblePartyMemberDetail GetResponsiblePartyMemberDetail(int resPartyId);

        [OperationContract]
        byte[] GetResponsiblePartyPhoto(int responsiblePartyId);

        [OperationContract]
        string GetResponsiblePartyRelationships(int patientId);

        /// <summary>
        /// Returns an int id from the credentials, while the two validate operations return a
        /// ResponsiblePartyValidationResponse.
        /// </summary>
        [OperationContract]
        int GetResposiblePartyIdByCredentials(ResponsiblePartyCredentials credentials);

        [OperationContract]
        List<ResPartyUserDef1> GetUserDefinedList1();

        [OperationContract]
        void SaveAddress(int respartyId, Address address);
        
        /// <summary>
        /// This is the only save in this contract that returns a value, an int.
        /// </summary>
        [OperationContract]
        int SaveResponsibleParty(ResponsibleParty responsibleParty);

        /// <summary>
        /// A contact detail is stored as a category id and a string value.
        /// </summary>
        [OperationContract]
        void SaveResponsiblePartyContactDetail(int responsiblePartyId, int contactCategoryId, string value);

        [OperationContract]
        void SetEmailForId(int rpid, string emailAddress);

        [OperationContract]
        void SetPassword(int resPartyId, string password);

        [OperationContract]
        void SetResponsiblePartyPhoto(int responsiblePartyId, byte[] imageBytes);

        /// <summary>
        /// This operation and ValidateResposiblePartyByEmailPhone take the same credentials type
        /// and return the same response type. They differ only in which fields they validate, as
        /// named.
        /// </summary>
        [OperationContract]
        ResponsiblePartyValidationResponse ValidateResposiblePartyByCredentials(ResponsiblePartyCredentials credentials);

        [OperationContract]
        ResponsiblePartyValidationResponse ValidateResposiblePartyByEmailPhone(ResponsiblePartyCredentials credentials);

        /// <summary>
        /// Both existence checks take the full credentials object and return a bool.
        /// </summary>
        [OperationContract]
        bool CheckPhoneExists(ResponsiblePartyCredentials credentials);

        [OperationContract]
        bool CheckEmailExists(ResponsiblePartyCredentials credentials);

        [OperationContract]
        bool VerifyResponsibleParty(string email, string password, string code);

        /// <summary>
        /// This operation and InsertUnverifiedRequestIntoTable take the same four parameters:
        /// credentials, an email flag, a phone flag and the customerint string.
        /// </summary>
        [OperationContract]
        bool NewVerifyRPCode(ResponsiblePartyCredentials credentials, bool bemail, bool bphone, string customerint);

        [OperationContract]
        bool InsertUnverifiedRequestIntoTable(ResponsiblePartyCredentials credentials, bool bemail, bool bphone, string customerint);

        /// <summary>
        /// Both status checks take only an email address.
        /// </summary>
        [OperationContract]
        bool CheckExpiredVerificationStatus(string email);

        [OperationContract]
        bool CheckOpenVerificationStatus(string email);
    }
}
