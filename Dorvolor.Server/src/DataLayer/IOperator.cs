/*
 * Declares the WCF contract for operators. It covers the time clock and timesheets, per-operator
 * settings, operator records and photos, and HR data such as compensation, emergency contacts,
 * family, office info and checklists. It also covers session token checks, password changes, and
 * vacation starting points and accruals. Many reads return strings, while saves take long lists of
 * scalar arguments, so adding a field changes the operation's signature for every client. Most
 * calls name the operator by an int operatorId, but the time clock calls do not take one.
 */
namespace Dorvolor.Server.DataLayer
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.DataClasses;
    using Dorvolor.DataTypes.DataModel;
    using Dorvolor.DataTypes.Enumerations;

    [ServiceContract]
    public interface IOperator : IBaseDataLayerContract, IBaseServiceContract
    {
        /// <summary>
        /// Neither clock call names an operator, and each returns a TimeclockEntry;
        /// ignoreFutureEntries also appears on GetOperatorClockStatus.
        /// </summary>
        [OperationContract]
        TimeclockEntry ClockIn(string message, int categoryId, bool ignoreFutureEntries);

        [OperationContract]
        TimeclockEntry ClockOut(string message, bool ignoreVacation);
        
        [OperationContract]
        TimeclockEntry GetOperatorClockStatus(bool ignoreFutureEntries);

        [OperationContract]
        List<TimeclockEntry> GetClockStatus();

        [OperationContract]
        TimeSheet GetTimeSheet(int operatorId, DateTime weekStartDate);

        /// <summary>
        /// GetOperatorsXml
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetOperatorsXml(); 

        /// <summary>
        /// Saving a timesheet returns a TimeclockEntry rather than the saved TimeSheet.
        /// </summary>
        [OperationContract]
        TimeclockEntry SaveTimeSheet(TimeSheet timeSheet);

        [OperationContract]
        List<TimeCategory> GetTimeCategories();

        [OperationContract]
        void SaveTimeCategories(List<TimeCategory> timeCategories);
        
        [OperationContract]
        string GetOperatorFromName(string userName);
        
        [OperationContract]
        string GetOperatorById(int operatorId);

        [OperationContract]
        void SaveSettings(string settingsName, string settingsData);

        /// <summary>
        /// Settings are identified by a name string, and LoadSettings also takes a SettingsType.
        /// LoadMultipleSettings and AssignSettings map int keys to setting strings, and
        /// LoadMultipleSettings takes a list of operatorIds.
        /// </summary>
        [OperationContract]
        string LoadSettings(string settingsName, SettingsType typeToLoad);

        [OperationContract]
        Dictionary<int, string> LoadMultipleSettings(List<int> operatorIds, string settingsName);
        
        [OperationContract]
        void AssignSettings(Dictionary<int, string> settingsData, string settingsName);

        /// <summary>
        /// Photos move as raw byte arrays limited by the binding's message size quota;
        /// SetOperatorPhoto takes its bytes as thumbnail.
        /// </summary>
        [OperationContract]
        byte[] GetOperatorPhoto(int operatorId);

        [OperationContract]
        List<EditorOperator> GetOperatorsForEditor();

        /// <summary>
        /// CreateOperator returns an int, while UpdateOperator returns nothing; both take the same
        /// EditorOperator type.
        /// </summary>
        [OperationContract]
        int CreateOperator(EditorOperator edgeOperator);

        [OperationContract]
        void UpdateOperator(EditorOperator edgeOperator);

        [OperationContract]
        void SetOperatorPhoto(int operatorId, byte[] thumbnail);

        [OperationContract]
        string GetOperatorsStartDate();
        
        [OperationContract]
        string GetOperatorsBirthday();
        
        /// <summary>
        /// operatorId is a long here, while every other call in this contract takes an int
        /// operatorId. birthDate is a plain DateTime, so it cannot be left null.
        /// </summary>
        [OperationContract]
        void SaveOperator(string firstName, 
                          string middleInitial, 
                          string lastName, 
                          string addr1, 
                          string city, 
                          string state, 
                          string zip, 
                          string homePhone, 
                          string cellPhone, 
                          string email, 
                          DateTime birthDate, 
                          string gender, 
                          string ssn, 
                          long operatorId);

        [OperationContract]
        string GetHrManagerOperators(bool includeInactive, string order);

        [OperationContract]
        string GetOperatorCompensation(int operatorId);

        [OperationContract]
        string GetCompensationHistory(int operatorId);
        /// <summary>
        /// Compensation and its history share the same decimal money fields, and the history save
        /// adds adminId.
        /// </summary>
        [OperationContract]
        void SaveOperatorCompensation(decimal salary, decimal payRate, string payType, DateTime lastRaiseDate, int operatorId, decimal bonus);
        [OperationContract]
        void SaveCompensationHistory(decimal salary, decimal payRate, string payType, DateTime lastRaiseDate, int operatorId, decimal bonus, int adminId);
        [OperationContract]
        void SaveOperatorEmergency(string contact, string relationship, string phone, string physician, string physicianPhone, string hospital, int operatorId);
        [OperationContract]
        string GetChecklist(int operatorId);
        [OperationContract]
        string GetMasterChecklist(int operatorId);
        /// <summary>
        /// Checklist flags are passed as an int active rather than a bool, and the name and
        /// question saves each return an int.
        /// </summary>
        [OperationContract]
        int SaveChecklistName(string name, int active, int checklistNameId);
        [OperationContract]
        void DeleteChecklistName(int checklistNameId);
        [OperationContract]
        int SaveChecklistQuestion(string question, int active, int checklistNameId, int checklistQuestionId);
        [OperationContract]
        void DeleteChecklistQuestion(int checklistQuestionId);
        [OperationContract]
        int SaveChecklistAnswer(int answer, int checklistQuestionId, int operatorId);
        [OperationContract]
        string GetOperatorFamily(int operatorId);
        [OperationContract]
        void SaveOperatorFamily(string spouse, string spousePhone, string dependent1, string dependent2, string dependent3, string dependent4, string dependent5, int operatorId);
        [OperationContract]
        string GetOperatorOfficeInfo(int operatorId);
        [OperationContract]
        void SaveOperatorOfficeInfo(string number, string abbr, int inactive, DateTime startDate, DateTime endDate, string title, int operatorId);
        [OperationContract]
        string GetChecklistNames(bool onlyActive);
        /// <summary>
        /// Works on a list of session token Guids in one call and returns a list of Guids.
        /// </summary>
        [OperationContract]
        List<Guid> CheckForOrphanedTokens(List<Guid> sessionTokens);

        [OperationContract]
        int GetOperatorNumberMonthsWorked(int operatorId, DateTime startDate);
        
        /// <summary>
        /// Returns a bool and takes an EventLog argument alongside the new password string.
        /// </summary>
        [OperationContract]
        bool ChangePassword(int operatorId, string password, EventLog changeEvent);

        [OperationContract]
        string GetOperatorStartingPointInfo(int operatorId, int vacationTypeId);

        /// <summary>
        /// Starting-point saves take the previous admin id and time as well as the current adminId,
        /// each as a separate argument.
        /// </summary>
        [OperationContract]
        void SaveOperatorStartingPoint(int operatorId, int vacationTypeId, DateTime startDate, decimal startBalance, int prevAdminId, DateTime prevAdminDateTime, int adminId);

        [OperationContract]
        List<VacationAccrual> GetOperatorAccrualInfoByOperatorId(int operatorid, int vacationTypeid, int adminId);

        /// <summary>
        /// Accruals for one operator and vacation type are saved as a list of VacationAccrual,
        /// while SaveHRVacationAccruals takes HRVacationAccrual instead.
        /// </summary>
        [OperationContract]
        void SaveVacationAccrualsByOpid(int operatorId, int vacationTypeId, int adminId, List<VacationAccrual> AccrualDetails);

        /// <summary>
        /// Both summary getters take an operatorId and return the same VacationSummary type.
        /// </summary>
        [OperationContract]
        VacationSummary GetVacationSummary(int operatorId);

        [OperationContract]
        VacationSummary GetVacationSummaryEntities(int operatorId);

        [OperationContract]
        void SaveVacationStartingPoint(Dorvolor.DataTypes.DataModel.HRVacationStartingPoint startingPoint);
        
        [OperationContract]
        void SaveHRVacationAccruals(List<HRVacationAccrual> accruals);
    }
}
