using System.ServiceModel;
using System.Collections.Generic;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.IntegrationLayer {

	/// <summary>
	/// The IResParty service contract
	/// </summary>
	[ServiceContract]
	public interface IResParty : IBaseIntegrationLayerContract {

		/// <summary>
		/// Gets the responsible party list
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="filter">The responsible party filter</param>
		/// <returns>a byte array result that when decompressed is a List<Dorvolor.DataTypes.ResponsibleParty></returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		byte[] GetResponsibleParties(IntegrationToken integrationToken, ResPartyFilter filter);

		/// <summary>
		/// Gets the responsible party list
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="filter">The responsible party filter</param>
		/// <returns>a byte array result that when decompressed is a List<Dorvolor.DataTypes.ResponsibleParty></returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		byte[] GetResponsiblePartiesEx( IntegrationToken integrationToken, ResPartyFilter filter );

		/// <summary>
		/// Gets the patient relationships 
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="responsiblePartyId">The ID of the responsible party</param>
		/// <returns>a byte array result that when decompressed is a List<Dorvolor.DataTypes.ResPartyPatientRelationship></returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		byte[] GetPatientRelationships( IntegrationToken integrationToken, int responsiblePartyId );

		/// <summary>
		/// Gets the reward history for all the linked patients.
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="resPartyId">the responsible party id</param>
		/// <returns>a list of reward history</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		List<PatientRewardHistory> GetPatientRewardHistoryByResParty( IntegrationToken integrationToken, int resPartyId );

		/// <summary>
		/// Updates the email address for the given patient
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="patientId">the patient id</param>
		/// <param name="emailAddress">the email address</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		void SavePatientEmail( IntegrationToken integrationToken, int patientId, string emailAddress );

		/// <summary>
		/// Updates the patient password
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="patientId">the patient id</param>
		/// <param name="password">the new password</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		void SavePatientPassword( IntegrationToken integrationToken, int patientId, string password );

		/// <summary>
		/// Updates the email address for the given responsible party
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="resPartyId">the responsible party id</param>
		/// <param name="emailAddress">the email address</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		void SaveResPartyEmail( IntegrationToken integrationToken, int resPartyId, string emailAddress );

		/// <summary>
		/// Updates the responsible party password
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="resPartyId">the responsible party id</param>
		/// <param name="password">the new password</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		void SaveResPartyPassword( IntegrationToken integrationToken, int resPartyId, string password );
	}
}
