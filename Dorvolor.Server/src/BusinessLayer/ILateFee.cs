#region Using Directives

using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataModel;

#endregion

namespace Dorvolor.Server.BusinessLayer {
    /// <summary>
    /// Handles all actions related to the late fee calculator
    /// </summary>
    [ServiceContract]
    public interface ILateFee : IBaseBusinessLayerContract {
        /// <summary>
        /// Returns a report text list of late fee infomration
        /// </summary>
        /// <returns>report text item list</returns>
        [OperationContract]
        string GetActiveLateFees();

        /// <summary>
        /// Gets a list of contracts that can be late fee contracts
        /// </summary>
        /// <returns>The list of contracts</returns>
        [OperationContract]
        List<Contract> GetLateFeeContracts();

        /// <summary>
        /// Gets a list of late fees in the database
        /// </summary>
        /// <param name="includeInactive"></param>
        /// <returns>A list of lates fees</returns>
        [OperationContract]
        List<LateFee> GetLateFees(bool includeInactive);

        /// <summary>
        ///     Saves all passed late fees to the database
        /// </summary>
        /// <param name="lateFees"></param>
        [OperationContract]
        void SaveLateFees(List<LateFee> lateFees);
    }
}
