/*
 * Declares the WCF contract for patient contracts and contract groups. Contracts are created
 * directly, from a proposal or as temporary contracts, and read along with their snapshots and
 * timeline dates. Other operations move contracts and transactions between groups, parents and
 * phases, and update single fields such as dates, classes, late fee and phase. Treatment fee total
 * adjustments and their details are read and saved here as well. GetContract, GetContractSnapshots
 * and most operations that pass a LedgerAccount carry the reference-preserving format attribute.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using ContractGroup=Dorvolor.DataTypes.DataModel.ContractGroup;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IContract : IBaseDataLayerContract
    {
        [OperationContract]
        void ChangeContractGroup(int contractId, int destinationContractGroupId);
        /// <summary>
        /// Works from an old parent id to a new one, not from a single contract id.
        /// </summary>
        [OperationContract]
        void ChangeParentContractId(int oldParentContractId, int newParentContractId);
        [OperationContract]
        void CombineTempContract(int contractId, int tempContractId);
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        int CreateContract(LedgerAccount contract);
        /// <summary>
        /// Takes the group amount as Money, while CreateContractGroup takes its amount as a
        /// decimal.
        /// </summary>
        [OperationContract]
        int CreateContractFromProposal(ContractProposal proposal, List<ContractProposalTransaction> list, int contractGroupId, Money contractGroupAmount, int parentContractId);
        [OperationContract]
        int CreateContractGroup(int patientId, decimal contractGroupAmount, int phaseId, string contractName, bool allowOpenEndFees);
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void CreateContractSnapshot(LedgerAccount contract);
        /// <summary>
        /// Takes the same patient, responsible party and phase triple as GetTempContractId.
        /// </summary>
        [OperationContract]
        int CreateTempContract(int patientId, int responsiblePartyId, int phaseId);
        /// <summary>
        /// Returns a bool that callers read for the outcome of the delete.
        /// </summary>
        [OperationContract]
        bool DeleteContract(int contractId);
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        Contract GetContract(int contractId);
        [OperationContract]
        List<ContractTimeLineItem> GetContractDatesForTimeLine(int contractId);
        [OperationContract]
        ContractGroup GetContractGroup(int contractGroupId);
        [OperationContract]
        int GetContractIdByResponsibleParty(int responsiblePartyId, int contractGroupId);
        [OperationContract]
        List<int> GetContractIdsInGroup(int contractGroupId);
        [OperationContract]
        List<ContractMember> GetContractMembers(int patientId);
        [OperationContract]
        List<Contract> GetContractsByContractGroupId(int contractGroupId);
        [OperationContract]
        List<ContractTimeLineItem> GetContractSnapshotDates(int contractId);
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<ContractSnapshot> GetContractSnapshots(int contractId);
        [OperationContract]
        List<TreatmentFeeTotalAdjustmentDetail> GetHistoryForTreatmentFeeTotal(int contractGroupId);
        [OperationContract]
        int GetOpenEndedContractForFeeUpdate();
        [OperationContract]
        int GetTempContractId(int patientId, int responsiblePartyId, int phaseId);
        [OperationContract]
        List<TreatmentFeeTotalAdjustment> GetTreatmentFeeTotalAdjustments();
        /// <summary>
        /// Unlike CreateContract, CreateContractSnapshot and UpdateContract, this operation passes
        /// a LedgerAccount without the ReferencePreservingDataContractFormat attribute.
        /// </summary>
        [OperationContract]
        void InsertNewContractCharges(List<LedgerTransaction> newTransactions, LedgerAccount contract);
        [OperationContract]
        void LinkInsuranceDetailToContract(int insuranceDetailId, int contractId);
        /// <summary>
        /// Acts on a list of responsible parties at once. TempContractExistsOnDifferentPhase takes
        /// the same list form, plus a phase to leave out of its check.
        /// </summary>
        [OperationContract]
        void MoveTempContractsToNewPhase(List<int> responsiblePartyIds, int newPhaseId);
        [OperationContract]
        void MoveTransactions(int sourceContractId, int destinationContractId);
        [OperationContract]
        void SaveContractGroup(ContractGroup contractGroup);
        [OperationContract]
        void SaveTreatmentFeeTotalAdjustmentDetails(List<TreatmentFeeTotalAdjustmentDetail> adjustmentsToSave);
        [OperationContract]
        void SaveTreatmentFeeTotalAdjustments(List<TreatmentFeeTotalAdjustment> adjustmentsToSave);
        [OperationContract]
        void SetLastPaymentAccount(int contractId, int paymentAccountId);
        [OperationContract]
        void SetTempContractFlag(int contractId, bool isTempContract);
        [OperationContract]
        bool TempContractExistsOnDifferentPhase(List<int> responsiblePartyIds, int phaseIdToExclude);
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void UpdateContract(LedgerAccount contract);
        [OperationContract]
        void UpdateContractChangeDate(int contractId);
        [OperationContract]
        void UpdateContractClasses(int contractId, List<int> list);
        [OperationContract]
        void UpdateContractCurrentDate(int contractId);
        /// <summary>
        /// dueDate is a nullable int, so null is an accepted argument.
        /// </summary>
        [OperationContract]
        void UpdateContractDueDate(int contractId, int? dueDate);
        [OperationContract]
        void UpdateContractGroupAllocations(int contractGroupId);
        [OperationContract]
        void UpdateContractGroupName(int contractGroupId, string newContractGroupName);
        [OperationContract]
        void UpdateContractLateFee(int lateFeeId, int contractId);
        [OperationContract]
        void UpdateContractPhase(int phaseId, int contractId);
        /// <summary>
        /// Returns a bool from an update call, so the caller gets a result back from the
        /// paid-in-full status change.
        /// </summary>
        [OperationContract]
        bool UpdatePaidInFullStatus(int contractId);
    }
}
