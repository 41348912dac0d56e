/*
 * Declares the WCF contract for charts and statistics. It returns chart lists and chart data as
 * strings and statistic values by id for a time frame, office and orthodontist. It also stores
 * per-time-frame defaults.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IChart : IBaseDataLayerContract
    {
        [OperationContract]
        string GetChartData(int chartId, TimeFrame timeFrame, int officeId, int orthoId,
                                                     int previousYearsIncluded);
        [OperationContract]
        string GetCharts();
        [OperationContract]
        string GetChartStatisticTypes();
        /// <summary>
        /// Returns an int-to-double map, the same shape that SetChartStatisticDefaults accepts for
        /// one TimeFrame.
        /// </summary>
        [OperationContract]
        Dictionary<int, double> GetStatistics(List<int> statIds, TimeFrame timeFrame, int officeId, int orthoId);
        [OperationContract]
        void SetChartStatisticDefaults(TimeFrame timeFrame, Dictionary<int, double> defaults);
    }
}
