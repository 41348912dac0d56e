/*
 * Declares the WCF service contract for practice-wide settings and services. It covers a
 * name-to-value system data store, practice info and its paged items, office contacts, file
 * storage, logos, captions, custom lists, database and financial settings, mobile notification
 * registration and sending, integrator access, and audit logging. Most settings come in Get and
 * Save or Set pairs that exchange whole objects or lists. Each member is a WCF operation, so all
 * arguments and results cross the wire and must be serializable.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;


namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface ISystemData : IBaseDataLayerContract
    {
        [OperationContract]
        void CreateEventLogItem(EventLog eventItem);

        /// <summary>
        /// Integrations are named by a string token, and GetEnabledDatacenterIntegrations returns a
        /// list of strings.
        /// </summary>
        [OperationContract]
        void DisableDatacenterIntegration(string integratorToken);

        [OperationContract]
        void EnableDatacenterIntegration(string integratorToken);

        [OperationContract]
        List<FileStorage> GetAllFileStorage();

        [OperationContract]
        List<OfficeContact> GetAllOfficeContacts();

        /// <summary>
        /// GetAllSystemData, GetSystemData and GetSystemDataByKeys read string values by name at
        /// three widths: everything, one name, or a chosen key list. SetSystemData writes one name
        /// at a time.
        /// </summary>
        [OperationContract]
        Dictionary<string, string> GetAllSystemData();

        /// <summary>
        /// Returns a DateTimeOffset, so the offset travels with the time.
        /// </summary>
        [OperationContract]
        DateTimeOffset GetDateTime();

        [OperationContract]
        List<string> GetDefaultImageCachePaths();

        [OperationContract]
        List<string> GetEnabledDatacenterIntegrations();

        [OperationContract]
        List<FileStorage> GetFileStorage(List<Guid> guids);

        [OperationContract]
        FormEmailClientSettings GetFormEmailClientSettings();

        [OperationContract]
        string GetIntegratorPracticeInfo();

        [OperationContract]
        Dictionary<string, DateTimeOffset> GetLastIntegratorAccess();

        [OperationContract]
        OfficeContact GetOfficeContact(int id);

        [OperationContract]
        PatientCodeGenerationStyles GetPatientCodeGenerationStyles();

        [OperationContract]
        List<PatientCustomItem> GetPatientCustomList();

        /// <summary>
        /// Logos move as raw byte arrays, read here and written by SetPortalLogo and
        /// SetPortalMobileLogo.
        /// </summary>
        [OperationContract]
        byte[] GetPortalLogo();

        [OperationContract]
        byte[] GetPortalMobileLogo();

        [OperationContract]
        AddressAndContact GetPracticeAddress();

        [OperationContract]
        PracticeInfo GetPracticeInfo();

        [OperationContract]
        byte[] GetPracticeInfoData(int dataId);

        [OperationContract]
        PracticeInfoType GetPracticeInfoItems(int infoTypeId, bool isImagesIncluded);

        /// <summary>
        /// Takes skipCount and takeCount for paging. For example, skipCount 20 with takeCount 10
        /// asks for the third page of ten.
        /// </summary>
        [OperationContract]
        List<PracticeInfoItem> GetPracticeInfoItemsEx(int infoTypeId, int skipCount, int takeCount, bool isImagesIncluded);

        [OperationContract]
        List<PracticeInfoType> GetPracticeInfoItemsForEditor();

        [OperationContract]
        List<PracticeInfoType> GetPracticeInfoTypes(bool isImagesIncluded);

        [OperationContract]
        List<ResPartyCustomItem> GetResPartyCustomList();

        [OperationContract]
        string GetSystemData(string name);

        [OperationContract]
        Dictionary<string, string> GetSystemDataByKeys(List<string> keys);

        [OperationContract]
        SystemFinancialSettings GetSystemFinancialSettings();

        /// <summary>
        /// Returns one string pair, while SetSystemPhoneInfo takes an E.164 prefix and area code as
        /// two separate strings.
        /// </summary>
        [OperationContract]
        KeyValuePair<string, string> GetSystemPhoneInfo();

        [OperationContract]
        List<UserCaption> GetUserCaptions();

        [OperationContract]
        DatabaseSettings LoadDatabaseSettings();

        /// <summary>
        /// oldValue and newValue are typed object, so the WCF serializer must be able to resolve
        /// the runtime type of whatever is passed. oldKey and newKey may be null.
        /// </summary>
        [OperationContract]
        void LogGenericDataChange(AuditGeneralActions action, int tableKey, string actionMessage, Object oldValue, Object newValue, int? oldKey, int? newKey);

        [OperationContract]
        void RemoveNotificationRegistration(string registrationId);

        [OperationContract]
        void SaveDatabaseSettings(DatabaseSettings settings);

        [OperationContract]
        void SaveDefaultImageCachePaths(List<string> imageCachePaths);



        [OperationContract]
        void SaveFileStorage(FileStorage fileStorage);

        /// <summary>
        /// patientId and resPartyId are both nullable, and osType and isDebug travel with the
        /// registration id.
        /// </summary>
        [OperationContract]
        void SaveNotificationRegistration(string registrationId, MobileOsType osType, int? patientId, int? resPartyId, bool isDebug);

        [OperationContract]
        void SaveOfficeContact(OfficeContact officeContact);

        [OperationContract]
        void SavePatientCodeGenerationStyles(PatientCodeGenerationStyles styles);

        [OperationContract]
        void SavePatientCustomList(List<PatientCustomItem> customList);

        [OperationContract]
        void SavePracticeInfo(PracticeInfo practiceInfo);

        [OperationContract]
        void SavePracticeInfoItems(List<PracticeInfoType> infoTypes);

        [OperationContract]
        void SaveResPartyCustomList(List<ResPartyCustomItem> customList);

        [OperationContract]
        void SaveSystemFinancialSettings(Dorvolor.DataTypes.DataClasses.SystemFinancialSettings settings);

        [OperationContract]
        void SaveUserCaptions(List<UserCaption> userCaptions);

        [OperationContract]
        void SendNewsMobileNotification(int infoItemId);

        [OperationContract]
        void SendPatientMobileNotification(int patientId, NotificationType type, string title, string message, int dataId);

        [OperationContract]
        void SetPortalLogo(byte[] imageBytes);

        [OperationContract]
        void SetPortalMobileLogo(byte[] imageBytes);

        [OperationContract]
        void SetSystemData(string name, string value);

        [OperationContract]
        void SetSystemPhoneInfo(string e164Prefix, string e164AreaCode);

        /// <summary>
        /// Returns a bool, unlike the Save and Set members here, which return nothing.
        /// </summary>
        [OperationContract]
        bool UpdateProductKey(string productKey);
    }
}
