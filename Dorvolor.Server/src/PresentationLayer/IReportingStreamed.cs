/*
 * Offers the same report-data query as IReporting.GetReportData, with identical parameters. The
 * result comes back as a Stream instead of a single string.
 */
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.ReportSettings;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface IReportingStreamed : IBasePresentationLayerContract
    {
        [OperationContract]
        Stream GetReportData(string dataSetName, int outputTableId, List<string> fields, int subgroupId, Dictionary<int, string> subgroupResponses, ReportSettings settings);
    }
}
