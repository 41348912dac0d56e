/*
 * Pairs a one-way Wait with a callback contract that the client implements. The call returns at
 * once, and any answer comes back through ReturnFromWait, which the service invokes over a duplex
 * channel.
 */
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract(CallbackContract = typeof(ITestServiceAsyncCallback))]
	public interface ITestServiceAsync : IBasePresentationLayerContract
	{
		[OperationContract(IsOneWay = true)]
		void Wait(int milliseconds);
	}

	[ServiceContract()]
	public interface ITestServiceAsyncCallback : IBasePresentationLayerContract
	{
		[OperationContract(IsOneWay = true)]
		void ReturnFromWait();
	}
}
