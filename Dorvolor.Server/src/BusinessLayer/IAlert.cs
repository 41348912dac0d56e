/*
 * Declares WCF operations for alerts: per-patient alerts read by patient id and AlertType and
 * saved as a list per patient, plus default alerts with their own read and save.
 */
#region Imports

using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IAlert : IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        List<Alert> GetAlerts(int patientId, AlertType alertType);

        [OperationContract]
        List<DefaultAlert> GetDefaultAlerts();

        [OperationContract]
        void SaveAlerts(int patientId, List<Alert> alerts);

        [OperationContract]
        void SaveDefaultAlerts(List<DefaultAlert> defaultAlerts);

        #endregion
    }
}
