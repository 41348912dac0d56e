using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Interfaces;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Represents Patient Reward Program setting items that can be customized from the settings user control. 
    /// </summary>
    public class PatientRewardSettings : INotifyPropertyChanged
    {
        #region Fields (3)

        /// <summary>
        /// Shown by PatientRewardPointLabel whenever the stored label is missing or whitespace. The
        /// setter also stores this instead of a blank value.
        /// </summary>
        private const string DefaultPatientRewardPointLabel = "Patient Reward Points";

        /// <summary>
        /// Parsed cache of the comma-delimited setting. Null means it is re-read from SettingItems
        /// on the next get.
        /// </summary>
        private List<int> _prizeRequestOperatorIdsToNotify;

        private List<IPatientRewardSettingItem> _settingItems;

        private IPatientRewardSetupDataAdapter _dataAdapter;

        #endregion Fields

        #region Properties (21)

        /// <summary>
        /// Indicates whether at least one sign-in type is used
        /// </summary>
        public bool IsSigninEnabled
        {
            get
            {
                // A null point setting fails both comparisons, so an unset value counts as off.
                // Example: early null and late 5 gives true; both 0 gives false.
                return (SigninEarlyPoints > 0 || SigninLatePoints > 0);
            }
        }

        /// <summary>
        /// Gets or sets a setting valued as comma separated list of integers (Operator Ids) to whom emails should be sent when
        /// a patient requests a prize.
        /// </summary>
        public List<int> PrizeRequestOperatorIdsToNotify
        {
            get
            {
                // The list is built once and then cached. Edits made directly to the returned list
                // are not written back to the setting; assign the property to store them.
                if (_prizeRequestOperatorIdsToNotify == null)
                {
                    _prizeRequestOperatorIdsToNotify = new List<int>();
                    var setting = GetSettingByType<string>(PatientRewardSettingType.PrizeRequestOperatorIdsToNotify);
                    if (!string.IsNullOrWhiteSpace(setting))
                    {
                        // Example: "3,7" gives [3, 7]. Every part must parse as an int, so a blank
                        // or non-numeric part such as "3,,7" makes int.Parse throw.
                        _prizeRequestOperatorIdsToNotify.AddRange(setting.Split(',').Select(int.Parse));
                    }
                }

                return _prizeRequestOperatorIdsToNotify;
            }

            set
            {
                // Clears the cache so the next get re-parses what is stored below. A null or empty
                // list is stored as an empty string, which the getter reads back as no ids.
                _prizeRequestOperatorIdsToNotify = null;
                SetSettingByType(PatientRewardSettingType.PrizeRequestOperatorIdsToNotify,
                    (value == null || value.Count == 0) ? string.Empty : value.GetDelimitedString(",", string.Empty));

                RaisePropertyChanged("PrizeRequestOperatorIdsToNotify");
            }
        }

        /// <summary>
        /// Gets or sets a list of dynamic patient reward points conditions.
        /// </summary>
        public List<IPatientRewardSettingItem> SettingItems
        {
            get
            {
                if (_settingItems != null)
                    return _settingItems;

                // With no adapter and no assigned list this returns null. Reads then yield
                // defaults and writes are ignored.
                if (DataAdapter == null)
                    return null;

                // Loaded at most once; later reads reuse the same list until SettingItems or
                // DataAdapter is assigned again.
                _settingItems = DataAdapter.LoadPatientRewardSettingItems();

                return _settingItems;
            }
            // Replaces the list as it is, with no load from the adapter.
            set { _settingItems = value; }
        }

        /// <summary>
        /// Gets or sets the message used for an early arrival.
        /// </summary>
        public string EarlyArrivalMessage
        {
            get
            {
                return GetSettingByType<string>(PatientRewardSettingType.EarlyArrivalMessage);
            }
            set
            {
                SetSettingByType<string>(PatientRewardSettingType.EarlyArrivalMessage, value);
                RaisePropertyChanged("EarlyArrivalMessage");
            }
        }

        /// <summary>
        /// Gets or sets the message used for a late arrival.
        /// </summary>
        public string LateArrivalMessage
        {
            get
            {
                return GetSettingByType<string>(PatientRewardSettingType.LateArrivalMessage);
            }
            set
            {
                SetSettingByType<string>(PatientRewardSettingType.LateArrivalMessage, value);
                RaisePropertyChanged("LateArrivalMessage");
            }
        }

        /// <summary>
        /// Gets or sets a custom label to display in collection report.
        /// </summary>
        public string PatientRewardPointLabel
        {
            get
            {
                var setting = GetSettingByType<string>(PatientRewardSettingType.PatientRewardPointLabel);
                // Whitespace-only stored values are treated as unset.
                if (!string.IsNullOrWhiteSpace(setting)) return setting;

                return DefaultPatientRewardPointLabel;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = DefaultPatientRewardPointLabel;
                }

                SetSettingByType<string>(PatientRewardSettingType.PatientRewardPointLabel, value);
                RaisePropertyChanged("PatientRewardPointLabel");
            }
        }

        /// <summary>
        /// Gets or sets the email address to send the prize request notification email to.
        /// </summary>
        public string PrizeRequestNotificationEmail
        {
            get
            {
                return GetSettingByType<string>(PatientRewardSettingType.PrizeRequestNotificationEmail);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.PrizeRequestNotificationEmail, value);
                RaisePropertyChanged("PrizeRequestNotificationEmail");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to award referral points only if patient is the primary contact.
        /// </summary>
        public bool ReferralPointsOnlyForPrimary
        {
            get
            {
                // False when the setting is missing or its text does not convert to bool.
                return GetSettingByType<bool>(PatientRewardSettingType.ReferralPointsOnlyForPrimary);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.ReferralPointsOnlyForPrimary, value);
                RaisePropertyChanged("ReferralPointsOnlyForPrimary");
            }
        }

        /// <summary>
        /// Gets or sets points to assign to a patient when confirming an appointment.
        /// </summary>
        public int? ConfirmingAppointment
        {
            get
            {
                // Null when the setting is missing, holds null, or does not convert to an int. The
                // other point and minute properties below follow the same rule.
                return GetSettingByType<int?>(PatientRewardSettingType.ConfirmingAppointment);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.ConfirmingAppointment, value);
                RaisePropertyChanged("ConfirmingAppointment");
            }
        }

        /// <summary>
        /// Gets or sets points to assign to a patient when keeping dental checkup.
        /// </summary>
        public int? KeepingDentalCheckup
        {
            get
            {
                return GetSettingByType<int?>(PatientRewardSettingType.KeepingDentalCheckup);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.KeepingDentalCheckup, value);
                RaisePropertyChanged("KeepingDentalCheckup");
            }
        }

        /// <summary>
        /// Gets or sets points to assign to a patient when opting into electronic communications.
        /// </summary>
        public int? OptingIntoElectronicCommunication
        {
            get
            {
                return GetSettingByType<int?>(PatientRewardSettingType.OptingIntoElectronicCommunication);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.OptingIntoElectronicCommunication, value);
                RaisePropertyChanged("OptingIntoElectronicCommunication");
            }
        }

        /// <summary>
        /// Gets or sets points to assign to a patient when referring another patient.
        /// </summary>
        public int? ReferringAnotherPatient
        {
            get
            {
                return GetSettingByType<int?>(PatientRewardSettingType.ReferringAnotherPatient);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.ReferringAnotherPatient, value);
                RaisePropertyChanged("ReferringAnotherPatient");
            }
        }

        /// <summary>
        /// Gets or sets points to assign to a patient when scheduling next appointment.
        /// </summary>
        public int? SchedulingNextAppointment
        {
            get
            {
                return GetSettingByType<int?>(PatientRewardSettingType.SchedulingNextAppointment);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.SchedulingNextAppointment, value);
                RaisePropertyChanged("SchedulingNextAppointment");
            }
        }

        /// <summary>
        /// Gets or sets minutes before appointment to be considered an early sign in.
        /// </summary>
        public int? SignInEarlyMinutes
        {
            get
            {
                return GetSettingByType<int?>(PatientRewardSettingType.SigninEarlyMinutes);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.SigninEarlyMinutes, value);
                RaisePropertyChanged("SignInEarlyMinutes");
            }
        }

        /// <summary>
        /// Gets or sets points to assign to a patient when signing into Practice Connect before the appointment.
        /// </summary>
        public int? SigninEarlyPoints
        {
            get
            {
                return GetSettingByType<int?>(PatientRewardSettingType.SigninEarlyPoints);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.SigninEarlyPoints, value);
                RaisePropertyChanged("SigninEarlyPoints");
            }
        }

        /// <summary>
        /// Gets or sets points to assign to a patient when signing into Practice Connect.
        /// </summary>
        public int? SigningIntoPracticeConnect
        {
            get
            {
                // Stored under the UsingPracticeConnect setting type, not under a type named after
                // this property.
                return GetSettingByType<int?>(PatientRewardSettingType.UsingPracticeConnect);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.UsingPracticeConnect, value);
                RaisePropertyChanged("SigningIntoPracticeConnect");
            }
        }

        /// <summary>
        /// Gets or sets points to assign to a patient when signing into web portal.
        /// </summary>
        public int? SigningIntoWebPortal
        {
            get
            {
                return GetSettingByType<int?>(PatientRewardSettingType.SigningIntoWebPortal);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.SigningIntoWebPortal, value);
                RaisePropertyChanged("SigningIntoWebPortal");
            }
        }

        /// <summary>
        /// Gets or sets minutes after the appointment to be considered a late sign in.
        /// </summary>
        public int? SigninLateMinutes
        {
            get
            {
                return GetSettingByType<int?>(PatientRewardSettingType.SigninLateMinutes);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.SigninLateMinutes, value);
                RaisePropertyChanged("SigninLateMinutes");
            }
        }

        /// <summary>
        /// Gets or sets points to assign to a patient when signing into Practice Connect after the appointment.
        /// </summary>
        public int? SigninLatePoints
        {
            get
            {
                return GetSettingByType<int?>(PatientRewardSettingType.SigninLatePoints);
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.SigninLatePoints, value);
                RaisePropertyChanged("SigninLatePoints");
            }
        }

        /// <summary>
        /// The adapter that can access the database to read settings from.
        /// </summary>
        public IPatientRewardSetupDataAdapter DataAdapter
        {
            get { return _dataAdapter; }

            set
            {
                // Assigning a non-null adapter reloads SettingItems and discards any edits held in
                // the current list. Assigning null keeps the current list.
                _dataAdapter = value;

                if (_dataAdapter != null)
                {
                    SettingItems = _dataAdapter.LoadPatientRewardSettingItems();
                }
            }
        }

        /// <summary>
        /// Should points be awarded for Manual Appoint Confirmations
        /// </summary>
        public ManualAppointmentConfirmationMode ManualAppointmentConfirmationMode
        {
            get
            {
                var confirmationMode = GetSettingByType<int?>(PatientRewardSettingType.ManualAppointmentConfirmationMode);
                // A missing or non-numeric setting falls back to AssignPoints.
                if (confirmationMode == null)
                    return ManualAppointmentConfirmationMode.AssignPoints;

                // The cast does not check that the number is a defined member of the enum.
                return (ManualAppointmentConfirmationMode) confirmationMode.Value;
            }
            set
            {
                SetSettingByType(PatientRewardSettingType.ManualAppointmentConfirmationMode, (int)value);
                RaisePropertyChanged("ManualAppointmentConfirmationMode");
            }
        }
        #endregion Properties

        #region Methods (3)

        /// <summary>
        /// Reads a setting's text and converts it to T with the TypeDescriptor converter. Any
        /// failure returns default(T): null for string and int?, false for bool.
        /// </summary>
        private T GetSettingByType<T>(PatientRewardSettingType settingType)
        {
            if (SettingItems == null)
                return default(T);

            // Items with no SettingType are skipped. If a type appears more than once, only the
            // first item is used.
            var item = SettingItems.FirstOrDefault(s => s.SettingType != null && s.SettingType.Value == settingType);
            if (item == null)
                return default(T);

            try
            {
                var converter = TypeDescriptor.GetConverter(typeof(T));
                var convertedValue = converter.ConvertFromString(item.SettingValue);

                return (T)convertedValue;
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// Sets a setting by type.
        /// </summary>
        /// <param name="settingType"></param>
        /// <param name="value"></param>
        private void SetSettingByType<T>(PatientRewardSettingType settingType, T value)
        {
            // Writes are silently dropped when no list is loaded. Callers still raise
            // PropertyChanged in that case.
            if (SettingItems == null)
                return;

            var item = SettingItems.FirstOrDefault(s => s.SettingType != null && s.SettingType.Value == settingType);
            if (item == null)
            {
                // A missing setting can only be created through the adapter. Without one the value
                // is not stored.
                if (DataAdapter == null)
                    return;

                item = DataAdapter.GetNewPatientRewardSetting();
                item.SettingType = settingType;
                // Appended to the shared list, so later reads and writes find this same item.
                SettingItems.Add(item);
            }

            // Null clears the stored value but keeps the item. Nullable getters then return null.
            if (value == null)
            {
                item.SettingValue = null;
                return;
            }

            try
            {
                var converter = TypeDescriptor.GetConverter(typeof(T));
                var convertedValue = converter.ConvertToString(value);

                item.SettingValue = convertedValue;
            }
            catch
            {
                // Falls back to plain ToString when the converter cannot produce a string.
                item.SettingValue = value.ToString();
            }
        }

        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed.
        /// </summary>
        /// <param name="name">The name.</param>
        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion Methods
    }
}
