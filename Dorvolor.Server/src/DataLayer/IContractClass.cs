/*
 * Declares the WCF contract for contract classes: an active-class string, the legacy entity list,
 * and the DataModel list selected by the alias together with its save.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataModel;
using ContractClass=Dorvolor.DataTypes.DataModel.ContractClass;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IContractClass : IBaseDataLayerContract
    {
        [OperationContract]
        string GetActiveContractClasses();
        [OperationContract]
        List<DataTypes.Entities.ContractClass> GetContractClassEntities();
        [OperationContract]
        List<ContractClass> GetContractClasses();
        [OperationContract]
        void SaveContractClasses(List<ContractClass> contractClasses);
    }
}
