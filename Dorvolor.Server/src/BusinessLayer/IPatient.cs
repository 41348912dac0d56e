/*
 * Defines WCF operations for patients and their families: duplicate checks and creation, contact
 * details, emails and addresses, family members and responsible parties, milestones, status,
 * referrers, posting data and integration data, plus the matching saves. Patients are addressed by
 * patientId and families by familyId, and one email lookup uses a primary code string. Several
 * Obsolete reads are still exposed alongside their replacements.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.BusinessLayer {
    /// <summary>
    /// The ServiceKnownType attributes let the serializer send and accept FamilyMember,
    /// ResponsiblePartyMember and PatientMember where an operation declares a broader type, such as
    /// the IFamilyMember list from GetFamilyMembers. Without them those concrete objects could not
    /// be serialized.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(Dorvolor.DataTypes.FamilyMember))]
    [ServiceKnownType(typeof(Dorvolor.DataTypes.ResponsiblePartyMember))]
    [ServiceKnownType(typeof(Dorvolor.DataTypes.PatientMember))]
    public interface IPatient : IBaseBusinessLayerContract {
        /// <summary>
        /// Takes the same PatientInfo type that GetPatientInfo returns and SavePatientInfo accepts,
        /// and returns an int.
        /// </summary>
        [OperationContract]
        int CheckForDuplicatePatientInformation(PatientInfo patientInfo);

        /// <summary>
        /// Sends a new patient together with its responsible parties. NewRespartyMembers adds
        /// parties to an existing patientId instead.
        /// </summary>
        [OperationContract]
        Dorvolor.DataTypes.Patient CreateNewPatient(PatientInfo patientToSave, List<ResponsibleParty> resparties);

        [OperationContract]
        string GetAllEmailsForPatient(string primaryCode);

        [OperationContract]
        string GetEmail(int patientId);

        [OperationContract]
        string GetEmailAddresses(int patientId);

        /// <summary>
        /// Parameter names are part of the WCF message, so renaming includeOrignalPatient changes
        /// the contract for existing clients.
        /// </summary>
        [OperationContract]
        Dorvolor.DataTypes.PatientFamily GetFamily(int patientId, bool includeOrignalPatient);

        [OperationContract]
        List<Address> GetFamilyAddresses(int familyId);

        [OperationContract]
        List<Dorvolor.DataTypes.DataModel.ContactDetail> GetFamilyContactDetails(int familyId);

        /// <summary>
        /// Needs both patientId and familyId. It returns IFamilyMember items, which the
        /// ServiceKnownType attributes above allow to be the concrete member types.
        /// </summary>
        [OperationContract]
        List<Dorvolor.DataTypes.IFamilyMember> GetFamilyMembers(int patientId, int familyId);

        [OperationContract]
        List<Dorvolor.DataTypes.ResponsiblePartyMemberDetail> GetFamilyResponsibleParties(int familyId);

        [OperationContract]
        IntegrationPatient GetIntegrationPatient(int patientId);

        [OperationContract]
        string GetIntegratorPatientInfo(Dorvolor.DataTypes.DataClasses.PatientFilter filter);

        [OperationContract]
        Dorvolor.DataTypes.Milestones GetMilestones(int patientId);

        /// <summary>
        /// The method stays exposed to clients despite Obsolete, so a client still calling it
        /// breaks if it is removed.
        /// </summary>
        [Obsolete("This method and the OrchestratePatient object are obsolete.  Replaced by GetIntegrationPatient.  Remove After 10/01/13")]
        [OperationContract]
        OrchestratePatient GetOrchestratePatient(int patientId);

        [OperationContract]
        Address GetPatientAddress(int patientId);

        [OperationContract]
        string GetPatientContactInfo(int patientId);

        [OperationContract]
        int GetPatientCount();

        [OperationContract]
        Dorvolor.DataTypes.PatientFolderData GetPatientFolderData(int patientId, int patientFolderDataType);

        [OperationContract]
        Dorvolor.DataTypes.Patient GetPatientHeader(int patientId);

        [OperationContract]
        Dorvolor.DataTypes.DataClasses.PatientInfo GetPatientInfo(int patientId);

        [Obsolete("Replaced by GetPatientInfoForPosting_ex")]
        [OperationContract]
        string GetPatientInfoForPosting(int patientId);

        /// <summary>
        /// The replacement returns a typed PatientPostPaymentInfo instead of a string.
        /// </summary>
        [OperationContract]
        PatientPostPaymentInfo GetPatientInfoForPosting_Ex(int patientId);

        /// <summary>
        /// Milestones come in two types: Dorvolor.DataTypes.Milestones for GetMilestones and
        /// SaveMilestones, and PatientMilestones for this call and UpdatePatientMilestones. Each
        /// save takes the type its read returns.
        /// </summary>
        [OperationContract]
        PatientMilestones GetPatientMilestones(int patientId);

        [OperationContract]
        string GetPatientRelationships(int responsiblePartyId);

        [OperationContract]
        int GetPatientsCurrentPhase(int patientId);

        [OperationContract]
        string GetPrimaryCode(int patientId);

        [OperationContract]
        List<Referrer> GetReferrers(int patientId);

        [OperationContract]
        List<Patient2ResponsibleParty> GetResponsiblePartyLinks(int patientId);

        [OperationContract]
        string GetStatusHistory(int patientId);

        [OperationContract]
        [Obsolete("This method and the SureSmilePatient object are obsolete.  Replaced by GetIntegrationPatient.  Remove After 10/01/13")]
        SureSmilePatient GetSureSmilePatient(int patientId);

        [OperationContract]
        List<PatientUserDef1> GetUserDefinedList1();

        [OperationContract]
        void NewRespartyMembers(int patientId, List<ResponsibleParty> resparties);

        [OperationContract]
        void SaveAddress(int patientId, Address address);

        /// <summary>
        /// Takes one string value for a contactCategoryId rather than a typed ContactDetail.
        /// </summary>
        [OperationContract]
        void SaveContactDetail(int patientId, int contactCategoryId, string value);

        [OperationContract]
        void SaveEmail(int patientId, string emailAddress);

        [OperationContract]
        void SaveFamily(Dorvolor.DataTypes.PatientFamily family);

        [OperationContract]
        void SaveMilestones(Dorvolor.DataTypes.Milestones milestones);

        /// <summary>
        /// copyFindings is sent as a separate flag beside the PatientInfo, and the int result is
        /// the only value returned.
        /// </summary>
        [OperationContract]
        int SavePatientInfo(Dorvolor.DataTypes.DataClasses.PatientInfo patientInfo, bool copyFindings);

        [OperationContract]
        void SaveStatus(int patientId, int statusId);

        [OperationContract]
        void SetPassword(int patientId, string password);

        [OperationContract]
        void SetPatientOrthoBancInformation(int patientId, string orthoBancReferenceNumber, int orthoBancCredentialId);

        [OperationContract]
        void UpdatePatientMilestones(PatientMilestones milestones);
    }
}
