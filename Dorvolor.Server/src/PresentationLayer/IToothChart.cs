/*
 * Exposes tooth chart data per patient id, plus lists of elastic types and elastic wear types.
 * Both chart saves come in two forms. One is a request-reply call that returns an int or a list of
 * ints. The other is a one-way Async twin with the same parameters that returns nothing, so its
 * caller can neither read a result nor see a failure.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract]
	public interface IToothChart : IBasePresentationLayerContract
	{
		[OperationContract]
		List<ToothChart> GetToothCharts(int patientId);

		[OperationContract]
		ToothChart GetLatestToothChart(int patientId);

		[OperationContract]
		int SaveToothChart(int patientId, ToothChart toothChart, bool isExtractionRequest);

		[OperationContract(IsOneWay = true)]
		void SaveToothChartAsync(int patientId, ToothChart toothChart, bool isExtractionRequest);

		[OperationContract]
		List<ToothChartSet> GetToothChartSets(int patientId);

		/// <summary>
		/// Returns the chart sets as raw bytes rather than a List&lt;ToothChartSet&gt;, leaving the
		/// decoding to the client.
		/// </summary>
		[OperationContract]
		byte[] GetToothChartSets_Ex(int patientId);

		[OperationContract]
		ToothChartSet GetLatestToothChartSet(int patientId);

		[OperationContract]
		List<int> SaveToothChartSet(int patientId, ToothChartSet toothChartSet, bool isExtractionRequest);

		[OperationContract(IsOneWay = true)]
		void SaveToothChartSetAsync(int patientId, ToothChartSet toothChartSet, bool isExtractionRequest);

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
