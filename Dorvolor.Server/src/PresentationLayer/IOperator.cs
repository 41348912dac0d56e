namespace Dorvolor.Server.PresentationLayer
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.ServiceModel;
  using Dorvolor.DataTypes;
  using Dorvolor.DataTypes.DataClasses;
  using Dorvolor.DataTypes.DataModel;
  using Dorvolor.DataTypes.Enumerations;

  /// <summary>
  /// OperatorServiceContract - Web Service Interface for operators
  /// </summary>
  [ServiceContract]
  public interface IOperator : IBasePresentationLayerContract, IBaseServiceContract
  {
    /// <summary>Gets a list of all the operators in the database</summary>
    /// <returns>XML containing the OperatorsXml table</returns>
    [OperationContract]
    String GetOperatorsXml();

    /// <summary>
    /// An operator can use this function to clock in
    /// </summary>
    /// <param name="message">The todays accomplishments</param>
    /// <param name="categoryId">The category of the timeclock entry</param>
    /// <returns>bool of success</returns>
    [Obsolete("Replaced by ClockIn_Ex on 2/19/2015")]
    [OperationContract]
    Boolean ClockIn(String message, int categoryId);

    /// <summary>
    /// An operator can use this function to clock in
    /// </summary>
    /// <param name="message">The todays accomplishments</param>
    /// <param name="categoryId">The category of the timeclock entry</param>
    /// <param name="ignoreFutureEntries">Ignore if the previous timeclock is in the future (out on vacation)</param>
    /// <returns>bool of success</returns>
    [OperationContract]
    Boolean ClockIn_Ex(String message, int categoryId, Boolean ignoreFutureEntries = false);

    /// <summary>
    /// An operator can use this function to clock out
    /// </summary>
    /// <param name="ignoreVacation">Ignore the warning when clocking out for a day with approved vacation</param>
    [OperationContract]
    Boolean ClockOut_Ex(String message, Boolean ignoreVacation = false);

    /// <summary>
    /// Kept as an operation because removing an OperationContract breaks any client still bound to
    /// it. New callers should use ClockOut_Ex, which adds the ignoreVacation flag. WCF contracts
    /// cannot overload an operation name without an explicit Name, so the replacement carries the
    /// _Ex suffix instead of sharing the name ClockOut.
    /// </summary>
    [Obsolete("Replaced by ClockOut_Ex on 2/19/2015")]
    [OperationContract]
    Boolean ClockOut(String message);

    /// <summary>Used by a non-admin that wants to check their clock status. (whether the operator is clocked in or out)</summary>
    /// <param name="ignoreFutureEntries">Ignore if the previous timeclock is in the future (out on vacation)</param>
    /// <returns>A TimeclockEntry</returns>
    [OperationContract]
    TimeclockEntry GetOperatorClockStatus_Ex(Boolean ignoreFutureEntries = false);

    /// <summary>
    /// Used by a non-admin that wants to check their clock status. (whether the operator is clocked in or out)
    /// </summary>
    /// <returns>TimeclockEntry, the operators current clock record</returns>
    [OperationContract]
    [Obsolete("Replaced by GetOperatorClockStatus_Ex on 2/19/2015")]
    TimeclockEntry GetOperatorClockStatus();

    /// <summary>
    /// used to get a list of operators for display in the timesheet control
    /// </summary>
    /// <returns>a List of TimeclockEntry data</returns>
    [OperationContract]
    List<TimeclockEntry> GetClockStatus();

    /// <summary>
    /// Retrieves the timesheet for the specified operator for the given week
    /// </summary>
    /// <param name="operatorId">the operator requesting the info</param>
    /// <param name="weekStartDate">the Monday that the week begins on</param>
    /// <returns>TimeSheet</returns>
    [OperationContract]
    TimeSheet GetTimeSheet(int operatorId, DateTime weekStartDate);

    /// <summary>returns a list of TimeCategories</summary>
    /// <returns>List containing time categories from the timecategory table</returns>
    [OperationContract]
    List<TimeCategory> GetTimeCategories();

    /// <summary>Saves the collection of given time categories</summary>
    /// <param name="timeCategories">The collection of time categories</param>
    [OperationContract]
    void SaveTimeCategories(List<TimeCategory> timeCategories);

    /// <summary>Saves the given timesheet and all related items</summary>
    /// <param name="timeSheet">The timesheet to save</param>
    [OperationContract]
    void SaveTimeSheet(TimeSheet timeSheet);

    /// <summary>Gets an Xml representation of all employees who's start date is in the future</summary>
    /// <returns>Xml representation of future employees</returns>
    [OperationContract]
    string GetOperatorsStartDate();

    /// <summary>Gets an Xml representation of all employees that have a birthday this month</summary>
    /// <returns>Xml representation of all employees with a birthday this month</returns>
    [OperationContract]
    string GetOperatorsBirthday();

    /// <summary>Gets xml data for an individual operator</summary>
    /// <param name="operatorId">The operator to get data</param>
    /// <returns>XML data</returns>
    [OperationContract]
    string GetOperatorById(int operatorId);

    /// <summary>Saves a subset of operator info from the HR Manager</summary>
    /// <param name="firstName">Operator Demographic</param>
    /// <param name="middleInitial">Operator Demographic</param>
    /// <param name="lastName">Operator Demographic</param>
    /// <param name="addr1">Operator Demographic</param>
    /// <param name="city">Operator Demographic</param>
    /// <param name="state">Operator Demographic</param>
    /// <param name="zip">Operator Demographic</param>
    /// <param name="homePhone">Operator Demographic</param>
    /// <param name="cellPhone">Operator Demographic</param>
    /// <param name="email">Operator Demographic</param>
    /// <param name="birthDate">Operator Demographic</param>
    /// <param name="gender">Operator Demographic</param>
    /// <param name="ssn">Operator Demographic</param>
    /// <param name="operatorId">Operator Demographic</param>
    [OperationContract]
    void SaveOperator(string firstName, string middleInitial, string lastName, string addr1, string city, string state, string zip, string homePhone, string cellPhone, string email, System.DateTime birthDate, string gender, string ssn, Int64 operatorId);

    /// <summary>returns Xml containing a list of operators given filter criteria</summary>
    /// <param name="includeInactive">whether or not to include inactive operators</param>
    /// <param name="order">demo for order by last name, first name, startDate</param>
    /// <returns>XML data</returns>
    [OperationContract]
    string GetHrManagerOperators(Boolean includeInactive, string order);

    /// <summary>Gets Xml representation of an operators compensation data</summary>
    /// <param name="operatorId">the active operator</param>
    /// <returns>Xml representation of all operators compensation data</returns>
    [OperationContract]
    string GetOperatorCompensation(int operatorId);

    /// <summary>Gets Xml representation of an operators compensation data for past salary increases</summary>
    /// <param name="operatorId">the active operator</param>
    /// <returns>Xml representation of all operators compensation data</returns>
    [OperationContract]
    string GetCompensationHistory(int operatorId);

    /// <summary>Saves operator Compensation data</summary>
    /// <param name="salary">Compensation information</param>
    /// <param name="payRate">Compensation information</param>
    /// <param name="payType">Compensation information</param>
    /// <param name="lastRaiseDate">Compensation information</param>
    /// <param name="p">Compensation information</param>
    /// <param name="bonus">Compensation information</param>
    [OperationContract]
    void SaveOperatorCompensation(decimal salary, decimal payRate, string payType, DateTime lastRaiseDate, int p, decimal bonus);

    /// <summary>Saves a row in the compensation history table</summary>
    /// <param name="salary">Compensation data</param>
    /// <param name="payRate">Compensation data</param>
    /// <param name="payType">Compensation data</param>
    /// <param name="lastRaiseDate">Compensation data</param>
    /// <param name="operatorId">Compensation data</param>
    /// <param name="bonus">Compensation data</param>
    /// <param name="adminId">Compensation data</param>
    [OperationContract]
    void SaveCompensationHistory(decimal salary, decimal payRate, string payType, DateTime lastRaiseDate, int operatorId, decimal bonus, int adminId);

    /// <summary>Saves operator emergency contact data for an individual operator</summary>
    /// <param name="contact">Emergency Contact data</param>
    /// <param name="relationship">Emergency Contact data</param>
    /// <param name="phone">Emergency Contact data</param>
    /// <param name="physician">Emergency Contact data</param>
    /// <param name="physicianPhone">Emergency Contact data</param>
    /// <param name="hospital">Emergency Contact data</param>
    /// <param name="operatorId">Emergency Contact data</param>
    [OperationContract]
    void SaveOperatorEmergency(string contact, string relationship, string phone, string physician, string physicianPhone, string hospital, int operatorId);

    /// <summary>Gets Xml representation of all checklist questions</summary>
    /// <param name="operatorId">the logged in operator</param>
    /// <returns>Xml representation of every possible checklist question and if that question has been answered</returns>
    [OperationContract]
    string GetChecklist(int operatorId);

    /// <summary>Gets Xml representation of all checklist questions (master view)</summary>
    /// <param name="operatorId">the logged in operator</param>
    /// <returns>Xml representation of every possible checklist question and if that question has been answered</returns>
    [OperationContract]
    string GetMasterChecklist(int operatorId);

    /// <summary>saves a checklist name to the database</summary>
    /// <param name="name">name of the checklist</param>
    /// <param name="active">active flag</param>
    /// <param name="checklistNameId">id of the checklist (-1 for new)</param>
    /// <returns>the checklistNameId</returns>
    [OperationContract]
    int SaveChecklistName(string name, int active, int checklistNameId);

    /// <summary>deletes a checklist name from the database. All questions associated with the checklist name are deleted, and any operator checklist answers associated with those questions</summary>
    /// <param name="checklistNameId">The name to delete</param>
    [OperationContract]
    void DeleteChecklistName(int checklistNameId);

    /// <summary>Saves a checklist question</summary>
    /// <param name="question">name of the question</param>
    /// <param name="active">question active?</param>
    /// <param name="checklistNameId">the id of the checklist</param>
    /// <param name="checklistQuestionId">id of the question</param>
    /// <returns>checklist question's id</returns>
    [OperationContract]
    int SaveChecklistQuestion(string question, int active, int checklistNameId, int checklistQuestionId);

    /// <summary>deletes the checklist question (and all checklist answers)</summary>
    /// <param name="checklistQuestionId">the question to delete</param>
    [OperationContract]
    void DeleteChecklistQuestion(int checklistQuestionId);

    /// <summary>saves an operator checklist answer</summary>
    /// <param name="answer">the answer to save (and checklist question)</param>
    /// <param name="checklistQuestionId">the question answered</param>
    /// <param name="operatorId">the operator answering</param>
    /// <returns>the id of the answer</returns>
    [OperationContract]
    int SaveChecklistAnswer(int answer, int checklistQuestionId, int operatorId);

    /// <summary>Saves an operators photo</summary>
    /// <param name="operatorId">Who to save the photo for</param>
    /// <param name="imageBytes">The image</param>
    [OperationContract]
    void SetOperatorPhoto(int operatorId, byte[] imageBytes);

    /// <summary>Gets the XML representation of operator family info</summary>
    /// <param name="operatorId">The operator the family data is for</param>
    /// <returns>Gets the XML representation of operator family info</returns>
    [OperationContract]
    string GetOperatorFamily(int operatorId);

    /// <summary>Saves the family info for an individual operator</summary>
    [OperationContract]
    void SaveOperatorFamily(string spouse, string spousePhone, string dependent1, string dependent2, string dependent3, string dependent4, string dependent5, int operatorId);

    /// <summary>Gets the XML representation of the operator office info</summary>
    /// <param name="operatorId">the operator the info is for</param>
    /// <returns>Gets the XML representation of the operator's office info</returns>
    [OperationContract]
    string GetOperatorOfficeInfo(int operatorId);

    /// <summary>Saves the office info for an operator</summary>
    /// <param name="number">office info</param>
    /// <param name="abbr">office info</param>
    /// <param name="inactive">office info</param>
    /// <param name="startDate">office info</param>
    /// <param name="endDate">office info</param>
    /// <param name="title">office info</param>
    /// <param name="operatorId">who to save the info for</param>
    [OperationContract]
    void SaveOperatorOfficeInfo(string number, string abbr, int inactive, DateTime startDate, DateTime endDate, string title, Int32 operatorId);

    /// <summary>Method to retrieve all possible checklist names</summary>
    /// <param name="onlyActive">if only actives should be retrieved</param>
    /// <returns>XML representation of all checklist names</returns>
    [OperationContract]
    String GetChecklistNames(Boolean onlyActive);

    /// <summary>
    /// Sends an instant message from the server to the clients of the given customer and database
    /// </summary>
    /// <param name="message">The message to send</param>
    /// <param name="customerIdentifier">The customer's identifier</param>
    /// <param name="customerId">The customer's id</param>
    /// <param name="databaseIdentifier">The database's identifier</param>
    [OperationContract]
    void SendClientMessageFromServer(InstantMessage message, Guid customerIdentifier, int customerId, Guid databaseIdentifier);


    /// <summary>
    /// Ends the given session
    /// </summary>
    /// <param name="sessionIdentifier">The session to end</param>
    /// <param name="customerIdentifier">The customer's identifier</param>
    /// <param name="customerId">The customer's id</param>
    /// <param name="databaseIdentifier">The database's identifier</param>
    [OperationContract]
    void EndSession(Guid sessionIdentifier, Guid customerIdentifier, int customerId, Guid databaseIdentifier);


    /// <summary>
    /// Retrieves the number of months that an operator has been working
    /// </summary>
    /// <param name="startDate"> the operator's starting date</param>
    [OperationContract]
    int GetOperatorNumberMonthsWorked(int operatorId, DateTime startDate);

    /// <summary>
    /// Method to change operator password (with event log change record)
    /// </summary>
    [OperationContract]
    bool ChangePassword(int operatorId, string password, EventLog changeEvent);


    /// <summary>
    /// Get the operator Starting info for vacation start point
    /// </summary>
    /// <param name="operatorId">The operator to Update</param>
    /// <param name="vacationTypeId">The Operator's Vacation TypeId</param>
    /// <returns>Xml containing the vacation StartBalance,PreviousAdminID and Last Update DateTime</returns>
    [OperationContract]
    String GetOperatorStartingPointInfo(int operatorId, int vacationTypeId);

    /// <summary>
    /// Method to set operator fingerprint data
    /// </summary>
    /// <param name="operatorId">the operator to save the fingerprint for</param>
    /// <param name="biometricData">the biometric data</param>
    [OperationContract]
    void SetOperatorFingerprint(int operatorId, byte[] biometricData);

    /// <summary>
    /// Method to clear operator fingerprint data
    /// </summary>
    /// <param name="operatorId">the operator to clear the fingerprint for</param>
    [OperationContract]
    void ClearOperatorFingerprint(int operatorId);

    /// <summary>
    /// Save the operator Starting info for vacation start point
    /// </summary>
    /// <param name="operatorId">The operator to Update</param>
    /// <param name="vacationTypeId">The Operator's Vacation TypeId</param>
    /// <param name="startDate">the effective date for this starting point</param>
    /// <param name="startBalance">The StartBalance Hours</param>
    /// <param name="prevAdminId">The previous Admin id</param>
    /// <param name="prevAdminDateTime">The Previous DatTime</param>
    /// <param name="adminId">The operator that performed the action</param>
    [OperationContract]
    void SaveOperatorStartingPoint(int operatorId, int vacationTypeId, DateTime startDate, Decimal startBalance, int prevAdminId, DateTime prevAdminDateTime, int adminId);

    /// <summary>Saves the operator vacation starting point</summary>
    /// <param name="startingPoint">The starting point to save</param>
    [OperationContract]
    void SaveVacationStartingPoint(HRVacationStartingPoint startingPoint);

    /// <summary>
    /// Method to return the vacation accrual info for the selected hroperatorvacationtype
    /// </summary>
    /// <param name="operatorId">The operator ID</param>
    /// <param name="VTID">The VTID to retrieve the VacationAccruals for</param>
    /// <returns>List of VacationAccrual</returns>
    [OperationContract]
    List<VacationAccrual> GetOperatorAccrualInfoByOperatorId(Int32 operatorId, Int32 VTID, Int32 adminId);

    /// <summary>
    /// Method to save the vacation accrual info for the selected hroperatorvacationtype
    /// </summary>
    /// <param name="operatorId">The operator ID</param>
    /// <param name="AccrualDetails">List containing the operator vacation accuals</param>
    /// <param name="vacationTypeId">The type of vacation being saved</param>
    /// <param name="adminId">Administrator performing the task</param>
    [OperationContract]
    void SaveVacationAccrualsByOpid(Int32 operatorId, Int32 vacationTypeId, Int32 adminId, List<VacationAccrual> AccrualDetails);

    /// <summary>Gets a vacation summary for an operator</summary>
    /// <param name="operatorId">The operator ID</param>
    /// <returns>A vacation summary object connected to the DataTable and Xml</returns>
    [OperationContract]
    VacationSummary GetVacationSummary(Int32 operatorId);

    /// <summary>Gets a vacation summary for an operator</summary>
    /// <param name="operatorId">The operator ID</param>
    /// <returns>A vacation summary object connected to the DataTable and Xml</returns>
    [OperationContract]
    VacationSummary GetVacationSummaryEntities(Int32 operatorId);

    /// <summary>Save the given HRVacationAccruals</summary>
    /// <param name="accruals">The accruals to save</param>
    [OperationContract]
    void SaveHRVacationAccruals(List<HRVacationAccrual> accruals);
  }
}
