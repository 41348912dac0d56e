/*
 * Declares the WCF contract for reporting. It covers report data queries, report lists in text and
 * typed form, field values and fields, transaction report numbers, quick labels, default form
 * reports and merge documents. Several reads return strings, so callers must parse them.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Entities;
using System.ServiceModel;
using Dorvolor.DataTypes.ReportSettings;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface IReporting : IBaseBusinessLayerContract, IBaseServiceContract
	{
		/// <summary>
		/// Data is selected by data set name, output table, field names and a subgroup with its
		/// responses, and comes back as a string.
		/// </summary>
		[OperationContract]
		string GetReportData(string dataSetName, int outputTableId, List<string> fields, int subgroupId, Dictionary<int, string> subgroupResponses, ReportSettings settings);

		/// <summary>
		/// Takes the same inputs as GetReportData plus whereClauseAddition text.
		/// </summary>
		[OperationContract]
		string GetReportDataWhere(string dataSetName, int outputTableId, List<string> fieldNames, int subgroupId, Dictionary<int, string> subgroupResponses, ReportSettings settings, string whereClauseAddition);

		/// <summary>
		/// This read returns a string, while GetReports2 returns EdgeReport objects for the same
		/// includeAll flag.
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
		string GetReportTypes();

		/// <summary>
		/// Returns object, so callers must check or cast the type. returnRecordId selects what is
		/// returned, as the flag names it.
		/// </summary>
		[OperationContract]
		object GetFieldValue(string selectedTableName, int selectedId, string reportFieldDescription, bool returnRecordId);

		[OperationContract]
		List<ReportField> GetReportFields();

		[OperationContract]
		string GetTransactionReports(DateTime date);

		/// <summary>
		/// Returns an int report number for one date and office. isFirstNumber selects which end of
		/// the range, as its name says.
		/// </summary>
		[OperationContract]
		int GetTransactionReportNumberByDate(DateTime date, bool isFirstNumber, int office);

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
