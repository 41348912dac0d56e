/*
 * Declares a WCF service contract for stacks, which are named categories holding entries. It reads
 * categories and entries and adds, moves, renames and removes them.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IStacks : IBaseDataLayerContract
    {
        // Getters
        [OperationContract]
        string GetStacks();

        [OperationContract]
        List<StackEntry> GetStack(int stackCategoryId);
        
        [OperationContract]
        List<StackCategory> GetStackCategories();
        
        // Setters
        [OperationContract]
        void RemoveStackEntry(int stackEntryId);
        
        [OperationContract]
        void RemoveStackCategory(int stackCategoryId);

        [OperationContract]
        StackEntry AddStackEntry(StackEntry stackEntry);
        
        [OperationContract]
        List<StackEntry> AddStackEntries(int stackCategoryId, List<int> patientIds);
        
        [OperationContract]
        void MoveStackEntry(int stackEntryId, int newStackCategoryId);
        
        /// <summary>
        /// forOperatorId is nullable, so null is an accepted argument, and the new category's id
        /// comes back as an int.
        /// </summary>
        [OperationContract]
        int AddStackCategory(int? forOperatorId, string categoryName);
        
        [OperationContract]
        void SetStackCategoryName(int stackCategoryId, string categoryName);
    }
}
