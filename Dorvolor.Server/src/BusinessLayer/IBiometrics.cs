#region Imports

using System.ServiceModel;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    /// <summary>
    /// Interface that provices business layer methods for biometric functionality
    /// </summary>
    [ServiceContract]
    public interface IBiometrics : IBaseBusinessLayerContract
    {
        #region Methods

        /// <summary>
        /// removes the biometric data for the given operator and finger
        /// </summary>
        /// <param name="operatorId">the ef operator id</param>
        /// <param name="baseId">the base</param>
        [OperationContract]
        void ClearFingerprint(int operatorId, int baseId);

        /// <summary>
        /// locates or creates an operator and finger position record and saves the biometric data for that operator id and finger position
        /// </summary>
        /// <param name="operatorId">the ef operator id</param>
        /// <param name="baseId">the base</param>
        /// <param name="biometricData">the biometric data</param>
        [OperationContract]
        void SetFingerprint(int operatorId, int baseId, byte[] biometricData);
        #endregion
    }
}
