/*
 * Declares the WCF service contract for one customer-specific export and import: the export
 * returns its data as one String built from a subgroup id and its Int32-keyed responses, and the
 * import returns a single bool for a batch of transactions given with a payment account id and a
 * receipt type id.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.CustomerCode;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface ICustomerCode : IBaseBusinessLayerContract
    {
        [OperationContract]
        string BrireRel2823_GetExportData(Int32 subgroupId, Dictionary<Int32, String> subgroupResponses);

        [OperationContract]
        bool BrireRel2823_ImportTransactions(Int32 paymentAccountId, Int32 receiptTypeId, List<BrireRelImportDataType2823> transactions);
    }
}
