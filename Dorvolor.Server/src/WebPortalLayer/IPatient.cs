/*
 * Declares the WCF contract a portal uses for one patient. It covers reads of alerts,
 * appointments, correspondence, default images, e-mail, ledger accounts, header and info data, and
 * reward prizes and requests. It also covers writes for e-mail, password and prize requests.
 * Nearly every call is keyed by patientId; GetPatientRewardPrizeListForPortal and LoadPrizes are
 * not.
 */
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using System.Collections.Generic;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.ImagingClasses;

namespace Dorvolor.Server.WebPortalLayer {
    [ServiceContract]
    public interface IPatient {
        [OperationContract]
        List<Alert> GetAlerts(int patientId, AlertType alertType);
        [OperationContract]
        List<Appointment> GetAppointmentHistory(int patientId);
        [OperationContract]
        string GetCorrespondenceHistory(int patientId);
        /// <summary>
        /// The type is nullable, so a caller may pass null for it.
        /// </summary>
        [OperationContract]
        string GetCorrespondenceHistoryByType(int patientId, CorrespondenceType? type);
        [OperationContract]
        string GetCorrespondenceHistoryExcludedByHistoryCategory(int patientId);
        /// <summary>
        /// The single-image and list forms take the same patient, primary code and ImageFormat
        /// arguments.
        /// </summary>
        [OperationContract]
        OurImage GetDefaultImage(int patientId, string primaryCode, ImageFormat imageFormat);
        [OperationContract]
        List<OurImage> GetDefaultImages(int patientId, string primaryCode, ImageFormat imageFormat);
        [OperationContract]
        string GetEmail(int patientId);
        [OperationContract]
        List<LedgerAccount> GetLedgerAccountsByPatientId(int patientId);
        [OperationContract]
        Patient GetPatientHeader(int patientId);
        [OperationContract]
        PatientInfo GetPatientInfo(int patientId);
        [OperationContract]
        List<PatientRewardTrackingItem> GetPatientRewardLedger(int patientId);
        [OperationContract]
        List<PatientRewardPrizeInfo> GetPatientRewardPrizeListForPortal(bool includeOutOfStock);
        [OperationContract]
        List<PatientRewardPrizeRequest> LoadPatientRewardPrizeRequests(int patientId);
        /// <summary>
        /// LoadPrizes carries ReferencePreservingDataContractFormat, as do GetReportFields in the
        /// reporting contract and GetLedgerAccountWithTransactions in the responsible-party
        /// contract.
        /// </summary>
        [OperationContract]
        [ReferencePreservingDataContractFormat]
        List<PatientRewardPrize> LoadPrizes(List<int> prizeIds);
        /// <summary>
        /// RequestPrize returns a bool, while SaveEmail and SetPassword below return nothing.
        /// </summary>
        [OperationContract]
        bool RequestPrize(int patientId, int prizeId);
        [OperationContract]
        void SaveEmail(int patientId, string emailAddress);
        [OperationContract]
        void SetPassword(int patientId, string password);
    }
}
