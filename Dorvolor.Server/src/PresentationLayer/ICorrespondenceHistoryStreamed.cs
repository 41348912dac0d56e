using System.ServiceModel;
using System.IO;

namespace Dorvolor.Server.PresentationLayer {

	/// <summary>
	/// The ICorrespondenceHistoryMTOM service contract
	/// </summary>
	[ServiceContract]
	public interface ICorrespondenceHistoryStreamed : IBasePresentationLayerContract {

		/// <summary>
		/// Downloads a document archive.
		/// </summary>
		/// <param name="chId">the correspondence history id</param>
		/// <returns>the stream</returns>
		[OperationContract]
		Stream DownloadDocumentArchive( int chId );

		/// <summary>
		/// Downloads the amazon image
		/// </summary>
		/// <returns>the image</returns>
		[OperationContract]
		Stream DownloadAmazonImage();
	}
}
