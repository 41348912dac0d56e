/*
 * Declares the WCF service contract for the patient reward program: reward cards and card lookups,
 * point items and point ledgers, tracking entries, prize lists and stock, prize requests, and the
 * program's settings and on/off status. Implementers must also satisfy
 * IBasePresentationLayerContract. Every operation except LogRewardCardUse is request-reply, so the
 * caller waits for the server's answer and receives any fault it raises. Prize requests are
 * created one at a time by patient and prize id. They can then be acted on in bulk, either by id
 * list or as full request objects.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.PresentationLayer
{
    [ServiceContract]
    public interface IPatientReward : IBasePresentationLayerContract
    {
        /// <summary>
        /// Acts on requests by id alone, so the caller must already hold the ids, for example from
        /// LoadPatientRewardPrizeRequests.
        /// </summary>
        [OperationContract]
        void DeletePrizeRequests(List<int> requestIds);

        /// <summary>
        /// Besides the request ids, it takes the id of the operator doing the fulfilment.
        /// </summary>
        [OperationContract]
        void FulfillPendingPrizeRequests(List<int> requestIds, int operatorId);

        [OperationContract]
        List<PatientRewardPointItem> GetCustomRewardPointItems();

        [OperationContract]
        List<int> GetPatientIdsByCardNumber(string cardNumber);

        /// <summary>
        /// Takes a skip count and a take count. With skipCount 40 and takeCount 20, a caller asks
        /// for the third block of 20 prizes.
        /// </summary>
        [OperationContract]
        List<PatientRewardPrize> GetPatientRewardPrizeBatch(
            int skipCount,
            int takeCount);

        [OperationContract]
        PatientRewardHistory GetPatientRewardHistory(int patientId);

        [OperationContract]
        List<PatientRewardHistory> GetPatientRewardHistoryByResParty(
            int resPartyId);

        [OperationContract]
        PatientRewardSignInInfo GetPatientRewardSignInfo(int appointmentId);

        /// <summary>
        /// Pairs with SetPatientRewardStatus; the whole program's state travels as a single bool.
        /// </summary>
        [OperationContract]
        bool GetPatientRewardStatus();
        /// <summary>
        /// The bool decides whether out-of-stock prizes are part of the list returned to the
        /// selector.
        /// </summary>
        [OperationContract]
        List<PrizeSelectorPrize> GetPrizesForPrizeSelector(bool showOutOfStockItems);

        [OperationContract]
        List<PatientRewardPointItem> GetRewardPointItems();

        [OperationContract]
        List<PatientRewardTrackingItem> GetRewardPointLedger(int patientId);

        [OperationContract]
        bool IsPrizeOutOfStock(int prizeId);

        [OperationContract]
        List<PatientRewardCard> LoadPatientRewardCards(int patientId);

        [OperationContract]
        List<PatientRewardCard> LoadPatientRewardCardsByCardNumber(
            string cardnumber);

        [OperationContract]
        PatientRewardPatient LoadPatientRewardPatient(int patientId);

        [OperationContract]
        List<PatientRewardPrizeRequest> LoadPatientRewardPrizeRequests();

        /// <summary>
        /// Reads one setting chosen by enum value, while SavePatientRewardSetting writes by name
        /// with an optional enum.
        /// </summary>
        [OperationContract]
        PatientRewardSetting LoadPatientRewardSettingItem(
            PatientRewardSettingType patientRewardSettingType);

        /// <summary>
        /// Returns the image as raw bytes rather than a typed object.
        /// </summary>
        [OperationContract]
        byte[] LoadPrizeImage(int id);

        [OperationContract]
        List<PrizeSelectorPatient> LoadPrizeSelectorPatients(
            PrizeSelectorPatientFilter prizeSelectorPatientFilter);

        /// <summary>
        /// One-way: the call returns as soon as the message is sent, with no result. No server
        /// fault reaches the caller, so a failed log goes unnoticed by the client.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void LogRewardCardUse(string parsedTrackData);

        [OperationContract]
        void ProcessPrizeRequests(
            List<PatientRewardPrizeRequest> requestsToProcess);

        /// <summary>
        /// The bool result is the only signal the caller gets about whether the request was
        /// accepted.
        /// </summary>
        [OperationContract]
        bool RequestPrize(int patientId, int prizeId);

        [OperationContract]
        void SavePatientRewardCards(List<PatientRewardCard> cards);

        [OperationContract]
        void SavePatientRewardPointEntries(
            List<PatientRewardTrackingItem> pointItemsToSave);

        /// <summary>
        /// settingType is nullable, so a caller may save a setting by name and value alone.
        /// </summary>
        [OperationContract]
        void SavePatientRewardSetting(
            string settingName,
            string settingValue,
            PatientRewardSettingType? settingType);

        [OperationContract]
        void SaveTrackingItems(
            List<PatientRewardTracking> trackingItems);

        [OperationContract]
        void SetPatientRewardStatus(bool isEnabled);
    }
}
