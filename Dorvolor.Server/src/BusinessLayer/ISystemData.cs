/*
 * Declares the WCF service contract for practice-wide settings and reference data. It covers a
 * name-keyed system data store, practice details and info items, contact lookup lists, file
 * storage records and portal logos. It also covers datacenter integrations, the product key, and
 * mobile notification registration and sending. Many operations come in Get/Save or Get/Set pairs:
 * a client reads a value or list, edits it and writes it back through the matching operation. No
 * operation is marked one-way, so callers wait for each reply. Renaming an operation or changing
 * its parameters changes the contract that existing clients are bound to.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.BusinessLayer
{
    [ServiceContract]
    public interface ISystemData: IBaseBusinessLayerContract
    {
        #region Methods

        [OperationContract]
        void CreateEventLogItem(EventLog eventItem);

        /// <summary>
        /// DisableDatacenterIntegration and EnableDatacenterIntegration are matched by the same
        /// integratorToken string, and GetEnabledDatacenterIntegrations reports the enabled ones as
        /// plain strings.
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
        /// Returns all system data as name-to-value strings. GetSystemData reads a single name and
        /// GetSystemDataByKeys a chosen set, so a client that needs several values can fetch them
        /// in one round trip.
        /// </summary>
        [OperationContract]
        Dictionary<string, string> GetAllSystemData();

        [OperationContract]
        List<ContactCategory> GetContactCategories();

        [OperationContract]
        List<ContactStyle> GetContactStyles();

        [OperationContract]
        List<ContactType> GetContactTypes();

        [OperationContract]
        DateTimeOffset GetDateTime();

        [OperationContract]
        List<string> GetDefaultImageCachePaths();

        [OperationContract]
        List<string> GetEnabledDatacenterIntegrations();

        /// <summary>
        /// Returns only the records whose Guids are passed in, unlike GetAllFileStorage, which
        /// takes no filter.
        /// </summary>
        [OperationContract]
        List<FileStorage> GetFileStorage(List<Guid> guids);

        [OperationContract]
        FormEmailClientSettings GetFormEmailClientSettings();

        [OperationContract]
        string GetIntegratorPracticeInfo();

        /// <summary>
        /// Maps each key string to a DateTimeOffset, so the time of last access keeps its UTC
        /// offset across the service boundary.
        /// </summary>
        [OperationContract]
        Dictionary<string, DateTimeOffset> GetLastIntegratorAccess();

        [OperationContract]
        OfficeContact GetOfficeContact(int id);

        [OperationContract]
        PatientCodeGenerationStyles GetPatientCodeGenerationStyles();

        [OperationContract]
        List<PatientCustomItem> GetPatientCustomList();
        
        /// <summary>
        /// Logo images cross the service as raw byte arrays. SetPortalLogo and SetPortalMobileLogo
        /// write the matching values back.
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

        /// <summary>
        /// isImagesIncluded is passed through on this call and on GetPracticeInfoItemsEx and
        /// GetPracticeInfoTypes, so callers choose per request whether image data is part of the
        /// result.
        /// </summary>
        [OperationContract]
        PracticeInfoType GetPracticeInfoItems(int infoTypeId, bool isImagesIncluded);

        /// <summary>
        /// Paged form of GetPracticeInfoItems: skipCount items are passed over and at most
        /// takeCount returned. For example, skipCount 20 with takeCount 10 asks for the third page
        /// of ten.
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

        [OperationContract]
        KeyValuePair<string, string> GetSystemPhoneInfo();

        [OperationContract]
        List<UserCaption> GetUserCaptions();

        [OperationContract]
        DatabaseSettings LoadDatabaseSettings();
        
        [OperationContract]
        void RemoveNotificationRegistration(string registrationId);

        [OperationContract]
        void SaveContactCategories(List<ContactCategory> contactCategories);

        [OperationContract]
        void SaveDatabaseSettings(DatabaseSettings settings);

        [OperationContract]
        void SaveDefaultImageCachePaths(List<string> imageCachePaths);

        [OperationContract]
        void SaveFileStorage(FileStorage fileStorage);

        /// <summary>
        /// patientId and resPartyId are both nullable, so a registration does not have to name
        /// either one. RemoveNotificationRegistration undoes it by the same registrationId.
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
        void SaveSystemFinancialSettings(SystemFinancialSettings settings);

        [OperationContract]
        void SaveUserCaptions(List<UserCaption> userCaptions);

        [OperationContract]
        void SendNewsMobileNotification(int infoItemId);

        /// <summary>
        /// Targets one patient by id. title and message are free text, and dataId is passed along
        /// with the NotificationType.
        /// </summary>
        [OperationContract]
        void SendPatientMobileNotification(int patientId, NotificationType type, string title, string message, int dataId);

        [OperationContract]
        void SetPortalLogo(byte[] imageBytes);

        [OperationContract]
        void SetPortalMobileLogo(byte[] imageBytes);

        /// <summary>
        /// Writes a single named entry. It pairs with GetSystemData through the same name string.
        /// </summary>
        [OperationContract]
        void SetSystemData(string name, string value);

        /// <summary>
        /// Takes the E.164 prefix and area code as separate strings. GetSystemPhoneInfo hands back
        /// a single key-value pair of strings.
        /// </summary>
        [OperationContract]
        void SetSystemPhoneInfo(string e164Prefix, string e164AreaCode);

        /// <summary>
        /// Reports its outcome as a bool, so callers have to check the return value.
        /// </summary>
        [OperationContract]
        bool UpdateProductKey(string productKey);

        #endregion
    }
}
