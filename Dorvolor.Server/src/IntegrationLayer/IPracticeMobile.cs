using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.IntegrationLayer {

	/// <summary>
	/// The IPracticeMobile service contract
	/// </summary>
	/// <remarks>
	/// This is for the backend implementations of mobile reads.
	/// </remarks>
	[ServiceContract]
	public interface IPracticeMobile : IBaseIntegrationLayerContract {

		/// <summary>
		/// Gets the practice mobile info
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <returns>the practice mobile info</returns>
		[OperationContract]
		PracticeInfo GetPracticeInfoEx( IntegrationToken integrationToken );

		/// <summary>
		/// Gets the practice info types
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <returns>the practice info types</returns>
		[OperationContract]
		List<PracticeInfoType> GetPracticeInfoTypes( IntegrationToken integrationToken );

		/// <summary>
		/// Gets the practice info types
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <returns>the practice info types</returns>
		/// <remarks>
		/// This compacts the webaddress
		/// </remarks>
		[OperationContract]
		List<PracticeInfoType> GetPracticeInfoTypes2( IntegrationToken integrationToken );

		/// <summary>
		/// Gets the first set of items
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="infoTypeId">the info type id</param>
		/// <returns>the first set of info items</returns>
		[OperationContract]
		PracticeInfoType GetPracticeInfoItems( IntegrationToken integrationToken, int infoTypeId );

		/// <summary>
		/// Gets the first set of items
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="infoTypeId">the info type id</param>
		/// <returns>the first set of info items</returns>
		/// <remarks>
		/// This one converts the resources to absolute paths
		/// </remarks>
		[OperationContract]
		PracticeInfoType GetPracticeInfoItems2( IntegrationToken integrationToken, int infoTypeId );

		/// <summary>
		/// Gets a set of info items
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="infoTypeId">the info type id</param>
		/// <param name="skipCount">the number of items to skip</param>
		/// <param name="takeCount">the number of items to retrieve.</param>
		[OperationContract]
		List<PracticeInfoItem> GetPracticeInfoItemsEx( IntegrationToken integrationToken, int infoTypeId, int skipCount, int takeCount );

		/// <summary>
		/// Gets a set of info items
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="infoTypeId">the info type id</param>
		/// <param name="skipCount">the number of items to skip</param>
		/// <param name="takeCount">the number of items to retrieve.</param>
		/// <remarks>
		/// This method fixes the resources to absolute paths.
		/// </remarks>
		[OperationContract]
		List<PracticeInfoItem> GetPracticeInfoItemsEx2( IntegrationToken integrationToken, int infoTypeId, int skipCount, int takeCount );

		/// <summary>
		/// Gets the data for the info item
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="dataId">the info data id</param>
		/// <returns>the data</returns>
		[OperationContract]
		byte[] GetPracticeInfoData( IntegrationToken integrationToken, int dataId );

		/// <summary>
		/// Gets the office list
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <returns>the offices</returns>
		[OperationContract]
		List<Dorvolor.DataTypes.DataModel.Office> GetOfficesEx( IntegrationToken integrationToken );
	}
}
