/*
 * Hosts the WCF services that another program calls to share this client's session.
 * IpcBlankService has one operation, and it does nothing. IpcService returns values held in
 * Globals, such as the token, server info, endpoint addresses, certificate names, module flags,
 * time points and image types. It also forwards uploads, image saves and email requests to client
 * managers. Signature images pass through a static dictionary: UploadSignature stores one image
 * per control Guid, and GetSignature hands it out once.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;

using Dorvolor.Server;
using Dorvolor.Server.Common;
using Dorvolor.Server.LoginLayer;
using Dorvolor.Server.ClientLayer;
using Dorvolor.Server.Common.Encryption;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.ImagingClasses;
using Dorvolor.DataTypes.Enumerations;

using ImagingLibrary;

namespace Dorvolor.Client.Helpers {
	[ServiceBehavior]
	internal class IpcBlankService : IIpcBlankService {
		public void DoNothing() {
		}
	}

	[ServiceBehavior]
	public class IpcService : IIpcService, IBaseServiceContract {
		/// <summary>
		/// Read from Globals when an instance is created, so every image call on that instance uses
		/// the same data-access object.
		/// </summary>
		private IImagingDataAccess _imagingDataAccess = Globals.Data.ImagingDataAccess;
		/// <summary>
		/// Static, so a signature stored through one service instance is visible to the static
		/// GetSignature.
		/// </summary>
		private static Dictionary<Guid, byte[]> _signatures = new Dictionary<Guid, byte[]>();

		/// <summary>
		/// Removes the image as it returns it, so a second read, or an unknown Guid, returns null.
		/// </summary>
		public static byte[] GetSignature(Guid signatureGuid) {
			if (_signatures == null || !_signatures.ContainsKey(signatureGuid)) {
				return null;
			}

			var signature = _signatures[signatureGuid];
			_signatures.Remove(signatureGuid);
			return signature;
		}

		public ClientToken GetCurrentToken() {
			return Globals.Token;
		}

		public DbInfo GetDatabaseInfo() {
			return Globals.DatabaseInfo;
		}

		public LoginLayerInfo GetLoginServerInfo() {
			return Globals.LoginServerInfo;
		}

		public string GetLoginLayerAddress() {
			return OurEndpointAddress.LoginLayerBaseAddress;
		}

		public string GetLoginLayerCertificateName() {
			return OurEndpointAddress.LoginLayerCertificateName;
		}

		public string GetIntegrationLayerCertificateName() {
			return OurEndpointAddress.IntegrationLayerCertificateName;
		}

		public string GetPresentationLayerAddress() {
			return OurEndpointAddress.PresentationLayerBaseAddress;
		}

		public string GetPresentationLayerCertificateName() {
			return OurEndpointAddress.PresentationLayerCertificateName;
		}

		public OurImage GetPatientImage(int patientId, string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat) {
			return _imagingDataAccess.GetImage(patientId, primaryCode, timePoint, imageType, imageFormat);
		}

		public void UploadCorrespondence(Correspondence correspondence) {
			Globals.UploadManager.Upload(correspondence);
		}

		public void UploadImage(OurImage image) {
			// Before saving, the image's type is replaced by the entry with the same Id from the
			// full type list.
			image.ImageType = _imagingDataAccess.GetAllImageTypes().Find(it => it.Id == image.ImageType.Id);

			var images = new List<OurImage>();
			images.Add(image);
			_imagingDataAccess.SaveImages(images);
		}
		public void UploadMelsaFenData(MelsaFenData data) {
			Globals.UploadManager.Upload(data);
		}

		public void ShowEmail(string emailTo, string emailCc, string emailBcc, string subject, string body, string attachmentPath, Correspondence uploadDetails) {
			if (uploadDetails != null) {
				// With null details the email is still shown; only the merge-type marking is
				// skipped.
				uploadDetails.MergeType = MergeType.Email;
			}
			Globals.EmailManager.ShowEmail(emailTo, emailCc, emailBcc, subject, body, attachmentPath, uploadDetails, false);
		}

		public bool IsPresentationLayerReliable() {
			return Globals.UseReliableSessions;
		}
		public bool IsModuleEnabled(EdgeModule module) {
			return Globals.IsModuleEnabled(module);
		}

		public byte[] GetOperatorPassword() {
			// Converts the operator password to bytes in the default encoding and returns them
			// encrypted with Globals.EncryptionKey.
			return Encryption.Encrypt(Globals.EncryptionKey, System.Text.Encoding.Default.GetBytes(Globals.OperatorPassword));
		}

		public void UploadSignature(Guid controlId, byte[] image) {
			if (_signatures == null) {
				_signatures = new Dictionary<Guid, byte[]>();
			}
			// A later upload for the same control Guid replaces the earlier image.
			_signatures[controlId] = image;
		}

		public List<DefaultTimePoint> GetDefaultTimePoints() {
			return Globals.Data.DefaultTimePoints;
		}

		public List<ImageType> GetImageTypes() {
			return Globals.Data.ImageTypes;
		}

		/// <summary>
		/// A child program shares this client's session, so its sign-out leaves the session open.
		/// </summary>
		public void SignOut() {
		}
	}
}
