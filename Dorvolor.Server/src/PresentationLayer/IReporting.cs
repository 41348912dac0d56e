/*
 * Declares the WCF service contract for reporting. It runs a data set query, lists and fetches
 * report definitions, supplies lookup lists as text, and reads and saves quick labels and merge
 * documents. Transaction report numbers are read through three generations of operations. The two
 * older ones carry Obsolete attributes that point down the chain, so compiled callers get a
 * warning but still work. Many reads exist in both string and typed or byte form, side by side.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.ReportSettings;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface IReporting : IBasePresentationLayerContract
    {
        /// <summary>
        /// Each query names a data set and output table plus a field list. It also takes a subgroup
        /// id, a dictionary of subgroup answers keyed by int, and ReportSettings, the same shape
        /// ISubgroup and IStacks use.
        /// </summary>
        [OperationContract]
        string GetReportData(string dataSetName, int outputTableId, List<string> fields, int subgroupId, Dictionary<int, string> subgroupResponses, ReportSettings settings);

        /// <summary>
        /// Same inputs as GetReportData plus a whereClauseAddition string, so a caller can narrow
        /// the query further as text.
        /// </summary>
        [OperationContract]
        string GetReportDataWhere(string dataSetName, int outputTableId, List<string> fieldNames, int subgroupId, Dictionary<int, string> subgroupResponses, ReportSettings settings, string whereClauseAddition);

        /// <summary>
        /// GetReports2 returns the same kind of listing as typed EdgeReport objects instead of a
        /// string.
        /// </summary>
        [OperationContract]
        string GetReports(bool includeAll);

        [OperationContract]
        List<EdgeReport> GetReports2(bool includeAll);

        [OperationContract]
        EdgeReport GetReport(int reportId);

        [OperationContract]
        string GetApplianceTracking();

        [OperationContract]
        string GetOrthodontists();

        [OperationContract]
        string GetOffices();

        [OperationContract]
        string GetReportTypes();

        [OperationContract]
        string GetProcedures();

        /// <summary>
        /// Returns object, so the caller must know which type to expect. returnRecordId switches
        /// what is asked for.
        /// </summary>
        [OperationContract]
        object GetFieldValue(string selectedTableName, int selectedId, string reportFieldDescription, bool returnRecordId);

        [OperationContract]
        List<ReportField> GetReportFields();

        [OperationContract]
        byte[] GetReportFields_Ex();

        [OperationContract]
        string GetTransactionReports(System.DateTime date);

        /// <summary>
        /// Obsolete chain: this points to GetTransReportNumberByDate, which itself points to
        /// GetTransactionReportNumber, the only one that takes an office.
        /// </summary>
        [System.Obsolete("Replaced by GetTransReportNumberByDate")]
        [OperationContract]
        int GetTransactionReportNumberByDate(System.DateTime date);

        [System.Obsolete("Replaced by GetTransactionReportNumber")]
        [OperationContract]
        int GetTransReportNumberByDate(System.DateTime date, bool isFirstNumber);

        [OperationContract]
        int GetTransactionReportNumber(System.DateTime date, bool isFirstNumber, int office);

        [OperationContract]
        List<QuickLabel> GetQuickLabels();

        [OperationContract]
        void SaveQuickLabels(List<QuickLabel> quickLabels);

        [OperationContract]
        List<FormType> GetDefaultFormReports();

        [OperationContract]
        List<Report2MergeDocument> GetReport2MergeDocuments();

        [OperationContract]
        void SaveReport2MergeDocuments(List<Report2MergeDocument> report2MergeDocuments);
    }
}
