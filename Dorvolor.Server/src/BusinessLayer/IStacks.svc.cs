/*
 * Declares the WCF contract for stacks. It covers stack categories and their entries, adding,
 * moving and removing entries, and creating and renaming categories.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes;
using System.ServiceModel;

namespace Dorvolor.Server.BusinessLayer
{
	[ServiceContract]
	public interface IStacks : IBaseBusinessLayerContract, IBaseServiceContract
	{
		/// <summary>
		/// Returns all stacks as a string, while GetStack returns typed entries for one category.
		/// </summary>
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
		/// Returns a StackEntry rather than void, so callers should use the returned object.
		/// </summary>
		[OperationContract]
		StackEntry AddStackEntry(StackEntry stackEntry);

		/// <summary>
		/// Adds entries chosen by a subgroup and its responses. It uses the same subgroup id and
		/// response dictionary shape as the reporting and subgroup contracts.
		/// </summary>
		[OperationContract]
		List<StackEntry> AddStackEntries(int stackCategoryId, int subgroupId, Dictionary<int, string> subgroupResponses);

		[OperationContract]
		void MoveStackEntry(int stackEntryId, int newStackCategoryId);

		/// <summary>
		/// The operator id is nullable, so a category can be created without one. The new category
		/// id comes back as an int.
		/// </summary>
		[OperationContract]
		int AddStackCategory(int? forOperatorId, string categoryName);

		[OperationContract]
		void SetStackCategoryName(int stackCategoryId, string categoryName);
	}
}
