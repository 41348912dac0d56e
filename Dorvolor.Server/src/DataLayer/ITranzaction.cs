using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.FaultExceptions;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// Transaction contract.
    /// </summary>
    [ServiceContract]
    public interface ITranzaction : IBaseDataLayerContract
    {
        /// <summary>
        /// Returns one flag for the whole id list rather than a flag per id, so a caller cannot
        /// tell which of the given transactions is frozen from this call alone.
        /// </summary>
        [OperationContract]
        bool AreTransactionsFrozen(List<int> transactionIds);

        /// <summary>
        /// Audit transaction by id.
        /// </summary>
        /// <param name="transactionId">transaction id</param>
        /// <returns>tranzaction audit object</returns>
        [OperationContract]
        TranzactionAudit AuditTransaction(int transactionId);

        /// <summary>
        /// Create a new payment account.
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [OperationContract]
        int CreatePaymentAccount(PaymentAccount account);

        /// <summary>
        /// Determines wether any unfinalized transactions exist
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool DoUnfinalizedTransactionsExist();

        /// <summary>
        /// Finalize all unfinalized transactions.
        /// </summary>
        [OperationContract]
        List<int> FinalizeTransactionReports(int officeId);

        /// <summary>
        /// Retrieve a bulk payment given the bulk payment id.
        /// </summary>
        /// <param name="bulkPaymentId"></param>
        /// <returns></returns>
        [OperationContract, ReferencePreservingDataContractFormat]
        BulkPayment GetBulkPayment(int bulkPaymentId);

        /// <summary>
        /// Load bulk payments bases on search criterias.
        /// </summary>
        /// <param name="searchCriteria"></param>
        /// <returns></returns>
        [OperationContract, ReferencePreservingDataContractFormat]
        BulkPayment GetBulkPayments(BulkPaymentSearchCriteria searchCriteria);

        /// <summary>
        /// Get Combined contract for both patient and ResParty.
        /// </summary>
        /// <param name="patientId">patient id</param>
        /// <param name="includeTransactions">include all the transactions.</param>
        /// <returns></returns>
        [OperationContract, ReferencePreservingDataContractFormat]
        LedgerAccount GetCombinedPatientContract(int patientId, bool includeTransactions);

        /// <summary>
        /// Retrieves resp account info given the respId
        /// </summary>
        /// <param name="responsiblePartyId">resp id</param>
        /// <param name="includeTransactions">flag to include all associated transactions</param>
        /// <returns></returns>
        [OperationContract,ReferencePreservingDataContractFormat]
        LedgerAccount GetCombinedRpContract(int responsiblePartyId, bool includeTransactions);

        /// <summary>
        /// Get the next element ticket number
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        int GetElementTicketNumber();

        /// <summary>
        /// Fetch the information for integrator needed to create a contract.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetIntegratorContractInfo(ContractFilter filter);

        /// <summary>
        /// Fetch the information for integrator needed to create and Transaction.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetIntegratorTransactionInfo(TransactionFilter filter);

        /// <summary>
        /// Returns report history items that record earlier finalization runs;
        /// FinalizeTransactionReports takes an office id while this call takes no arguments.
        /// </summary>
        [OperationContract]
        List<TransactionReportHstoryItem> GetLastFinalizedReports(); 

        /// <summary>
        /// Used by webserver to get the latest transaction.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetLastPostedTransaction();

        /// <summary>
        /// Retrieves ledger account for contract and all the transactions associated to it.
        /// </summary>
        /// <param name="contractId">contract id</param>
        /// <param name="includeTransactions">flag to include all transactions</param>
        /// <returns>ledger account</returns>
        [OperationContract, ReferencePreservingDataContractFormat]
        LedgerAccount GetLedgerAccount(int contractId, bool includeTransactions);

        /// <summary>
        /// Retrieves ledger account for contract and all the transactions associated to it for Web Portal.
        /// </summary>
        /// <param name="contractId">contract id</param>
        /// <param name="includeTransactions">flag to include all transactions</param>
        /// <returns>ledger account</returns>
        [OperationContract, ReferencePreservingDataContractFormat]
        LedgerAccount GetLedgerAccountForWebPortal(int contractId, bool includeTransactions);

        /// <summary>
        /// Get ledger accounts
        /// </summary>
        /// <param name="patientId"></param>
        /// <param name="responsiblePartyId"></param>
        /// <returns></returns>
        [OperationContract]
        List<LedgerAccount> GetLedgerAccounts(int patientId, int responsiblePartyId);

        /// <summary>
        /// GetLedgerAccountsByPatientId
        /// </summary>
        /// <param name="patientId"></param>
        /// <returns></returns>
        [OperationContract, ReferencePreservingDataContractFormat]
        List<LedgerAccount> GetLedgerAccountsByPatientId(int patientId, bool includeTransactions);

        /// <summary>
        /// GetLedgerAccountsByPatientId Ex
        /// </summary>
        /// <param name="patientId"></param>
        /// <returns></returns>
        [OperationContract]
        byte[] GetLedgerAccountsByPatientId_Ex(int patientId, bool includeTransactions);

        /// <summary>
        /// Get Ledger Account by Resp Id
        /// </summary>
        /// <param name="responsiblePartyId"></param>
        /// <returns></returns>
        [OperationContract]
        List<LedgerAccount> GetLedgerAccountsByResponsibleParty(int responsiblePartyId);
        /// <summary>
        /// Returns the same ledger accounts as GetLedgerAccountsByResponsibleParty as an XML string
        /// instead of data contract objects, for callers that read XML.
        /// </summary>
        [OperationContract]
        string GetLedgerAccountsByResponsiblePartyXml(int responsiblePartyId);

        /// <summary>
        /// Get a list of LedgerTransactions by ContractId
        /// </summary>
        /// <param name="contractId"></param>
        /// <returns></returns>
        [OperationContract, ReferencePreservingDataContractFormat]
        List<LedgerTransaction> GetLedgerTransactionsByContract(int contractId);

        /// <summary>
        /// Gets a list of Misc Charges For given
        /// </summary>
        /// <param name="contractId"></param>
        /// <returns>List of Misc Charges</returns>
        [OperationContract, ReferencePreservingDataContractFormat]
        List<LedgerTransaction> GetMiscChargesByContract(int contractId);

        /// <summary>
        /// Retrieves the collections of misc transactions associated to a payment account.
        /// </summary>
        /// <param name="settings">settings</param>
        /// <returns>list of transactions</returns>
        [OperationContract]
        List<Transaction> GetMiscChargesForElectronicClaims(ElectronicInsuranceSettings settings);

        /// <summary>
        /// Gets a list of OrthoBanc Accounts for the given Patient
        /// </summary>
        /// <param name="patientId">Patient Id</param>
        /// <param name="orthoBancReferenceNumber">Reference Number</param>
        /// <returns>List of OrthoBanc Account</returns>
        [OperationContract]
        List<OrthoBancAccount> GetOrthoBancAccounts(int patientId, string orthoBancReferenceNumber);

        /// <summary>
        /// Gets a list of OrthoBanc Credentials
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<OrthoBancCredential> GetOrthoBancCredentials();

        /// <summary>
        /// Gets OrthoBanc Deposit details
        /// </summary>
        /// <param name="depositId"></param>
        /// <returns>OrthoBanc Deposit details</returns>
        [OperationContract]
        OrthoBancDeposit GetOrthoBancDeposit(int depositId);

        /// <summary>
        /// Gets OrthoBanc Link transaction details
        /// </summary>
        /// <param name="linkId"></param>
        /// <returns>OrthoBanc Link details</returns>
        [OperationContract]
        OrthoBancLink GetOrthoBancLink(int linkId);

        /// <summary>
        /// Get Patientid And Contractid by tranzaction id.
        /// </summary>
        /// <param name="tranzactionId">tranzaction id.</param>
        /// <returns>track one object where item1 -> patient id and item2 -> contract id.</returns>
        [OperationContract]
        Tuple<int, int> GetPatientAndContractIdFromTranzactionId(int tranzactionId);

        /// <summary>
        /// Retrieves a payment account given an id.
        /// </summary>
        /// <param name="paymentAccountId">payment account id</param>
        /// <returns>payment account</returns>
        [OperationContract]
        PaymentAccount GetPaymentAccountById(int paymentAccountId);

        /// <summary>
        /// Retrieves the list of payment account.
        /// </summary>
        /// <param name="includeInactive">include inactive</param>
        /// <returns>list od payment accounts</returns>
        [OperationContract]
        List<PaymentAccount> GetPaymentAccounts(bool includeInactive);

        /// <summary>
        /// Gets a list of Pending ACH Transactions
        /// </summary>
        /// <returns>List of Account Items</returns>
        [OperationContract]
        List<PendingEftTransaction> GetPendingAchTransactions();

        /// <summary>
        /// Gets OrthoBanc Pending Deposit Details
        /// </summary>
        /// <param name="depositId"></param>
        /// <returns></returns>
        [OperationContract]
        OrthoBancPendingDeposit GetPendingOrthoBancDeposit(int depositId);

        /// <summary>
        /// Gets OrthoBanc Pending Deposit Details
        /// </summary>
        /// <param name="credential"></param>
        /// <returns>OrthoBanc Pending Deposit Details</returns>
        [OperationContract]
        List<OrthoBancPendingDeposit> GetPendingOrthoBancDeposits(OrthoBancCredential credential);

        /// <summary>
        /// Retrieve a receipt based on transaction id.
        /// </summary>
        /// <param name="transactionId">transaction id</param>
        /// <returns>receipt</returns>
        [OperationContract]
        ReceiptDetail GetReceiptDetails(int transactionId);

        /// <summary>
        /// Retrieving recent transaction by patient id
        /// </summary>
        /// <returns>List of Transactions</returns>
        [OperationContract]
        List<BasicTransactionDetail> GetRecentTransactions(int patientId, int maxTransactions);

        /// <summary>
        /// Retrieving recent transaction by patient id and responsibleparty id.
        /// </summary>
        /// <returns>List of Transactions</returns>
        [OperationContract]
        List<BasicTransactionDetail> GetRecentTransactionsByResParty(int patientId, int respartyId, int maxTransactions);

        /// <summary>
        /// Resp account by vanco customer ref.
        /// </summary>
        /// <param name="customerRef">customer ref</param>
        /// <returns>resp id</returns>
        [OperationContract]
        int GetResponsiblePartyIdByVancoCustomerRef(string customerRef);

        /// <summary>
        /// Returns a single account joined with payment account info for posting a payment,
        /// narrowed to one contract; GetRpAccountsForPostPayment returns every account the patient
        /// belongs to.
        /// </summary>
        [OperationContract]
        RpPaymentAccount GetRpAccountForPostPayment(int contractId, int patientId);

        /// <summary>
        /// Returns an list of Rp accounts that the patient is a part of joined with payment account info for posting a payment.
        /// </summary>
        /// <returns></returns>
        [OperationContract, ReferencePreservingDataContractFormat]
        List<RpPaymentAccount> GetRpAccountsForPostPayment(int patientId);

        /// <summary>
        /// Reload a transaction.
        /// </summary>
        /// <param name="transactionId">transaction id</param>
        [OperationContract]
        Transaction GetTransactionById(int transactionId);

        /// <summary>
        /// Get the Transaction Id of the last receipt for the Patient
        /// </summary>
        /// <returns>Transaction Id of the last receipt</returns>
        [OperationContract]
        int GetTransactionIdForLastReceipt(int patientId);

        /// <summary>
        /// Gets the transaction ids associated to a bulk payment.
        /// </summary>
        /// <param name="bulkPaymentId">bulk payment id</param>
        /// <returns>list of id.</returns>
        [OperationContract]
        List<int> GetTransactionIdsInBulkPayment(int bulkPaymentId);

        /// <summary>
        /// Gets the transaction report no by date ticks.
        /// </summary>
        /// <param name="date">date</param>
        /// <param name="isFirstNumber">fetch the first number</param>
        /// <param name="office">office</param>
        /// <returns>number or zero if one if not found</returns>
        [OperationContract]
        int GetTransactionReportNumberByDate(DateTime date, bool isFirstNumber, int office);

        /// <summary>
        /// Retrieves the list of daily reports by date.
        /// </summary>
        /// <param name="date">date</param>
        [OperationContract]
        string GetTransactionReports(DateTime date);

        /// <summary>
        /// Gets the list of associated transactions.
        /// </summary>
        /// <param name="linkedTransactionId">linked transaction id</param>
        /// <returns>list of transactions</returns>
        [OperationContract]
        List<Transaction> GetTransactionsByLinkedTransactionId(int linkedTransactionId);

        /// <summary>
        /// Lists the transaction types as view objects for display and selection.
        /// </summary>
        [OperationContract]
        List<TranzactionTypeView> GetTranzactionTypes();

        /// <summary>
        /// Returns unfinalized transaction counts keyed by an int; FinalizeTransactionReports works
        /// per office, so the keys should be read by that implementation before relying on them.
        /// </summary>
        [OperationContract]
        Dictionary<int,int> GetUnfinalizedTransactionCount();
        /// <summary>
        /// Retrieving list of vanco transactions by account id.
        /// </summary>
        /// <returns>List of Transactions</returns>
        /// <param name="transactionAccountId"> Id of account.</param>
        /// <param name="startDate"> start date.</param>
        /// <param name="endDate"> end date.</param>
        [OperationContract]
        List<LedgerTransaction> GetVancoTransactions(int transactionAccountId, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Posts the transaction and returns an int, the id a caller then passes to calls such as
        /// SaveTransactionNote, SetTransactionFreezeState and SaveSignatureThumbnail.
        /// </summary>
        [OperationContract]
        int PostTransaction(Transaction transaction);

        /// <summary>
        /// Save the bulk payment.
        /// </summary>
        /// <param name="bulkPayment">bulk payment</param>
        /// <returns>new bulk payment id if does not exists else update id.</returns>
        [OperationContract]
        BulkPayment SaveBulkPayment(BulkPayment bulkPayment);

        /// <summary>
        /// Create new credit card detail entry.
        /// </summary>
        /// <param name="creditCardDetail">card detail entry</param>
        /// <returns>id</returns>
        [OperationContract]
        int SaveCreditCardDetail(CreditCardDetail creditCardDetail);

        /// <summary>
        /// Create new eft detail.
        /// </summary>
        /// <param name="eftDetail">eft detail</param>
        /// <returns>id</returns>
        [OperationContract]
        int SaveEftDetail(EftDetail eftDetail);

        /// <summary>
        /// Updates OrthoBanc Credentials
        /// </summary>
        /// <param name="credentials">List of OrthoBanc Credentials to be saved</param>
        [OperationContract]
        void SaveOrthoBancCredentials(List<OrthoBancCredential> credentials);

        /// <summary>
        /// Saves a list of OrthoBanc Deposits
        /// </summary>
        /// <param name="orthoBancDeposits">List of OrthoBanc Deposits</param>
        [OperationContract]
        void SaveOrthoBancDeposits(List<OrthoBancDeposit> orthoBancDeposits);

        /// <summary>
        /// Creates a new OrthoBanc Link transaction
        /// </summary>
        /// <param name="link">Link to be saved</param>
        [OperationContract]
        void SaveOrthoBancLink(OrthoBancLink link);

        /// <summary>
        /// Save signature for credit card detail.
        /// </summary>
        /// <param name="transactionId">transaction id</param>
        /// <param name="encryptedBytes">bytes</param>
        [OperationContract]
        void SaveSignatureThumbnail(int transactionId, byte[] encryptedBytes);

        /// <summary>
        /// Save/update note for the transaction id.
        /// </summary>
        /// <param name="transactionId">transaction id</param>
        /// <param name="note">note</param>
        [OperationContract]
        void SaveTransactionNote(int transactionId, string note);

        /// <summary>
        /// Records the ACH status text and the processed flag against an EFT detail row created by
        /// SaveEftDetail.
        /// </summary>
        [OperationContract]
        void SetACHStatus(int eftDetailId,string status, bool isProcessed);

        /// <summary>
        /// Set a transaction freeze state.
        /// </summary>
        /// <param name="transactionId">transaction id</param>
        /// <param name="setAsFrozen">state</param>
        [OperationContract]
        void SetTransactionFreezeState(int transactionId, bool setAsFrozen);

        /// <summary>
        /// Toggles the Fix flag in the Misc transaction.
        /// </summary>
        /// <param name="transactionId">transaction Id</param>
        /// <returns>A nullable value if the toggle succeeds. Otherwise, nothing is returned.</returns>
        [OperationContract]
        bool? ToggleFixFlag(int transactionId);

        /// <summary>
        /// Update the transaction status of the given OrthoBanc deposits
        /// </summary>
        /// <param name="depositIds"></param>
        /// <param name="orthoBancTransactionStatus"></param>
        [OperationContract]
        void UpdateOrthoBancDepositStates(List<Int32> depositIds, OrthoBancTransactionStatus orthoBancTransactionStatus);

        /// <summary>
        /// Update payment account.
        /// </summary>
        /// <param name="account">account to be updated.</param>
        [OperationContract]
        void UpdatePaymentAccount(PaymentAccount account);
    }
}
