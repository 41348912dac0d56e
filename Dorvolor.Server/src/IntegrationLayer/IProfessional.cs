using System.ServiceModel;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.IntegrationLayer {
	/// <summary>
	/// The IProfessional service contract
	/// </summary>
	[ServiceContract]
	public interface IProfessional : IBaseIntegrationLayerContract {

		/// <summary>
		/// Gets the professionals
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="filter">The filter for the professional</param>
		/// <returns>the professional list</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		byte[] GetProfessionals( IntegrationToken integrationToken, ProfessionalFilter filter );

		/// <summary>
		/// Gets the patient list for the selected professional
		/// </summary>
		/// <param name="integrationToken">The integration token</param>
		/// <param name="professionalId">The Id of the professional</param>
		/// <returns>the patient list</returns>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		byte[] GetPatientList( IntegrationToken integrationToken, int professionalId );
	}
}
