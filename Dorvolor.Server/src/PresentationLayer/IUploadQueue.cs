/*
 * Adds upload queue items one at a time or in batches, returning int results, and lists queued
 * items. UploadStatus changes are sent one-way, so they get no reply.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract]
	public interface IUploadQueue : IBasePresentationLayerContract
	{
		[OperationContract]
		int AddQueueItem(UploadQueueItem item);

		[OperationContract]
		List<int> AddQueueItems(List<UploadQueueItem> items);

		[OperationContract]
		List<UploadQueueItem> GetQueueItems();

		[OperationContract(IsOneWay = true)]
		void UpdateQueueItem(int queueId, UploadStatus status);

	}
}
