/*
 * Declares the WCF contract for setting and clearing an operator's fingerprint data, keyed by
 * operator id and base id.
 */
using System.ServiceModel;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IBiometrics : IBaseDataLayerContract
    {
        [OperationContract]
        void ClearOperatorFingerprint(int operatorId, int baseId);
        [OperationContract]
        void SetOperatorFingerprint(int operatorId, int baseId, byte[] biometricData);
    }
}
