/*
 * Declares the integration-layer contract for personal mobile login and registration. Every
 * operation takes an integrationIdentifier string instead of an IntegrationToken, and each also
 * takes a customerIdentifier.
 */
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.Server.FaultExceptions;

namespace Dorvolor.Server.IntegrationLayer
{

    /// <summary>
    /// Contract
    /// </summary>
    [ServiceContract]
    public interface ILogin : IBaseIntegrationLayerContract
    {
        [OperationContract]
        string GetDatabaseIdentifier(string integrationIdentifier, string customerIdentifier, string email, string password);

        /// <summary>
        /// Takes the same four strings as GetDatabaseIdentifier, but returns a WebPortalToken
        /// instead of a string.
        /// </summary>
        [OperationContract]
        WebPortalToken PersonalMobileLogin(string integrationIdentifier, string customerIdentifier, string email, string password);

        [OperationContract]
        bool RegisterPersonalMobileResParty(string integrationIdentifier, ResponsiblePartyCredentials credentials, string email, string password, string customerIdentifier);

        /// <summary>
        /// This variant drops the separate email and password parameters and takes only credentials
        /// and customerIdentifier.
        /// </summary>
        [OperationContract]
        bool RegisterPersonalMobileResPartyEx(string integrationIdentifier, ResponsiblePartyCredentials credentials, string customerIdentifier);

        /// <summary>
        /// Returns void, so any failure can reach the caller only as a fault.
        /// </summary>
        [OperationContract]
        void VerifyResponsibleParty(string integrationIdentifier, string email, string password, string code, string customerIdentifier);
    }
}
