using System.ServiceModel;
using System.Collections.Generic;
using Dorvolor.DataTypes.CustomerCode;

namespace Dorvolor.Server.PresentationLayer {

	/// <summary>
	/// The ICustomerCode service contract
	/// </summary>
	[ServiceContract]
	public interface ICustomerCode : IBasePresentationLayerContract {

		/// <summary>
		/// Gets Subgroup Export Data
		/// </summary>
		/// <param name="subgroupId">the selected subgroup id</param>
		/// <param name="subgroupResponses">the current subgroup responses</param>
		/// <returns>the subgroup export</returns>
		[OperationContract]
		string BrireRel2823_GetExportData( int subgroupId, Dictionary<int, string> subgroupResponses );

		/// <summary>
		/// Imports transactions
		/// </summary>
		/// <param name="paymentAccountId">the payment account to use</param>
		/// <param name="receiptTypeId">the type of receipt to use</param>
		/// <param name="transactions">this is the transaction file records</param>
		/// <returns>if successful</returns>
		[OperationContract]
		bool BrireRel2823_ImportTransactions( int paymentAccountId, int receiptTypeId, List<BrireRelImportDataType2823> transactions );
	}
}
