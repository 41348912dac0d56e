using System.ServiceModel;
using Dorvolor.Server.FaultExceptions;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// Contract for treatment planning feature.
    /// </summary>
    [ServiceContract]
    public interface ITxListDetail : IBaseDataLayerContract
    {
        /// <summary>
        /// Get the Tx List Details for the Tx List.
        /// </summary>
        /// <param name="tzId">the id of the txlist to get the information of</param>
        /// <returns></returns>
        [OperationContract]
        string GetListDetail(int tzId);

        /// <summary>
        /// Get the tx list info for the query.
        /// </summary>
        /// <param name="tzId">tz id</param>
        /// <returns>xml string</returns>
        [OperationContract]
        string GetListInfo(int tzId);
    }
}
