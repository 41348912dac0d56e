/*
 * Declares the WCF service contract for a patient's tooth charts and chart sets, along with the
 * elastic type and elastic wear type lookup lists. Charts and sets are read either as a full
 * history or as the latest one for a patient id. Each lookup list is read and saved as a whole
 * list.
 */
using System.ServiceModel;
using Dorvolor.DataTypes;
using System.Collections.Generic;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IToothChart : IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        List<ToothChart> GetToothCharts(int patientId);

        [OperationContract]
        ToothChart GetLatestToothChart(int patientId);

        /// <summary>
        /// Saves a single chart for the patient and returns one int, whereas SaveToothChartSet
        /// returns a list for a whole set.
        /// </summary>
        [OperationContract]
        int SaveToothChart(int patientId, ToothChart toothChart);

        [OperationContract]
        List<ElasticType> GetElasticTypes();

        [OperationContract]
        List<ToothChartSet> GetToothChartSets(int patientId);

        [OperationContract]
        ToothChartSet GetLatestToothChartSet(int patientId);

        [OperationContract]
        /* The return values are the ids of chart that were saved by this operation */
        List<int> SaveToothChartSet(int patientId, ToothChartSet toothChartSet);

        /// <summary>
        /// Takes the complete list, the same shape GetElasticTypes returns, so a client reads,
        /// edits and writes back the entire set.
        /// </summary>
        [OperationContract]
        void SaveElasticTypes(List<ElasticType> elasticTypes);

        [OperationContract]
        List<ElasticWearType> GetElasticWearTypes();

        [OperationContract]
        void SaveElasticWearTypes(List<ElasticWearType> elasticWearTypes);

        #endregion Methods

    }
}
