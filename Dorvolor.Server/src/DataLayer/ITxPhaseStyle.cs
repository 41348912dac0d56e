using System.ServiceModel;
using Dorvolor.Server.FaultExceptions;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// Contract for treatment planning feature.
    /// </summary>
    [ServiceContract]
    public interface ITxPhaseStyle : IBaseDataLayerContract
    {
        /// <summary>
        /// Get the current phase style.
        /// </summary>
        /// <param name="paId">pa id</param>
        /// <returns>xml string</returns>
        [OperationContract]
        string GetCurrentStyle(int paId);

        /// <summary>
        /// Get the current phase style id.
        /// </summary>
        /// <param name="paId">pa id</param>
        /// <returns>number</returns>
        [OperationContract]
        int GetCurrentPhaseStyleId(int paId);

        /// <summary>
        /// Get the current style id.
        /// </summary>
        /// <param name="paId">pa id</param>
        /// <returns>number</returns>
        [OperationContract]
        int GetCurrentStyleId(int paId);

        /// <summary>
        /// Adds a new Phase with the Style information.
        /// </summary>
        /// <param name="paId">the Patient Account ID</param>
        /// <param name="tsId">the TxStyle ID</param>
        /// <returns>ID of the new Phase</returns>
        [OperationContract]
        int InsertTxPhaseStyle(int paId, int tsId);

        /// <summary>
        /// Gets the user defined fields.
        /// </summary>
        /// <param name="patientId">patient id</param>
        /// <returns>xml</returns>
        [OperationContract]
        string GetUserDefFields(int patientId);

        /// <summary>
        /// Sets the user defined fields in the styles class
        /// </summary>
        [OperationContract]
        void SetUserDefFields(int patientId, string tpUserDef1, string tpUserDef2, int tpBckColUserDef1, int tpBckColUserDef2, int tpForeColUserDef1, int tpForeColUserDef2);

        /// <summary>
        /// Update the current phase to the following style.
        /// </summary>
        /// <param name="tpId">tp id</param>
        /// <param name="tsId">ts id</param>
        [OperationContract]
        void SetStyle(int tpId, int tsId);
    }
}
