/*
 * Declares the WCF contract for payments kept on file. It saves one payment and returns an int. It
 * loads payments by responsible party or by patient, fetches one by id, and filters by payment
 * account. It also checks whether a stored payment is in use.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.DataLayer
{
	[ServiceContract]
    public interface IPaymentOnFile : IBaseDataLayerContract, IBaseServiceContract
	{
		[OperationContract]
		int SavePaymentOnFile(PaymentOnFile paymentOnFile);

		[OperationContract]
		List<PaymentOnFile> LoadPaymentsOnFile(int responsiblePartyId);

		[OperationContract]
		bool IsPaymentOnFileInUse(int paymentOnFileId);

		[OperationContract]
		PaymentOnFile GetPaymentOnFile(int paymentOnFileId);

		[OperationContract]
		List<PaymentOnFile> GetPaymentsOnFileByAccount(int responsiblePartyId, int paymentAccountId);

		/// <summary>
		/// A separate operation that takes the same two ids as GetPaymentsOnFileByAccount and
		/// returns its own list.
		/// </summary>
		[OperationContract]
		List<PaymentOnFile> GetVancoPaymentsOnFileByAccount(int responsiblePartyId, int paymentAccountId);
		
		[OperationContract]
		List<PaymentOnFile> LoadPaymentsOnFileForPatient(int patientId);
	}
}
