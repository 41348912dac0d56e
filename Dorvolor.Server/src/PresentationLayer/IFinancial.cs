using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.ServiceModel;

using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.PresentationLayer {
	/// <summary>
	/// This contract defines our services provided to REXML clients. This consists of methods
	///  that give clients a better representation of the data, standard CRUD methods and
	///  custom methods that the client may need to work with the data.
	/// </summary>
	[ServiceContract]
	public interface IFinancial : IBasePresentationLayerContract {
		#region Service methods
		/// <summary>
		/// Used to add contracts to an existing contract group.
		/// Public Because the back office client can call this as well.
		/// </summary>
		/// <param name="contractsToCreate"></param>
		/// <param name="contractGroupId"></param>
		[OperationContract]
		[ReferencePreservingDataContractFormat]
		void AddNewContractsToExistingGroup(List<LedgerAccount> contractsToCreate, Int32 contractGroupId);

		/// <summary>
		/// takes a list of transactions and determines if any are frozen
		/// transactions which are not assigned zero as their TransactionId are not checked and will return true
		/// </summary>
		/// <param name="transactionIds"></param>
		/// <returns></returns>
		[OperationContract]
		Boolean AreTransactionsFrozen(List<Int32> transactionIds);

		/// <summary>
		/// Get log data associated with specific transaction. 
		/// </summary>
		/// <param name="transactionId"></param>
		/// <returns>TranzactionAudit</returns>
		[OperationContract]
		TranzactionAudit AuditTransaction(Int32 transactionId);

		/// <summary>
		/// Takes a list of proposals and returns nothing, so the caller gets no ids for the
		/// contracts created. If those ids are needed, they must be read back afterward.
		/// </summary>
		[OperationContract]
		void CreateContractFromProposals(List<ContractProposal> proposal);

		/// <summary>
		/// Creates auto receipts for "suspended" auto receipt schedules.
		/// </summary>
		[OperationContract]
		void CreateMissingAutoReceipts();

		/// <summary>
		/// Creates the new contracts for the given responsible parties
		/// </summary>
		/// <param name="contractsToCreate"></param>
		/// <param name="contractName"></param>
		[OperationContract]
		[ReferencePreservingDataContractFormat]
		void CreateNewContracts(List<LedgerAccount> contractsToCreate, string contractName);

		/// <summary>
		/// Deletes the auto receipt schedule for the provided auto receipt id.
		/// </summary>
		/// <param name="autoReceiptId"></param>
		[OperationContract]
		void DeleteAutoReceipt(Int32 autoReceiptId);

		/// <summary>
		/// Deletes a contract which is specified by the passed in contract object.
		/// </summary>
		/// <param name="contractToDelete">Contract to delete</param>
		/// <remarks>Contracts may NOT be deleted if they have on or more transactions associated with them.</remarks>
		[OperationContract]
		Boolean DeleteContract(LedgerAccount contractToDelete);

		/// <summary>
		/// Deletes the contract proposals.
		/// </summary>
		/// <param name="proposalsToDelete">The proposals to delete.</param>
		[OperationContract]
		void DeleteContractProposals(List<ContractProposal> proposalsToDelete);

		/// <summary>
		/// This method hides the payment on file record because no one owns it.
		/// </summary>
		/// <param name="paymentToDelete"></param>
		[OperationContract]
		void DeletePaymentOnFile(PaymentOnFile paymentToDelete);

		/// <summary>
		/// Determines if there are any transactions that have not been finalized.
		/// </summary>
		[OperationContract]
		Boolean DoUnfinalizedTransactionsExist();

		/// <summary>
		/// finalizes the transactions for the office
		/// </summary>
		/// <param name="officeId"></param>
		/// <returns>transaction report id used to update ledger account summaries. -1 if fail</returns>
		[OperationContract]
		[Obsolete("Replaced by FinalizeTransactionReports to support assigning offices to operators")]
		Int32 FinalizeTransactionReport(Int32 officeId);

		/// <summary>
		/// finalizes the transactions for the given office and all offices that the owners of the given office
		/// own.
		/// </summary>
		/// <param name="officeId"></param>
		/// <returns>a list of transaction reports finalized for the finalize office. -1 indicates that there were no transactions</returns>
		[OperationContract]
		List<Int32> FinalizeTransactionReports(Int32 officeId);

		/// <summary>
		/// This method gets the active transaction adjustments.
		/// </summary>
		/// <returns>Vector of TransactionAdjustment objects.</returns>
		[OperationContract]
		List<TranzactionAdjustment> GetActiveAdjustments(AdjustmentType adjustmentType);

		/// <summary>
		/// Gets the active contract adjustments.
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		string GetActiveContractAdjustments();

		/// <summary>
		/// Gets the active contract classes.
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		String GetActiveContractClasses();

		/// <summary>
		/// Gets the active contract templates.
		/// </summary>
		/// <returns>a list of <see cref="Dorvolor.DataTypes.DataClasses.ContractTemplate"/></returns>
		[OperationContract]
		[ReferencePreservingDataContractFormat]
		List<ContractTemplate> GetActiveContractTemplates();

		/// <summary>
		/// Gets the active late fees.
		/// </summary>
		/// <returns>the active late fees</returns>
		[OperationContract]
		string GetActiveLateFees();

		/// <summary>
		/// Get the active misc charges
		/// </summary>
		[OperationContract]
		List<MiscellaneousCharge> GetActiveMiscCharges();

		/// <summary>
		/// Gets the misc charge groups that have been active within the last 180 days.
		/// Results are grouped by MiscChargeGroup ids so no groups are repeated.
		/// </summary>
		/// <returns>list of miscellaneous charge groups</returns>
		[OperationContract]
		List<MiscChargeGroup> GetActiveMiscellaneousChargeGroups();

		/// <summary>
		/// Gets the auto receipt schedules for the responsible party.
		/// </summary>
		/// <param name="responsiblePartyId"></param>
		/// <returns>the auto receipt schedules for the given responsible party</returns>
		[OperationContract]
		List<AutoReceipt> GetAutoReceipts(Int32 responsiblePartyId);

		/// <summary>
		/// Gets the bulk payment.
		/// </summary>
		/// <param name="bulkPaymentId">The bulk payment id.</param>
		/// <returns>the bulk payment</returns>
		[OperationContract]
		[ReferencePreservingDataContractFormat]
		BulkPayment GetBulkPayment(Int32 bulkPaymentId);

		/// <summary>
		/// Despite the plural name, this returns a single BulkPayment rather than a list. Callers
		/// that expect one result per match should not rely on this signature. Like GetBulkPayment
		/// it uses reference-preserving serialization, so shared references inside the returned
		/// graph reach the client as shared instances, not duplicated copies.
		/// </summary>
		[OperationContract]
		[ReferencePreservingDataContractFormat]
		BulkPayment GetBulkPayments(BulkPaymentSearchCriteria searchCriteria);

		/// <summary>
		/// Returns one LedgerAccount for the patient rather than a list. Passing false for
		/// includeTransactions asks for the account without its transactions, so callers must not
		/// assume its transaction data is filled in.
		/// </summary>
		[OperationContract]
		LedgerAccount GetCombinedPatientContract(Int32 patientId, Boolean includeTransactions);

		/// <summary>
		/// This is the responsible-party counterpart of GetCombinedPatientContract. It also returns
		/// a single LedgerAccount, and includeTransactions has the same meaning.
		/// </summary>
		[OperationContract]
		LedgerAccount GetCombinedRpContract(Int32 responsiblePartyId, Boolean includeTransactions);

		/// <summary>
		/// Keyed by patient id. This is the contract-side counterpart of GetProposalMembers, which
		/// takes the same id.
		/// </summary>
		[OperationContract]
		List<ContractMember> GetContractMembers(Int32 patientId);

		/// <summary>
		/// Gets the contract proposals for the specified patient.
		/// </summary>
		[OperationContract]
		List<ContractProposal> GetContractProposals(Int32 patientId);

		/// <summary>
		/// Gets the current and previous contract plan snapshot.
		/// </summary>
		/// <param name="contractId">The contract id.</param>
		/// <returns>the current and previous plan snapshot</returns>
		[OperationContract]
		[ReferencePreservingDataContractFormat]
		List<ContractSnapshot> GetContractSnapshots(Int32 contractId);

		/// <summary>
		/// Gets the contract time line items.
		/// </summary>
		/// <param name="contractId">The contract id.</param>
		/// <returns>a list of items attached to the contract</returns>
		[OperationContract]
		List<ContractTimeLineItem> GetContractTimeLineItems(Int32 contractId);

		/// <summary>
		/// draws a new ticket number from the store
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		int GetElementTicketNumber();
		/// <summary>
		/// Gets the adjustment history for the treatment fee total at the given contract group
		/// </summary>
		/// <param name="contractGroupId">The contract group id.</param>
		/// <returns></returns>
		[OperationContract]
		List<TreatmentFeeTotalAdjustmentDetail> GetHistoryForTreatmentFeeTotal(Int32 contractGroupId);

		/// <summary>
		/// Returns raw bytes instead of a typed data contract. The client and service must agree on
		/// how the payload is encoded, and WCF gives no type checking on its shape. Changing the
		/// encoding on one side alone breaks the other.
		/// </summary>
		[OperationContract]
		Byte[] GetIntegratorContractInfo(ContractFilter filter);

		/// <summary>
		/// Like GetIntegratorContractInfo, this returns an untyped byte payload. The
		/// TransactionFilter only controls which transactions are selected; the format of the
		/// returned bytes is a separate agreement between client and service.
		/// </summary>
		[OperationContract]
		Byte[] GetIntegratorTransactionInfo(TransactionFilter filter);

		/// <summary>
		/// Returns the last summaries finalized for transactions. One per office.
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		List<TransactionReportHstoryItem> GetLastFinalizedReports();

		/// <summary>
		/// gets the last posted transaction dates for the client to check
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		string GetLastPostedTransaction();

		/// <summary>
		/// Returns Contract objects, not LedgerAccount objects, unlike most contract lookups in
		/// this contract.
		/// </summary>
		[OperationContract]
		List<Contract> GetLateFeeContracts();

		/// <summary>
		/// Takes no arguments and returns a single id, so every caller gets the same id regardless
		/// of patient or contract.
		/// </summary>
		[OperationContract]
		Int32 GetLateFeeId();

		/// <summary>
		/// Get all of the late fees from the daatabase, this task is slow
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		List<LateFee> GetLateFees();

		/// <summary>
		/// Gets the ledger account and transactions.
		/// </summary>
		/// <param name="contractId">The contract id.</param>
		/// <returns>the ledger account and transactions</returns>
		[OperationContract]
		[ReferencePreservingDataContractFormat]
		LedgerAccount GetLedgerAccount(Int32 contractId, Boolean includeTransactions);

		/// <summary>
		/// Returns a list of ledger accounts for the given patient id.
		/// </summary>
		/// <param name="patientId">The patient id.</param>
		/// <returns>the matching ledger accounts</returns>
		[OperationContract]
		[ReferencePreservingDataContractFormat]
		List<LedgerAccount> GetLedgerAccountsByPatientId(Int32 patientId);

		/// <summary>
		/// This is the byte-array counterpart of GetLedgerAccountsByPatientId. It has no
		/// ReferencePreservingDataContractFormat attribute, so reference preservation in the result
		/// depends on whatever encoding fills the array, not on WCF.
		/// </summary>
		[OperationContract]
		byte[] GetLedgerAccountsByPatientId_Ex(int patientId);

		/// <summary>
		/// Gets the ledger accounts by responsible party.
		/// </summary>
		/// <param name="responsiblePartyId">The responsible party id.</param>
		/// <returns>the list of ledger accounts associated with the given responsible party</returns>
		[OperationContract]
		List<LedgerAccount> GetLedgerAccountsByResponsibleParty(Int32 responsiblePartyId);

		/// <summary>
		/// Gets the ledger accounts by responsible party.
		/// </summary>
		/// <param name="responsiblePartyId">The responsible party id.</param>
		/// <returns>the list of ledger accounts associated with the given responsible party in xml format</returns>
		[OperationContract]
		string GetLedgerAccountsByResponsiblePartyXml(Int32 responsiblePartyId);

		/// <summary>
		/// Gets the ledger accounts by patient id.
		/// </summary>
		/// <param name="patientId">The patient id.</param>
		/// <returns>
		/// returns list of LedgerAccounts containing all LedgerTransaction objects
		/// </returns>
		[OperationContract]
		byte[] GetLedgerAccountsWithTransactionsByPatientId(Int32 patientId);

		/// <summary>
		/// gets the transactions for a specific ledger account and some of the ledger account for the transactions
		/// </summary>
		/// <param name="contractId"></param>
		/// <returns></returns>
		[OperationContract]
		LedgerTransactionReturnWrapper GetLedgerTransactionsByContract(Int32 contractId);

		/// <summary>
		/// get the transactions for the contract ids
		/// </summary>
		/// <param name="contractIds"></param>
		/// <returns></returns>
		[OperationContract]
		Byte[] GetLedgerTransactionsByContractIds(List<int> contractIds);

		/// <summary>
		/// gets all the misc charges for the given contract
		/// </summary>
		/// <param name="contractId"></param>
		/// <returns></returns>
		[OperationContract]
		[ReferencePreservingDataContractFormat]
		List<LedgerTransaction> GetMiscChargesByContract(Int32 contractId);

		/// <summary>
		/// Takes no arguments, so the same list of office payment accounts is returned to every
		/// caller.
		/// </summary>
		[OperationContract]
		List<PaymentAccount> GetOfficeAccounts();

		/// <summary>
		/// Accounts can be filtered by patient id and by reference number at the same time. How an
		/// empty or unmatched reference number is treated is decided by the implementation.
		/// </summary>
		[OperationContract]
		List<OrthoBancAccount> GetOrthoBancAccounts(Int32 patientId, String orthoBancReferenceNumber);

		/// <summary>
		/// Returns a saved deposit. SaveOrthoBancDeposits writes a list of these, and
		/// UpdateOrthoBancDepositStates changes their status by id.
		/// </summary>
		[OperationContract]
		OrthoBancDeposit GetOrthoBancDeposit(Int32 depositId);

		/// <summary>
		/// Gets the ortho banc link for the ortho banc deposit.
		/// </summary>
		/// <param name="linkId"></param>
		[OperationContract]
		OrthoBancLink GetOrthoBancLink(Int32 linkId);

		/// <summary>
		/// gets the info needed to post a new payment for a patient
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		[Obsolete("Replaced by GetPatientInfoForPosting_ex")]
		string GetPatientInfoForPosting(int patientId);

		/// <summary>
		/// gets the info needed to post a new payment for a patient
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		PatientPostPaymentInfo GetPatientInfoForPosting_Ex(int patientId);

		/// <summary>
		/// Fetches a single PaymentAccount by its own id, in contrast to GetOfficeAccounts, which
		/// lists them all.
		/// </summary>
		[OperationContract]
		PaymentAccount GetPaymentAccountById(int paymentAccountId);

		/// <summary>
		/// gets a payment on file based on the id
		/// </summary>
		/// <param name="paymentOnFileId"></param>
		/// <returns></returns>
		[OperationContract]
		PaymentOnFile GetPaymentOnFile(Int32 paymentOnFileId);

		/// <summary>
		/// gets the payments on file for a person based on the responsible party id and
		/// payment account id 
		/// </summary>
		/// <param name="responsiblePartyId"></param>
		/// <param name="paymentAccountId"></param>
		[OperationContract]
		List<PaymentOnFile> GetPaymentsOnFileByAccount(Int32 responsiblePartyId, Int32 paymentAccountId);

		/// <summary>
		/// Despite the "ById" name, this looks up records by both a patient id and a responsible
		/// party id, not by a payment-on-file id. For a single record by its own id, use
		/// GetPaymentOnFile.
		/// </summary>
		[OperationContract]
		List<PaymentOnFile> GetPaymentsOnFileById(Int32 patientId, Int32 responsiblePartyId);

		/// <summary>
		/// Returns PendingEftTransaction items even though the method is named for ACH.
		/// SetACHStatus takes an eft detail id, which ties the two operations together.
		/// </summary>
		[OperationContract]
		List<PendingEftTransaction> GetPendingAchTransactions();

		/// <summary>
		/// Gets the pending auto receipts.
		/// </summary>
		[OperationContract]
		List<PendingAutoReceipt> GetPendingAutoReceipts();

		/// <summary>
		/// Looks up one pending deposit by id. Saved deposits are read with GetOrthoBancDeposit,
		/// and each kind has its own type.
		/// </summary>
		[OperationContract]
		OrthoBancPendingDeposit GetPendingOrthoBancDeposit(Int32 depositId);

		/// <summary>
		/// The pending deposits are selected by an OrthoBancCredential, not by an office or patient
		/// id, so what is returned depends on the credential passed in.
		/// </summary>
		[OperationContract]
		List<OrthoBancPendingDeposit> GetPendingOrthoBancDeposits(OrthoBancCredential credential);

		/// <summary>
		/// Gets the proposal history.
		/// </summary>
		/// <param name="contractId">The contract id.</param>
		/// <returns></returns>
		[OperationContract]
		List<ContractProposal> GetProposalHistory(Int32 contractId);

		/// <summary>
		/// Gets the bank debit eligible contracts for a patient.
		/// </summary>
		/// <param name="patientId">The patient id.</param>
		[OperationContract]
		List<ProposalMember> GetProposalMembers(Int32 patientId);

		/// <summary>
		/// will get the details needed to create a receipt for a transaction.
		/// </summary>
		/// <param name="transactionId"></param>
		/// <returns></returns>
		[OperationContract]
		ReceiptDetail GetReceiptDetails(Int32 transactionId);

		/// <summary>
		/// Gets the recent transactions.
		/// </summary>
		/// <param name="respartyId">The responsible party id.</param>
		/// <param name="maxTransactions">The maximum transactions.</param>
		/// <returns>the last x transactions for a responsible party</returns>
		[OperationContract]
		List<BasicTransactionDetail> GetRecentTransactionsByResParty(Int32 respartyId, Int32 maxTransactions);

		/// <summary>
		/// Maps an external customer reference string to a responsible party id. The signature
		/// returns an int rather than a nullable type, so the value returned when nothing matches
		/// is decided by the implementation.
		/// </summary>
		[OperationContract]
		int GetResponsiblePartyIdByVancoCustomerRef(string customerRef);

		/// <summary>
		/// gets the payment account on file information to create a new payment for the given contract
		/// </summary>
		/// <param name="contractId"></param>
		/// <returns></returns>
		[OperationContract]
		RpPaymentAccount GetRpAccountForPostPayment(int contractId, int patientId);

		/// <summary>
		/// gets the payment account on file information to create a new payment for the given patient id
		/// will bring back all contracs that are associated with the responsible party and have a treatment fee associated with them
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		PaymentAccountReturnWrapper GetRpAccountsForPostPayment(int patientId);

		/// <summary>
		/// Returns the transaction object for a specific transaction id.
		/// </summary>
		/// <param name="transactionId">The transaction id.</param>
		/// <returns>the transaction with the given id</returns>
		[OperationContract]
		Transaction GetTransactionById(Int32 transactionId);

		/// <summary>
		/// gets the last receipt that was printed for a patient
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		int GetTransactionIdForLastReceipt(int patientId);

		/// <summary>
		/// Gets the ledger transaction ids for a bulk payment id.
		/// </summary>
		/// <param name="bulkPaymentId">The bulk payment id.</param>
		/// <returns>the ledger transaction ids associated with the bulk payment</returns>
		[OperationContract]
		List<Int32> GetTransactionIdsInBulkPayment(Int32 bulkPaymentId);

		/// <summary>
		/// gets all the transactions that have the given id as their linked transaction id
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		List<Transaction> GetTransactionsByLinkedTransactionId(Int32 linkedTransactionId);

		/// <summary>
		/// Gets the tranzaction types.
		/// </summary>
		/// <returns>the view of the tranzactiontypes</returns>
		[OperationContract]
		List<TranzactionTypeView> GetTranzactionTypes();

		/// <summary>
		/// gets the number of unfinalized transactions for each office
		/// </summary>
		/// <returns>officeId as the key, number of unfinialized transactions at the office as the value</returns>
		[OperationContract]
		Dictionary<Int32, Int32> GetUnfinalizedTransactionCount();

		/// <summary>
		/// Gets the unprocessed auto receipt count.
		/// </summary>
		/// <returns>the number of unposted auto receipts for the system</returns>
		[OperationContract]
		Int32 GetUnprocessedAutoReceiptCount();

		/// <summary>
		/// Has the same parameters and return type as GetPaymentsOnFileByAccount, but it is a
		/// separate operation, so its results are not interchangeable with that method's.
		/// </summary>
		[OperationContract]
		List<PaymentOnFile> GetVancoPaymentsOnFileByAccount(Int32 responsiblePartyId, Int32 paymentAccountId);

		/// <summary>
		/// The startDate and endDate values bound the query for one transaction account. Both are
		/// plain DateTime values sent across the service boundary, so caller and service should
		/// agree on their kind, either local or UTC.
		/// </summary>
		[OperationContract]
		List<LedgerTransaction> GetVancoTransactions(Int32 transactionAccountId, DateTime startDate, DateTime endDate);

		/// <summary>
		/// The paymentOnFileId parameter identifies the record to check. Callers can test this
		/// before calling DeletePaymentOnFile, whose summary describes hiding a payment on file
		/// because no one owns it.
		/// </summary>
		[OperationContract]
		Boolean IsPaymentOnFileInUse(Int32 paymentOnFileId);

		/// <summary>
		/// Gets the payments on file.
		/// </summary>
		/// <param name="responsiblePartyId">The responsible party id.</param>
		/// <returns>the account numbers for the responsible party for all the payment methods (bank and cc)</returns>
		[OperationContract]
		List<PaymentOnFile> LoadPaymentsOnFile(Int32 responsiblePartyId);

		/// <summary>
		/// merges all charges and payments on source contract to destination contract, then hides the source contract.
		/// </summary>
		/// <param name="sourceContractGroupId"></param>
		/// <param name="destinationContractGroupId"></param>
		/// <param name="patientId"></param>
		[OperationContract]
		void MergeContracts(Int32 sourceContractGroupId, Int32 destinationContractGroupId, Int32 patientId);

		/// <summary>
		/// Changes the office and orthodontists assigned to any contract with future charges for... a patient
		/// </summary>
		/// <param name="patientId">The patient id.</param>
		[OperationContract]
		void MoveFutureContractCharges(Int32 patientId, Int32 newOfficeId, Int32 newOrthodontistId);

		/// <summary>
		/// Moves only the temporary contracts of the provided responsible parties.
		/// NOTE: This is Service workflow item, this method is hard coded in regards to temporary contracts.
		/// </summary>
		/// <param name="responsiblePartyIds">List of Responsible Party ids.</param>
		/// <param name="newPhaseId">The id of the new phase.</param>
		[OperationContract]
		void MoveTempContractsToNewPhase(List<Int32> responsiblePartyIds, Int32 newPhaseId);
		
		/// <summary>
		/// to be called at the end of posting a bulk payment. Takes some logic off
		/// the app server and distrubutes it to the infrastructure
		/// </summary>
		[OperationContract]
		void OnPostAutoReceiptsCompleted();

		/// <summary>
		/// Posts the bulk payment.
		/// </summary>
		/// <param name="bulkPayment">The bulk payment.</param>
		/// <param name="initiatingControlId"> guid of the control that initiated the action </param>
		[OperationContract]
		[Obsolete("This has been replaced by PostBulkPayment_ex")]
		void PostBulkPayment(BulkPayment bulkPayment, Guid initiatingControlId);

		/// <summary>
		/// Posts the bulk payment.
		/// </summary>
		/// <param name="bulkPayment">The bulk payment.</param>
		/// <param name="initiatingControlId">guid of the control that initiated the action</param>
		/// <returns>the id of the created bulk payment</returns>
		[OperationContract]
		int PostBulkPayment_Ex(BulkPayment bulkPayment, Guid initiatingControlId);

		/// <summary>
		/// Posts the refund transfer.
		/// </summary>
		/// <param name="offsetTransaction">The offset transaction.</param>
		/// <param name="transferTransaction">The transfer transaction.</param>
		/// <param name="initiatingControlId">guid of the control that initiated the action</param>
		[OperationContract]
		void PostRefundTransfer(Transaction offsetTransaction, Transaction transferTransaction,
		                        Guid initiatingControlId);

		/// <summary>
		/// Saves the given transaction
		/// </summary>
		/// <param name="transaction">The transaction to save.</param>
		/// <param name="initiatingControlId">guid of the control that initiated the action</param>
		[OperationContract]
		[Obsolete("This was replaced by PostTransaction_Ex")]
		void PostTransaction(Transaction transaction, Guid initiatingControlId, Boolean publishNotification);
		
		/// <summary>
		/// Saves the given transaction
		/// </summary>
		/// <param name="transaction">The transaction to save.</param>
		/// <param name="initiatingControlId">guid of the control that initiated the action</param>
		/// <returns>the id of the posted transaction</returns>
		[OperationContract]
		int PostTransaction_Ex(Transaction transaction, Guid initiatingControlId, Boolean publishNotification);

		/// <summary>
		/// the webportal use only, this method will save transactions as unfinalized and with the batch type of webportal.
		/// No one should ever call this method from office manager for any reason.
		/// </summary>
		/// <param name="transaction"></param>
		[OperationContract]
		int PostWebPortalTransaction(Transaction transaction);

		/// <summary>
		/// Saves the auto receipt.
		/// </summary>
		/// <param name="autoReceipt">The auto receipt.</param>
		[OperationContract]
		int SaveAutoReceipt(AutoReceipt autoReceipt);

		/// <summary>
		/// Saves the bulk payment.
		/// </summary>
		/// <param name="bulkPayment">The bulk payment.</param>
		[OperationContract]
		void SaveBulkPayment(BulkPayment bulkPayment);

		/// <summary>
		/// This method is used to update just the name of the contract
		/// </summary>
		/// <param name="contract"></param>
		[OperationContract]
		[ReferencePreservingDataContractFormat]
		void SaveContract(LedgerAccount contract);

		/// <summary>
		/// This method allows users to change the treatment fee total and set an alert on a contract.
		/// Changes to TFT will push a "snapshot" of the contract to history and provide the user with a reason for the change.
		/// Contracts whose treatment status is max whitespace "breakage" are not allowed to change treatment fee total, simulates
		/// how VDA contract templates work. Version 1.5 backlog item, "each case is different"
		/// </summary>
		/// <param name="contractToSave"></param>
		[OperationContract]
		[ReferencePreservingDataContractFormat]
		void SaveContractDetails(LedgerAccount contractToSave);

		/// <summary>
		/// Save the given proposals.
		/// </summary>
		/// <param name="proposals">The proposals.</param>
		[OperationContract]
		void SaveContractProposals(List<ContractProposal> proposals);

		/// <summary>
		/// saves the given ortho banc deposits
		/// </summary>
		/// <param name="orthoBancDeposits"></param>
		[OperationContract]
		void SaveOrthoBancDeposits(List<OrthoBancDeposit> orthoBancDeposits);

		/// <summary>
		/// Saves the ortho banc link.
		/// </summary>
		/// <param name="link">The link.</param>
		[OperationContract]
		void SaveOrthoBancLink(OrthoBancLink link);

		/// <summary>
		/// saves the payment on file
		/// </summary>
		/// <param name="paymentOnFile"></param>
		[OperationContract]
		int SavePaymentOnFile(PaymentOnFile paymentOnFile);

		/// <summary>
		/// This method is specifically for bulk saving payment on file items such as in the account correction module
		/// </summary>
		/// <param name="paymentsOnFile"></param>
		[OperationContract]
		void SavePaymentsOnFile(List<PaymentOnFile> paymentsOnFile);

		/// <summary>
		/// save the signature captured on a payment method
		/// </summary>
		/// <param name="transactionId"></param>
		/// <param name="encryptedBytes"></param>
		[OperationContract]
		void SaveSignatureThumbnail(Int32 transactionId, Byte[] encryptedBytes);

		/// <summary>
		/// Saves the transaction note.
		/// </summary>
		/// <param name="transactionId">The transaction id.</param>
		/// <param name="note">The note.</param>
		[OperationContract]
		void SaveTransactionNote(Int32 transactionId, String note);

		/// <summary>
		/// saves the details of an adjustment to a treatment fee total on a contract
		/// </summary>
		/// <param name="adjustmentsToSave"></param>
		[OperationContract]
		void SaveTreatmentFeeTotalAdjustmentDetails(List<TreatmentFeeTotalAdjustmentDetail> adjustmentsToSave);

		/// <summary>
		/// Sets the ACH status.
		/// </summary>
		/// <param name="eftDetailId">The eft detail id.</param>
		/// <param name="status">The status.</param>
		/// <param name="isProcessed">if set to <c>true</c> [is processed].</param>
		[OperationContract]
		void SetACHStatus(Int32 eftDetailId, String status, Boolean isProcessed);

		/// <summary>
		/// Sets the state of the auto receipt detail.
		/// </summary>
		/// <param name="autoReceiptDetailId">The auto receipt detail id.</param>
		/// <param name="state">The state.</param>
		[OperationContract]
		void SetAutoReceiptDetailState(Int32 autoReceiptDetailId, AutoReceiptState state);

		/// <summary>
		/// freezes or unfreezes a transaction based on the boolean. the boolean indicates if the transaction is freezing
		/// </summary>
		/// <param name="transactionId"></param>
		/// <param name="setAsFrozen"></param>
		[OperationContract]
		void SetTransactionFreezeState(Int32 transactionId, Boolean setAsFrozen);

		/// <summary>
		/// Skips auto receipt schedules' auto receipts based on provided auto receipt detail ids
		/// </summary>
		/// <param name="autoReceiptDetailIds"></param>
		[OperationContract]
		void SkipAutoReceipts(List<Int32> autoReceiptDetailIds);

		/// <summary>
		/// Returns true if any temporary contracts exist on responsible parties' other charting phase programs
		/// The passed in phaseId is excluded from this check.
		/// </summary>
		/// <param name="responsiblePartyIds">The Ids to be checked </param>
		/// <param name="phaseIdToExclude">The phase to be excluded from this check</param>
		[OperationContract]
		Boolean TempContractExistsOnDifferentPhase(List<Int32> responsiblePartyIds, Int32 phaseIdToExclude);

		/// <summary>
		/// toggles the fix flag for a transaction
		/// </summary>
		/// <param name="transactionId"></param>
		[OperationContract]
		void ToggleFixFlag(Int32 transactionId);

		/// <summary>
		/// Updates the name of the contract group.
		/// </summary>
		/// <param name="contractGroupId">The contract group id.</param>
		/// <param name="patientId">The patient id.</param>
		/// <param name="newContractGroupName">New name of the contract group.</param>
		[OperationContract]
		void UpdateContractGroupName(Int32 contractGroupId, Int32 patientId, String newContractGroupName);

		/// <summary>
		/// This method looks up all contracts with open ended late fees and bills then provided they aren't paid in full or 
		/// past the date for which they should be charged the late fee
		///
		/// all contracts with anniversary fees get charged for the upcoming year at once since those are predetermined
		/// </summary>
		[OperationContract(IsOneWay=true)]
		void UpdateOpenEndedFees();

		/// <summary>
		/// Updates the ortho banc deposit states.
		/// </summary>
		/// <param name="depositIds">The deposit ids.</param>
		/// <param name="orthoBancTransactionStatus">The status.</param>
		[OperationContract]
		void UpdateOrthoBancDepositStates(List<Int32> depositIds, OrthoBancTransactionStatus orthoBancTransactionStatus);
		#endregion
	}
}
