/*
 * Declares WCF operations for stacks of entries grouped in categories. It reads stacks as text or
 * by category, adds, removes and moves entries, and adds, renames and removes categories. Entries
 * can be added singly or in bulk from a subgroup. The bulk path uses the same
 * subgroup-and-responses shape as reporting.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface IStacks : IBasePresentationLayerContract
    {
        [OperationContract]
        string GetStacks();

        [OperationContract]
        List<StackEntry> GetStack(int stackCategoryId);

        [OperationContract]
        List<StackCategory> GetStackCategories();

        [OperationContract]
        void RemoveStackEntry(int stackEntryId);

        [OperationContract]
        void RemoveStackCategory(int stackCategoryId);

        /// <summary>
        /// Returns a StackEntry to the caller, rather than void.
        /// </summary>
        [OperationContract]
        StackEntry AddStackEntry(StackEntry stackEntry);

        [OperationContract]
        List<StackEntry> AddStackEntries(
            int stackCategoryId, 
            int subgroupId);

        /// <summary>
        /// Same as AddStackEntries, but also passes the subgroup answers keyed by int.
        /// </summary>
        [OperationContract]
        List<StackEntry> AddStackEntries2(
            int stackCategoryId,
            int subgroupId,
            Dictionary<int, string> subgroupResponses);

        [OperationContract]
        void MoveStackEntry(int stackEntryId, 
            int newStackCategoryId);

        /// <summary>
        /// operatorId is nullable, so a category may be added without one. The returned int is the
        /// only result.
        /// </summary>
        [OperationContract]
        int AddStackCategory(int? operatorId, string operatorName, 
            string categoryName);

        [OperationContract]
        void SetStackCategoryName(int stackCategoryId, string categoryName);
    }
}
