using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Alert = Dorvolor.DataTypes.Alert;

namespace Dorvolor.Server.PresentationLayer
{
  /// <summary>
  /// Represents the signature of the <see cref="PatientFolder" /> class.
  /// </summary>
  [ServiceContract]
  [ServiceKnownType(typeof(FamilyMember))]
  [ServiceKnownType(typeof(PatientMember))]
  [ServiceKnownType(typeof(ResponsiblePartyMember))]
  public interface IPatientFolder : IBasePresentationLayerContract, IBaseServiceContract
  {
    #region Service Calls

    /// <summary>Gets all the data necessary to build a PatientFolder XML object</summary>
    /// <param name="patientId">the patient to get data for</param>
    /// <param name="patientFolderDataType">1 = normal, 2 = search layout</param>
    /// <returns>Xml representation of a patient folder data class</returns>
    [OperationContract]
    PatientFolderData GetPatientFolderData(Int32 patientId, Int32 patientFolderDataType);

    /// <summary>Gets all the data necessary to build a PatientFolder XML object</summary>
    /// <param name="patientId">the patient to get data for</param>
    /// <param name="patientFolderDataType">1 = normal, 2 = search layout</param>
    /// <returns>Xml representation of a patient folder data class</returns>
    [OperationContract]
    Tuple<string, PatientFolderData> GetPatientFolderDataWithServerName(Int32 patientId, Int32 patientFolderDataType);

    /// <summary>Saves a set of patient milestones (original + removal records)</summary>
    /// <param name="milestones">The milestones to save</param>
    [OperationContract]
    void SaveMilestones(Milestones milestones);

    /// <summary>Saves the list of appliances into the patient appliance table</summary>
    /// <param name="appliances">The appliance list</param>
    [OperationContract]
    void SavePatientAppliances(int patientId, List<PatientAppliance> appliances);

    /// <summary>Gets the list of appliances for the patient</summary>
    /// <param name="patientId">The patient to get the appliances for</param>
    /// <returns>The appliance list</returns>
    [OperationContract]
    List<PatientAppliance> GetPatientAppliances(int patientId);

    /// <summary>Gets the close appointments for all members of the patient's family</summary>
    /// <param name="patientId">The patient in question</param>
    /// <returns>A string of english sentences that describe upcoming appts</returns>
    [OperationContract]
    [Obsolete("This call is no longer used")]
    string GetFamilyAppointments(int patientId);

    /// <summary>Saves alerts to the database</summary>
    /// <param name="patientId">the patient primary key</param>
    /// <param name="alerts">the list of alerts to save</param>
    [OperationContract]
    void SaveAlerts(Int32 patientId, List<Alert> alerts);

    /// <summary>Gets a list of all members of a given family</summary>
    /// <param name="patientId">the patient who's folder is open (so we can get the family)</param>
    /// <param name="familyId">the face value for clarity sake</param>
    /// <returns>a collection of FamilyMembers</returns>
    [OperationContract]
    List<Dorvolor.DataTypes.IFamilyMember> GetFamilyMembers(Int32 patientId, Int32 familyId);

    /// <summary>gets the family of the specified patient</summary>
    /// <param name="patientId">The patient to get the family for</param>
    /// <returns>A family</returns>
    [OperationContract]
    PatientFamily GetFamily(Int32 patientId);

    /// <summary>Saves the family's name change (FamilyChangedName event log record)</summary>
    /// <param name="family">The family to save</param>
    [OperationContract]
    void SaveFamily(PatientFamily family);

    /// <summary>used to notify any listeners who care that a patient folder was opened</summary>
    /// <param name="patientId">Used by the admin to find out who opened the patient folder</param>
    [OperationContract(IsOneWay = true)]
    void OpeningPatientFolder(Int32 patientId);

    /// <summary>Gets a collection of ResPartyMembers</summary>
    /// <param name="patientId">The patient to get the responsible parties for</param>
    /// <returns>the collection of responsible parties as an XML string</returns>
    [OperationContract]
    string GetResponsibleParties(Int32 patientId);

    /// <summary>Gets the data for a patient for the patient header</summary>
    /// <param name="patientId">The patient to get the data for</param>
    /// <returns>Patient object with info populated</returns>
    [OperationContract]
    Patient GetPatientHeader(Int32 patientId);

    /// <summary>Saves a new status change for a patient AND raises any necessary event log records</summary>
    /// <param name="patientId">the patient relationship</param>
    /// <param name="statusId">the status relationship</param>
    [OperationContract]
    void SaveStatus(Int32 patientId, Int32 statusId);

    #region Overview Information

    /// <summary>Gets the patient's information for the patient's overview grid</summary>
    /// <param name="patientId"> The patient to retrieve the overview information for.</param>
    /// <returns> The patient's overview information.</returns>
    [OperationContract]
    PatientInfo GetPatientInfo(int patientId);

    /// <summary>Saves the patients overview data</summary>
    /// <param name="patientInfo">Patient's updated information</param>
    [OperationContract]
    void SavePatientInfo(PatientInfo patientInfo, bool copyFindings);

    /// <summary>Gets notepad data in XML format for the Patient Notepad - see PatientFolderData for Schema</summary>
    /// <param name="patientId">The active patient</param>
    /// <param name="historyCategoryIds">The category ids we want</param>
    /// <param name="getAll">Used to override the passed in historyCategoryIds - we just ignore those and get everything</param>
    /// <returns>xml representation of the patient notepad</returns>
    [OperationContract]
    string GetPatientNotepad(Int32 patientId, List<Int32> historyCategoryIds, bool getAll);

    /// <summary>Gets the patients compressed XML contact data for the patient contact info screen [PatientContacts2 object]</summary>
    /// <param name="patientId">The patient to get the XML info for</param>
    /// <returns>Compressed patient contact data, uncompress into a PatientContacts2 object</returns>
    [OperationContract]
    string GetPatientContactInfo(Int32 patientId);

    /// <summary>Gets a list of correspondences for the specified patient</summary>
    /// <param name="patientId">The patient to get the letters for</param>
    /// <returns>A collection of history category 1 numbers</returns>
    [OperationContract]
    string GetPatientCorrespondenceHistory(Int32 patientId, List<Int32> hcIds, Boolean getAll, Boolean excludeInactive = false);

    #endregion

    /// <summary>Gets a collection of alerts for the patient screen</summary>
    /// <param name="patientId">the patient to get alerts for</param>
    /// <param name="alertType">the type of alerts to get</param>
    [OperationContract]
    List<Alert> GetAlerts(Int32 patientId, AlertType alertType);

    /// <summary>Retrieves a list of all statuses </summary>
    /// <returns>A list of Status</returns>
    [OperationContract]
    List<Dorvolor.DataTypes.Status> GetStatuses();

    /// <summary>Retrieves a Patient address</summary>
    /// <param name="patientId">The patient to get the address for</param>
    /// <returns>An address</returns>
    [OperationContract]
    Address GetPatientAddress(Int32 patientId);

    /// <summary>
    /// Used to retrieve milestone info
    /// </summary>
    [OperationContract]
    Milestones GetMilestones(Int32 patientId);

    /// <summary>Saves an address for the patient</summary>
    /// <param name="patientId">The patient to save the address for</param>
    /// <param name="address">The address to save</param>
    [OperationContract(IsOneWay = true)]
    void SaveAddress(Int32 patientId, Address address);

    /// <summary>
    /// Gets a referrer for the patient folder / search results grid. 
    /// This was separated out because of the additional table required to lookup the professional's referred by type. ie. parent, increasedncp etc...
    /// </summary>
    /// <param name="patientId">the patient we need the referrer records for</param>
    /// <returns>A collection of Referrer objects</returns>
    [OperationContract]
    List<Referrer> GetReferrers(Int32 patientId);

    /// <summary>
    /// Saves a contact detail for the given patient
    /// </summary>
    /// <param name="patientId">The patient to save data for</param>
    /// <param name="contactCategoryId">The category of contact</param>
    /// <param name="value">The actual value ie. the email or phone number</param>
    [OperationContract]
    void SaveContactDetail(Int32 patientId, Int32 contactCategoryId, String value);

    /// <summary>Gets a list of user defined fields for the given line</summary>
    /// <returns>A list of PatientUserDef1</returns>
    [OperationContract]
    List<PatientUserDef1> GetUserDefinedList1();

    #endregion
  }
}
