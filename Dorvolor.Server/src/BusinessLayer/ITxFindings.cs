/*
 * Declares a one-operation WCF service contract that returns a patient's phases by patient id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface ITxFindings : IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        List<PatientPhase> GetPatientPhases(int patientId);

        #endregion
    }
}
