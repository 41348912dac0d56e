/*
 * Declares the WCF contract for subgroups. It covers reading and saving subgroups, element
 * choices, report tables, smart values, and a text result list built from a subgroup and its
 * responses.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes;
using System.ServiceModel;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface ISubgroup : IBaseBusinessLayerContract, IBaseServiceContract
	{
		[OperationContract]
		List<Subgroup> GetSubgroups();

		[OperationContract]
		void SaveSubgroups(List<Subgroup> subgroups);

		/// <summary>
		/// Returns the choices as a dictionary keyed by int with string values, the same shape
		/// callers pass back as subgroupResponses.
		/// </summary>
		[OperationContract]
		Dictionary<int, string> GetElementChoices(int elementId);

		[OperationContract]
		List<ReportTable> GetReportTables();

		/// <summary>
		/// Takes an output table, a subgroup and its responses and returns the result as a string,
		/// so callers must parse it.
		/// </summary>
		[OperationContract]
		string GetSubgroupResultList(int outputTableId, int subgroupId, Dictionary<int, string> subgroupResponses);

		[OperationContract]
		List<SubgroupSmartValue> GetSubgroupSmartValues();
	}
}
