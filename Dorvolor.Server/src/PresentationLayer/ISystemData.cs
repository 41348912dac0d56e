/*
 * Exposes system-wide settings and reference data as a request-reply WCF contract, and
 * CreateEventLogItem is its only one-way operation. Many members come in get and save pairs over
 * the same type, such as captions, contact categories, custom lists, practice info and file
 * storage. Binary payloads such as logos and zip codes travel as byte arrays. Each operation is
 * bound by its method name, so renaming one changes what deployed clients call.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.PresentationLayer
{
	[ServiceContract]
	public interface ISystemData : IBasePresentationLayerContract
	{
		/// <summary>
		/// The DateTimeOffset result carries its UTC offset, so a client in another time zone can
		/// still compare it exactly.
		/// </summary>
		[OperationContract]
		DateTimeOffset GetDateTime();

		/// <summary>
		/// Being one-way, this returns as soon as the message is sent, and a failure to write the
		/// entry never reaches the caller. The operation must keep its void return.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void CreateEventLogItem(EventLog eventItem);

		[OperationContract]
		string GetSystemData(string name);

		/// <summary>
		/// Takes a list of key names and returns a string-to-string dictionary in one round trip,
		/// instead of one GetSystemData call per name.
		/// </summary>
		[OperationContract]
		Dictionary<string, string> GetSystemDataByKeys(List<string> keys);

		[OperationContract]
		List<UserCaption> GetUserCaptions();

		/// <summary>
		/// Images travel as whole byte arrays in one buffered message, so the binding's message
		/// size limit caps how large a logo can be.
		/// </summary>
		[OperationContract]
		void SetPortalLogo(byte[] imageBytes);

		[OperationContract]
		byte[] GetPortalLogo();

		[OperationContract]
		void SetPortalMobileLogo(byte[] imageBytes);

		[OperationContract]
		byte[] GetPortalMobileLogo();

		[OperationContract]
		void SetSystemData(string name, string value);
		[OperationContract]
		void SetSystemDataInvalidateCache(string name, string value, string cachedPropertyName);

		[OperationContract]
		void SaveUserCaptions(List<UserCaption> userCaptions);

		[OperationContract]
		AddressAndContact GetPracticeAddress();

		[OperationContract]
		List<string> GetEnabledDatacenterIntegrations();

		[OperationContract]
		string GetIntegratorPracticeInfo();

		[OperationContract]
		string GetOfficesXml();

		[OperationContract]
		DefaultHistoryCategoryHelper GetDefaultHistoryCategories();

		[OperationContract]
		void SaveDefaultHistoryCategories(DefaultHistoryCategoryHelper defaults);

		[OperationContract]
		FormEmailClientSettings GetFormEmailClientSettings();

		[OperationContract]
		List<ContactCategory> GetContactCategories();

		[OperationContract]
		void SaveContactCategories(List<ContactCategory> contactCategories);

		[OperationContract]
		List<ContactType> GetContactTypes();

		[OperationContract]
		List<ContactStyle> GetContactStyles();

		/// <summary>
		/// DateTimeOffset values keep their offset, so access times taken in different zones still
		/// order correctly.
		/// </summary>
		[OperationContract]
		Dictionary<string, DateTimeOffset> GetLastIntegratorAccess();

		[OperationContract]
		string GetStatusesXml();

		[OperationContract]
		PracticeInfo GetPracticeInfo();

		[OperationContract]
		List<Dorvolor.DataTypes.FamilyRelationship> GetFamilyRelationships();

		[OperationContract]
		byte[] GetPracticeInfoData(int dataId);

		[OperationContract]
		void SavePracticeInfo(PracticeInfo practiceInfo);

		[OperationContract]
		PracticeInfoType GetPracticeInfoItems(int infoTypeId);

		/// <summary>
		/// The numbered and Ex variants must carry distinct names because a WCF contract rejects
		/// two operations with the same name. Clients get whichever behaviour sits behind the name
		/// they call.
		/// </summary>
		[OperationContract]
		PracticeInfoType GetPracticeInfoItems2(int infoTypeId);
		
		/// <summary>
		/// skipCount and takeCount are plain ints that the contract does not range-check, so zero
		/// or negative values reach the service unchanged.
		/// </summary>
		[OperationContract]
		List<PracticeInfoItem> GetPracticeInfoItemsEx(int infoTypeId, int skipCount, int takeCount);
		
		[OperationContract]
		List<PracticeInfoItem> GetPracticeInfoItemsEx2(int infoTypeId, int skipCount, int takeCount);
		
		[OperationContract]
		List<PracticeInfoType> GetPracticeInfoTypes();

		[OperationContract]
		List<PracticeInfoType> GetPracticeInfoTypes2();

		[OperationContract]
		List<PracticeInfoType> GetPracticeInfoItemsForEditor();

		[OperationContract]
		void SavePracticeInfoItems(List<PracticeInfoType> infoTypes);
		
		[OperationContract]
		void SendNewsMobileNotification(int infoItemId);

		[OperationContract]
		void SendPatientMobileNotification(int patientId, string title, string message);

		/// <summary>
		/// This is the only operation in the contract that returns a bool, so the caller must check
		/// that value to learn the outcome.
		/// </summary>
		[OperationContract]
		bool UpdateProductKey(string productKey);

		[OperationContract]
		PatientCodeGenerationStyles GetPatientCodeGenerationStyles();

		[OperationContract]
		void SavePatientCodeGenerationStyles(PatientCodeGenerationStyles styles);

		[OperationContract]
		List<FileStorage> GetAllFileStorage();

		[OperationContract]
		void SaveFileStorage(FileStorage fileStorage);

		/// <summary>
		/// An empty Guid list is still a valid message, and how it is handled is left to the
		/// service.
		/// </summary>
		[OperationContract]
		List<FileStorage> GetFileStorage(List<Guid> guids);

		[OperationContract]
		void SaveDatabaseSettings(DatabaseSettings settings);

		[OperationContract]
		DatabaseSettings LoadDatabaseSettings();

		/// <summary>
		/// The parameter name marks the bytes as compressed, but the contract only moves bytes and
		/// checks no format.
		/// </summary>
		[OperationContract]
		void SaveZipCodes(byte[] compressedZipCodes);

		[OperationContract]
		byte[] GetZipCodes();

		/// <summary>
		/// patientId and resPartyId are nullable, so a registration can carry either, both or
		/// neither. MobileOsType values must exist on both client and service for the enum to
		/// deserialize.
		/// </summary>
		[OperationContract]
		void SaveNotificationRegistration(string registrationId, DataTypes.Enumerations.MobileOsType osType, int? patientId, int? resPartyId, bool isDebug);

		[OperationContract]
		void RemoveNotificationRegistration(string registrationId);

		[OperationContract]
		List<ResPartyCustomItem> GetResPartyCustomList();

		[OperationContract]
		void SaveResPartyCustomList(List<ResPartyCustomItem> customList);

		[OperationContract]
		List<PatientCustomItem> GetPatientCustomList();
		
		[OperationContract]
		void SavePatientCustomList(List<PatientCustomItem> customList);

		[OperationContract]
		SystemFinancialSettings GetSystemFinancialSettings();

		[OperationContract]
		List<OfficeContact> GetAllOfficeContacts();

		[OperationContract]
		OfficeContact GetOfficeContact(int id);

		[OperationContract]
		void SaveOfficeContact(OfficeContact officeContact);

		[OperationContract]
		List<DataTypes.DataClasses.LinkedPublishServer> GetLinkedNotificationServers();

		[OperationContract]
		List<SubscriptionReportingData> GetCurrentSubscribers();

		[OperationContract]
		byte[] GetAllSystemData();

		[OperationContract]
		KeyValuePair<string, string> GetSystemPhoneInfo();

		/// <summary>
		/// Prefix and area code are strings, so leading zeros or a plus sign survive, which an
		/// integer type would drop.
		/// </summary>
		[OperationContract]
		void SetSystemPhoneInfo(string e164Prefix, string e164AreaCode);
	}
}
