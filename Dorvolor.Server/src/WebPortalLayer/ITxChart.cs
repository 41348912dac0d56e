/*
 * Declares the WCF contract for treatment charts: reads of chart, list and plan data returned as
 * strings, reading and setting a current style, listing styles, and saving a new chart row given
 * as row and heading strings.
 */
using Dorvolor.DataTypes.DataModel;
using System.Collections.Generic;
using System.ServiceModel;

namespace Dorvolor.Server.WebPortalLayer {

    [ServiceContract]
    public interface ITxChart {

        [OperationContract]
        string GetCompleteTxChartData(int patientId);

        [OperationContract]
        string GetCompleteTxListInfoAndDetails(int tsId);

        [OperationContract]
        string GetCompleteTxPlanData(int patientId, int planNumber, bool onlyTxChartInfo);

        [OperationContract]
        string GetCurrentStyle(int patientId);

        [OperationContract]
        List<TxStyle> GetAllStyles(bool plan);

        /// <summary>
        /// SetCurrentStyle keys on paId and tsId, whereas GetCurrentStyle takes a patientId.
        /// </summary>
        [OperationContract]
        void SetCurrentStyle(int paId, int tsId);

        /// <summary>
        /// Returns an int and takes nextPRid and daysAway as plain ints alongside the row and
        /// heading strings.
        /// </summary>
        [OperationContract]
        int SaveNewTxChartRow(int patientId, string theXmlRow, string theXmlColHeading, int nextPRid, int daysAway);
    }
}
