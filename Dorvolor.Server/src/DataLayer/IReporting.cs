/*
 * Declares the WCF contract for reporting. It fetches report data as strings from a named data
 * set, output table, field list and subgroup answers. It lists reports and report types, reads
 * single field values, and loads and saves quick labels, default form reports and merge-document
 * links.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;
using Dorvolor.DataTypes.ReportSettings;
using Dorvolor.Server.BusinessLayer;
using System.ServiceModel;

namespace Dorvolor.Server.DataLayer
{
	[ServiceContract]
	public interface IReporting : IBaseDataLayerContract, IBaseServiceContract
    {
		/// <summary>
		/// Subgroup responses are keyed by int beside the subgroup id. The data comes back as one
		/// string.
		/// </summary>
		[OperationContract]
		string GetReportData(string dataSetName, int outputTableId,
			List<string> fields, int subgroupId, Dictionary<int, string> subgroupResponses,
			ReportSettings settings);

		/// <summary>
		/// Takes the same inputs as GetReportData, plus a string that is added to the query's where
		/// clause.
		/// </summary>
		[OperationContract]
		string GetReportDataWhere(string dataSetName, int outputTableId,
			List<string> fieldNames, int subgroupId, Dictionary<int, string> subgroupResponses,
			ReportSettings settings, string whereClauseAddition);

		[OperationContract]
		string GetReports(bool includeAll);

		/// <summary>
		/// Returns the same includeAll listing as typed EdgeReport objects instead of a string.
		/// </summary>
		[OperationContract]
		List<EdgeReport> GetReports2(bool includeAll);

		[OperationContract]
		EdgeReport GetReport(int reportId);

		[OperationContract]
		string GetReportTypes();

		/// <summary>
		/// The return type is object, so the kind of value depends on the table and field named.
		/// returnRecordId switches between two results.
		/// </summary>
		[OperationContract]
		object GetFieldValue(string selectedTableName, int selectedId, string reportFieldDescription, bool returnRecordId);

		[OperationContract]
		List<ReportField> GetReportFields();

		[OperationContract]
		List<QuickLabel> GetQuickLabels();

		[OperationContract]
		void SaveQuickLabels(List<QuickLabel> quickLabels);

		[OperationContract]
		List<EdgeReport> GetFormReports();

		[OperationContract]
		List<FormType> GetDefaultFormReports();
		
		[OperationContract]
		void SaveDefaultFormReports(List<FormType> forms);

		[OperationContract]
		List<Report2MergeDocument> GetReport2MergeDocuments();

		[OperationContract]
		void SaveReport2MergeDocuments(List<Report2MergeDocument> report2MergeDocuments);
	}
}
