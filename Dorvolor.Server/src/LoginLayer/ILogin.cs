using System;
using System.ServiceModel;
using System.Collections.Generic;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes;
using System.Diagnostics.CodeAnalysis;

namespace Dorvolor.Server.LoginLayer {

	/// <summary>
	/// The ILogin service contract
	/// </summary>
	[ServiceContract]
	public interface ILogin : IBaseLoginLayerContract, IDisposable {

		#region Login Verify Methods

		/// <summary>
		/// To send login request from Login Client Local
		/// </summary>
		/// <param name="userName">User name in string format</param>
		/// <param name="password">Password in string format</param>
		/// <param name="machineName">Machine Name in string format</param>
		/// <param name="clientIdentifier">The Client Identifier guid (different than session id)</param>
		/// <param name="databaseId">The selected database id</param>
		/// <param name="customerId">ID of the customer</param>
		/// <returns>Result and server identity</returns>
		/// <remarks>
		/// Obsolete - Login should be replaced with this.  
		/// LoginResult.SessionId can be used for the token->SessionId
		/// </remarks>
		[Obsolete( "Replaced by Login.  This may still be used by the editors and the web portal layer." )]
		[OperationContract]
		LoginResult LoginRequest( string userName, string password, string machineName, Guid clientIdentifier, int databaseId, int customerId );

		/// <summary>
		/// Sends the login parameters
		/// </summary>
		/// <param name="credentials">the login credentials</param>
		/// <returns>the login result</returns>
		[OperationContract]
		LoginResult SendLogin( LoginCredentials credentials );

		/// <summary>
		/// Gets the databases that the pricing plan supports.  
		/// </summary>
		/// <param name="customerId">The customer id</param>
		/// <param name="activationCode">the activtion code</param>
		/// <param name="machineId">the process/machine id</param>
		/// <param name="serialNumber">the serial number if applicable</param>
		/// <returns>the databases </returns>
		[OperationContract]
		List<DbInfo> GetDatabases( int customerId, string activationCode, string machineId, string serialNumber );

		/// <summary>
		/// Logs out
		/// </summary>
		/// <param name="clientToken">the client token</param>
		[OperationContract( IsOneWay = true )]
		void SendLogout( ClientToken clientToken );

		/// <summary>
		/// Gets the presentation layer address (Default login)
		/// </summary>
		/// <returns>Address in string format</returns>
		/// <remarks>
		/// This has been replaced by GetPresentationLayerAddress_Ex
		/// </remarks>
		[Obsolete( "This has been replaced by GetPresentationLayerAddresses_Ex" )]
		[OperationContract]
		string GetPresentationLayerAddress();

		/// <summary>
		/// Gets the presentation layer address
		/// </summary>
		/// <param name="reliableRequested">if files should wait until delivery is confirmed. 
		/// (increases file transfer time by 10-15%)</param>
		/// <returns>Address in string format</returns>
		/// <remarks>
		/// This has been replaced by GetPresentationLayerAddress_Ex2
		/// </remarks>
		[Obsolete( "This has been replaced by GetPresentationLayerAddresses_Ex" )]
		[OperationContract]
		string GetPresentationLayerAddress_Ex( bool reliableRequested );

		/// <summary>
		/// Gets the presentation layer address
		/// </summary>
		/// <param name="reliableRequested">if files should wait until delivery is confirmed. 
		/// (increases file transfer time by 10-15%)</param>
		/// <param name="clientToken">the client token storing network information</param>
		/// <returns>Address in string format</returns>
		/// <remarks>
		/// If the session is now 30 days past, the address will switch to mobile.  If the address is the same or the timeout passed
		/// it will process a Ping to maintain the session indefinitely.  If the address updates it forces a logout.
		/// </remarks>
		[Obsolete( "This has been replaced by GetPresentationLayerAddresses_Ex" )]
		[OperationContract]
		string GetPresentationLayerAddress_Ex2( bool reliableRequested, ClientToken clientToken );

		/// <summary>
		/// Handles a login request from the web portal
		/// </summary>
		/// <param name="email">the email address</param>
		/// <param name="password">the password</param>
		/// <param name="customerIdentifier">the customer identifier to link a web portal to the given talk m</param>
		/// <param name="isMobileLogin">if the login is a mobile login and should not start a session</param>
		/// <param name="primaryKey">out - patient or responsible party id</param>
		/// <param name="loginName">out - login name</param>
		/// <param name="loginType">out - the type of entity: patient or responsible party</param>
		/// <param name="customerId">out - the customer id being ultilized</param>
		[OperationContract]
		LoginResult WebPortalLogin(string email, string password, string customerIdentifier, bool isMobileLogin, out int primaryKey, out string loginName, out WebPortalLoginType loginType, out int customerId );

		/// <summary>
		/// Logs in the integration user
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="customerId">the collected customer id</param>
		/// <returns>login result</returns>
		[OperationContract]
		LoginResult IntegrationLogin( IntegrationLayer.IntegrationToken integrationToken, out int customerId );

		/// <summary>
		/// Logs in the an integration user
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="customerId">the collected customer id</param>
		/// <returns>login result</returns>
		/// <remarks>
		/// The integration token uses a secure key.  See <see cref="Dorvolor.DataTypes.CryptoTools.SymmetricKey"/>
		/// </remarks>
		[OperationContract]
		LoginResult IntegrationLoginSecure( IntegrationLayer.IntegrationToken integrationToken, out int customerId );

		/// <summary>
		/// Logs in the integration user
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="primaryKey">out - patient or responsible party id</param>
		/// <param name="loginName">out - login name</param>
		/// <param name="loginType">out - the type of entity: patient or responsible party</param>
		/// <param name="customerId">out - the customer id being used</param>
		[OperationContract]
		LoginResult IntegrationLoginPersonal( IntegrationLayer.IntegrationToken integrationToken, out int primaryKey, out string loginName, out WebPortalLoginType loginType, out int customerId );

		/// <summary>
		/// Logs in an integrationt for a specific patient to register a reminder
		/// </summary>
		/// <param name="customerIdentifier">the customer key</param>
		/// <param name="dbIdentifier">the datbase key</param>
		/// <returns>the login result</returns>
		[OperationContract]
		LoginResult IntegrationPatientReminderLogin( string customerIdentifier, string dbIdentifier );

		/// <summary>
		/// Determines if the session is active
		/// </summary>
		/// <param name="sessionId">the session id</param>
		[OperationContract]
		bool IsSessionActive( Guid sessionId );

		/// <summary>
		/// Gets server info
		/// </summary>
		[OperationContract]
		ServerInfo GetServerInfo();

		#endregion
		#region Responsible Party Login

		/// <summary>
		/// Registers a responsible party with an email address
		/// </summary>
		/// <param name="credentials">credentials from the responsible party identifying them in the system</param>
		/// <param name="email">the email address</param>
		/// <param name="password">the password</param>
		/// <param name="customerIdentifier">the customer identifier to link a web portal to the given talk m</param>
		/// <returns>if successful</returns>
		[OperationContract]
		bool WebPortalRegisterResParty( ResponsiblePartyCredentials credentials, string email, string password, string customerIdentifier);

		/// <summary>
		/// Checks to see if an email exists
		/// </summary>
		/// <param name="credentials">credentials from the responsible party identifying them in the system</param>
		/// <param name="customerIdentifier">the customer identifier to link a web portal to the given talk m</param>
		/// <returns>if the email exists</returns>
		[OperationContract]
		bool WebPortalCheckEmailExists( ResponsiblePartyCredentials credentials, string customerIdentifier );

		/// <summary>
		/// Checks to see if a phone exists
		/// </summary>
		/// <param name="credentials">credentials from the responsible party identifying them in the system</param>
		/// <param name="customerIdentifier">the customer identifier to link a web portal to the given talk m</param>
		/// <returns>true if the phone exists</returns>
		[OperationContract]
		bool WebPortalCheckPhoneExists( ResponsiblePartyCredentials credentials, string customerIdentifier );

		/// <summary>
		/// Registers a responsible party with an email and phone
		/// </summary>
		/// <param name="credentials">credentials from the responsible party identifying them in the system</param>
		/// <param name="email">the email address</param>
		/// <param name="password">the password</param>
		/// <param name="customerIdentifier">the customer identifier to link a web portal to the given talk m</param>
		/// <returns>if successful</returns>
		[OperationContract]
		bool WebPortalRegisterResPartyEmailPhone( ResponsiblePartyCredentials credentials, string email, string password, string customerIdentifier );

		/// <summary>
		/// Registers a responsible party with an email and phone
		/// </summary>
		/// <param name="credentials">credentials from the responsible party identifying them in the system</param>
		/// <param name="bemail">bool to check if email should be inserted</param>
		/// <param name="bphone">bool to check if phone should be inserted</param>
		/// <param name="customerIdentifier">the customer identifier to link a web portal to the given talk m</param>
		/// <returns>if successful</returns>
		[OperationContract]
		bool WebPortalRegisterResPartyEmailPhoneInsertUnverified(ResponsiblePartyCredentials credentials, bool bemail, bool bphone, string customerIdentifier);

		/// <summary>
		/// Checks for expired verification statuses
		/// </summary>
		/// <returns>If an expired verification status exists using the given email</returns>
		[OperationContract]
		bool WebPortalCheckExpiredVerificationStatus(string email, string customerIdentifier);

		/// <summary>
		/// Checks for open verification statuses
		/// </summary>
		/// <returns>If an open verification status exists using the given email</returns>
		[OperationContract]
		bool WebPortalCheckOpenVerificationStatus(string email, string customerIdentifier);

		/// <summary>
		/// Verifies a responsible party's account
		/// </summary>
		/// <returns>If the verification code matches with the responsible party's account</returns>
		[OperationContract]
		bool WebPortalVerifyResponsibleParty(string email, string password, string code, string customerIdentifier);

		/// <summary>
		/// Verifies Responsible Party through rp_id
		/// </summary>
		/// <param name="credentials">credentials from the responsible party identifying them in the system</param>
		/// <param name="customerIdentifier">customer api identifier for the database as well</param>
		[OperationContract]
		bool WebPortalNewVerifyRPCode(ResponsiblePartyCredentials credentials, string customerIdentifier, bool bemail, bool bphone);

		/// <summary>
		/// Inserts Unverified Request into Table
		/// </summary>
		[OperationContract]
		bool WebPortalInsertUnverifiedRequestIntoTable(ResponsiblePartyCredentials credentials, string customerIdentifier, bool bemail, bool bphone);

		#endregion
		#region Edge Animations Mobile Login

		/// <summary>
		/// Registers an edge mobile login
		/// </summary>
		/// <param name="credentials">the register credentials</param>
		/// <remarks>
		/// If this already exists, it will upate
		/// </remarks>
		[OperationContract]
		void EdgeAnimationsMobileRegister( EdgeAnimationsMobileCredentials credentials );

		/// <summary>
		/// Determines if the email and password for an edge mobile credential exists
		/// </summary>
		/// <param name="token">the login token</param>
		/// <returns>login result</returns>
		[OperationContract]
		EdgeAnimationsMobileMode EdgeAnimationsMobileLogin( IntegrationLayer.IntegrationToken token );
		#endregion
		#region Website Use and Login
		/// <summary>
		/// Registers a professional
		/// </summary>
		/// <param name="email">user's email address</param>
		/// <param name="customerIdentifier">identifies customer talk m</param>
		/// <returns>If the professional has been registered</returns>
		[OperationContract]
		bool WebPortalRegisterProfessional(string email, string customerIdentifier);

		/// <summary>
		/// Recover Password
		/// </summary>
		/// <param name="email">user's email address</param>
		/// <param name="customerIdentifier">identifies customer talk m</param>
		/// <returns>If the password has been sent to the email address</returns>
		[OperationContract]
		bool WebPortalRecoverPassword(string email, string customerIdentifier);

		/// <summary>
		/// Gets the logo for the portal
		/// </summary>
		/// <param name="customerIdentifier">the customer API key</param>
		/// <returns>the image jpeg</returns>
		[OperationContract]
		byte[] GetPortalLogo( string customerIdentifier );


		/// <summary>
		/// Gets the logo for the portal
		/// </summary>
		/// <param name="customerIdentifier">the customer API key</param>
		/// <returns>the image jpeg</returns>
		[OperationContract]
		byte[] GetPortalMobileLogo( string customerIdentifier );

		#endregion

		#region User Preferences

		/// <summary>
		/// Gets the servers presentation layer address (Login Parameters build validations)
		/// </summary>
		/// <param name="parameters">The login parameters</param>
		/// <returns>Address list in string format</returns>
		[Obsolete( "This has been replaced by GetPresentationLayerAddresses_Ex" )]
		[OperationContract]
		List<string> GetPresentationLayerAddresses( LoginParameters parameters );

		/// <summary>
		/// Gets the servers presentation layer address (Login Parameters build validations)
		/// </summary>
		/// <param name="parameters">The login parameters</param>
		/// <returns>Address list in string format</returns>
		[OperationContract]
		List<string> GetPresentationLayerAddresses_Ex( LoginParameters parameters );

		/// <summary>
		/// Gets the list of integration identifiers
		/// </summary>
		/// <param name="integrationIdentifier">the integration identifier tied to the databases.  
		/// <para>If none are found, the identifiers that will be enabled for edge animations will be 
		/// downloaded.</para>
		/// </param>
		/// <returns>the intergration customers</returns>
		[OperationContract]
		List<IntegrationCustomer> GetIntegrationCustomers( string integrationIdentifier );

		#endregion
	}
}
