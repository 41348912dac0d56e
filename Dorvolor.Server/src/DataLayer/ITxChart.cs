using System.Collections.Generic;
using System;
using System.ServiceModel;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.TxChart2;


using Dorvolor.Server.FaultExceptions;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// Contract
    /// </summary>
    [ServiceContract]
    public interface ITxChart : IBaseDataLayerContract
    {
        /// <summary>
        /// Gets the list of styles.
        /// </summary>
        /// <param name="paId">pa id</param>
        /// <returns>String</returns>
        [OperationContract]
        string GetStyles(int paId);

        /// <summary>
        /// Gets the list of styles for plan.
        /// </summary>
        /// <param name="paId">pa id</param>
        /// <returns>string</returns>
        [OperationContract]
        string GetPlanStyles(int paId, int planNumber, bool onlyTxChartInfo);

        /// <summary>
        /// Gets the column headers.
        /// </summary>
        /// <param name="paId">pa id</param>
        /// <returns>String</returns>
        [OperationContract]
        string GetColumnHeaders(int paId);

        /// <summary>
        /// Gets the column headers for plan.
        /// </summary>
        /// <param name="paId">pa id</param>
        /// <returns>string</returns>
        [OperationContract]
        string GetPlanColumnHeaders(int paId, int planNumber, bool onlyTxChartInfo);

        /// <summary>
        /// Retrieves the patient chart
        /// </summary>
        /// <param name="patientId"></param>
        /// <param name="notepadHcIds"></param>
        /// <param name="correspondenceHistoryHcIds"></param>
        /// <param name="getAllNotepad"></param>
        /// <param name="getAllCorrespondenceHistory"></param>
        /// <param name="maxRows"></param>
        /// <returns></returns>
        [OperationContract]
        string GetPatientTxChart(int patientId, List<int> notepadHcIds, List<int> correspondenceHistoryHcIds,
            bool getAllNotepad, bool getAllCorrespondenceHistory, int maxRows);

        /// <summary>
        /// Retrieve the latest treatment chart.
        /// </summary>
        /// <param name="patientId">patient id</param>
        /// <returns>string array</returns>
        [OperationContract]
        string[] GetPatientTxChart2(int patientId);

        /// <summary>
        /// Retrieves the latest treatment plan.
        /// </summary>
        /// <param name="paId">pa id</param>
        /// <param name="planNumber">plan number. starts at zero.</param>
        /// <returns>string xml data</returns>
        [OperationContract]
        string GetPatientTxPlan(int paId, int planNumber, bool onlyTxChartInfo);

        /// <summary>
        /// Get the tx style info.
        /// </summary>
        /// <param name="tsId">ts id</param>
        /// <returns>string</returns>
        [OperationContract]
        string GetTxListInfoAndDetailsForStyle(int tsId);

        /// <summary>
        /// Gets the tx plan list numbers
        /// </summary>
        /// <param name="paId">pa id</param>
        /// <returns>returns list of plan numbers</returns>
        [OperationContract]
        List<int> GetPlanNumbers(int paId);

        /// <summary>
        /// Gets the latest style.
        /// </summary>
        /// <param name="paId">pa id</param>
        /// <returns>active styles object retruned in xml form</returns>
        [OperationContract]
        string GetActiveStyles(int paId);

        /// <summary>
        /// Gets all the available columns.
        /// </summary>
        /// <param name="tsId">ts id</param>
        /// <returns>xml string</returns>
        [OperationContract]
        string GetTxCols(int tsId);

        /// <summary>
        /// Gets the tx style info.
        /// </summary>
        /// <param name="tsId">style id</param>
        /// <returns></returns>
        [OperationContract]
        string GetTxStyleInfo(int tsId);

        /// <summary>
        /// Gets the latest treatment plan styles.
        /// </summary>
        /// <returns>xml</returns>
        [OperationContract]
        string GetPlanLatestStyles(bool includeInactive);

        /// <summary>
        /// Returns the list of styles.
        /// </summary>
        /// <returns>list of TxStyle</returns>
        [OperationContract]
        List<TxStyle> GetAllStyles(bool plan);

        /// <summary>
        /// Get all the Tx columns saved.
        /// </summary>
        /// <returns>List of Tx Cols</returns>
        [OperationContract]
        List<TxCol> GetAllTxColsSaved();

        /// <summary>
        /// Returns the list of TxList items.
        /// </summary>
        /// <returns>list of Tx Lists</returns>
        [OperationContract]
        List<TxList> GetAllTxLists(bool includeInactive);

        /// <summary>
        /// Get the Tx List Details for the Tx List.
        /// </summary>
        /// <param name="tzId">the id of the txlist to get the information of</param>
        /// <returns></returns>
        [OperationContract]
        List<TxListDetail> GetListDetail(int tzId);

        /// <summary>
        /// Save new treatment chart row for the patient.
        /// </summary>
        /// <param name="paId">patient id</param>
        /// <param name="theXmlRow"></param>
        /// <param name="theXmlColHeading"></param>
        /// <returns>tx chart row id</returns>
        [OperationContract]
        int SaveNewTxChartRow(int paId, string theXmlRow, string theXmlColHeading);

        /// <summary>
        /// Save new treatment chart row for the patient.
        /// </summary>
        /// <param name="paId">patient id</param>
        /// <param name="twId">tx chart row</param>
        /// <returns>tx chart row id</returns>
        [OperationContract]
        int SaveOldTxChartRow(int paId, int twId, string theXmlRow, string theXmlColHeading);

        /// <summary>
        /// Save new treatment plan row.
        /// </summary>
        /// <param name="paId">pa id</param>
        /// <param name="theXmlRow">new tx plan row xml</param>
        /// <returns>tx row chart id</returns>
        [OperationContract]
        int SaveNewTxPlanRow(int paId, string theXmlRow);

        /// <summary>
        /// Save new treatment plan row.
        /// </summary>
        /// <param name="paId">pa id</param>
        /// <param name="twId">row id</param>
        /// <param name="theXmlRow">new tx plan row xml</param>
        /// <returns>tx row chart id</returns>
        [OperationContract]
        int SaveOldTxPlanRow(int paId, int twId, string theXmlRow);

        /// <summary>
        /// Insert a new tx plan row
        /// </summary>
        /// <param name="newRows">The new rows</param>
        /// <param name="paId">pa id</param>
        [OperationContract]
        int CreateNewTxPlan(int paId, Dictionary<int, List<Cell>> newRows);

        /// <summary>
        /// Saves new and insert items
        /// </summary>
        /// <param name="lists"></param>
        [OperationContract]
        void SaveTxListsEntities(List<TxList> lists);

        /// <summary>
        /// Save tx styles.
        /// </summary>
        /// <param name="styles">styles list</param>
        [OperationContract]
        void SaveTxStylesEntities(List<TxStyle> styles);

        /// <summary>
        /// Get tx chart row date.
        /// </summary>
        /// <param name="twid">row id</param>
        /// <returns>tx chart row date</returns>
        [OperationContract]
        DateTime GetTxRowDate(int twid);
        
        /// <summary>
        /// Strikes the cell detail as strke.
        /// </summary>
        /// <param name="tlid">cell id</param>
        /// <param name="strike">wether to use a used strike pattern</param>
        [OperationContract]
        void StrikeThrough(int tlid, bool strike);

        /// <summary>
        /// Changes the cell detail fore and back color.
        /// </summary>
        /// <param name="tlid">the cell id</param>
        /// <param name="foreColor"></param>
        /// <param name="backColor"></param>
        [OperationContract]
        void HighLighter(int tlid, int? foreColor, int? backColor);

        /// <summary>
        /// Deleted the given tx chart row.
        /// </summary>
        /// <param name="twid">row id</param>
        /// <returns>bool</returns>
        [OperationContract]
        bool DeleteTxChartRow(int twid);

        /// <summary>
        /// Returns the cell details in the given row that carry reward points.
        /// </summary>
        [OperationContract]
        List<TxListDetail> GetCellsWithRewardPoints(int rowId);

        /// <summary>
        /// Records the operator id as signer of the chart row.
        /// </summary>
        [OperationContract]
        void SignTxChartRow(int txRowId, int operatorId);

        /// <summary>
        /// Returns the whole row object; GetTxRowDate returns only its date.
        /// </summary>
        [OperationContract]
        TxRow GetTxRow(int twid);
    }
}
