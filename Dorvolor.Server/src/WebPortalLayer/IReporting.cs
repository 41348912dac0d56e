/*
 * Declares the WCF contract for reporting. It has lookups of reports, subgroups, offices,
 * orthodontists and report fields, plus GetReportData. GetReportData takes a data set name, output
 * table, field list, subgroup answers and ReportSettings, and returns its result as a string.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.ReportSettings;

namespace Dorvolor.Server.WebPortalLayer {
    [ServiceContract]
    public interface IReporting {
        /// <summary>
        /// subgroupResponses is keyed by int with string values and is passed alongside a single
        /// subgroupId.
        /// </summary>
        [OperationContract]
        string GetReportData(string dataSetName, int outputTableId, List<string> fields, int subgroupId, Dictionary<int, string> subgroupResponses, ReportSettings settings);
        [OperationContract]
        string GetReports(bool includeAll);
        [OperationContract]
        EdgeReport GetReport(int reportId);
        [OperationContract]
        List<Subgroup> GetSubgroups();
        [OperationContract]
        string GetOffices();
        [OperationContract]
        string GetOrthodontists();
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<ReportField> GetReportFields();
    }
}
