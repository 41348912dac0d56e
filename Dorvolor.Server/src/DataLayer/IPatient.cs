using System;
using System.Collections.Generic;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Entities;
using Dorvolor.Server.BusinessLayer;
using System.ServiceModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
	/// <summary>
	/// The known types let WCF serialize the concrete family member classes that GetFamilyMembers
	/// returns through the IFamilyMember interface; a new implementation of IFamilyMember must be
	/// listed here too, or a response holding it fails to serialize.
	/// </summary>
	[ServiceKnownType(typeof(FamilyMember))]
	[ServiceKnownType(typeof(ResponsiblePartyMember))]
	[ServiceKnownType(typeof(PatientMember))]
	[ServiceContract]
	public interface IPatient : IBaseDataLayerContract, IBaseServiceContract
	{
		/// <summary>
		/// Checks the patient information for duplicates and returns the duplicate match level.
		/// </summary>
		/// <param name="patientInfo"></param>
		/// <returns></returns>
		[OperationContract]
		int CheckForDuplicatePatientInformation(PatientInfo patientInfo);

		/// <summary>
		/// Generates the 8 character primary code for the patient.
		/// </summary>
		/// <param name="lastName">Last Name</param>
		/// <returns></returns>
		[OperationContract]
		string GeneratePrimaryCode(string lastName);

		/// <summary>
		/// Generates the 4 character secondary code for the patient.
		/// </summary>
		/// <param name="lastName">Last Name</param>
		/// <returns></returns>
		[OperationContract]
		string GenerateSecondaryCode(string lastName);

		/// <summary>
		/// Returns a comma separated string of email addresses for the patient and all family members.
		/// </summary>
		/// <param name="primaryCode"></param>
		/// <returns></returns>
		[OperationContract]
		string GetAllEmailsForPatient(string primaryCode);

		/// <summary>
		/// Loads the patients email address.
		/// </summary>
		/// <param name="patientId">Dorvolor PatientID</param>
		/// <returns></returns>
		[OperationContract]
		string GetEmail(int patientId);

		/// <summary>
		/// Returns a list of email addresses as a string.
		/// </summary>
		/// <param name="patientId">Dorvolor PatientID</param>
		/// <returns></returns>
		[OperationContract]
		string GetEmailAddresses(int patientId);

		/// <summary>
		/// Gets the addresses for an entire patient family.
		/// </summary>
		/// <param name="familyId"></param>
		/// <returns></returns>
		[OperationContract]
		List<Address> GetFamilyAddresses(int familyId);

		/// <summary>
		/// Gets the entire family of the patient.
		/// </summary>
		/// <param name="patientId"></param>
		/// <param name="familyId"></param>
		/// <returns></returns>
		[OperationContract]
		List<IFamilyMember> GetFamilyMembers(int patientId, int familyId);

		/// <summary>
		/// Gets the responsible party for a family.
		/// </summary>
		/// <param name="familyId"></param>
		/// <returns></returns>
		[OperationContract]
		List<ResponsiblePartyMemberDetail> GetFamilyResponsibleParties(int familyId);

		/// <summary>
		/// Returns an integration patient by id.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		IntegrationPatient GetIntegrationPatient(int patientId);

		/// <summary>
		/// Used for integrator to retrieve data.
		/// </summary>
		/// <param name="filter"></param>
		/// <returns></returns>
		[OperationContract]
		string GetIntegratorPatientInfo(PatientFilter filter);

		/// <summary>
		/// Loads the patient's milestone items.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		Milestones GetMilestones(int patientId);

		/// <summary>
		/// Gets the next dental appointment in XML format.
		/// </summary>
		/// <param name="paId"></param>
		/// <returns></returns>
		[OperationContract]
		string GetNextDental(int paId);

		/// <summary>
		/// Returns an orchestrate patient by id.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		[Obsolete("This method and the OrchestratePatient object are obsolete.  Replaced by GetIntegrationPatient.  Remove After 10/01/13")]
		OrchestratePatient GetOrchestratePatient(int patientId);

		/// <summary>
		/// Gets the address for a patient.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		Address GetPatientAddress(int patientId);

		/// <summary>
		/// Gets a count of active patients.
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		int GetPatientCount();

		/// <summary>
		/// Gets a patients family.
		/// </summary>
		/// <param name="patientId"></param>
		/// <param name="includeOrignalPatient">Determines whether original patient should be included</param>
		/// <returns></returns>
		[OperationContract]
		PatientFamily GetPatientFamily(int patientId, bool includeOrignalPatient);

		/// <summary>
		/// Gets the patient folder data.
		/// </summary>
		/// <param name="patientId"></param>
		/// <param name="patientFolderDataType"></param>
		/// <returns></returns>
		[OperationContract]
		PatientFolderData GetPatientFolderData(int patientId, int patientFolderDataType);

		/// <summary>
		/// Returns a patients header information.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		Patient GetPatientHeader(int patientId);

		/// <summary>
		/// Retrieves PatientInfo object.
		/// </summary>
		/// <param name="patientId">patientId</param>
		/// <returns></returns>
		[OperationContract]
		PatientInfo GetPatientInfo(int patientId);

		/// <summary>
		/// Returns patient information for Dentrix Integration.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		[Obsolete("Replaced by GetPatientInfoForPosting_ex")]
		string GetPatientInfoForPosting(int patientId);

		/// <summary>
		/// Gets the patients info for posting.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		PatientPostPaymentInfo GetPatientInfoForPosting_Ex(int patientId);

		/// <summary>
		/// Gets the patient milestone items.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		PatientMilestones GetPatientMilestones(int patientId);

		/// <summary>
		/// Gets the patient's relationships to other non-reponsible party patients.
		/// </summary>
		/// <param name="responsiblePartyId"></param>
		/// <returns></returns>
		[OperationContract]
		string GetPatientRelationships(int responsiblePartyId);

		/// <summary>
		/// Gets the Patient's current phase.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		int GetPatientsCurrentPhase(int patientId);

		/// <summary>
		/// Retrieves the patients primary code.
		/// </summary>
		/// <param name="patientId">patientId</param>
		/// <returns>Primary Code</returns>
		[OperationContract]
		string GetPrimaryCode(int patientId);

		/// <summary>
		/// Gets the patients professionals.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		List<ProfessionalSmall> GetProfessionals(int patientId);

		/// <summary>
		/// Gets the referrers for a patient.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		List<Referrer> GetReferrers(int patientId);

		/// <summary>
		/// Gets links between patients and responsible parties.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		List<Dorvolor.DataTypes.DataModel.Patient2ResponsibleParty> GetResponsiblePartyLinks(int patientId);

		/// <summary>
		/// Gets a patients status history.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		string GetStatusHistory(int patientId);

		/// <summary>
		/// Returns a sure smile patient by id.
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		[OperationContract]
		[Obsolete("This method and the SureSmilePatient object are obsolete.  Replaced by GetIntegrationPatient.  Remove After 10/01/13")]
		SureSmilePatient GetSureSmilePatient(int patientId);

		/// <summary>
		/// Gets all user defined values for user def 1.
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		List<PatientUserDef1> GetUserDefinedList1();

		/// <summary>
		/// Adds list of Responsible Party member to Responsible Party of patientId
		/// </summary>
		/// <param name="patientId"></param>
		/// <param name="resparties"></param>
		[OperationContract]
		void NewRespartyMembers(int patientId, List<ResponsibleParty> resparties);

		/// <summary>
		/// Saves the patients address.
		/// </summary>
		/// <param name="patientId"></param>
		/// <param name="address"></param>
		[OperationContract]
		void SaveAddress(int patientId, Address address);

		/// <summary>
		/// Saves the patients email address.
		/// </summary>
		/// <param name="patientId"></param>
		/// <param name="emailAddress"></param>
		[OperationContract]
		void SaveEmail(int patientId, string emailAddress);

		/// <summary>
		/// Saves a patients family.
		/// </summary>
		/// <param name="family"></param>
		[OperationContract]
		void SaveFamily(PatientFamily family);

		/// <summary>
		/// Saves a patient milestone items.
		/// </summary>
		/// <param name="milestones"></param>
		[OperationContract]
		void SaveMilestones(Milestones milestones);

		/// <summary>
		///  Update patient 
		/// </summary>
		/// <param name="patientInfo"></param>
		/// <returns></returns>
		[OperationContract]
		int SavePatientInfo(PatientInfo patientInfo);

		/// <summary>
		/// Changes the patients status.
		/// </summary>
		/// <param name="patientId"></param>
		/// <param name="statusId"></param>
		[OperationContract]
		void SaveStatus(int patientId, int statusId);

		/// <summary>
		/// Sets the patient's password.
		/// </summary>
		/// <param name="patientId">patientId</param>
		/// <param name="password">Password</param>
		[OperationContract]
		void SetPassword(int patientId, string password);

		/// <summary>
		/// Sets the patients orthobanc information.
		/// </summary>
		/// <param name="patientId"></param>
		/// <param name="orthoBancReferenceNumber"></param>
		/// <param name="orthoBancCredentialId"></param>
		[OperationContract]
		void SetPatientOrthoBancInformation(int patientId, string orthoBancReferenceNumber, int orthoBancCredentialId);

		/// <summary>
		/// Updates the patient milestones.
		/// </summary>
		/// <param name="milestones"></param>
		[OperationContract]
		void UpdatePatientMilestones(PatientMilestones milestones);
	}
}
