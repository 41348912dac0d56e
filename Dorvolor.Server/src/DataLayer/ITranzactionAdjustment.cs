using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.FaultExceptions;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// ITranzactionAdjustment contract.
    /// </summary>
    [ServiceContract]
    public interface ITranzactionAdjustment : IBaseDataLayerContract
    {
        /// <summary>
        /// Returns the active contract adjustments as a string; GetAdjustments returns typed
        /// objects filtered by type and active state.
        /// </summary>
        [OperationContract]
        string GetActiveContractAdjustments();

        /// <summary>
        /// Retrieves the list of transaction adjustments.
        /// </summary>
        /// <returns>list of transaction adjustments</returns>
        [OperationContract]
        List<TranzactionAdjustment> GetAdjustments(AdjustmentType adjustmentType, bool includeInactive);

        /// <summary>
        /// Save adjustments commands.
        /// </summary>
        /// <param name="adjustments">adjustments</param>
        [OperationContract]
        void SaveAdjustments(List<TranzactionAdjustment> adjustments);

        /// <summary>
        /// Retrieves list of adjusment classifications.
        /// </summary>
        /// <returns>list of adjustments</returns>
        [OperationContract]
        List<TranzactionAdjustmentClassification> GetTransactionAdjustmentClassifications();

        /// <summary>
        /// Retrieves the list of adjustment types.
        /// </summary>
        /// <returns>list of adjustment</returns>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.TranzactionAdjustmentType> GetTransactionAdjustmentTypes();
    }
}
