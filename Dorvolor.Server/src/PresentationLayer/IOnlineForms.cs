namespace Dorvolor.Server.PresentationLayer
{
  using System;
  using System.ServiceModel;
  using System.Collections.Generic;
  using Dorvolor.DataTypes;
  using Dorvolor.DataTypes.DataModel;

  /// <summary>
  /// Interface definition for the online forms functionality
  /// </summary>
  [ServiceContract]
  public interface IOnlineForms : IBasePresentationLayerContract, IBaseServiceContract
  {
    /// <summary>
    /// Builds the list of available form options based on what's available for
    /// a given patient
    /// </summary>
    /// <returns>String with results</returns>
    [OperationContract]
    string GetAvailableForms();

    /// <summary>Gets a collection of OnlineFormNames</summary>
    /// <returns>Collection of OnlineForms Names</returns>
    [OperationContract]
    List<OnlineFormsName> GetOnlineFormsEntities();

    /// <summary>Saves the collection of OnlineFormNames</summary>
    /// <param name="onlineFormsNames">Collection of OnlineForms Names to be saved</param>
    [OperationContract]
    void SaveOnlineFormsEntities(List<OnlineFormsName> onlineFormsNames);

    /// <summary>Gets a collection of OnlineFormsAlertLists</summary>
    /// <returns>Collection of OnlineFormsAlertLists</returns>
    [OperationContract]
    List<OnlineFormsAlertList> GetOnlineFormsAlertListEntities();

    /// <summary>Saves the collection of OnlineFormsAlertLists</summary>
    /// <param name="onlineFormsAlertList">Collection of OnlineForms To be saved</param>
    [OperationContract]
    void SaveOnlineFormsAlertListEntities(List<OnlineFormsAlertList> onlineFormsAlertList);

    /// <summary>Get a list of all of the forms available for the specified patient</summary>
    /// <param name="patientId">the patient</param>
    /// <returns>String of all the possible forms for the patient</returns>
    [OperationContract]
    string GetAllForms(int patientId);

    /// <summary>Gets a list of updatable forms for a specific patient</summary>
    /// <param name="patientId">The patient to show updatable forms for</param>
    /// <returns>List of OFId/ODId pairs</returns>
    [OperationContract]
    string GetUpdatableForms(int patientId);

    /// <summary>Gets the URL of the online forms page for the Forms Wizard</summary>
    /// <returns>String URL</returns>
    [OperationContract]
    string GetOnlineFormsUrl();

    /// <summary>Determines if the form can be updated or not</summary>
    /// <param name="patientId">The patient</param>
    /// <param name="onId">the form</param>
    /// <returns>True if the form can be updated, false otherwise</returns>
    [OperationContract]
    bool CanUpdateForm(int patientId, int onId);

    /// <summary>Gets the form data ONLY for the specified form</summary>
    /// <param name="onId">Form to get the data for</param>
    /// <returns>XML representation of the filled out form</returns>
    [OperationContract]
    string GetFormData(int onId);

    /// <summary>Saves the sync key for a form.  Used to validate data for the web.</summary>
    /// <param name="onId">the form</param>
    /// <param name="syncKey">The key (usually GUID) to save</param>
    [OperationContract]
    void SetFormSyncKey(int onId, string syncKey);
 
    /// <summary>Returns a tuple containing a prepopulated form</summary>
    /// <param name="patientId">The patient the form is for</param>
    /// <param name="responsiblePartyId">The responsible party for the given patient</param>
    /// <param name="omid">The specific OMID to build</param>
    /// <returns>A tuple holding the onid (int) and the xml (string)</returns>
    [OperationContract]
    Tuple<int, string> GetPrepopulatedForm(int patientId, int responsiblePartyId, int omid);

    /// <summary>
    /// Takes the given XML that represents a filled out form, and commits the data
    /// </summary>
    /// <param name="xml">XML representation of the filled out form</param>
    /// <returns>List of the new OnId values</returns>
    [OperationContract]
    List<int> NewFilledOutForms(string xml);

    /// <summary>
    /// Takes the given XML that represents a filled out form, and commits the data
    /// </summary>
    /// <param name="patientId">The patient id the form is for</param>
    /// <param name="xml">XML representation of the filled out form</param>
    /// <returns>The new OnId</returns>
    [OperationContract]
    int NewFilledOutFormForPatient(int patientId, string xml);

    /// <summary>gets a collection of the online forms that were filled out within a specified date range (inclusive)</summary>
    /// <param name="startDate">The first day in the date range.  Time portion is set to 00:00:00</param>
    /// <param name="endDate">The last day in the date range.  Time portion is set to 23:59:59</param>
    /// <returns>XML representation of all the forms filled out between the dates (inclusive)</returns>
    [OperationContract]
    string GetOnlineForms(DateTime startDate, DateTime endDate);

    /// <summary>
    /// Marks an OnlineForm to be deleted. The OnlineForm is marked for deletion by setting the MdId to null and marking the appropriate 
    /// Patient2OnlineFormsDocument as Removed so that it can be removed by a call to REMOVE ONLINE FORMS DOCUMENTS.
    /// </summary>
    /// <param name="paId">patient2onlineformsdocuments id</param>
    /// <param name="odId">onlinedocuments id</param>
    [OperationContract]
    void DeleteOnlineFormsDocument(int paId, int odId);

    /// <summary>
    ///  Save or update the online forms document
    /// </summary>
    /// <param name="omId">Online forms table primary key</param>
    /// <param name="mdId">Merge document primary key</param>
    [OperationContract]
    void SetOnlineFormsDocument(int omId, int? mdId);

    /// <summary>
    /// Returns a string containing the true/false setting for automatic merging
    /// </summary>
    /// <returns>String containing the automatic merging settings</returns>
    [OperationContract]
    string GetOnlineFormsDocuments();

    /// <summary>
    /// Gets the Document and HealthHistory Alerts settings
    /// </summary>
    /// <returns>Tuple</returns>
    [OperationContract]
    Tuple<bool, int> GetDocumentAlertsAndHealthHistoryAlertsCycle();

    /// <summary>
    /// Sets the Document and HealthHistory Alerts settings
    /// </summary>
    /// <param name="documentAlerts">Whether to alert for documents in the ClaimDocs folder</param>
    /// <param name="healthHistoryAlertsCycle">Number of days until old HealthHistory alerts are purged</param>
    [OperationContract]
    void SetDocumentAlertsAndHealthHistoryAlertsCycle(bool documentAlerts, int healthHistoryAlertsCycle);

    /// <summary>
    /// Deletes all HealthHistory Alerts from the Alert table
    /// </summary>
    [OperationContract]
    void DeleteAllHealthHistoryAlerts();

    /// <summary>
    /// Deletes all OnlineFormsSignatureNeeded Alerts from the Alert table
    /// </summary>
    [OperationContract]
    void DeleteAllOnlineFormsSignatureAlerts();
  }
}
