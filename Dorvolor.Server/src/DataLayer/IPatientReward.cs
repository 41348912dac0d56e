/*
 * Declares the WCF service contract for the patient reward program. It covers points added at
 * appointment sign-in or against treatment chart rows, reward cards and card-number lookups,
 * prizes with their stock and images, prize requests, and the program settings and on/off status.
 * Most collections are loaded and saved as whole lists. Every member but one carries
 * OperationContract.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.DataLayer
{
	[ServiceContract]
	public interface IPatientReward : IBaseDataLayerContract, IBaseServiceContract
	{
		// Points

		[OperationContract]
		void AddSignInPoints(int patientId, int appointmentId, int points, string description, PatientRewardSettingType pointType);

		/// <summary>
		/// Chart-row points are keyed by the row id alone, whereas sign-in points take both a
		/// patient and an appointment id.
		/// </summary>
		[OperationContract]
		void AddTxChartRowPoints(int rowId, int points, string description);

		/// <summary>
		/// This is the only member here without OperationContract, so WCF does not publish it to
		/// remote clients. It can only be called on an in-process reference to the interface.
		/// </summary>
		List<int> CheckPrizeRequests(List<int> requestIds);
		
		[OperationContract]
		void DeletePrizeRequests(List<int> requestIds);

		[OperationContract]
		void DeleteRewardTrackingItem(int patientRewardTrackingId);

		/// <summary>
		/// Removal takes just the appointment id, one of the two keys AddSignInPoints receives.
		/// </summary>
		[OperationContract]
		void DeleteSignInPoints(int appointmentId);


		[OperationContract]
		void DeleteTxChartRowPoints(int rowId, bool includeUseDeleted);

		/// <summary>
		/// The whole batch of request ids goes through in one call, together with a single operator
		/// id.
		/// </summary>
		[OperationContract]
		void FulfillPendingPrizeRequests(System.Collections.Generic.List<int> requestIds, int operatorId);

		[OperationContract]
		List<PatientRewardPointItem> GetCustomRewardPointItems();

		[OperationContract]
		List<int> GetPatientIdsByCardNumber(string cardNumber);

		//For expanded patient portal
		[OperationContract]
		PatientRewardHistory GetPatientRewardHistory(int patientId);

		[OperationContract]
		List<PatientRewardHistory> GetPatientRewardHistoryByResParty(int resPartyId);

		/// <summary>
		/// Paging by counts: for example, skipCount 20 with takeCount 10 asks for the third block
		/// of ten prizes.
		/// </summary>
		[OperationContract]
		List<PatientRewardPrize> GetPatientRewardPrizeBatch(int skipCount, int takeCount);

		/// <summary>
		/// The out-of-stock flag has a counterpart in GetPrizesForPrizeSelector, and
		/// IsPrizeOutOfStock checks a single prize.
		/// </summary>
		[OperationContract]
		List<PatientRewardPrizeInfo> GetPatientRewardPrizeListForPortal(bool includeOutOfStock);

		[OperationContract]
		PatientRewardSignInInfo GetPatientRewardSignInfo(int appointmentId);

		/// <summary>
		/// Reads the same program-wide flag that SetPatientRewardStatus writes. Neither call takes
		/// a patient.
		/// </summary>
		[OperationContract]
		bool GetPatientRewardStatus();

		//prizes
		[OperationContract]
		PatientRewardPrize GetPrize(int prizeId);

		[OperationContract]
		List<PrizeSelectorPrize> GetPrizesForPrizeSelector(bool showOutOfStockItems);

		[OperationContract]
		List<PatientRewardTracking> GetRewardItemsByAppointment(int appointmentId);

		[OperationContract]
		List<PatientRewardPointItem> GetRewardPointItems();

		[OperationContract]
		List<PatientRewardTrackingItem> GetRewardPointLedger(int patientId);

		[OperationContract]
		List<PatientRewardSetting> GetSignInSettings();

		//For Prize Selector
		[OperationContract]
		bool IsPrizeOutOfStock(int prizeId);

		[OperationContract]
		List<PatientRewardSetting> LoadCustomPoints();

		[OperationContract]
		List<PatientRewardCard> LoadPatientRewardCards(int patientId);

		/// <summary>
		/// Cards can be looked up by patient here or by card number. GetPatientIdsByCardNumber goes
		/// the other way, from a card number to patient ids.
		/// </summary>
		[OperationContract]
		List<PatientRewardCard> LoadPatientRewardCardsByCardNumber(string cardnumber);

		[OperationContract]
		PatientRewardPatient LoadPatientRewardPatient(int patientId);

		[OperationContract]
		List<PatientRewardPrizeRequest> LoadPatientRewardPrizeRequests(int patientId);

		[OperationContract]
		List<PatientRewardPrize> LoadPatientRewardPrizes(bool includePrizeHistory);

		[OperationContract]
		PatientRewardSetting LoadPatientRewardSettingItem(PatientRewardSettingType patientRewardSettingType);

		[OperationContract]
		List<PatientRewardSetting> LoadPatientRewardSettingItems();

		/// <summary>
		/// Prize images travel as raw bytes, and the contract fixes no image format.
		/// </summary>
		[OperationContract]
		byte[] LoadPrizeImage(int id);

		[OperationContract]
		List<PatientRewardPrize> LoadPrizes(List<int> prizeIds);

		[OperationContract]
		PrizeSelectorPatient LoadPrizeSelectorPatient(int patientId);

		[OperationContract]
		List<PrizeSelectorPatient> LoadPrizeSelectorPatients(PrizeSelectorPatientFilter prizeSelectorPatientFilter);


		/// <summary>
		/// The card's track data arrives already parsed into a string, not as a card id.
		/// </summary>
		[OperationContract]
		void LogRewardCardUse(string parsedTrackData);

		[OperationContract]
		void RequestPrize(int patientId, int prizeId);		

		[OperationContract]
		void SavePatientRewardCards(List<PatientRewardCard> cards);

		[OperationContract]
		void SavePatientRewardPointEntries(List<PatientRewardTrackingItem> pointItemsToSave);

		[OperationContract]
		void SavePatientRewardPrizes(List<PatientRewardPrize> prizes);

		//Saves from settings form
		[OperationContract]
		void SavePatientRewardSetting(string settingName, string settingValue, PatientRewardSettingType? settingType);

		/// <summary>
		/// The setting type is nullable in SavePatientRewardSetting above, so a caller may save a
		/// setting with no type.
		/// </summary>
		[OperationContract]
		void SaveSettingItems(List<PatientRewardSetting> itemsToSave);
		
		[OperationContract]
		void SaveTrackingItems(List<PatientRewardTracking> trackingItems);
        
		[OperationContract]
		void SetPatientRewardStatus(bool isEnabled);

	}
}
