/*
 * Declares the WCF contract for one customer-specific pair of routines. One exports data for a
 * subgroup and its responses as a string, and the other imports a list of transactions into a
 * payment account with a receipt type and returns a bool.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.CustomerCode;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface ICustomerCode: IBaseDataLayerContract
    {
        [OperationContract]
        string BrireRel2823_GetExportData(int subgroupId, Dictionary<int, string> subgroupResponses);
        [OperationContract]
        bool BrireRel2823_ImportTransactions(int paymentAccountId, int receiptTypeId, List<BrireRelImportDataType2823> transactions);
    }
}
