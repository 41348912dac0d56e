/*
 * One-way events for stack entries added singly or as a batch, moved to another category or
 * removed, and for stack categories added, removed or renamed. The global event contract repeats
 * all seven.
 */
using System.Collections.Generic;
using System.ServiceModel;

using Dorvolor.DataTypes;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface IStacksEvents : IBaseEventContract
    {
        [OperationContract(IsOneWay = true)]
        void OnStackEntryAdded(StackEntry stackEntry);

        [OperationContract(IsOneWay = true)]
        void OnStackEntriesAdded(List<StackEntry> stackEntries);

        [OperationContract(IsOneWay = true)]
        void OnStackEntryMoved(int stackEntryId, int newStackCategoryId);

        [OperationContract(IsOneWay = true)]
        void OnStackEntryRemoved(int stackEntryId);

        /// <summary>
        /// operatorId is an int?, so this event can go out with no operator; operatorName travels
        /// beside it as a separate string.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnStackCategoryAdded(int? operatorId, string operatorName, int stackCategoryId, string categoryName);

        [OperationContract(IsOneWay = true)]
        void OnStackCategoryRemoved(int stackCategoryId);

        [OperationContract(IsOneWay = true)]
        void OnStackCategoryRenamed(int stackCategoryId, string categoryName);
    }
}
