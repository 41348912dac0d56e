/*
 * Declares WCF operations for charts: chart data and chart lists returned as strings, and numeric
 * statistics for a time frame, office id and ortho id.
 */
#region Imports

using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    /// <summary>
    /// Interface that provices business layer methods for chart functionality
    /// </summary>
    [ServiceContract]
    public interface IChart : IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        string GetChartData(int chartId, TimeFrame timeFrame, int officeId, int orthoId, int previousYearsIncluded);

        [OperationContract]
        string GetCharts();

        [OperationContract]
        string GetChartStatisticTypes();

        [OperationContract]
        Dictionary<int, double> GetStatistics(List<int> statIds, TimeFrame timeFrame, int officeId, int orthoId);

        /// <summary>
        /// Takes the same Dictionary&lt;int, double&gt; shape that GetStatistics returns, with a
        /// time frame but no office or ortho id.
        /// </summary>
        [OperationContract]
        void SetChartStatisticDefaults(TimeFrame timeFrame, Dictionary<int, double> defaults);

        #endregion
    }
}
