using System.ServiceModel;

namespace Dorvolor.Server.LoginLayer {

	/// <summary>
	/// The IHealthCheck service contract
	/// </summary>
	[ServiceContract]
	public interface IHealthCheck : IBaseLoginLayerContract {

		#region Health Checks

		/// <summary>
		/// Determines the health status of the current web service
		/// </summary>
		/// <param name="checkDownstream">Indicates if the health check will also check the downstream services</param>
		/// <returns>An serialized object with the health state</returns>
		/// <remarks>If there is an exception guard result will have an exception and data will be null.</remarks>
		[OperationContract]
		string CheckHealth( bool checkDownstream );

	#endregion
	}
}
