/*
 * Declares the WCF contract for insurance: links between responsible parties and insurance
 * companies, per-patient insurance details, insurance plans, treatment findings, and electronic
 * claims with their logs. Details and links are read by patient or by responsible party and saved
 * back in lists, while single creates and saves return either the new object or an int. Several
 * operations exchanging InsuranceDetail, ElectronicClaim or findings carry
 * ReferencePreservingDataContractFormatAttribute.
 */
namespace Dorvolor.Server.PresentationLayer
{
	using System;
	using System.Collections.Generic;
  using Dorvolor.DataTypes;
	using Dorvolor.DataTypes.DataClasses;
	using Dorvolor.DataTypes.DataModel;
	using Dorvolor.DataTypes.Enumerations;
    using System.Data.Entity;


    [System.ServiceModel.ServiceContractAttribute()]
    public interface IInsurance : IBasePresentationLayerContract, IBaseServiceContract
    {
        /// <summary>
        /// Takes ElectronicInsuranceSettings and returns only an int; the pending claims themselves
        /// are read through GetPendingElectronicClaims.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int CreateElectronicClaims(Dorvolor.DataTypes.DataClasses.ElectronicInsuranceSettings claimSettings);
        
        /// <summary>
        /// Builds a detail from an existing ResponsibleParty2Insurance link plus patient, phase and
        /// contract group ids, and returns the InsuranceDetail object itself.
        /// </summary>
        [ReferencePreservingDataContractFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute()]
        InsuranceDetail CreateInsuranceDetail(ResponsibleParty2Insurance insuranceLink, int patientId, int phaseId, int contractGroupId);

        [System.ServiceModel.OperationContractAttribute()]
        void DeleteElectronicClaim(int claimId);

        /// <summary>
        /// Returns a bool, unlike DeleteElectronicClaim which returns nothing, and takes the
        /// patientId together with the detail id.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool DeleteInsuranceDetail(int insuranceDetailId, int patientId);

        [System.ServiceModel.OperationContractAttribute()]
        List<Patient2ResponsibleParty> GetCurrentInsuranceDetailInfo(int patientId);

        /// <summary>
        /// Returns the logs for a date range as a byte array whose encoding is set by the
        /// implementation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        byte[] GetElectronicClaimLogs(DateTime startDate, DateTime endDate);

        [System.ServiceModel.OperationContractAttribute()]
        List<ResponsibleParty2Insurance> GetInsuranceComapaniesByPatientId(int patientId);

        [System.ServiceModel.OperationContractAttribute()]
        List<ResponsibleParty2Insurance> GetInsuranceComapaniesByResponsiblePartyId(int responsiblePartyId);

        [System.ServiceModel.OperationContractAttribute()]
        string GetInsuranceCompaniesXml();

        [System.ServiceModel.OperationContractAttribute()]
        InsuranceDetail GetInsuranceDetail(int insuranceDetailId);
        
        [System.ServiceModel.OperationContractAttribute()]
        List<GenericDbItem> GetInsuranceDetailCompanyIdsByPatientId(int patientId);

        /// <summary>
        /// Takes a list of detail ids and returns raw bytes, whereas GetInsuranceDetail returns a
        /// typed object for one id.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        byte[] GetInsuranceDetails(List<int> detailIds);
        
        [ReferencePreservingDataContractFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute()]
        List<InsuranceDetail> GetInsuranceDetailsByPatientId(int patientId);
        
        [ReferencePreservingDataContractFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute()]
        List<InsuranceDetail> GetInsuranceDetailsByResponsiblePartyId(int responsiblePartyId);

        [System.ServiceModel.OperationContractAttribute()]
        List<InsurancePlan> GetInsurancePlansByEmployer(int employerId, int responsiblePartyId);
        
        [ReferencePreservingDataContractFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute()]
        List<ElectronicClaim> GetPendingElectronicClaims();

        [System.ServiceModel.OperationContractAttribute()]
        int GetPendingElectronicClaimsCount();
        
        [ReferencePreservingDataContractFormatAttribute()]
        [System.Obsolete("Jordan:  Replaced with GetTreatmentFindingsForInsuranceEx on 3/5/15")]
        [System.ServiceModel.OperationContractAttribute()]
        List<FindingsResponse> GetTreatmentFindingsForInsurance(int patientId, int phaseId);
        
        /// <summary>
        /// Returns FindingsDetail items where the obsolete form returned FindingsResponse, for the
        /// same patient and phase arguments.
        /// </summary>
        [ReferencePreservingDataContractFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute()]
        List<FindingsDetail> GetTreatmentFindingsForInsuranceEx(int patientId, int phaseId);

        [ReferencePreservingDataContractFormatAttribute()]
        [System.ServiceModel.OperationContractAttribute()]
        void SaveElectronicClaims(List<ElectronicClaim> claims);

        [System.ServiceModel.OperationContractAttribute()]
        void SaveElectronicInsuranceLog(InsuranceElectronicLog log);

        [System.ServiceModel.OperationContractAttribute()]
        void SaveInsuranceDetails(List<InsuranceDetail> dirtyDetails);

        /// <summary>
        /// Saves one link and returns an int, while SaveInsuranceLinks saves a whole list and
        /// returns nothing.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int SaveInsuranceLink(ResponsibleParty2Insurance insuranceLink);

        [System.ServiceModel.OperationContractAttribute()]
        void SaveInsuranceLinks(List<ResponsibleParty2Insurance> insuranceLinks);
        
        /// <summary>
        /// Returns an int for the saved plan; plans are read back by employer and responsible party
        /// through GetInsurancePlansByEmployer.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int SaveInsurancePlan(InsurancePlan plan);
    }
}
