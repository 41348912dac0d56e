using System.Collections.Generic;

using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.WebPortalLayer
{
    /// <summary>
    /// Financial portal operations; the PostTransaction call writes data, the others only read.
    /// </summary>
    [ServiceContract]
    public interface IFinancial
    {
        /// <summary>
        /// Will get the 'x' number of most recent transactions for the passed in patient.
        /// </summary>
        /// <param name="patientId">Patient to retrieve transactions for.</param>
        /// <param name="maxTransactions">Number of transactions to retrieve.</param>
        /// <returns>A list of the patient's most recent transactions.</returns>
        [OperationContract]
        List<BasicTransactionDetail> GetRecentTransactions(int patientId, int maxTransactions);

        /// <summary>
        /// Same as GetRecentTransactions, narrowed to one responsible party.
        /// </summary>
        [OperationContract]
        List<BasicTransactionDetail> GetRecentTransactionsByResParty(int patientId, int respartyId, int maxTransactions);

        /// <summary>
        /// Will get all ledger account entries for the passed in patient.
        /// </summary>
        /// <param name="patientId">Patient to retrieve ledger account entries for.</param>
        /// <returns>A list of the ledger account entries.</returns>
        [OperationContract]
        List<LedgerAccount> GetLedgerAccounts(int patientId, int responsiblePartyId);

        /// <summary>
        /// Payments on file are listed per responsible party, not per patient.
        /// </summary>
        [OperationContract]
        List<PaymentOnFile> GetPaymentsOnFile(int responsiblePartyId);

        [OperationContract]
        List<PaymentAccount> GetPaymentAccounts();

        [OperationContract]
        PaymentOnFile GetPaymentOnFile(int paymentOnFileId);

        [OperationContract]
        PaymentAccount GetPaymentAccount(int paymentAccountId);

        /// <summary>
        /// Returns an int, presumably the id of the posted transaction.
        /// </summary>
        [OperationContract]
        int PostTransaction(Transaction transaction);

        [OperationContract]
        int GetElementTicketNumber();

        /// <summary>
        /// Returns an audit record for one transaction id.
        /// </summary>
        [OperationContract]
        TranzactionAudit AuditTransaction(int transactionId);
    }
}
