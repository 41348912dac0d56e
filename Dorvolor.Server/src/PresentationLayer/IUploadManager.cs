/*
 * Accepts uploaded streams and measures latency and transfer speed. Each Stream is its operation's
 * only body part, which WCF streaming requires.
 */
using System.IO;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract]
	public interface IUploadManager : IBasePresentationLayerContract
	{
		[OperationContract]
		bool UploadStream(Stream stream);

		[OperationContract]
		void TestLatency();

		[OperationContract]
		double TestUploadSpeed(Stream stream);

		[OperationContract]
		Stream TestDownloadSpeed();
	}
}
