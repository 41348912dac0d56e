/*
 * Declares the WCF service contract for responsible parties. It covers header, address, contact,
 * email and family reads, relationship data as text or bytes, and saving the party, its address,
 * contact details, email and password. It also checks for duplicates. A second group serves
 * sign-in and verification: credentials are validated or resolved to an id, phone and email
 * existence is checked, verification requests are recorded, codes are confirmed, and open or
 * expired status is looked up by email. SaveAddress is one-way, while every other operation here
 * is request-reply.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface IResponsibleParty : IBasePresentationLayerContract
    {
        /// <summary>
        /// Lets a caller test a party for duplicates before saving; the findings come back as
        /// DuplicateInformation.
        /// </summary>
        [OperationContract]
        DuplicateInformation CheckForDuplicateResPartyInformation(
            ResponsibleParty resparty);

        [OperationContract]
        void DeleteResponsibleParty(int resPartyId);

        [OperationContract]
        string GetEmailById(int rpid);

        [OperationContract]
        List<PatientFamily> GetFamiliesByResponsiblePartyId(
            int responsiblePartyId);

        [OperationContract]
        byte[] GetIntegratorPatientRelationships(int resPartyId);

        [OperationContract]
        byte[] GetIntegratorResponsiblePartyXml(ResPartyFilter filter);

        [OperationContract]
        string GetPatientRelationships(int responsiblePartyId);

        [OperationContract]
        Address GetResponsiblePartyAddress(int respartyId);

        [OperationContract]
        string GetResponsiblePartyContactInfo(int responsiblePartyId);

        [OperationContract]
        string GetResponsiblePartyFullFamily(int responsiblePartyId);

        [OperationContract]
        ResponsibleParty GetResponsiblePartyHeader(int responsiblePartyId);

        /// <summary>
        /// Resolves an id from a patient id plus first and last name, and returns it as a plain
        /// int.
        /// </summary>
        [OperationContract]
        int GetResponsiblePartyIdFromFirstLast(
            int patientId,
            string firstName,
            string lastName);

        [OperationContract]
        string GetResponsiblePartyIds(int patientId);

        [OperationContract]
        ResponsiblePartyMemberDetail
            GetResponsiblePartyMemberDetail(int resPartyId);

        [OperationContract]
        int GetResposiblePartyIdByCredentials(
            ResponsiblePartyCredentials credentials);

        [OperationContract]
        List<ResPartyUserDef1> GetUserDefinedList1();

        /// <summary>
        /// One-way: the caller gets no reply and sees no server fault, so it cannot tell whether
        /// the address was stored.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SaveAddress(int respartyId, Address address);

        /// <summary>
        /// Returns an int to the caller, unlike the void saves in this contract.
        /// </summary>
        [OperationContract]
        int SaveResponsibleParty(ResponsibleParty responsibleParty);

        /// <summary>
        /// Writes one contact value chosen by category id, rather than the whole contact record.
        /// </summary>
        [OperationContract]
        void SaveResponsiblePartyContactDetail(
            int responsiblePartyId,
            int contactCategoryId,
            string value);

        [OperationContract]
        void SetEmailForId(int rpid, string emailAddress);

        [OperationContract]
        void SetPassword(int resPartyId, string password);

        /// <summary>
        /// Two validation routes share ResponsiblePartyCredentials and the same response type: this
        /// one and ValidateResposiblePartyByEmailPhone.
        /// </summary>
        [OperationContract]
        ResponsiblePartyValidationResponse
            ValidateResposiblePartyByCredentials(
            ResponsiblePartyCredentials credentials);

        [OperationContract]
        ResponsiblePartyValidationResponse
            ValidateResposiblePartyByEmailPhone(
            ResponsiblePartyCredentials credentials);

        /// <summary>
        /// CheckPhoneExists and CheckEmailExists both take the full credentials object and reduce
        /// the answer to a bool.
        /// </summary>
        [OperationContract]
        bool CheckPhoneExists(
            ResponsiblePartyCredentials credentials);

        [OperationContract]
        bool CheckEmailExists(
            ResponsiblePartyCredentials credentials);

        [OperationContract]
        bool VerifyResponsibleParty(string email, string password, string code);

        /// <summary>
        /// The two bools choose email and/or phone, and custident is passed alongside.
        /// InsertUnverifiedRequestIntoTable takes exactly the same arguments.
        /// </summary>
        [OperationContract]
        bool NewVerifyRPCode(ResponsiblePartyCredentials credentials, bool bemail, bool bphone,string custident);

        [OperationContract]
        bool InsertUnverifiedRequestIntoTable(ResponsiblePartyCredentials credentials, bool bemail, bool bphone,string custident);

        /// <summary>
        /// This and CheckOpenVerificationStatus key verification status on the email address alone.
        /// </summary>
        [OperationContract]
        bool CheckExpiredVerificationStatus(string email);

        [OperationContract]
        bool CheckOpenVerificationStatus(string email);

    }
}
