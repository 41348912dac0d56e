/*
 * Declares a WCF service contract with two operations that return the default application and
 * patient widget layouts as strings.
 */
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IWidget : IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        string GetDefaultApplicationWidgetLayout();

        [OperationContract]
        string GetDefaultPatientWidgetLayout();
        #endregion
    }
}
