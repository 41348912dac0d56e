using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.Server.FaultExceptions;

namespace Dorvolor.Server.DataLayer
{
    /// <summary>
    /// Interface for the upload queue.
    /// </summary>
    [ServiceContract]
    public interface IUploadQueue : IBaseDataLayerContract
    {
        /// <summary>
        /// Add Queue item
        /// </summary>
        [OperationContract]
        int AddQueueItem(UploadQueueItem item);

        /// <summary>
        /// Add Queue items
        /// </summary>
        [OperationContract]
        List<int> AddQueueItems(List<UploadQueueItem> items);

        /// <summary>
        /// Get Queue Items
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<UploadQueueItem> GetQueueItems();

        /// <summary>
        /// Update Queue Item
        /// </summary>
        [OperationContract]
        void UpdateQueueItem(int queueId, UploadStatus status);
    }
}
