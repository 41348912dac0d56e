/*
 * Declares a WCF contract over insurance data: companies, plans, codes, links between responsible
 * parties and insurance, and electronic claims with their logs. Most types have both a read and a
 * save operation, so a list fetched with GetInsuranceCompanies or GetPendingElectronicClaims can
 * be passed back through the matching save.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// WCF service interface providing operations on Insurance and their related objects.
    /// </summary>
    [ServiceContract]
    public interface IInsurance:IBaseDataLayerContract
    {
        /// <summary>
        /// Removes a single claim by id, while pending claims are read as a list by
        /// GetPendingElectronicClaims.
        /// </summary>
        [OperationContract]
        void DeleteElectronicClaim(int claimId);

        [OperationContract]
        List<Patient2ResponsibleParty> GetCurrentInsuranceDetailInfo(int patientId);

        /// <summary>
        /// Logs are read for a date range, while SaveElectronicInsuranceLog writes one log per
        /// call.
        /// </summary>
        [OperationContract]
        List<InsuranceElectronicLog> GetElectronicClaimLogs(System.DateTime startDate, System.DateTime endDate);

        [OperationContract]
        List<InsuranceCode> GetInsuranceCodes();

        /// <summary>
        /// Keyed by both patient and responsible party, it returns ResponsibleParty2Insurance links
        /// rather than Insurance objects. SaveInsuranceLink and SaveInsuranceLinks accept the same
        /// link type.
        /// </summary>
        [OperationContract]
        List<ResponsibleParty2Insurance> GetInsuranceComapaniesById(int patientId, int responsiblePartyId);

        /// <summary>
        /// Retrieves all the insurance records (both active and inactive based off the passed in flag) from the database
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<Insurance> GetInsuranceCompanies(bool includeInactive);

        /// <summary>
        /// Returns the companies as one string instead of a typed list, and unlike
        /// GetInsuranceCompanies it takes no includeInactive flag.
        /// </summary>
        [OperationContract]
        string GetInsuranceCompaniesXml();

        [OperationContract]
        List<InsurancePlan> GetInsurancePlansByEmployer(int employerId, int responsiblePartyId);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<ElectronicClaim> GetPendingElectronicClaims();

        /// <summary>
        /// Returns only the count, so a caller can check for pending claims without receiving the
        /// claim list.
        /// </summary>
        [OperationContract]
        int GetPendingElectronicClaimsCount();

        [OperationContract]
        List<int> GetScheduledInsuranceIds(System.DateTime formDate);

        /// <summary>
        /// Carries the same ReferencePreservingDataContractFormat attribute as
        /// GetPendingElectronicClaims, so the claim list has one serializer setting in both
        /// directions.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void SaveElectronicClaims(List<ElectronicClaim> claims);

        [OperationContract]
        void SaveElectronicInsuranceLog(InsuranceElectronicLog log);

        [OperationContract]
        void SaveInsuranceCodes(List<InsuranceCode> codesToSave);

        [OperationContract]
        [ReferencePreservingDataContractFormat]
        void SaveInsuranceCompanies(List<Insurance> companiesToSave);

        /// <summary>
        /// Returns an int for the single saved link, while SaveInsuranceLinks saves a list and
        /// returns nothing.
        /// </summary>
        [OperationContract]
        int SaveInsuranceLink(ResponsibleParty2Insurance insuranceLink);

        [OperationContract]
        void SaveInsuranceLinks(List<ResponsibleParty2Insurance> insuranceLinks);

        /// <summary>
        /// Returns an int for the saved plan. Plans are read per employer and responsible party
        /// through GetInsurancePlansByEmployer.
        /// </summary>
        [OperationContract]
        int SaveInsurancePlan(InsurancePlan plan);
    }
}
