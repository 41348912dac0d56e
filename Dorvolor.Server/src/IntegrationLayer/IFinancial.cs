/*
 * Declares the integration-layer contract for finances. It has reads of transactions, contracts,
 * ledger accounts, payments on file, database settings and payment accounts, plus one operation
 * that processes a payment. Each operation takes an IntegrationToken first.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.Server.FaultExceptions;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.IntegrationLayer
{
    /// <summary>
    /// Contract
    /// </summary>
    [ServiceContract]
    public interface IFinancial : IBaseIntegrationLayerContract
    {
        /// <summary>
        /// GetTransactionInfo and GetContracts return byte arrays, while the ledger account read
        /// below returns a string.
        /// </summary>
        [OperationContract]
        byte[] GetTransactionInfo(IntegrationToken integrationToken, TransactionFilter filter);
            
        [OperationContract]
        byte[] GetContracts(IntegrationToken integrationToken, ContractFilter filter);

        [OperationContract]
        string GetLedgerAccountsByResponsibleParty(IntegrationToken integrationToken, int respartyId);

        [OperationContract]
        List<BasicTransactionDetail> GetRecentTransactionsByResParty(IntegrationToken integrationToken, int respartyId, int maxTransactions);

        [OperationContract]
        List<PaymentOnFile> GetPaymentsOnFile(IntegrationToken integrationToken, int respartyId);

        [OperationContract]
        DatabaseSettings LoadDatabaseSettings(IntegrationToken integrationToken);

        [OperationContract]
        PaymentAccount GetPaymentAccount(IntegrationToken integrationToken, int paymentAccountId);

        /// <summary>
        /// The amount is a decimal, which holds currency values exactly. It goes together with
        /// contractId, paymentOnFileId and processorToken, and the outcome comes back as a bool.
        /// </summary>
        [OperationContract]
        bool ProcessPayment(IntegrationToken integrationToken, int contractId, int paymentOnFileId, decimal paymentAmount, string processorToken);
    }
}
