using System.ServiceModel;
using System.Collections.Generic;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.WidgetSettings;

namespace Dorvolor.Server.IntegrationLayer {

	/// <summary>
	/// The ISystemInfo service contract
	/// </summary>
	[ServiceContract]
	public interface ISystemInfo : IBaseIntegrationLayerContract {

		/// <summary>
		/// Gets the office list
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <returns>the offices</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		string GetOffices( IntegrationToken integrationToken );

		/// <summary>
		/// Gets the practice info
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <returns>the practice info</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		string GetPracticeInfo( IntegrationToken integrationToken );

		/// <summary>
		/// Gets the insurance company list
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <returns>the insurance companies</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		string GetInsuranceCompanies( IntegrationToken integrationToken );

		/// <summary>
		/// Gets the orthodontist list
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <returns>the orthodontists</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		string GetOrthodontists( IntegrationToken integrationToken );

		/// <summary>
		/// Gets the dentist/hygienist list
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <returns>the professionals</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		string GetOperators( IntegrationToken integrationToken );

		/// <summary>
		/// Gets the professional list
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <returns>the professionals</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		string GetProfessionals( IntegrationToken integrationToken );

		/// <summary>
		/// Gets the statuses list
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <returns>the statuses</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		string GetStatuses( IntegrationToken integrationToken );

		/// <summary>
		/// Gets the chart widget settings
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <returns>the chart setting list</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		List<ChartWidgetSettings> GetChartSettings( IntegrationToken integrationToken );

		/// <summary>
		/// Referes a patient to the office
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="name">the potential patient's name</param>
		/// <param name="email">the email address</param>
		/// <param name="phone">the cell phone</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		void ReferPatient( IntegrationToken integrationToken, string name, string email, string phone );

		/// <summary>
		/// Saves a notification registration
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="registrationId">the unique registration id passed by the phone</param>
		/// <param name="osType">the os of the mobile device</param>
		/// <param name="patientId">the patient id (optional, if the resParty id is specified)</param>
		/// <param name="resPartyId">the responsible party id (optional, if the patSsnPatientId is specified)</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		void SaveNotificationRegistration( IntegrationToken integrationToken, string registrationId, MobileOsType osType, int? patientId, int? resPartyId );

		/// <summary>
		/// Saves a notification registration
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="registrationId">the unique registration id passed by the phone</param>
		/// <param name="osType">the os of the mobile device</param>
		/// <param name="patientId">the patient id (optional, if the resParty id is specified)</param>
		/// <param name="resPartyId">the responsible party id (optional, if the patSsnPatientId is specified)</param>
		/// <param name="isDebug">if the device is registered for development</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		void SaveNotificationRegistration2( IntegrationToken integrationToken, string registrationId, MobileOsType osType, int? patientId, int? resPartyId, bool isDebug );

		/// <summary>
		/// Removes a notification registration
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="registrationId">the unique registration id passed by the phone</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		void RemoveNotificationRegistration( IntegrationToken integrationToken, string registrationId );
	}
}
