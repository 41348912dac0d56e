/*
 * Declares the WCF service contract used across processes on the client side. It exposes the
 * current client token and database info, the login and presentation layer addresses and
 * certificate names, and operator and module checks. It also handles patient image retrieval and
 * uploads of images, correspondence, signatures and other data. No operation is marked one-way, so
 * each call waits for its reply.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ImagingClasses;
using Dorvolor.Server.LoginLayer;

namespace Dorvolor.Server.ClientLayer
{
	[ServiceContract]
	public interface IIpcService : IBaseServiceContract
	{
		[OperationContract]
		ClientToken GetCurrentToken();

		[OperationContract]
		DbInfo GetDatabaseInfo();

		[OperationContract]
		LoginLayerInfo GetLoginServerInfo();

		[OperationContract]
		string GetLoginLayerAddress();

		[OperationContract]
		string GetLoginLayerCertificateName();

		[OperationContract]
		bool IsPresentationLayerReliable();

		[OperationContract]
		string GetPresentationLayerAddress();

		[OperationContract]
		string GetPresentationLayerCertificateName();

		/// <summary>
		/// An image is selected by patient id, primaryCode, TimePoint, ImageType and ImageFormat
		/// together.
		/// </summary>
		[OperationContract]
		OurImage GetPatientImage(
			int patientId, string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat);

		[OperationContract]
		void UploadCorrespondence(Correspondence correspondence);

		[OperationContract]
		void UploadImage(OurImage image);

		[OperationContract]
		void UploadMelsaFenData(MelsaFenData data);

		/// <summary>
		/// correspondence details are passed along with the message fields, alongside a single
		/// attachment path.
		/// </summary>
		[OperationContract]
		void ShowEmail(
			string emailTo, string emailCc, string emailBcc, string subject, string body, string attachmentPath,
			Correspondence uploadDetails);

		[OperationContract]
		bool IsModuleEnabled(EdgeModule module);

		/// <summary>
		/// Returns bytes rather than a string.
		/// </summary>
		[OperationContract]
		byte[] GetOperatorPassword();

		/// <summary>
		/// The signature image is tied to the Guid of the control it came from.
		/// </summary>
		[OperationContract]
		void UploadSignature(System.Guid controlId, byte[] image);

		[OperationContract]
		List<DefaultTimePoint> GetDefaultTimePoints();

		[OperationContract]
		List<ImageType> GetImageTypes();
	}
}
