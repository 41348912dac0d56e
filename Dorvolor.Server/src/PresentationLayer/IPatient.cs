namespace Dorvolor.Server.PresentationLayer
{
  using System;
  using System.Collections.Generic;
  using System.ServiceModel;
  using Dorvolor.DataTypes;
  using Dorvolor.DataTypes.DataClasses;
  using Dorvolor.DataTypes.DataModel;
  using Dorvolor.DataTypes.Enumerations;

  /// <summary>
  /// PatientServiceContract - Web Service Interface for Patients
  /// </summary>
  [ServiceContract]
  public interface IPatient : IBasePresentationLayerContract, IBaseServiceContract
  {
    /// <summary>
    /// Determines if there is a duplicate patient matching the supplied information
    /// </summary>
    /// <param name="patientInfo">The patient information to check</param>
    /// <returns>A valid id if the patient is a duplicate.  Null (0) if the patient is not a duplicate</returns>
    [OperationContract]
    int CheckForDuplicatePatientInformation(PatientInfo patientInfo);

    /// <summary>Clears a patients fingerpint</summary>
    /// <param name="patientId">The patient id</param>
    [OperationContract]
    void ClearPatientFingerprint(Int32 patientId);

    /// <summary>creates a new patient in the database</summary>
    /// <param name="patientToSave">Basic Patient Info</param>
    /// <param name="resparties">All of the resparty info</param>
    /// <returns>a patient object with only a subset of data (but enough to save or whatever)</returns>
    [OperationContract]
    Patient CreateNewPatient(PatientInfo patientToSave, List<ResponsibleParty> resparties);

    /// <summary>Gets a semicolon delimited string of all contact information about a patient</summary>
    /// <param name="primaryCode">The patient identifier</param>
    /// <returns>semicolon delimited string</returns>
    [OperationContract]
    String GetAllEmailsForPatient(String primaryCode);

    /// <summary>Gets all addresses that belong to a specified family</summary>
    /// <param name="familyId">the family's unique id</param>
    /// <returns>all addresses that belong to a specified family</returns>
    [OperationContract]
    List<Address> GetFamilyAddresses(int familyId);

    /// <summary>Gets all contact details that belong to a specified family</summary>
    /// <param name="familyId">the family's unique id</param>
    /// <returns>all contact details that belong to a specified family</returns>
    [OperationContract]
    List<Dorvolor.DataTypes.DataModel.ContactDetail> GetFamilyContactDetails(int familyId);

    /// <summary>Gets all resptry members that belong to a specified family</summary>
    /// <param name="familyId">the family's unique id</param>
    /// <returns>all resptry members that belong to a specified family</returns>
    [OperationContract]
    List<ResponsiblePartyMemberDetail> GetFamilyResponsibleParties(int familyId);

    /// <summary>
    /// Get Integration Patient list
    /// </summary>
    /// <param name="patientId"></param>
    /// <returns>IntegrationPatient</returns>
    [OperationContract]
    IntegrationPatient GetIntegrationPatient(Int32 patientId);

    /// <summary>Gets information about the given patient for the third party api</summary>
    /// <param name="filter">The filter selecting the patient to get info for</param>
    /// <returns>Byte array of the orthobanc patient</returns>
    [OperationContract]
    byte[] GetIntegratorPatientInfo(PatientFilter filter);

    /// <summary>
    /// Used to retrieve patient info for OrchestrateRX
    /// </summary>
    /// <param name="patientId"></param>
    /// <returns>OrchestratePatient</returns>
    [OperationContract]
    [System.Obsolete("This method and the OrchestratePatient object are obsolete.  Replaced by GetIntegrationPatient.  Remove After 10/01/13")]
    OrchestratePatient GetOrchestratePatient(Int32 patientId);

    /// <summary>Gets the total count of patients in the database</summary>
    /// <returns>count</returns>
    [OperationContract]
    int GetPatientCount();

    /// <summary>
    /// Used to retrieve patient milestones
    /// </summary>
    [OperationContract]
    PatientMilestones GetPatientMilestones(Int32 patientId);

    /// <summary>Gets the patients current phase of treatment</summary>
    /// <param name="patientId">The patient to check</param>
    /// <returns>PKey of the professionalref</returns>
    [OperationContract]
    int GetPatientsCurrentPhase(int patientId);

    /// <summary>
    /// Gets the specified patient primary code
    /// </summary>
    /// <param name="patientId">The patient id</param>
    /// <returns>the primary code</returns>
    [OperationContract]
    String GetPrimaryCode(int patientId);

    /// <summary>Gets a collection of Patient2ResponsiblarParty objects</summary>
    /// <param name="patientId">The patient</param>
    /// <returns>Collection of Patient2ResponsibleParty</returns>
    [OperationContract]
    List<Patient2ResponsibleParty> GetResponsiblePartyLinks(int patientId);

    /// <summary>Gets the status history of the given patient</summary>
    /// <param name="patientId">The patient</param>
    /// <returns>The status history</returns>
    [OperationContract]
    string GetStatusHistory(int patientId);

    /// <summary>
    /// Used to retrieve patient info for SureSmile
    /// </summary>
    /// <param name="patientId"></param>
    /// <returns>SureSmilePatient</returns>
    [OperationContract]
    [System.Obsolete("This method and the SureSmilePatient object are obsolete.  Replaced by GetIntegrationPatient.  Remove After 10/01/13")]
    SureSmilePatient GetSureSmilePatient(Int32 patientId);

    /// <summary>Updates a patients resparty members</summary>
    /// <param name="patientId">Patient to update</param>
    /// <param name="resparties">List of responsible party relationships (with assoc member info)</param>
    [OperationContract]
    void NewRespartyMembers(int patientId, List<ResponsibleParty> resparties);

    /// <summary>Saves a patients email address</summary>
    /// <param name="patientId">The patient to save the address for</param>
    /// <param name="emailAddress">The email to save</param>
    [OperationContract]
    void SaveEmail(Int32 patientId, String emailAddress);

    /// <summary>Saves or updates the patient password</summary>
    /// <param name="patientId">The patient to save the password for</param>
    /// <param name="password">The password to save</param>
    [OperationContract]
    void SetPassword(int patientId, string password);

    /// <summary>Sets a patient fingpeprint for identification</summary>
    /// <param name="patientId">The patient id</param>
    /// <param name="biometricData">The data</param>
    [OperationContract]
    void SetPatientFingerprint(Int32 patientId, byte[] biometricData);

    /// <summary>Saves the orthobanc reference number to the patient and OrthoBanc's credential table to the pat 3rd party AppIDs</summary>
    /// <param name="patientId">The patientId to update</param>
    /// <param name="orthoBancReferenceNumber">The OrthoBanc case Id to save</param>
    /// <param name="orthoBancCredentialId">The OrthoBanc receiving office receiving id</param>
    [OperationContract]
    void SetPatientOrthoBancInformation(int patientId, String orthoBancReferenceNumber, int orthoBancCredentialId);

    /// <summary>
    /// Saves a patient milestone status to the database
    /// </summary>
    /// <param name="milestones"></param>
    [OperationContract]
    void UpdatePatientMilestones(PatientMilestones milestones);
  }
}
