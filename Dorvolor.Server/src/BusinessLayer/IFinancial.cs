/*
 * Declares the WCF service contract for financial work: contracts and ledger accounts, proposals,
 * transactions and their adjustments, receipts and auto receipts, payments on file, bulk payments,
 * miscellaneous charges, payment accounts, and deposit, credential and link records. Every
 * argument and return value crosses the service boundary by serialization. As a result, an object
 * passed to a void save operation is not updated on the caller's side, and any returned object is
 * a new instance. Several operations carry ReferencePreservingDataContractFormat while siblings
 * returning the same types do not, so the format is set per operation and must be kept when an
 * operation is changed or copied.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using MiscellaneousCharge = Dorvolor.DataTypes.DataModel.MiscellaneousCharge;

namespace Dorvolor.Server.BusinessLayer
{
    /// <summary>
    /// The MiscellaneousCharge alias above takes precedence over the namespace imports, so that
    /// name always means the DataModel type in this contract.
    /// </summary>
    [ServiceContract]
    public interface IFinancial : IBaseBusinessLayerContract
    {
        /// <summary>
        /// Returns nothing, so the caller's LedgerAccount objects are not updated. To see the
        /// group's contracts afterwards, the caller must read them again, for example with
        /// GetContractIdsInGroup(contractGroupId).
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void AddNewContractsToExistingGroup(List<LedgerAccount> contractsToCreate, int contractGroupId);

        /// <summary>
        /// Gives one bool for the whole list of ids, not one per transaction, while
        /// SetTransactionFreezeState changes the state of one transaction per call.
        /// </summary>
        [OperationContract]
        bool AreTransactionsFrozen(List<int> transactionIds);

        [OperationContract]
        TranzactionAudit AuditTransaction(int transactionId);

        /// <summary>
        /// CreateContractFromProposals and CreateContracts return the resulting LedgerAccount list,
        /// unlike AddNewContractsToExistingGroup, so the caller gets the created contracts without
        /// a second read.
        /// </summary>
        [OperationContract]
        List<LedgerAccount> CreateContractFromProposals(List<ContractProposal> proposals);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<LedgerAccount> CreateContracts(List<LedgerAccount> contractsToCreate, string contractName);

        /// <summary>
        /// Takes no arguments and returns nothing, so the call itself tells the caller nothing;
        /// reading GetPendingAutoReceipts or GetUnprocessedAutoReceiptCount afterwards shows the
        /// resulting state.
        /// </summary>
        [OperationContract]
        void CreateMissingAutoReceipts();

        [OperationContract]
        void CreateNewOpenEndedFee(int contractId);

        /// <summary>
        /// Takes three ids of the same int type, so a swapped argument still compiles; call sites
        /// must keep the order patientId, responsiblePartyId, phaseId.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        Contract CreateTempContract(int patientId, int responsiblePartyId, int phaseId);

        [OperationContract]
        void DeleteAutoReceipt(int autoReceiptId);

        /// <summary>
        /// Reports its outcome as a bool, while DeleteAutoReceipt, DeleteContractProposals and
        /// DeletePaymentOnFile return nothing and give the caller no result.
        /// </summary>
        [OperationContract]
        bool DeleteContract(LedgerAccount contract);

        [OperationContract]
        void DeleteContractProposals(List<ContractProposal> proposalsToDelete);

        [OperationContract]
        void DeletePaymentOnFile(PaymentOnFile paymentToDelete);

        [OperationContract]
        bool DoUnfinalizedTransactionsExist();

        [OperationContract]
        List<int> FinalizeTransactionReports(int officeId);

        [OperationContract]
        List<TranzactionAdjustment> GetActiveAdjustments(AdjustmentType adjustmentType);

        /// <summary>
        /// Returns adjustments as one String that callers must parse, unlike GetActiveAdjustments,
        /// which returns typed TranzactionAdjustment objects filtered by an AdjustmentType.
        /// </summary>
        [OperationContract]
        String GetActiveContractAdjustments();

        [OperationContract]
        List<MiscellaneousCharge> GetActiveMiscCharges();

        [OperationContract]
        List<AutoReceipt> GetAutoReceipts(int responsiblePartyId);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        BulkPayment GetBulkPayment(int bulkPaymentId);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        BulkPayment GetBulkPayments(BulkPaymentSearchCriteria searchCriteria);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        LedgerAccount GetCombinedPatientContract(int patientId, bool includeTransactions);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        LedgerAccount GetCombinedRpContract(int responsiblePartyId, bool includeTransactions);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        Contract GetContract(int contractId);

        [OperationContract]
        List<int> GetContractIdsInGroup(int contractGroupId);

        [OperationContract]
        List<ContractMember> GetContractMembers(int patientId);

        [OperationContract]
        List<ContractProposal> GetContractProposals(int patientId);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<ContractSnapshot> GetContractSnapshots(int contractId);

        [OperationContract]
        List<ContractTimeLineItem> GetContractTimeLineItems(int contractId);

        [OperationContract]
        int GetElementTicketNumber();

        [OperationContract]
        List<TreatmentFeeTotalAdjustmentDetail> GetHistoryForTreatmentFeeTotal(int contractGroupId);

        [OperationContract]
        String GetIntegratorContractInfo(ContractFilter filter);

        [OperationContract]
        String GetIntegratorTransactionInfo(TransactionFilter filter);

        [OperationContract]
        List<TransactionReportHstoryItem> GetLastFinalizedReports();

        [OperationContract]
        String GetLastPostedTransaction();

        [OperationContract]
        int GetLateFeeId();

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        LedgerAccount GetLedgerAccount(int contractId, bool includeTransactions);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        LedgerAccount GetLedgerAccountForWebPortal(int contractId, bool includeTransactions);

        [OperationContract]
        List<LedgerAccount> GetLedgerAccounts(int patientId, int responsiblePartyId);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<LedgerAccount> GetLedgerAccountsByPatientId(int patientId, bool includeTransactions);

        /// <summary>
        /// Takes the same arguments as GetLedgerAccountsByPatientId but returns raw bytes, so the
        /// caller decodes them itself and the serializer does no type checking on that payload.
        /// </summary>
        [OperationContract]
        byte[] GetLedgerAccountsByPatientId_Ex(int patientId, bool includeTransactions);
        
        [OperationContract]
        List<LedgerAccount> GetLedgerAccountsByResponsibleParty(int responsiblePartyId);

        /// <summary>
        /// Same input as GetLedgerAccountsByResponsibleParty, but the result arrives as one String
        /// instead of typed LedgerAccount objects.
        /// </summary>
        [OperationContract]
        String GetLedgerAccountsByResponsiblePartyXml(int responsiblePartyId);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<LedgerTransaction> GetLedgerTransactionsByContract(int contractId);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<LedgerTransaction> GetMiscChargesByContract(int contractId);

        [OperationContract]
        List<MiscChargeGroup> GetMiscellaneousChargeGroups(bool includeInactive);

        [OperationContract]
        List<MiscellaneousCharge> GetMiscellaneousCharges();

        [OperationContract]
        List<PaymentAccount> GetOfficeAccounts();

        [OperationContract]
        int GetOpenEndedContractForFeeUpdate();

        [OperationContract]
        List<OrthoBancAccount> GetOrthoBancAccounts(int patientId, string orthoBancReferenceNumber);

        [OperationContract]
        List<OrthoBancCredential> GetOrthoBancCredentials();

        [OperationContract]
        OrthoBancDeposit GetOrthoBancDeposit(int depositId);

        [OperationContract]
        OrthoBancLink GetOrthoBancLink(int linkId);

        /// <summary>
        /// The two ids come back by position as Item1 and Item2 of the Tuple, with no names to
        /// guard against reading them the wrong way round.
        /// </summary>
        [OperationContract]
        Tuple<Int32, Int32> GetPatientAndContractIdFromTranzactionId(int tranzactionId);

        [OperationContract]
        PaymentAccount GetPaymentAccountById(int paymentAccountId);

        [OperationContract]
        List<PaymentAccount> GetPaymentAccountsForEditor();

        [OperationContract]
        PaymentOnFile GetPaymentOnFile(int paymentOnFileId);

        [OperationContract]
        List<PaymentOnFile> GetPaymentsOnFileByAccount(int responsiblePartyId, int paymentAccountId);

        [OperationContract]
        List<PaymentOnFile> GetPaymentsOnFileById(int patientId, int responsiblePartyId);

        [OperationContract]
        List<PendingEftTransaction> GetPendingAchTransactions();

        [OperationContract]
        List<PendingAutoReceipt> GetPendingAutoReceipts();

        [OperationContract]
        OrthoBancPendingDeposit GetPendingOrthoBancDeposit(int depositId);

        [OperationContract]
        List<OrthoBancPendingDeposit> GetPendingOrthoBancDeposits(OrthoBancCredential credential);

        [OperationContract]
        List<ContractProposal> GetProposalHistory(int contractId);

        [OperationContract]
        List<ProposalMember> GetProposalMembers(int patientId);

        [OperationContract]
        ReceiptDetail GetReceiptDetails(int transactionId);

        [OperationContract]
        List<BasicTransactionDetail> GetRecentTransactions(int patientId, int maxTransactions);

        /// <summary>
        /// patientId and respartyId are both int and come before maxTransactions, so swapping them
        /// compiles without warning.
        /// </summary>
        [OperationContract]
        List<BasicTransactionDetail> GetRecentTransactionsByResParty(int patientId, int respartyId, int maxTransactions);

        [OperationContract]
        List<BasicTransactionDetail> GetRecentTransactionsByResPartyCombined(int respartyId, int maxTransactions);

        [OperationContract]
        int GetResponsiblePartyIdByVancoCustomerRef(string customerRef);

        [OperationContract]
        RpPaymentAccount GetRpAccountForPostPayment(int contractId, int patientId);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<RpPaymentAccount> GetRpAccountsForPostPayment(int patientId);

        [OperationContract]
        List<TranzactionAdjustmentClassification> GetTransactionAdjustmentClassifications();

        [OperationContract]
        List<TranzactionAdjustment> GetTransactionAdjustments();

        /// <summary>
        /// Written fully qualified so the type resolves to the DataModel namespace regardless of
        /// the other imports.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.TranzactionAdjustmentType> GetTransactionAdjustmentTypes();

        [OperationContract]
        Transaction GetTransactionById(int transactionId);

        [OperationContract]
        int GetTransactionIdForLastReceipt(int patientId);

        [OperationContract]
        List<int> GetTransactionIdsInBulkPayment(int bulkPaymentId);

        [OperationContract]
        List<Transaction> GetTransactionsByLinkedTransactionId(int linkedTransactionId);

        [OperationContract]
        List<TranzactionTypeView> GetTranzactionTypes();

        [OperationContract]
        List<TreatmentFeeTotalAdjustment> GetTreatmentFeeTotalAdjustments();

        /// <summary>
        /// Counts come back keyed by an int. A key with no entry makes the Dictionary indexer throw
        /// KeyNotFoundException, so read it with TryGetValue.
        /// </summary>
        [OperationContract]
        Dictionary<int, int> GetUnfinalizedTransactionCount();

        [OperationContract]
        int GetUnprocessedAutoReceiptCount();

        [OperationContract]
        List<PaymentOnFile> GetVancoPaymentsOnFileByAccount(int responsiblePartyId, int paymentAccountId);

        [OperationContract]
        List<LedgerTransaction> GetVancoTransactions(int transactionAccountId, DateTime startDate, DateTime endDate);

        [OperationContract]
        bool IsPaymentOnFileInUse(int paymentOnFileId);

        [OperationContract]
        List<PaymentOnFile> LoadPaymentsOnFile(int responsiblePartyId);

        /// <summary>
        /// Both arguments are contract group ids of type int; swapping them compiles but reverses
        /// source and destination.
        /// </summary>
        [OperationContract]
        void MergeContracts(int sourceContractGroupId, int destinationContractGroupId);

        /// <summary>
        /// Takes the same list of responsible party ids plus a phase id as
        /// TempContractExistsOnDifferentPhase, so a caller can check with that operation and then
        /// move using the same inputs.
        /// </summary>
        [OperationContract]
        void MoveTempContractsToNewPhase(List<int> responsiblePartyIds, int newPhaseId);

        /// <summary>
        /// The Transaction argument is a serialized copy that the call does not change on the
        /// caller's side, so the returned int is the only result the caller gets.
        /// </summary>
        [OperationContract]
        int PostTransaction(Transaction transaction);

        [OperationContract]
        void SaveAdjustments(List<TranzactionAdjustment> adjustments);

        [OperationContract]
        int SaveAutoReceipt(AutoReceipt autoReceipt);

        /// <summary>
        /// Returns a BulkPayment rather than void. After the call, use the returned instance, since
        /// the one that was sent is a separate copy that the service's changes do not reach.
        /// </summary>
        [OperationContract]
        BulkPayment SaveBulkPayment(BulkPayment bulkPayment);

        /// <summary>
        /// SaveContract and SaveContractDetails both take a LedgerAccount and return nothing. After
        /// saving, the caller holds no updated copy and must reload, for example with
        /// GetLedgerAccount, to see the stored state.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void SaveContract(LedgerAccount contract);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void SaveContractDetails(LedgerAccount contractToSave);

        [OperationContract]
        void SaveContractProposals(List<ContractProposal> proposals);

        /// <summary>
        /// SaveCreditCardDetail, SaveEftDetail and SavePaymentOnFile each return an int, and none
        /// of them updates the detail object the caller passed in.
        /// </summary>
        [OperationContract]
        int SaveCreditCardDetail(CreditCardDetail creditCardDetail);

        [OperationContract]
        int SaveEftDetail(EftDetail eftDetail);

        [OperationContract]
        void SaveMiscellaneousChargeGroups(List<MiscChargeGroup> chargeGroups);

        [OperationContract]
        void SaveMiscellaneousCharges(List<MiscellaneousCharge> chargesToSave);

        [OperationContract]
        void SaveOrthoBancCredentials(List<OrthoBancCredential> credentials);

        [OperationContract]
        void SaveOrthoBancDeposits(List<OrthoBancDeposit> orthoBancDeposits);

        [OperationContract]
        void SaveOrthoBancLink(OrthoBancLink link);

        [OperationContract]
        void SavePaymentAccounts(List<PaymentAccount> accounts);

        [OperationContract]
        int SavePaymentOnFile(PaymentOnFile paymentOnFile);

        /// <summary>
        /// The byte array is sent as one message part, so a large thumbnail is subject to the
        /// binding's message-size and array-length quotas.
        /// </summary>
        [OperationContract]
        void SaveSignatureThumbnail(int transactionId, byte[] encryptedBytes);

        [OperationContract]
        void SaveTransactionNote(int transactionId, string note);

        [OperationContract]
        void SaveTreatmentFeeTotalAdjustmentDetails(List<TreatmentFeeTotalAdjustmentDetail> adjustmentsToSave);

        [OperationContract]
        void SaveTreatmentFeeTotalAdjustments(List<TreatmentFeeTotalAdjustment> adjustmentsToSave);

        /// <summary>
        /// status is a free String rather than an enum, so the contract accepts any text, and
        /// isProcessed is set in the same call.
        /// </summary>
        [OperationContract]
        void SetAchStatus(int eftDetailId, string status, bool isProcessed);

        /// <summary>
        /// The enum argument is checked during serialization: an AutoReceiptState value that the
        /// enum does not define fails to serialize, so the call fails before it is sent.
        /// </summary>
        [OperationContract]
        void SetAutoReceiptDetailState(int autoReceiptDetailId, AutoReceiptState state);

        [OperationContract]
        void SetTransactionFreezeState(int transactionId, bool setAsFrozen);

        /// <summary>
        /// Takes a batch of detail ids, while SetAutoReceiptDetailState handles one detail per
        /// call.
        /// </summary>
        [OperationContract]
        void SkipAutoReceipts(List<int> autoReceiptDetailIds);

        [OperationContract]
        bool TempContractExistsOnDifferentPhase(List<int> responsiblePartyIds, int phaseIdToExclude);

        /// <summary>
        /// Nullable&lt;bool&gt; gives three outcomes, so callers must handle null separately from
        /// false. Test HasValue before reading Value, since Value on null throws
        /// InvalidOperationException.
        /// </summary>
        [OperationContract]
        Nullable<bool> ToggleFixFlag(int transactionId);

        /// <summary>
        /// The new name travels as a plain String, and the contract itself sets no rule on its
        /// length or on null.
        /// </summary>
        [OperationContract]
        void UpdateContractGroupName(int contractGroupId, String newContractGroupName);

        [OperationContract]
        void UpdateOrthoBancDepositStates(List<int> depositIds, OrthoBancTransactionStatus orthoBancTransactionStatus);

        [OperationContract]
        bool UpdatePaidInFullStatus(int contractId);
    }
}
