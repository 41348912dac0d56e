using System.Collections.Generic;
using Dorvolor.DataTypes;
using Dorvolor.Server.BusinessLayer.Wrappers;
using Dorvolor.Server.BusinessLayer.Wrappers.CachableTypes;
using Dorvolor.Server.Contracts;
using Dorvolor.Server.BusinessLayer.Wrappers.Partials;
using Dorvolor.Server.BusinessLayer.Contracts;
using Dorvolor.Stubs.BusinessLayer;
using System.ServiceModel;
using Dorvolor.BusinessLayer;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.Server.Utilities;
using Dorvolor.DataTypes.Implementation.Data;
using Dorvolor.Server.BusinessLayer.Wrappers.Partials.Constants;

namespace Dorvolor.Server.BusinessLayer
{
	/// <summary>
	/// WCF service contract for patient subgroups, their elements and their results.
	/// </summary>
	[ServiceContract]
	public interface ISubgroup : IBaseBusinessLayerContract, IBaseServiceContract
	{
		[OperationContract]
		List<Subgroup> GetSubgroups();

		[OperationContract]
		void SaveSubgroups(List<Subgroup> subgroups);

		/// <summary>
		/// The map goes from choice key to text for a single element. Subgroup responses elsewhere
		/// use the same int-to-string shape.
		/// </summary>
		[OperationContract]
		Dictionary<int, string> GetElementChoices(int elementId);

		[OperationContract]
		List<ReportTable> GetReportTables();

		/// <summary>
		/// Results come back as a string, and the responses narrow them in the same way as in
		/// GetReportData.
		/// </summary>
		[OperationContract]
		string GetSubgroupResultList(int outputTableId, int subgroupId, Dictionary<int, string> subgroupResponses);

		[OperationContract]
		List<SubgroupSmartValue> GetSubgroupSmartValues();
	}
}
