/*
 * Defines WCF operations for staff operators: the time clock and time sheets, per-operator
 * settings, the editor list, HR records such as personal, compensation, emergency, family and
 * office data, checklists, photos, session token checks, password changes, and vacation starting
 * points, accruals and summaries. The clock calls take no operator id, while most HR calls name
 * the operator by operatorId. Reads mostly return strings, and several saves take each field as
 * its own argument.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.BusinessLayer {
    [ServiceContract]
    public interface IOperator : IBaseBusinessLayerContract {
        /// <summary>
        /// ClockIn, ClockOut and GetOperatorClockStatus each take an ignoreFutureEntries flag and
        /// return a TimeclockEntry. Only ClockIn takes a categoryId.
        /// </summary>
        [OperationContract]
        TimeclockEntry ClockIn(string message, int categoryId, bool ignoreFutureEntries);

        [OperationContract]
        TimeclockEntry ClockOut(string message, bool ignoreFutureEntries);

        [OperationContract]
        string GetOperatorsXml();

        [OperationContract]
        TimeclockEntry GetOperatorClockStatus(bool ignoreFutureEntries);

        [OperationContract]
        List<TimeclockEntry> GetClockStatus();

        /// <summary>
        /// weekStartDate names the week to load. SaveTimeSheet takes a TimeSheet back and replies
        /// with a TimeclockEntry.
        /// </summary>
        [OperationContract]
        TimeSheet GetTimeSheet(int operatorId, DateTime weekStartDate);

        [OperationContract]
        List<TimeCategory> GetTimeCategories();

        [OperationContract]
        void SaveTimeCategories(List<TimeCategory> timeCategories);

        [OperationContract]
        TimeclockEntry SaveTimeSheet(TimeSheet timeSheet);

        /// <summary>
        /// LoadSettings reads one named setting for a SettingsType. LoadMultipleSettings reads the
        /// same name for a list of operatorIds into an int-keyed dictionary, and AssignSettings
        /// writes such a dictionary back, with the name as its second argument. SaveSettings takes
        /// no operator id.
        /// </summary>
        [OperationContract]
        string LoadSettings(string settingsName, SettingsType typeToLoad);

        [OperationContract]
        Dictionary<int, string> LoadMultipleSettings(List<int> operatorIds, string settingsName);

        [OperationContract]
        void SaveSettings(string settingsName, string settingsData);

        [OperationContract]
        void AssignSettings(Dictionary<int, string> settingsData, string settingsName);

        [OperationContract]
        byte[] GetOperatorPhoto(int operatorId);

        [OperationContract]
        List<EditorOperator> GetOperatorsForEditor();

        /// <summary>
        /// Returns a list of EditorOperator rather than void, so the caller receives operator
        /// objects back after the save.
        /// </summary>
        [OperationContract]
        List<EditorOperator> SaveOperators(List<EditorOperator> operators);

        [OperationContract]
        string GetOperatorsStartDate();

        [OperationContract]
        string GetOperatorsBirthday();

        [OperationContract]
        string GetOperatorById(int operatorId);

        /// <summary>
        /// Fourteen positional arguments, mostly strings, with operatorId last as Int64 while the
        /// other calls here take it as int. Two string fields swapped in a call still compile.
        /// </summary>
        [OperationContract]
        void SaveOperator(string firstName, string middleInitial, string lastName, string addr1, string city, string state, string zip, string homePhone, string cellPhone,
                          string email, DateTime birthDate, string gender, string ssn, Int64 operatorId);

        [OperationContract]
        string GetHrManagerOperators(bool includeInactive, string order);

        [OperationContract]
        string GetOperatorCompensation(int operatorId);

        [OperationContract]
        string GetCompensationHistory(int operatorId);

        [OperationContract]
        void SaveOperatorCompensation(decimal salary, decimal payRate, string payType, DateTime lastRaiseDate, int operatorId, decimal bonus);

        /// <summary>
        /// Takes the same arguments as SaveOperatorCompensation in the same order, plus adminId at
        /// the end.
        /// </summary>
        [OperationContract]
        void SaveCompensationHistory(decimal salary, decimal payRate, string payType, DateTime lastRaiseDate, int operatorId, decimal bonus, int adminId);

        [OperationContract]
        void SaveOperatorEmergency(string contact, string relationship, string phone, string physician, string physicianPhone, string hospital, int operatorId);

        [OperationContract]
        string GetChecklist(int operatorId);

        [OperationContract]
        string GetMasterChecklist(int operatorId);

        /// <summary>
        /// SaveChecklistName and SaveChecklistQuestion take their own id as the last argument and
        /// return an int. active is passed as an int rather than a bool.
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

        /// <summary>
        /// The photo is sent as a raw byte array here and read back the same way by
        /// GetOperatorPhoto.
        /// </summary>
        [OperationContract]
        void SetOperatorPhoto(int operatorId, byte[] imageBytes);

        [OperationContract]
        string GetOperatorFamily(int operatorId);

        [OperationContract]
        void SaveOperatorFamily(string spouse, string spousePhone, string dependent1, string dependent2, string dependent3, string dependent4, string dependent5,
                                int operatorId);

        [OperationContract]
        string GetOperatorOfficeInfo(int operatorId);

        /// <summary>
        /// inactive is an int here, while GetHrManagerOperators and GetChecklistNames take bool
        /// flags.
        /// </summary>
        [OperationContract]
        void SaveOperatorOfficeInfo(string number, string abbr, int inactive, DateTime startDate, DateTime endDate, string title, int operatorId);

        [OperationContract]
        string GetChecklistNames(bool onlyActive);

        [OperationContract]
        List<Guid> CheckForOrphanedTokens(List<Guid> sessionTokens);

        [OperationContract]
        int GetOperatorNumberMonthsWorked(int operatorId, DateTime startDate);

        /// <summary>
        /// Returns a bool and takes an EventLog record along with the operatorId and the new
        /// password.
        /// </summary>
        [OperationContract]
        bool ChangePassword(int operatorId, string password, EventLog changeEvent);

        [OperationContract]
        string GetOperatorStartingPointInfo(int operatorId, int vacationTypeId);

        /// <summary>
        /// Passes the starting point as separate values, including the previous admin id and time,
        /// while SaveVacationStartingPoint takes one HRVacationStartingPoint object.
        /// </summary>
        [OperationContract]
        void SaveOperatorStartingPoint(
            int operatorId, int vacationTypeId, DateTime startDate, decimal startBalance, int prevAdminId, DateTime prevAdminDateTime, int adminId);

        [OperationContract]
        void SaveVacationStartingPoint(HRVacationStartingPoint startingPoint);

        /// <summary>
        /// The accrual read and save share the operatorId, vacationTypeId and adminId arguments in
        /// that order and use the same List of VacationAccrual, so a loaded list can be edited and
        /// passed back to SaveVacationAccrualsByOpid.
        /// </summary>
        [OperationContract]
        List<VacationAccrual> GetOperatorAccrualInfoByOperatorId(int operatorId, int vacationTypeId, int adminId);

        [OperationContract]
        void SaveVacationAccrualsByOpid(int operatorId, int vacationTypeId, int adminId, List<VacationAccrual> AccrualDetails);

        /// <summary>
        /// Both summary calls return a VacationSummary for one operatorId. SaveHRVacationAccruals
        /// takes HRVacationAccrual items, not the VacationAccrual type used above.
        /// </summary>
        [OperationContract]
        VacationSummary GetVacationSummary(int operatorId);

        [OperationContract]
        VacationSummary GetVacationSummaryEntities(int operatorId);

        [OperationContract]
        void SaveHRVacationAccruals(List<HRVacationAccrual> accruals);
    }
}
