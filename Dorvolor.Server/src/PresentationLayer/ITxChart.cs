/*
 * Serves treatment chart and treatment plan data for a patient, mostly as strings, with saves that
 * return an int and several one-way display edits. Older save and delete operations remain, marked
 * obsolete, beside their _Ex forms. The _Ex forms take a TxChartNextAppointmentInfo object or an
 * added patient id in place of loose parameters.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.TxChart2;
using Cell = Dorvolor.DataTypes.TxChart2.Cell;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract]
	public interface ITxChart : IBasePresentationLayerContract
	{
		/// <summary>
		/// Takes two id lists, each paired with a getAll flag. The contract does not decide which
		/// wins when a flag is set and its list is non-empty.
		/// </summary>
		[OperationContract]
		string GetCompleteTxChartData(int patientId, List<int> notepadHcIds, List<int> correspondenceHistoryHcIds, bool getAllNotepad, bool getAllCorrespondenceHistory);

		[OperationContract]
		string[] GetPatientTxChart2(int patientId);

		[OperationContract]
		string GetIntegratorTxChart(int patientId, List<int> notepadHcIds, List<int> correspondenceHistoryHcIds, bool getAllNotepad, bool getAllCorrespondenceHistory, int maxRows);

		[OperationContract]
		string GetCompleteTxPlanData(int patientId, int planNumber, bool onlyTxChartInfo);

		[OperationContract]
		string GetCompleteTxListInfoAndDetails(int tsId);

		[OperationContract]
		string GetTxListDetail(int tzId);

		[OperationContract]
		List<int> GetPlanNumbers(int paId);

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

		[OperationContract]
		int GetCurrentPhaseStyleId(int paId);

		[OperationContract]
		int GetCurrentStyleId(int paId);

		[OperationContract]
		string GetActiveStyles(int paId);

		[OperationContract(IsOneWay = true)]
		void SetCurrentStyle(int paId, int tsId);

		[OperationContract]
		string GetPatientHeaderInfo(int paId);

		[Obsolete("Replaced by SaveNewTxChartRow_Ex on 2/17/14 to support groups and chains from a tx chart entry.")]
		[OperationContract]
		int SaveNewTxChartRow(int paId, string theXmlRow, string theXmlColHeading, int nextPRid, int daysAway);

		[OperationContract]
		int SaveNewTxChartRow_Ex(int patientId, string theXmlRow, string theXmlColHeading, TxChartNextAppointmentInfo nextApptInfo);

		[Obsolete("Replaced by SaveOldTxChartRow_Ex on 2/17/14 to support groups and chains from a tx chart entry.")]
		[OperationContract]
		int SaveOldTxChartRow(int paId, int twId, string theXmlRow, string theXmlColHeading, int nextPRid, int nextWeeks);

		[OperationContract]
		int SaveOldTxChartRow_Ex(int patientId, int rowId, string theXmlRow, string theXmlColHeading, TxChartNextAppointmentInfo nextApptInfo);

		[OperationContract]
		int SaveNewTxPlanRow(int patientId, string theXmlRow);

		[OperationContract]
		int SaveOldTxPlanRow(int patientId, int twId, string theXmlRow);

		/// <summary>
		/// newRows maps an int key to that row's cells. Dictionary keys cannot repeat, so each key
		/// appears only once per call.
		/// </summary>
		[OperationContract]
		int CreateNewTxPlan(int paId, Dictionary<int, List<Cell>> newRows);

		/// <summary>
		/// Colors are plain ints for the background and foreground of two user-defined fields, and
		/// the contract fixes no color encoding.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void SetUserDefFields(int patientId, string tpUserDef1, string tpUserDef2, int tpBckColUserDef1, int tpBckColUserDef2, int tpForeColUserDef1, int tpForeColUserDef2);

		[OperationContract]
		string GetTodaysAppointment(int patientId);

		/// <summary>
		/// Returns a Tuple&lt;int, bool&gt;, while the _Ex form returns
		/// RequestEditTxChartRowReturnData. Both stay callable because their operation names
		/// differ.
		/// </summary>
		[OperationContract]
		Tuple<int, bool> RequestEditTxChartRow(int twid);

		[OperationContract]
		RequestEditTxChartRowReturnData RequestEditTxChartRow_Ex(int twid);

		[OperationContract]
		Tuple<int, bool> RequestEditTxPlanRow(int twid);

		[OperationContract(IsOneWay = true)]
		void StrikeThrough(int tlid, bool strike);

		/// <summary>
		/// foreColor and backColor are nullable, so either can be sent as null independently of the
		/// other.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void HighLighter(int tlid, int? foreColor, int? backColor);

		[OperationContract]
		[Obsolete("Replaced with DeleteTxChartRow_Ex to include patient ID.  Robin: 01/13/2014")]
		bool DeleteTxChartRow(int twid);

		[OperationContract]
		bool DeleteTxChartRow_Ex(int rowid, int patientId);

		/// <summary>
		/// This is request-reply with a void return, so unlike the one-way edits the caller waits
		/// and receives any fault.
		/// </summary>
		[OperationContract]
		void SignTxChartRow(int txRowId, int operatorId);
	}
}
