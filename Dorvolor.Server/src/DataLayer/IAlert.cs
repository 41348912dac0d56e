/*
 * Declares the data layer WCF contract for alerts. A patient's alerts are read filtered by
 * AlertType and saved as a list for that patient, and the default alert list is read and saved as
 * a whole.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IAlert : IBaseDataLayerContract
    {
        [OperationContract]
        List<Alert> GetAlerts(int patientId, AlertType alertType);

        [OperationContract]
        List<DefaultAlert> GetDefaultAlerts();

        [OperationContract]
        void SaveDefaultAlerts(List<DefaultAlert> defaultAlerts);

        [OperationContract]
        void SaveAlerts(int patientId, List<Alert> alerts);
    }
}
