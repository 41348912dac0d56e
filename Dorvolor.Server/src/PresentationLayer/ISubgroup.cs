/*
 * Declares WCF operations for subgroups. It reads and saves the subgroup list, lists an element's
 * choices as an int-to-text dictionary, lists report tables and smart values, and runs a subgroup
 * against an output table to get results as text.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface ISubgroup : IBasePresentationLayerContract
    {
        [OperationContract]
        List<Subgroup> GetSubgroups();

        [OperationContract]
        void SaveSubgroups(List<Subgroup> subgroups);

        [OperationContract]
        Dictionary<int, string> GetElementChoices(int elementId);

        [OperationContract]
        List<ReportTable> GetReportTables();

        /// <summary>
        /// Takes the same output table id, subgroup id and int-keyed responses that
        /// IReporting.GetReportData takes.
        /// </summary>
        [OperationContract]
        string GetSubgroupResultList(int outputTableId, 
            int subgroupId, Dictionary<int, string> subgroupResponses);

        [OperationContract]
        List<SubgroupSmartValue> GetSubgroupSmartValues();
    }
}
