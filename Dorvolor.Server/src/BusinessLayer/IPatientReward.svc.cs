/*
 * Declares the WCF service contract for patient rewards, covering sign-in and chart-row points,
 * prize requests, prizes and their images, reward cards, point ledgers, histories and settings.
 * Remote clients call each operation with only the ids, lists, strings and flags in its signature
 * and get back data classes or lists of them. The contract also extends two base contracts, so an
 * implementing service must satisfy those as well.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes;
using System.ServiceModel;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.BusinessLayer
{
	/// <summary>
	/// ServiceContract makes this interface the WCF contract. WCF dispatches each incoming message
	/// by operation name to the implementing service class.
	/// </summary>
	[ServiceContract]
    public interface IPatientReward : IBaseBusinessLayerContract, IBaseServiceContract
    {
        [OperationContract]
        void AddSignInPoints(int patientId, int appointmentId);

        [OperationContract]
        void AddTxChartPoints(int rowId);

        /// <summary>
        /// This member has no OperationContract, so WCF leaves it out of the service contract and
        /// remote clients cannot call it. Only code that holds the implementing object directly
        /// can. It maps a list of request ids to a list of ints, and the signature fixes no link
        /// between the lengths of the two lists.
        /// </summary>
        List<int> CheckPrizeRequests(List<int> requestIds);

        [OperationContract]
        void DeletePrizeRequests(List<int> requestIds);

        [OperationContract]
        void DeleteRewardTrackingItem(int patientRewardTrackingId);

        [OperationContract]
        void DeleteSignInPoints(int appointmentId);

        [OperationContract]
        void DeleteTxChartRowPoints(int rowId, bool includeUseDeleted);

        [OperationContract]
        void FulfillPendingPrizeRequests(List<int> requestIds, int operatorId);

        [OperationContract]
        List<PatientRewardPointItem> GetCustomRewardPointItems();

        [OperationContract]
        List<int> GetPatientIdsByCardNumber(string cardNumber);

        [OperationContract]
        PatientRewardHistory GetPatientRewardHistory(int patientId);

        [OperationContract]
        List<PatientRewardHistory> GetPatientRewardHistoryByResParty(int resPartyId);

        /// <summary>
        /// Callers page through prizes with these two counts. For example, pages of ten use
        /// skipCount 0, 10, 20 and takeCount 10, so skip 20 with take 10 asks for the third page.
        /// The contract sets no range on either value.
        /// </summary>
        [OperationContract]
        List<PatientRewardPrize> GetPatientRewardPrizeBatch(int skipCount, int takeCount);

        /// <summary>
        /// This overload and GetPrizesForPrizeSelector each take their own flag for out-of-stock
        /// prizes and return different result types: one for the portal and one for the prize
        /// selector.
        /// </summary>
        [OperationContract]
        List<PatientRewardPrizeInfo> GetPatientRewardPrizeListForPortal(bool includeOutOfStock);

        [OperationContract]
        PatientRewardSignInInfo GetPatientRewardSignInfo(int appointmentId);

        /// <summary>
        /// Neither this read nor SetPatientRewardStatus takes a patient id, so the enabled flag
        /// they name cannot vary by patient through this contract.
        /// </summary>
        [OperationContract]
        bool GetPatientRewardStatus();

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
        bool IsPrizeOutOfStock(int prizeId);

        [OperationContract]
        List<PatientRewardSetting> LoadCustomPoints();

        [OperationContract]
        List<PatientRewardCard> LoadPatientRewardCards(int patientId);

        [OperationContract]
        List<PatientRewardCard> LoadPatientRewardCardsByCardNumber(string cardnumber);

        [OperationContract]
        PatientRewardPatient LoadPatientRewardPatient(int patientId);

        [OperationContract]
        List<PatientRewardPrizeRequest> LoadPatientRewardPrizeRequests(int patientId);

        [OperationContract]
        List<PatientRewardPrize> LoadPatientRewardPrizes(bool includePrizeHistory);
        
        /// <summary>
        /// The setting type is required here, while SavePatientRewardSetting accepts it as
        /// nullable, so a setting can be saved with no type.
        /// </summary>
        [OperationContract]
        PatientRewardSetting LoadPatientRewardSettingItem(PatientRewardSettingType patientRewardSettingType);

        [OperationContract]
        List<PatientRewardSetting> LoadPatientRewardSettingItems();

        /// <summary>
        /// Returns raw image bytes with no format information, so the caller decides how to decode
        /// them.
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
        /// Takes card track data as already parsed text, so parsing happens on the caller's side
        /// before this call.
        /// </summary>
        [OperationContract]
        void LogRewardCardUse(string parsedTrackData);

        [OperationContract]
        void RequestPrize(int patientId, int prizeId);

        [OperationContract]
        void SavePatientRewardCards(List<PatientRewardCard> cards);

        /// <summary>
        /// Point entries are saved as PatientRewardTrackingItem, the same type that
        /// GetRewardPointLedger returns. SaveTrackingItems uses the separate PatientRewardTracking
        /// type.
        /// </summary>
        [OperationContract]
        void SavePatientRewardPointEntries(List<PatientRewardTrackingItem> pointItemsToSave);

        [OperationContract]
        void SavePatientRewardPrizes(List<PatientRewardPrize> prizes);

        [OperationContract]
        void SavePatientRewardSetting(string settingName, string settingValue, PatientRewardSettingType? settingType);

        [OperationContract]
        void SaveSettingItems(List<PatientRewardSetting> itemsToSave);

        [OperationContract]
        void SaveTrackingItems(List<PatientRewardTracking> trackingItems);

        [OperationContract]
        void SetPatientRewardStatus(bool isEnabled);
    }
}
