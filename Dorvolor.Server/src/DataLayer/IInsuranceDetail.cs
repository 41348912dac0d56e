/*
 * Declares a WCF contract for insurance detail records. It covers creating them directly or from a
 * ResponsibleParty2Insurance link, looking them up by id, patient or contract, deleting them, and
 * saving them in batches. Two lookups return an existing detail, one from a ContractProposal and
 * one from a LedgerAccount.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// WCF service interface providing operations on InsuranceDetail objects.
    /// </summary>
    [ServiceContract]
    public interface IInsuranceDetail:IBaseDataLayerContract
    {
        /// <summary>
        /// Looks up from a ContractProposal, where FindExistingInsuranceDetail looks up from a
        /// LedgerAccount. Both return a single InsuranceDetail.
        /// </summary>
        [OperationContract]
        InsuranceDetail CheckForExistingTempInsuranceDetail(ContractProposal proposal);

        [OperationContract]
        int CreateInsuranceDetail(InsuranceDetail detail);

        /// <summary>
        /// Unlike CreateInsuranceDetail, which returns an int, this returns the InsuranceDetail
        /// itself, built from the link plus a contractGroupId.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        InsuranceDetail CreateInsuranceDetailByInsuranceLink(ResponsibleParty2Insurance insuranceLink, int contractGroupId);
        
        /// <summary>
        /// Returns a bool, unlike DeleteInsuranceDetailsByContractId, which returns nothing.
        /// </summary>
        [OperationContract]
        bool DeleteInsuranceDetail(int insuranceDetailId);

        /// <summary>
        /// Takes two contract ids, a source and a destination, rather than one.
        /// </summary>
        [OperationContract]
        void DeleteInsuranceDetailsByContractId(int sourceContractId, int destinationContractId);

        [OperationContract]
        InsuranceDetail FindExistingInsuranceDetail(LedgerAccount contract);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        InsuranceDetail GetInsuranceDetail(int insuranceDetailId);

        [OperationContract]
        List<GenericDbItem> GetInsuranceDetailCompanyIdsByPatientId(int patientId);

        /// <summary>
        /// Fetches a batch by explicit ids, where GetInsuranceDetailsById selects by patient and
        /// responsible party.
        /// </summary>
        [OperationContract]
        List<InsuranceDetail> GetInsuranceDetails(List<int> detailIds);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<InsuranceDetail> GetInsuranceDetailsById(int patientId, int responsiblePartyId);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<FindingsDetail> GetTreatmentFindingsForInsurance(int patientId, int phaseId);

        /// <summary>
        /// Saves a whole list in one call. The parameter is named dirtyDetails.
        /// </summary>
        [OperationContract]
        void SaveInsuranceDetails(List<InsuranceDetail> dirtyDetails);
    }
}
