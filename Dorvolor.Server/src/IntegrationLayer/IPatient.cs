using System.ServiceModel;
using System.Collections.Generic;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ImagingClasses;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.IntegrationLayer {

	/// <summary>
	/// The IPatient service contract
	/// </summary>
	[ServiceContract]
	public interface IPatient : IBaseIntegrationLayerContract {

		/// <summary>
		/// Dummy method for testing client authentication
		/// </summary>
		[OperationContract]
		string Hello(IntegrationToken integrationToken);

		#region Info Retrieval

		/// <summary>
		/// Gets the patient information bundle
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="filter">The patient filter</param>
		/// <returns>the patient info bundle</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		byte[] GetPatientInfo( IntegrationToken integrationToken, PatientFilter filter );

		/// <summary>
		/// Gets the patient information bundle
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="filter">The patient filter</param>
		/// <returns>the patient info bundle without images or alerts</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		byte[] GetPatientInfoEx( IntegrationToken integrationToken, PatientFilter filter );

		/// <summary>
		/// Gets the patient info for mobile searching
		/// </summary>
		/// <param name="statusFilterIds">Additional status type filter.  If null it is applied.</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		byte[] SearchForPatient( IntegrationToken integrationToken, string searchString, List<FastFindParameter> searchParameters, ReportTableType searchType,
			ReportTableType selectionType, List<int> statusFilterIds );

		#endregion

		#region Image Archiving

		/// <summary>
		/// Gets the default image for the selected patient (not scaled)
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="patientId">The ID of the patient</param>
		/// <param name="primaryCode">The code to lookup the photos.</param> 
		/// <param name="imageFormat">The desired image format</param>
		/// <returns>The image file</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		OurImage GetDefaultImage( IntegrationToken integrationToken, int patientId, string primaryCode, ImageFormat imageFormat );

		/// <summary>
		/// Gets the default image sets for the selected patient (not scaled)
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="patientId">The ID of the patient</param>
		/// <param name="primaryCode">The code to lookup the photos.</param> 
		/// <param name="imageFormat">The desired image format</param>
		/// <returns>The image file</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		List<OurImage> GetImages( IntegrationToken integrationToken, int patientId, string primaryCode, ImageFormat imageFormat );

		/// <summary>
		/// Gets the default image sets for the selected patient (not scaled)
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="patientId">The ID of the patient</param>
		/// <param name="imageFormat">The desired image format</param>
		/// <returns>The image file</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		List<OurImage> GetImagesEx( IntegrationToken integrationToken, int patientId, ImageFormat imageFormat );

		/// <summary>
		/// Gets the image for the selected patient (not scaled)
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="patientId">The ID of the patient</param>
		/// <param name="primaryCode">The primary code to lookup the photos.</param> 
		/// <param name="imageTypeId">The ID of the image type</param>
		/// <param name="timePointId">The ID of the time point</param>
		/// <param name="imageFormat">The desired image format</param>
		/// <returns>The image file</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		OurImage GetImage( IntegrationToken integrationToken, int patientId, string primaryCode, int imageTypeId, int timePointId, ImageFormat imageFormat );

		/// <summary>
		/// Gets the image for the selected patient (not scaled)
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="patientId">The ID of the patient</param>
		/// <param name="imageTypeId">The ID of the image type</param>
		/// <param name="timePointId">The ID of the time point</param>
		/// <param name="imageFormat">The desired image format</param>
		/// <returns>The image file</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		OurImage GetImageEx( IntegrationToken integrationToken, int patientId, int imageTypeId, int timePointId, ImageFormat imageFormat );

		#endregion

		#region TxChart

		/// <summary>
		/// Generates the data needed for the client to generate the Tx Chart.
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="screenDensity">The device screen density</param>
		/// <param name="imageWidth">The width of the display box</param>
		/// <param name="imageHeight">The height of the display box</param>
		/// <param name="patientId">The Id of the patient.</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		byte[] GetTxChartImage( IntegrationToken integrationToken, float screenDensity, int imageWidth, int imageHeight, int patientId );

		#endregion

		#region Edge Animations

		/// <summary>
		/// Gets the active edge animations for a specific patient
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="patientId">the patient id</param>
		/// <returns>the animations</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		List<EdgeAnimation> GetAnimations( IntegrationToken integrationToken, int patientId );

		#endregion

		#region Phases

		/// <summary>
		/// Gets the active phase date a specific patient
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="patientId">the patient id</param>
		/// <returns>the phase date or null if there isn't one</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		PhaseDate GetCurrentPhaseDate( IntegrationToken integrationToken, int patientId );

		/// <summary>
		/// Gets the phases that are associated to the responsible party
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="resPartyId">The responsible party id</param>
		/// <returns>the related phases</returns>
		/// <remarks>Integration Access</remarks>
		[OperationContract]
		List<PhaseDate> GetCurrentPhaseDatesByResParty( IntegrationToken integrationToken, int resPartyId );

		#endregion

		#region Alerts

		/// <summary>
		/// Gets the alerts for the patient
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="patientId">The patient Id</param>
		/// <param name="alertType">The target alert type</param>
		/// <returns>the alerts</returns>
		[OperationContract]
		List<Alert> GetAlerts( IntegrationToken integrationToken, int patientId, AlertType alertType );

		#endregion

		#region Rewards

		/// <summary>
		/// Gets the patient reward history
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="patientId">the patient id</param>
		/// <returns>the patient reward history or null</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		PatientRewardHistory GetPatientRewardHistory( IntegrationToken integrationToken, int patientId );

		/// <summary>
		/// Gets all the reward prizes
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <returns>all the reward prizes</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		List<PatientRewardPrize> GetPatientRewardPrizes( IntegrationToken integrationToken );

		/// <summary>
		/// Get the specified set of patient reward prizes
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="skipCount">The number of items to skip</param>
		/// <param name="takeCount">The number of items to retrieve</param>
		/// <returns>a list of awards in the range</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		List<PatientRewardPrize> GetPatientRewardPrizesEx( IntegrationToken integrationToken, int skipCount, int takeCount );

		/// <summary>
		/// Requests the prizes from the reward points
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="patientId">the patient id.  Should match the one in the token but this is to prevent double checking in the backend.</param>
		/// <param name="prizeId">The prize to redeem.  This will come from the <see cref="GetPatientRewardPrizes(IntegrationToken)"/> call.</param>
		/// <returns>if successful in requesting the webserver to notify the staff of a redemption request</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		bool RequestPrize( IntegrationToken integrationToken, int patientId, int prizeId );

		/// <summary>
		/// Gets the reward setting
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="settingType">The setting type</param>
		/// <returns>a string representation of the reward setting related to the type</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		string GetPatientRewardSetting( IntegrationToken integrationToken, PatientRewardSettingType settingType );

		#endregion
	}
}
