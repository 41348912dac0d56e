/*
 * Declares a WCF service contract for per-patient tooth charts and chart sets, each with a full
 * history read, a latest read and a save. It also has whole-list get and save for elastic types
 * and elastic wear types.
 */
using System.Collections.Generic;
using System.ServiceModel;

using Dorvolor.DataTypes;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IToothChart : IBaseDataLayerContract
    {
        [OperationContract]
        List<ToothChart> GetToothCharts(int patientId);

        [OperationContract]
        ToothChart GetLatestToothChart(int patientId);

        [OperationContract]
        int SaveToothChart(int patientId, ToothChart toothChart);

        [OperationContract]
        List<ToothChartSet> GetToothChartSets(int patientId);

        [OperationContract]
        ToothChartSet GetLatestToothChartSet(int patientId);

        /// <summary>
        /// Saving a set returns List&lt;int&gt;, while SaveToothChart returns a single int.
        /// </summary>
        [OperationContract]
        List<int> SaveToothChartSet(int patientId, ToothChartSet toothChartSet);

        [OperationContract]
        List<ElasticType> GetElasticTypes();

        [OperationContract]
        void SaveElasticTypes(List<ElasticType> elasticTypes);

        [OperationContract]
        List<ElasticWearType> GetElasticWearTypes();

        [OperationContract]
        void SaveElasticWearTypes(List<ElasticWearType> elasticWearTypes);
    }
}
