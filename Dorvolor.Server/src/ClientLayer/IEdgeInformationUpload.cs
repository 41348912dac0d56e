/*
 * Declares the WCF service contract that client installations use to send error logs, imported
 * data, image cache and update locations, feature usage, machine configuration and product keys,
 * keyed by customer number. Several operations are one-way: the caller does not wait for a reply,
 * and any server-side failure is not reported back. The product key update requests form a small
 * cycle. A client fetches a pending request, then marks it completed by request id. Separate calls
 * list pending or completed requests and delete one.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.EdgeInformationModel;

namespace Dorvolor.Server.ClientLayer
{
    [ServiceContract]
    public interface IEdgeInformationUpload : IBaseServiceContract
    {
        #region Methods

        [OperationContract(IsOneWay = true)]
        void SendErrorLog(ErrorLogFile errorLog);

        /// <summary>
        /// One-way, so the caller gets no confirmation. ImportAndValidateData is the request-reply
        /// form that returns a string.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ImportData(int customerNumber, string data, object key);

        [OperationContract]
        string ImportAndValidateData(int customerNumber, string data, object key);

        /// <summary>
        /// key is typed object here as in the import calls, so whatever value is passed has to be
        /// one WCF can serialize.
        /// </summary>
        [OperationContract]
        string GetImportedData(int customerNumber, object key);

        #region Obsolete

        #pragma warning disable 1591

        /// <summary>
        /// Still an operation in the contract despite being obsolete. UploadImageCacheData_Ex drops
        /// operatorName and adds windowsUser.
        /// </summary>
        [System.Obsolete("Replaced by UploadImageCacheData_Ex on 9/16/14")]
        [OperationContract]
		void UploadImageCacheData(
			int customerNumber, string databaseName, string computerName, string operatorName, string imageCachePath,
			bool isValidLocation);

		#pragma warning restore 1591

        #endregion

        [OperationContract]
		void UploadImageCacheData_Ex(
			int customerNumber, string databaseName, string computerName, string imageCachePath, bool isValidLocation,
			string windowsUser);

        [OperationContract]
        void UploadUpdateLocation(
            int customerNumber, string databaseName, string computerName, string operatorName,
            string updateLocation, bool isAutoUpdateServer);

        /// <summary>
        /// Returns the request for one customer number. MarkProductKeyUpdateRequestAsCompleted then
        /// closes it by its request id, without waiting for a reply.
        /// </summary>
        [OperationContract]
        ProductKeyUpdateRequest GetProductKeyUpdateRequest(int customerNumber);

        [OperationContract(IsOneWay = true)]
        void MarkProductKeyUpdateRequestAsCompleted(
            int updateRequestId, string machineName, string operatorName);

        #region Obsolete

#pragma warning disable 1591

        [OperationContract(IsOneWay = true), System.Obsolete("Replaced by UploadFeatureUsage on 8/14/14")]
        void UploadIntegrationLog(IntegrationLog integrationLog);

        #pragma warning restore 1591

        #endregion

        /// <summary>
        /// Request-reply with a bool result, unlike the one-way UploadIntegrationLog.
        /// </summary>
        [OperationContract]
        bool UploadFeatureUsage(List<FeatureUsage> featureUsages);

		[OperationContract(IsOneWay = true)]
		void UploadMachineConfiguration(SystemConfiguration configuration);

        [OperationContract]
        void UploadProductKey(int customerNumber, string productKey);

        [OperationContract]
        List<ProductKeyUpdateRequest> GetPendingProductKeyUpdateRequests();

        /// <summary>
        /// maxResults caps how many completed requests come back.
        /// </summary>
        [OperationContract]
        List<ProductKeyUpdateRequest> GetCompletedProductKeyUpdateRequests(int maxResults);

        [OperationContract]
        void DeleteProductKeyUpdateRequest(int requestId);

        #endregion
    }
}
