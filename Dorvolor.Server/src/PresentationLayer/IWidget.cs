/*
 * Returns default widget layouts for the application and patient views, and a session list, all as
 * strings.
 */
using System.ServiceModel;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract]
	public interface IWidget : IBasePresentationLayerContract
	{
		[OperationContract]
		string GetDefaultApplicationWidgetLayout();

		[OperationContract]
		string GetDefaultPatientWidgetLayout();

		[OperationContract]
		string GetSessionList();
	}
}
