/*
 * Data and permission boundary for patient reward setup. It exposes toolbar images, permission
 * flags and the enabled state, and loads and saves cards, prizes, custom point items, ledger
 * entries, settings and prize requests. The GetNew methods return fresh objects, while the Save
 * methods take whole lists, so several edits are saved in one call. Prize images are fetched one
 * at a time by id through LoadPrizeImage.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface IPatientRewardSetupDataAdapter
    {
        ImageSource AddImage { get; }
        bool CanAssignPrizes { get; }
        bool CanManageRewardCards { get; }
        bool CanManageRewardPoints { get; }
        ImageSource DeleteImage { get; }
        ImageSource GoToImage { get; }
        bool IsPatientRewardsEnabled { get; }
        /// <summary>
        /// The only settable property here; the permission flags and images are read-only.
        /// </summary>
        int OperatorId { get; set; }
        ImageSource UndoImage { get; }

        void DeletePrizeRequests(List<int> rquestIds);
        /// <summary>
        /// The operator is passed explicitly here, separate from the OperatorId property.
        /// </summary>
        void FulfillPendingPrizeRequests(List<int> requestIds, int operatorId);
        IPatientRewardSettingItem GetNewCustomPointItem();
        IPatientRewardSettingItem GetNewPatientRewardSetting();
        IPatientRewardPrize GetNewPrize();
        IPatientRewardCard GetNewRewardCard(int patientId);
        /// <summary>
        /// Returns a list, so one card number can map to more than one patient.
        /// </summary>
        List<int> GetPatientIdsByCardNumber(string cardNumber);
        List<PatientRewardPointItem> GetRewardPointItems();
        List<PatientRewardTrackingItem> GetRewardPointLedger(int patientId);
        List<IPatientRewardSettingItem> LoadCustomPoints();
        List<GenericDbItem> LoadOperators();
        List<IPatientRewardCard> LoadPatientRewardCards(int patientId);
        List<IPatientRewardCard> LoadPatientRewardCardsByCardNumber(string cardnumber);
        PatientRewardPatient LoadPatientRewardPatient(int patientId);
        List<IPatientRewardPrizeRequest> LoadPatientRewardPrizeRequests();
        IPatientRewardSettingItem LoadPatientRewardSettingItem(PatientRewardSettingType patientRewardSettingType);
        List<IPatientRewardSettingItem> LoadPatientRewardSettingItems();
        byte[] LoadPrizeImage(int id);
        List<IPatientRewardPrize> LoadPrizes();
        void SavePatientRewardCards(List<IPatientRewardCard> cards);
        void SavePatientRewardPointEntries(List<PatientRewardTrackingItem> pointItemsToSave);
        /// <summary>
        /// The setting type is nullable, so a setting may be saved with only a name and a value.
        /// </summary>
        void SavePatientRewardSetting(string settingName, string settingValue, PatientRewardSettingType? settingType);
        void SavePrizes(List<IPatientRewardPrize> prizesToSave);
        void SaveSettingItems(List<IPatientRewardSettingItem> itemsToSave);
        void SetPatientRewardState(bool isEnabled);
    }
}
