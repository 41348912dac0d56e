using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Interfaces;
using Dorvolor.Server.PresentationLayer;
using System.ServiceModel.Channels;

namespace Dorvolor.Client {
    /// <summary>
    /// Client-side adapter for the patient reward setup screens. Every permission and enabled check
    /// reads Globals and reports false when the global model is not loaded, so the screens fall
    /// back to read-only rather than throwing.
    /// </summary>
    public class EdgePatientRewardDataAdapter : IPatientRewardSetupDataAdapter {

        public EdgePatientRewardDataAdapter() {
            // Cache of prize image bytes keyed by prize id, kept for the life of this adapter.
            // Entries are never evicted or refreshed, so a prize image changed on the server is
            // not seen until a new adapter is created.
            ImageCache = new Dictionary<int, byte[]>();
        }

        /// <summary>
        /// A new BitmapImage is built on every read, so a binding that reads this repeatedly gets
        /// separate instances. The pack URI needs the Dorvolor.Media assembly to be resolvable at
        /// runtime.
        /// </summary>
        public ImageSource AddImage {
            get {
                Uri photo = new Uri("/Dorvolor.Media;Component/Common/add.png", UriKind.Relative);
                return new BitmapImage(photo);
            }
        }

        /// <summary>
        /// Only FullAccess grants the right; any other mode, or a missing security model, denies
        /// it.
        /// </summary>
        public bool CanAssignPrizes {
            get { return Globals.SecurityModel != null && Globals.SecurityModel.ManagePrizes == EdgeSecurityMode.FullAccess; }
        }

        public bool CanManageRewardCards {
            get { return Globals.SecurityModel != null && Globals.SecurityModel.ManageRewardCards == EdgeSecurityMode.FullAccess; }
        }

        public bool CanManageRewardPoints {
            get { return Globals.SecurityModel != null && Globals.SecurityModel.ManageRewardPoints == EdgeSecurityMode.FullAccess; }
        }

        public ImageSource DeleteImage {
            get {
                Uri photo = new Uri("/Dorvolor.Media;Component/Common/delete.png", UriKind.Relative);
                return new BitmapImage(photo);
            }
        }

        public ImageSource GoToImage {
            get {
                Uri photo = new Uri("/Dorvolor.Media;Component/Common/play.png", UriKind.Relative);
                return new BitmapImage(photo);
            }
        }

        public bool IsPatientRewardsEnabled {
            get { return (Globals.Data != null && Globals.Data.IsPatientRewardsEnabled); }
        }

        public ImageSource UndoImage {
            get {
                Uri photo = new Uri("/Dorvolor.Media;Component/Common/undo.png", UriKind.Relative);
                return new BitmapImage(photo);
            }
        }

        private Dictionary<int, byte[]> ImageCache { get; set; }

        /// <summary>
        /// The operator always comes from Globals and the setter discards its value, so assigning
        /// this property has no effect.
        /// </summary>
        public int OperatorId {
            get { return Globals.OperatorId; }
            set { }
        }

        #region PatientReward
        /// <summary>
        /// Deletes all prize requests in the provided list.
        /// </summary>
        /// <param name="requestIds">List of prize request ids.</param>
        public void DeletePrizeRequests(List<int> requestIds) {
            // The BritePAD integration is flagged as accessed before every call that changes
            // reward data on the server. Read-only calls and the settings saves do not flag it.
            Globals.IntegrationAccessed(EdgeIntegration.PatientRewards, null);
            CommManager<IPatientReward>.Invoke("PatientReward", client => client.DeletePrizeRequests(requestIds), ".DeletePrizeRequests(requestIds)");
        }

        /// <summary>
        /// Performs necessary logic to mark selected pending prize requests as fulfilled.
        /// </summary>
        /// <param name="requestIds">List of prize request ids.</param>
        public void FulfillPendingPrizeRequests(List<int> requestIds, int operatorId) {
            Globals.IntegrationAccessed(EdgeIntegration.PatientRewards, null);
            CommManager<IPatientReward>.Invoke("PatientReward", client => client.FulfillPendingPrizeRequests(requestIds, operatorId), ".FulfillPendingPrizeRequests(requestIds, operatorId)");
        }

        /// <summary>
        /// Gets a new and empty interface type as an <see cref="IPatientRewardSettingItem"/>.
        /// </summary>
        public IPatientRewardSettingItem GetNewCustomPointItem() {
            // Change tracking is turned on at creation so that the later save can tell this item
            // is new. This method builds the same object as GetNewPatientRewardSetting.
            return new PatientRewardSetting() { ChangeTracker = { ChangeTrackingEnabled = true } };
        }

        /// <summary>
        /// Gets a new and empty interface type as an <see cref="IPatientRewardSettingItem"/>.
        /// </summary>
        public IPatientRewardSettingItem GetNewPatientRewardSetting() {
            return new PatientRewardSetting() { ChangeTracker = { ChangeTrackingEnabled = true } };
        }

        /// <summary>
        /// Gets a new and empty interface type as an <see cref="IPatientRewardPrize"/>.
        /// </summary>
        public IPatientRewardPrize GetNewPrize() {
            // The default name gives the new prize a visible label in the list before staff edit
            // it.
            return new PatientRewardPrize() { ChangeTracker = { ChangeTrackingEnabled = true }, Name = "New Prize", };
        }

        /// <summary>
        /// Gets a new and empty interface type as an <see cref="IPatientRewardCard"/>.
        /// </summary>
        /// <param name="patientId">The patient id to assign the card to.</param>
        public IPatientRewardCard GetNewRewardCard(int patientId) {
            // When the global data is not loaded, the entry date falls back to the local clock
            // instead of the server's system time.
            return new PatientRewardCard() { 
                ChangeTracker = { ChangeTrackingEnabled = true },
                EntryOperatorId = OperatorId,
                EntryDate = (Globals.Data == null ? DateTimeOffset.Now : Globals.Data.SystemDateTime),
                PatientId = patientId,
            };
        }

        /// <summary>
        /// Gets the list of patient ids that are to be searched for when entering by card swipe.
        /// </summary>
        public List<int> GetPatientIdsByCardNumber(string cardNumber) {
            return CommManager<IPatientReward>.Invoke<List<int>>("PatientReward", client => client.GetPatientIdsByCardNumber(cardNumber), ".GetPatientIdsByCardNumber(cardNumber)");
        }

        /// <summary>
        /// Gets a list of items representing all of the criteria for earning patient reward points.
        /// </summary>
        public List<PatientRewardPointItem> GetRewardPointItems() {
            return CommManager<IPatientReward>.Invoke<List<PatientRewardPointItem>>("PatientReward", client => client.GetRewardPointItems(), ".GetRewardPointItems()");
        }

        /// <summary>
        /// Gets the list of point entries for the patient, ordered by reverse chronological order.
        /// </summary>
        /// <param name="patientId">The patient's database id.</param>
        public List<PatientRewardTrackingItem> GetRewardPointLedger(int patientId) {
            return CommManager<IPatientReward>.Invoke<List<PatientRewardTrackingItem>>("PatientReward", client => client.GetRewardPointLedger(patientId), ".GetRewardPointLedger(patientId)");
        }

        /// <summary>
        /// Loads the custom patient reward point items.
        /// </summary>
        /// <returns>List of setting items containing the name of the custom award and its points.</returns>
        public List<IPatientRewardSettingItem> LoadCustomPoints() {
            var retVal = CommManager<IEditors>.Invoke<List<PatientRewardSetting>>("Editors", client => client.LoadCustomPoints(), ".LoadCustomPoints()");
            // A null reply from the service becomes an empty list, so callers never receive null
            // from the list loaders that use this pattern.
            return (retVal ?? new List<PatientRewardSetting>()).Cast<IPatientRewardSettingItem>().ToList();
        }

        /// <summary>
        /// Gets a list of all available operators.
        /// </summary>
        public List<GenericDbItem> LoadOperators() {
            // Operators come from data already held in Globals, with no service call. The result
            // is empty when that data is not loaded.
            if (Globals.Data != null && Globals.Data.Operators != null) {
                return Globals.Data.Operators.Select(op => new GenericDbItem() { Id = op.Id, Name = op.Name }).ToList();
            } else {
                return new List<GenericDbItem>();
            }
        }

        /// <summary>
        /// Gets the list of card numbers that are associated with the given patient.
        /// </summary>
        /// <param name="patientId">The patient's database id.</param>
        public List<IPatientRewardCard> LoadPatientRewardCards(int patientId) {
            var retVal = CommManager<IPatientReward>.Invoke<List<PatientRewardCard>>("PatientReward", client => client.LoadPatientRewardCards(patientId), ".LoadPatientRewardCards(patientId)");
            return (retVal ?? new List<PatientRewardCard>()).Cast<IPatientRewardCard>().ToList();
        }

        /// <summary>
        /// Gets the list of card numbers that are associated with the given patient by the provided magnetic card.
        /// </summary>
        /// <param name="cardnumber">The number on the card.</param>
        public List<IPatientRewardCard> LoadPatientRewardCardsByCardNumber(String cardnumber) {
            var retVal = CommManager<IPatientReward>.Invoke<List<PatientRewardCard>>("PatientReward", client => client.LoadPatientRewardCardsByCardNumber(cardnumber), ".LoadPatientRewardCardsByCardNumber(cardnumber)");
            return (retVal ?? new List<PatientRewardCard>()).Cast<IPatientRewardCard>().ToList();
        }

        /// <summary>
        /// Gets the collection of information for the given patient.
        /// </summary>
        /// <param name="patientId">The database id of the patient being queried.</param>
        public PatientRewardPatient LoadPatientRewardPatient(int patientId) {
            return CommManager<IPatientReward>.Invoke<PatientRewardPatient>("PatientReward", client => client.LoadPatientRewardPatient(patientId), ".LoadPatientRewardPatient(patientId)");
        }


        /// <summary>
        /// Loads how much each patient reward point setting is per store.
        /// </summary>
        public List<IPatientRewardSettingItem> LoadPatientRewardSettingItems() {
            var retVal = CommManager<IEditors>.Invoke<List<PatientRewardSetting>>("Editors", client => client.LoadPatientRewardSettingItems(), ".LoadPatientRewardSettingItems()");
            return (retVal ?? new List<PatientRewardSetting>()).Cast<IPatientRewardSettingItem>().ToList();
        }

        /// <summary>
        /// Loads the patient reward point setting item represented by the provided enum.
        /// </summary>
        /// <param name="patientRewardSettingType">The <see cref="PatientRewardSettingType"/> for the setting being requested.</param>
        public IPatientRewardSettingItem LoadPatientRewardSettingItem(PatientRewardSettingType patientRewardSettingType) {
            // Unlike the list loaders, this passes the service result straight through and can
            // return null.
            return CommManager<IPatientReward>.Invoke<PatientRewardSetting>("PatientReward", client => client.LoadPatientRewardSettingItem(patientRewardSettingType), ".LoadPatientRewardSettingItem(patientRewardSettingType)");
        }

        /// <summary>
        /// Gets a byte array of the image file referenced by the provided id.
        /// </summary>
        /// <param name="id">The database id of the prize whose image file is to be loaded.</param>
        public byte[] LoadPrizeImage(int id) {
            // Load the image and cache it.
            if (ImageCache.ContainsKey(id)) {
                // A null result from an earlier call is also cached, so a prize with no image is
                // not asked for again.
                return ImageCache[id];
            } else {
                // Only this method reads or writes ImageCache, and nothing here locks it.
                // Concurrent calls for the same id can therefore both reach the service.
                byte[] retVal = CommManager<IPatientReward>.Invoke<byte[]>("PatientReward", client => client.LoadPrizeImage(id), ".LoadPrizeImage(id)");
                ImageCache[id] = retVal;
                return retVal;
            }
        }

        /// <summary>
        /// Gets the list of prizes that are configured for this store.
        /// </summary>
        public List<IPatientRewardPrize> LoadPrizes() {
            var retVal = CommManager<IEditors>.Invoke<List<PatientRewardPrize>>("Editors",client => client.LoadPatientRewardPrizes(), ".LoadPatientRewardPrizes()");
            return (retVal ?? new List<PatientRewardPrize>()).Cast<IPatientRewardPrize>().ToList();
        }

        /// <summary>
        /// Loads the collection of pending and fulfilled prize requests.
        /// </summary>
        public List<IPatientRewardPrizeRequest> LoadPatientRewardPrizeRequests() {
            var retVal = CommManager<IPatientReward>.Invoke<List<PatientRewardPrizeRequest>>("PatientReward", client => client.LoadPatientRewardPrizeRequests(), ".LoadPatientRewardPrizeRequests()");
            return (retVal ?? new List<PatientRewardPrizeRequest>()).Cast<IPatientRewardPrizeRequest>().ToList();
        }

        /// <summary>
        /// Saves the patient reward cards in the specified list. Cards with a change status of <see cref="ChangeTrackState.Removed"/> will be deleted.
        /// </summary>
        /// <param name="cards">List of <see cref="IPatientRewardCard"/> objects to save.</param>
        public void SavePatientRewardCards(List<IPatientRewardCard> cards) {
            // A null list is ignored without a server call or the integration flag.
            if (cards == null) {
                return;
            }
            Globals.IntegrationAccessed(EdgeIntegration.PatientRewards, null);
            // The cast requires every element to be a concrete PatientRewardCard, such as those
            // from GetNewRewardCard or the loaders. Any other implementation throws
            // InvalidCastException.
            CommManager<IPatientReward>.Invoke("PatientReward", client => client.SavePatientRewardCards(cards.Cast<PatientRewardCard>().ToList()), ".SavePatientRewardCards(cards)");
        }

        /// <summary>
        /// Saves the new reward point entries.
        /// </summary>
        /// <param name="pointItemsToSave">List of patient reward point entries to save.</param>
        public void SavePatientRewardPointEntries(List<PatientRewardTrackingItem> pointItemsToSave) {
            Globals.IntegrationAccessed(EdgeIntegration.PatientRewards, null);
            CommManager<IPatientReward>.Invoke("PatientReward", client => client.SavePatientRewardPointEntries(pointItemsToSave), ".SavePatientRewardPointEntries(pointItemsToSave)");
        }

        /// <summary>
        /// Saves the setting with the specified type.
        /// </summary>
        /// <param name="settingName">The name of the setting.</param>
        /// <param name="settingValue">Setting integer as a string.</param>
        /// <param name="settingType">The <see cref="PatientRewardSettingType"/> of the item to save.</param>
        public void SavePatientRewardSetting(string settingName, string settingValue, PatientRewardSettingType? settingType) {
            CommManager<IPatientReward>.Invoke("PatientReward", client => client.SavePatientRewardSetting(settingName, settingValue, settingType), ".SavePatientRewardSetting(settingName, settingValue, settingType)");
        }

        /// <summary>
        /// Saves the patient reward prizes in the specified list. Prizes with a change status of <see cref="ChangeTrackState.Removed"/> will be deleted. 
        /// </summary>
        /// <param name="prizesToSave">The list of prize items to save.</param>
        public void SavePrizes(List<IPatientRewardPrize> prizesToSave) {
            if (prizesToSave == null) {
                return;
            }
            Globals.IntegrationAccessed(EdgeIntegration.PatientRewards, null);
            // As with cards, every element must be a concrete PatientRewardPrize or the cast
            // throws.
            CommManager<IEditors>.Invoke("Editors", client => client.SavePatientRewardPrizes(prizesToSave.Cast<PatientRewardPrize>().ToList()), ".SavePatientRewardPrizes(prizesToSave)");
        }

        /// <summary>
        /// Saves the patient reward setting item. If it has a valid <see cref="PatientRewardSettingType"/>
        /// it will use the standard save method instead of editing the custom point setting items.
        /// </summary>
        /// <param name="itemsToSave">Collection of patient reward setting items that need to be saved.</param>
        public void SaveSettingItems(List<IPatientRewardSettingItem> itemsToSave) {
            if (itemsToSave == null) {
                return;
            }
            // Every element must be a concrete PatientRewardSetting. Deciding between the standard
            // save and the custom-point save happens on the server side of Editors.
            CommManager<IEditors>.Invoke("Editors", client => client.SaveSettingItems(itemsToSave.Cast<PatientRewardSetting>().ToList()), ".SaveSettingItems(itemsToSave)");
        }

        /// <summary>
        /// Turns the patient rewards on/off
        /// </summary>
        /// <param name="isEnabled">bool</param>
        public void SetPatientRewardState(bool isEnabled) {
            CommManager<IPatientReward>.Invoke("PatientReward", client => client.SetPatientRewardStatus(isEnabled), ".SetPatientRewardStatus(isPatientRewardsEnabled)");
        }
        #endregion
    }
}
