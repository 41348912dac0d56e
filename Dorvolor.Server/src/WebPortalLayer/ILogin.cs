/*
 * Web portal account service: it logs in by email, password and customer identifier, registers and
 * verifies responsible parties and professionals, recovers passwords and returns the portal's
 * logos as bytes. Every operation is request-reply and takes a customer identifier.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;


namespace Dorvolor.Server.WebPortalLayer
{
    [ServiceContract]
    public interface ILogin
    {        
        /// <summary>
        /// The out WebPortalToken comes back in the reply message, which works only because this
        /// operation is request-reply; one-way operations can't have out parameters. Obsolete only
        /// warns callers at compile time, so implementers still provide this next to
        /// LoginRequest_Ex, which adds the isMobilePortal flag.
        /// </summary>
        [OperationContract]
        [Obsolete("Developer:  Added additonal logging for mobile portal on 2/26/13.  Use LoginRequest_Ex instead")]
        LoginResult LoginRequest(string email, string password, string customerIdentifier, out WebPortalToken webPortalToken);

        [OperationContract]
        LoginResult LoginRequest_Ex(string email, string password, string customerIdentifier, bool isMobilePortal, out WebPortalToken webPortalToken);

        [OperationContract]
        bool RegisterResParty(ResponsiblePartyCredentials credentials, string email, string password, string customerIdentifier);

        [OperationContract]
        bool RegisterResPartyEmailPhone(ResponsiblePartyCredentials credentials, string email, string password, string customerIdentifier);

        [OperationContract]
        bool VerifyResponsibleParty(string email, string password, string code, string customerIdentifier);

        /// <summary>
        /// bemail and bphone are two flags, passed the same way to
        /// InsertUnverifiedRequestIntoTable.
        /// </summary>
        [OperationContract]
        bool NewVerifyRPCode(ResponsiblePartyCredentials credentials, string customerIdentifier, bool bemail, bool bphone);

        [OperationContract]
        bool InsertUnverifiedRequestIntoTable(ResponsiblePartyCredentials credentials, string customerIdentifier, bool bemail, bool bphone);

        [OperationContract]
        bool CheckExpiredVerificationStatus(string email, string customerIdentifier);

        [OperationContract]
        bool CheckOpenVerificationStatus(string email, string customerIdentifier);

        [OperationContract]
        bool CheckEmailExists(ResponsiblePartyCredentials credentials,  string customerIdentifier);

        [OperationContract]
        bool CheckPhoneExists(ResponsiblePartyCredentials credentials, string customerIdentifier);

        [OperationContract]
        bool RegisterProfessional(string email, string customerIdentifier);

        [OperationContract]
        bool RecoverPassword(string email, string customerIdentifier);

         [OperationContract]
         byte[] GetPortalLogo(string customerIdentifier);

         [OperationContract]
         byte[] GetPortalMobileLogo(string customerIdentifier);
    }
}
