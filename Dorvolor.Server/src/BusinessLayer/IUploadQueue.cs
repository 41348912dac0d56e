/*
 * Declares the WCF service contract for an upload queue: items are added singly or in a batch,
 * listed, and moved between UploadStatus values.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface IUploadQueue : IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        int AddQueueItem(UploadQueueItem item);

        [OperationContract]
        List<int> AddQueueItems(List<UploadQueueItem> items);

        [OperationContract]
        List<UploadQueueItem> GetQueueItems();

        /// <summary>
        /// Addresses the item by its int queue id; AddQueueItem also returns an int.
        /// </summary>
        [OperationContract]
        void UpdateQueueItem(int queueId, UploadStatus status);

        #endregion
    }
}
