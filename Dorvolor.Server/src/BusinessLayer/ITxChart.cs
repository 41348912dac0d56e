/*
 * Declares the WCF service contract for a patient's treatment chart and treatment plans, together
 * with the styles, columns and lists that shape them. The EF group returns most of its results as
 * strings, keyed by patient id, plan number, style id (tsId) or list id (tzId). The data model
 * group reads styles, columns and lists as typed objects and saves chart and plan rows passed in
 * as XML strings. Row edits go through an existing row id (twId or twid), and strike-through and
 * highlighting address a row by tlid.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.TxChart2;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface ITxChart: IBaseBusinessLayerContract
    {
        #region Methods

        #region EF Methods

        [OperationContract]
        string GetStyles(int paId);

        /// <summary>
        /// onlyTxChartInfo appears on this call as well as on GetPlanColumnHeaders and
        /// GetPatientTxPlan, each keyed by patient and plan number.
        /// </summary>
        [OperationContract]
        string GetPlanStyles(int paId, int planNumber, bool onlyTxChartInfo);

        [OperationContract]
        string GetColumnHeaders(int paId);

        [OperationContract]
        string GetPlanColumnHeaders(int paId, int planNumber, bool onlyTxChartInfo);

        /// <summary>
        /// notepadHcIds and correspondenceHistoryHcIds name specific history items. The two getAll
        /// flags and maxRows are passed with them in the same call.
        /// </summary>
        [OperationContract]
        string GetPatientTxChart(int patientId, List<int> notepadHcIds, List<int> correspondenceHistoryHcIds, bool getAllNotepad, bool getAllCorrespondenceHistory, int maxRows);

        /// <summary>
        /// Returns an array of strings rather than the single string GetPatientTxChart returns.
        /// </summary>
        [OperationContract]
        string[] GetPatientTxChart2(int patientId);

        [OperationContract]
        string GetPatientTxPlan(int patientId, int planNumber, bool onlyTxChartInfo);

        [OperationContract]
        string GetTxListInfoAndDetailsForStyle(int tsId);

        [OperationContract]
        List<int> GetPlanNumbers(int paId);

        [OperationContract]
        string GetPatientHeaderInfo(int patientId);

        [OperationContract]
        string GetTxListDetail(int tzId);

        [OperationContract]
        string GetTxListInfo(int tzId);

        [OperationContract]
        string GetProcedureListDetail();

        [OperationContract]
        string GetCurrentStyle(int paId);

        [OperationContract]
        string GetTxCols(int tsId);

        [OperationContract]
        string GetTxStyleInfo(int tsId);

        [OperationContract]
        string GetPlanLatestStyles(bool includeInactive);

        /// <summary>
        /// GetCurrentPhaseStyleId and GetCurrentStyleId both return a bare int id for the patient,
        /// while GetCurrentStyle returns a string.
        /// </summary>
        [OperationContract]
        int GetCurrentPhaseStyleId(int paId);

        [OperationContract]
        int GetCurrentStyleId(int paId);

        [OperationContract]
        string GetActiveStyles(int paId);

        #endregion EF Methods

        #region Data Model Methods

        [OperationContract]
        List<TxStyle> GetAllStyles(bool plan);

        [OperationContract]
        List<TxCol> GetAllTxColsSaved();

        [OperationContract]
        List<TxList> GetAllTxLists(bool includeInactive);

        [OperationContract]
        List<TxListDetail> GetListDetail(int tzId);

        /// <summary>
        /// Sets the patient's current style by tsId, the same id the tsId-keyed lookups above take.
        /// </summary>
        [OperationContract]
        void SetCurrentStyle(int paId, int tsId);

        /// <summary>
        /// New-row saves take only the patient and the XML, whereas SaveOldTxChartRow also takes
        /// the existing twId. All four row saves return an int.
        /// </summary>
        [OperationContract]
        int SaveNewTxChartRow(int paId, string theXmlRow, string theXmlColHeading);

        [OperationContract]
        int SaveOldTxChartRow(int paId, int twId, string theXmlRow, string theXmlColHeading);

        [OperationContract]
        int SaveNewTxPlanRow(int patientId, string theXmlRow);

        [OperationContract]
        int SaveOldTxPlanRow(int patientId, int twId, string theXmlRow);

        /// <summary>
        /// newRows maps an int key to the list of Cell values for that row, so a whole plan is sent
        /// in one call.
        /// </summary>
        [OperationContract]
        int CreateNewTxPlan(int paId, Dictionary<int, List<Cell>> newRows);

        [OperationContract]
        void SaveTxListsEntities(List<TxList> lists);

        [OperationContract]
        void SaveTxStylesEntities(List<TxStyle> styles);

        /// <summary>
        /// Colours travel as ints, paired with the two user-defined text fields.
        /// </summary>
        [OperationContract]
        void SetUserDefFields(int patientId, string tpUserDef1, string tpUserDef2, int tpBckColUserDef1, int tpBckColUserDef2, int tpForeColUserDef1, int tpForeColUserDef2);

        /// <summary>
        /// Chart rows return a RequestEditTxChartRowReturnData, while the plan-row counterpart
        /// below returns only a bool.
        /// </summary>
        [OperationContract]
        RequestEditTxChartRowReturnData RequestEditTxChartRow(int twid);

        [OperationContract]
        bool RequestEditTxPlanRow(int twid);

        [OperationContract]
        void StrikeThrough(int tlid, bool strike);

        /// <summary>
        /// Both colours are nullable, so one can be passed without the other.
        /// </summary>
        [OperationContract]
        void HighLighter(int tlid, int? foreColor, int? backColor);

        /// <summary>
        /// Reports its outcome as a bool, so callers have to check the return value.
        /// </summary>
        [OperationContract]
        bool DeleteTxChartRow(int twid);

        [OperationContract]
        void SignTxChartRow(int txRowId, int operatorId);

        #endregion Data Model Methods

        #endregion Methods

    }
}
