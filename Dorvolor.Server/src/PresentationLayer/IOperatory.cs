namespace Dorvolor.Server.PresentationLayer
{
  using System.Collections.Generic;
  using System.ServiceModel;
  using Dorvolor.DataTypes;
  using Dorvolor.DataTypes.DataClasses;
  using Dorvolor.DataTypes.Entities;
  using Dorvolor.DataTypes.Enumerations;
  using System;
  using System.Linq;

  /// <summary>
  /// OperatorServiceContract - Web Service Interface for appointments
  /// </summary>
  [ServiceContract]
  public interface IOperatory : IBasePresentationLayerContract, IBaseServiceContract
  {
    /// <summary>Changes the chair number for an appointment</summary>
    /// <param name="appointmentId">The appt to change</param>
    /// <param name="chairNumber">The chair number to change to</param>
    [OperationContract]
    void ChangeLightBarChair(int appointmentId, int chairNumber, Guid controlId);

    /// <summary>Changes the Orthodontist for a given appointment</summary>
    /// <param name="appointmentId">The appt to change the Orthodontist for</param>
    /// <param name="orthodontistId">The new orthodontist to change to</param>
    [OperationContract]
    void ChangeOrthodontist(int appointmentId, int orthodontistId, Guid controlId);

    /// <summary>Gets a list of all operatory views for the operatory manager</summary>
    /// <returns>List of OperatoryViews</returns>
    [OperationContract]
    List<OperatoryView> GetActiveOperatoryViews();

    /// <summary>Get a list of alerts to display in the on deck board</summary>
    /// <param name="patientId">The patient in question</param>
    /// <returns>Collection of alert texts</returns>
    [OperationContract]
    List<Alert> GetOnDeckAlerts(int patientId);

    /// <summary>Gets the on deck board data by fingerprint</summary>
    /// <param name="biometricData">the fingerprint bytes</param>
    /// <returns>Xml representation a collection of patients</returns>
    [OperationContract]
    String GetOnDeckDataByFingerprint(byte[] biometricData);

    /// <summary>Gets the on deck board data by patient name search from the existing web service</summary>
    /// <param name="searchData">The search data to search by</param>
    /// <param name="officeId">The office we are checking in for</param>
    /// <returns>Xml representation a collection of patients</returns>
    [OperationContract]
    string GetOnDeckDataByPatientNameSearch(string searchData, int officeId);

    /// <summary>Gets the on deck board data by the camera (card swipe)</summary>
    /// <param name="parsedTrackData"></param>
    /// <returns>Xml representation a collection of patients</returns>
    [OperationContract]
    String GetOnDeckDataByRewardCard(String parsedTrackData);

    /// <summary>
    /// service call to gather operatory data to populate the OperatoryManager Header
    /// </summary>
    /// <returns>Xml with column titles and status description</returns>
    [OperationContract]
    String GetOperatoryColumnTitles();

    /// <summary>
    /// service call to gather operatory data to populate the OperatoryManager
    /// </summary>
    /// <param name="officeId">limits data to office</param>
    /// <param name="orthodontistId">limits data to orthodontist</param>
    /// <param name="assistantId">limits data to assistant</param>
    /// <param name="arrivalTargetTime">limits data to a target arrival time</param>
    /// <param name="resultsToRetrieve">Determines what to filter by</param>
    /// <returns>Tuple with the flag for the section type and the collection of patients</returns>
    [OperationContract]
    Tuple<List<OperatoryPatient>, OperatorySectionType> GetOperatoryData(int officeId,
                                                                         int orthodontistId,
                                                                         int assistantId,
                                                                         DateTime arrivalTargetTime,
                                                                         OperatorySectionType resultsToRetrieve);

    /// <summary>Gets a single operatory patient for the operatory manager.</summary>
    /// <param name="appointmentId">The appt we need data for</param>
    /// <returns>A single OperatoryPatient</returns>
    [OperationContract]
    OperatoryPatient GetOperatoryPatient(int appointmentId);

    /// <summary>Used to set the operatory action for a specific appointment</summary>
    /// <param name="appointmentId">The appointment to modify</param>
    /// <param name="patientId">The patient to modify</param>
    /// <param name="lightBarAction">The action to set</param>
    /// <param name="drQueueNumber">The doctor queue number to assign (Optional - 0 to null)</param>
    [OperationContract(IsOneWay = true)]
    void SetLightBarAction(int appointmentId, int patientId, LightBarAction lightBarAction, int drQueueNumber, Guid controlId);

    /// <summary>Used to set the operatory action for a specific appointment</summary>
    /// <param name="appointmentId">The appointment to modify</param>
    /// <param name="patientId">The patient to modify</param>
    /// <param name="operatoryAction">The action to set</param>
    [OperationContract(IsOneWay = true)]
    void SetOperatoryAction(int appointmentId, int patientId, OperatoryAction operatoryAction, Guid controlId);

    /// <summary>Used to set the operatory action for a specific appointment</summary>
    /// <param name="appointmentId">The appointment to modify</param>
    /// <param name="patientId">The patient to modify</param>
    /// <param name="operatoryAction">The action to set</param>
    [OperationContract]
    String SetOperatoryActionDebug(int appointmentId, int patientId, OperatoryAction operatoryAction, Guid controlId);

    /// <summary>Sets the chair number, assistantId, and orthodontistId for the appointment</summary>
    /// <param name="appointmentId">The appointment to modify</param>
    /// <param name="chairNumber">The chair number to set (1 to 28 / null)</param>
    /// <param name="assistantId">Dentist or ortho assistant id</param>
    /// <param name="orthodontistId">the ortho id</param>
    [OperationContract]
    void SetSeatingDetails(int appointmentId, int patientId, int? chairNumber, int? assistantId, int orthodontistId, Guid controlId);
  }
}
