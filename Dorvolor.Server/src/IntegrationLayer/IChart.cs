/*
 * Declares the integration-layer contract for charts. GetCharts returns a string and GetChartImage
 * returns one chart as bytes, and both take an IntegrationToken first.
 */
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.FaultExceptions;

namespace Dorvolor.Server.IntegrationLayer
{
    /// <summary>
    /// Contract
    /// </summary>
    [ServiceContract]
    public interface IChart : IBaseIntegrationLayerContract
    {
        [OperationContract]
        string GetCharts(IntegrationToken integrationToken);

        /// <summary>
        /// Besides the image size and density, the call names the chart by chartName, chartType and
        /// chartId, and it also passes timeFrame, officeId, orthoId and previousYearsIncluded.
        /// </summary>
        [OperationContract]
        byte[] GetChartImage(IntegrationToken integrationToken, 
            float screenDensity, 
            int imageWidth, 
            int imageHeight,
            string chartName,
            ChartType chartType,
            int chartId,
            TimeFrame timeFrame,
            int officeId,
            int orthoId,
            int previousYearsIncluded);
    }
}
