using System.ServiceModel;
using Dorvolor.DataTypes.Enumerations;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dorvolor.Server.PresentationLayer {

	/// <summary>
	/// The IChart service contract
	/// </summary>
	[ServiceContract]
	public interface IChart : IBasePresentationLayerContract {

		/// <summary>
		/// Gets the chart data
		/// </summary>
		/// <param name="chartId">the chart id</param>
		/// <param name="timeFrame">the time frame</param>
		/// <param name="officeId">the office filter</param>
		/// <param name="orthoId">the ortho filter</param>
		/// <param name="previousYearsIncluded">the number of years for ly</param>
		/// <returns>the chart info</returns>
		[OperationContract]
		string GetChartData(int chartId, TimeFrame timeFrame, int officeId, int orthoId, int previousYearsIncluded);

		/// <summary>
		/// Gets the charts
		/// </summary>
		/// <returns>the charts</returns>
		[OperationContract]
		string GetCharts();

		/// <summary>
		/// Gets the chart statistic types
		/// </summary>
		/// <returns>the chart statistic types</returns>
		[OperationContract]
		string GetChartStatisticTypes();

		/// <summary>
		/// Gets the statistics with current values and sets the defaults if everything is 0.
		/// </summary>
		/// <param name="statIds">the statictics id list</param>
		/// <param name="timeFrame">the time frame</param>
		/// <param name="officeId">the office filter</param>
		/// <param name="orthoId">the ortho filter</param>
		/// <returns>the stats</returns>
		/// <remarks>if the value doesn't exist (not yet calculated), -1 will be returned.  If the update fails, null will return</remarks>
		[OperationContract]
		[SuppressMessage( "Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int" ),
		SuppressMessage( "Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "double" )]
		Dictionary<int, double> GetStatistics( List<int> statIds, TimeFrame timeFrame, int officeId, int orthoId );

		/// <summary>
		/// Sets the chart default statistics
		/// </summary>
		/// <param name="timeFrame">the time frame</param>
		/// <param name="defaults">the defaults</param>
		[OperationContract]
		[SuppressMessage( "Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int" ),
		SuppressMessage( "Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "double" )]
		void SetChartStatisticDefaults( TimeFrame timeFrame, Dictionary<int, double> defaults );
	}
}
