/*
 * Declares a WCF service contract for subgroups, report tables, element choices and smart values.
 * It also has two queries driven by a table id, a subgroup id and a map of responses.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface ISubgroup : IBaseDataLayerContract
    {
        [OperationContract]
        List<Subgroup> GetSubgroups();

        [OperationContract]
        void SaveSubgroups(List<Subgroup> subgroups);

        [OperationContract]
        Dictionary<int, string> GetElementChoices(int elementId);

        [OperationContract]
        List<ReportTable> GetReportTables();

        [OperationContract]
        string GetSubgroupResultList(int outputTableId, int subgroupId, Dictionary<int, string> subgroupResponses);

        /// <summary>
        /// Takes subgroupId before outputTableId, the reverse of GetSubgroupResultList, and both
        /// are int, so a swapped call still compiles.
        /// </summary>
        [OperationContract]
        List<int> GetPrimarySubgroupKeys(int subgroupId, int outputTableId, Dictionary<int, string> subgroupResponses);

        [OperationContract]
        List<SubgroupSmartValue> GetSubgroupSmartValues();

        [OperationContract]
        ReportTable GetReportTableById(int tableId);
    }
}
