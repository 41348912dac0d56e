/*
 * Declares the WCF contract for late fees: an active-fee query, a typed list with an inactive
 * switch, a bulk save, and a call returning Contract objects.
 */
namespace Dorvolor.Server.DataLayer
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.Enumerations;
    using Dorvolor.DataTypes.DataClasses;
    using Dorvolor.DataTypes.DataModel;

    [ServiceContract]
    public interface ILateFee : IBaseDataLayerContract, IBaseServiceContract
    {
        /// <summary>
        /// The active set comes back as one string, while GetLateFees returns typed LateFee
        /// objects.
        /// </summary>
        [OperationContract]
        string GetActiveLateFees();

        [OperationContract]
        List<LateFee> GetLateFees(bool includeInactive);

        [OperationContract]
        void SaveLateFees(List<LateFee> lateFees);
        
        [OperationContract]
        List<Contract> GetLateFeeContracts();
}
}
