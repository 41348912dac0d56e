/*
 * Request-reply Wait: the caller blocks until the service replies or the call times out.
 */
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract]
	public interface ITestServiceBlocking : IBasePresentationLayerContract
	{
		[OperationContract]
		void Wait(int milliseconds);
	}
}
