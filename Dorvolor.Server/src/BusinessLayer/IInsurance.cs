#region Using Directives

using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataModel;
using ElectronicInsuranceSettings = Dorvolor.DataTypes.DataClasses.ElectronicInsuranceSettings;

#endregion

namespace Dorvolor.Server.BusinessLayer {
    /// <summary>
    ///     Will contain methods needed to explore current patient
    /// </summary>
    [ServiceContract]
    public interface IInsurance : IBaseBusinessLayerContract {
        /// <summary>
        /// Creates the electronic claims by passing a list of PendingClaimPhases and a treatment group id
        /// </summary>
        /// <param name="claimSettings">A Helper Class holding all Claim Settings</param>
        /// <returns>Returns the number of claims created</returns>
        [OperationContract]
        Int32 CreateElectronicClaims(ElectronicInsuranceSettings claimSettings);

        /// <summary>
        /// Creates an insurance detail record.
        /// </summary>
        /// <param name="insuranceLink">The insurance link.</param>
        /// <param name="contractGroupId">The contract group id.</param>
        /// <returns>Returns the new insurance detail object.</returns>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        InsuranceDetail CreateInsuranceDetail(ResponsibleParty2Insurance insuranceLink, Int32 contractGroupId);

        /// <summary>
        ///     Removes saved patient claim from the database
        /// </summary>
        /// <param name="claimId">Id of claim we are removing</param>
        [OperationContract]
        void DeleteElectronicClaim(Int32 claimId);


        /// <summary>
        /// Deletes an insurance detail.
        /// </summary>
        /// <param name="insuranceDetailId">The insurance detail id.</param>
        /// <returns></returns>
        [OperationContract]
        Boolean DeleteInsuranceDetail(Int32 insuranceDetailId);
        /// <summary>
        /// This OperationContract attribute sits above the doc comment but still applies to
        /// GetCurrentInsuranceDetailInfo, because attributes attach to the next member declaration.
        /// </summary>
        [OperationContract]

        /// <summary>
        /// Gets current insurance detail info just the ids of the respparty and insurance co and deteail
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <returns>Collection of p2rp, rp2ins, insDetails</returns>
        List<Patient2ResponsibleParty> GetCurrentInsuranceDetailInfo(int patientId);

        /// <summary>
        /// The attribute comes before the doc comment here too. The compiler still applies it to
        /// GetElectronicClaimLogs.
        /// </summary>
        [OperationContract]
        /// <summary>
        ///     Loads requested insurance electronic logs from the database
        /// </summary>
        /// <param name="startDate">earliest date we want logs back to</param>
        /// <param name="endDate">latest date we want logs to</param>
        /// <returns>List of logs from database</returns>
        List<InsuranceElectronicLog> GetElectronicClaimLogs(DateTime startDate, DateTime endDate);


        /// <summary>
        /// Gets a list of insurance codes to use on claim forms.
        /// </summary>
        /// <returns>returns a list of insurance codes  </returns>
        [OperationContract]
        List<InsuranceCode> GetInsuranceCodes();


        /// <summary>
        /// Gets the insurance company links by patient id.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <returns>A collection links the patient is currently associated with</returns>
        [OperationContract]
        List<ResponsibleParty2Insurance> GetInsuranceComapaniesByPatientId(int patientId);


        /// <summary>
        /// Gets the insurance company links by responsible party id.
        /// </summary>
        /// <param name="responsiblePartyId">The responsible party id.</param>
        /// <returns>A collection links the responsible party is currently associated with</returns>
        [OperationContract]
        List<ResponsibleParty2Insurance> GetInsuranceComapaniesByResponsiblePartyId(int responsiblePartyId);


        /// <summary>
        /// Gets the insurance companies.
        /// </summary>
        /// <param name="includeInactive">Should we include unused insurance companies</param>
        /// <returns>A list of insurance companies from database</returns>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<Insurance> GetInsuranceCompanies(Boolean includeInactive);


        /// <summary>
        /// Gets the insurance companies xml.
        /// </summary>
        /// <returns>the file contents of the xml data file as a string</returns>
        [OperationContract]
        string GetInsuranceCompaniesXml();


        /// <summary>
        /// Gets the insurance detail by insurance detail id.
        /// </summary>
        /// <param name="insuranceDetailId">The insurance detail id.</param>
        /// <returns>insurance detail info from database</returns>
        [OperationContract]
        InsuranceDetail GetInsuranceDetail(Int32 insuranceDetailId);

        /// <summary>
        /// The attribute comes before the doc comment here as well. It still marks
        /// GetInsuranceDetailCompanyIdsByPatientId as an operation.
        /// </summary>
        [OperationContract]
        /// <summary>
        ///     Retrieves all insurance company ids for a given patient id
        /// </summary>
        /// <param name="patientId">The patient we want list of companies for</param>
        /// <returns>An empty list or a list of insurance company ids from database</returns>
        List<DataTypes.GenericDbItem> GetInsuranceDetailCompanyIdsByPatientId(int patientId);


        /// <summary>
        /// Gets the insurance details by insurance detail ids.
        /// </summary>
        /// <param name="detailIds">The detail ids.</param>
        /// <returns>A list of insurance details from the database</returns>
        [OperationContract]
        List<InsuranceDetail> GetInsuranceDetails(List<Int32> detailIds);


        /// <summary>
        /// Gets the insurance details by patient id.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <returns>A list of insurance information the patient currently has</returns>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<InsuranceDetail> GetInsuranceDetailsByPatientId(int patientId);


        /// <summary>
        /// Gets the insurance details by responsible party id.
        /// </summary>
        /// <param name="responsiblePartyId">The responsible party id.</param>
        /// <returns>A list of insurance information the responsible party currently has</returns>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<InsuranceDetail> GetInsuranceDetailsByResponsiblePartyId(int responsiblePartyId);

        /// <summary>
        /// Returns the insurance plans for an employer, scoped by the responsible party id that is
        /// passed in.
        /// </summary>
        [OperationContract]
        List<InsurancePlan> GetInsurancePlansByEmployer(Int32 employerId, Int32 responsiblePartyId);



        /// <summary>
        /// Returns the electronic claims still pending. Reference preservation keeps shared objects
        /// inside the claim graph shared after serialization.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<ElectronicClaim> GetPendingElectronicClaims();

        /// <summary>
        /// Returns the count alone, so a client can show the pending total without transferring the
        /// claims.
        /// </summary>
        [OperationContract]
        Int32 GetPendingElectronicClaimsCount();

        /// <summary>
        /// Returns the treatment findings for one patient and phase, for use on insurance claims.
        /// It uses reference preservation like the other graph-returning calls.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<FindingsDetail> GetTreatmentFindingsForInsurance(Int32 patientId, Int32 phaseId);

        /// <summary>
        /// Saves the claims as a graph with references preserved, so objects shared between claims
        /// are not duplicated when they reach the server.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void SaveElectronicClaims(List<ElectronicClaim> claims);

        /// <summary>
        /// Writes one electronic insurance log entry of the type that GetElectronicClaimLogs reads
        /// back.
        /// </summary>
        [OperationContract]
        void SaveElectronicInsuranceLog(InsuranceElectronicLog log);

        /// <summary>
        /// Saves all passed insurance codes to the database.
        /// This call deletes all insurance codes from db and creates new based on passed codes
        /// </summary>
        /// <param name="codesToSave">Information to store</param>
        [OperationContract]
        void SaveInsuranceCodes(List<InsuranceCode> codesToSave);

        /// <summary>
        /// Saves the insurance companies.
        /// Saves all the data within the insurance companies passed as a group.
        /// </summary>
        /// <param name="companiesToSave">list of companies we need to save</param>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void SaveInsuranceCompanies(List<Insurance> companiesToSave);

        /// <summary>
        /// Saves the insurance details.
        /// </summary>
        /// <param name="dirtyDetails">The new or changed insurance details.</param>
        [OperationContract]
        void SaveInsuranceDetails(List<InsuranceDetail> dirtyDetails);

        /// <summary>
        /// Saves the insurance link.
        /// </summary>
        /// <param name="insuranceLink">The insurance link.</param>
        /// <returns>the saved link id</returns>
        [OperationContract]
        int SaveInsuranceLink(ResponsibleParty2Insurance insuranceLink);

        /// <summary>
        /// Saves the insurance links.
        /// </summary>
        /// <param name="insuranceLinks">The insurance links.</param>
        [OperationContract]
        void SaveInsuranceLinks(List<ResponsibleParty2Insurance> insuranceLinks);

        /// <summary>
        /// Saves the insurance plan.
        /// </summary>
        /// <param name="plan">The plan.</param>
        /// <returns>the saved plan id</returns>
        [OperationContract]
        Int32 SaveInsurancePlan(InsurancePlan plan);
    }
}
