using System.ServiceModel;
using System.Collections.Generic;

using Dorvolor.DataTypes;

namespace Dorvolor.Server.IntegrationLayer {

	/// <summary>
	/// The IStacks service contract
	/// </summary>
	[ServiceContract]
	public interface IStacks : IBaseIntegrationLayerContract {

		/// <summary>
		/// Remove a stack entry
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="stackEntryId">the stack entry to remove</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		void RemoveStackEntry( IntegrationToken integrationToken, int stackEntryId );

		/// <summary>
		/// Adds a stack entry
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="stackEntry">the stack entry to add</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		StackEntry AddStackEntry( IntegrationToken integrationToken, StackEntry stackEntry );

		/// <summary>
		/// Gets the stack entries
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <param name="stackCategoryId">the stack category to retrieve</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		List<StackEntry> GetStack( IntegrationToken integrationToken, int stackCategoryId );

		/// <summary>
		/// Gets the stack categories
		/// </summary>
		/// <param name="integrationToken">the integration token</param>
		/// <remarks>
		/// Integration Access
		/// </remarks>
		[OperationContract]
		List<StackCategory> GetStackCategories( IntegrationToken integrationToken );

	}
}
