using System.ServiceModel;
using System.Diagnostics.CodeAnalysis;

namespace Dorvolor.Server.PresentationLayer {
	/// <summary>
	/// The base contract for all of the layers
	/// </summary>
	[ServiceContract]
	public interface IBasePresentationLayerContract : IBaseServiceContract {

		#region Utilities

		/// <summary>
		/// Counts the byte array
		/// </summary>
		/// <param name="bytes">the bytes to count</param>
		/// <returns>the count for testing connectivity</returns>
		[OperationContract]
		[SuppressMessage( "Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bytes" )]
		int CountBytes( byte[] bytes );

		#endregion
	}
}
