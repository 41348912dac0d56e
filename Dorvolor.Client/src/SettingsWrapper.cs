/*
 * Exposes the client's stored preferences as typed properties on one shared instance reached
 * through Default, most of them backed by a named entry that SettingsHelper loads and stores under
 * a User or Machine scope. Getters read the stored text, fall back to a supplied default, and
 * convert it with Boolean, numeric, enum, Guid, culture, color or serializer calls. Setters
 * convert back to text, write it, and raise PropertyChanged with the property name so bound views
 * refresh. A few composite settings are loaded once and cached in private fields: Presenter,
 * sign-in and page floating data are changed in memory and reach storage only through their Save
 * methods. List and dictionary properties without a cache build a new object on every read, so
 * changes to them must be assigned back. IsUploadThrottledNow combines three stored settings with
 * the clock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server;
using Dorvolor.Server.LoginLayer;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.Client.SettingsSubClass.ModuleSettings;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.WidgetSettings;
using WidgetSettings = Dorvolor.DataTypes.WidgetSettings.WidgetSettings;

namespace Dorvolor.Client
{
    /// <summary>
    /// Implements INotifyPropertyChanged so WPF bindings refresh after a setter or Save method
    /// runs; getters never raise the event, even when they load, create or cache a value.
    /// </summary>
    public class SettingsWrapper : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for Default; stays null until Default is first read.
        /// </summary>
        private static SettingsWrapper _defaultInstance;
        /// <summary>
        /// Created on first read and returned unchanged afterwards, so the caches held in instance
        /// fields are shared by every caller that goes through Default. The class has no declared
        /// constructor, so other instances can still be made with new, and each of those keeps its
        /// own caches.
        /// </summary>
        public static SettingsWrapper Default
        {
            get
            {
                if (_defaultInstance == null)
                {
                    _defaultInstance = new SettingsWrapper();
                }

                return _defaultInstance;
            }
        }

        #region IsUploadThrottledNow
        /// <summary>
        /// Let's you know the speed throttle setting is active and if it is within the hours that we have setup for it. 
        /// </summary>
        public bool IsUploadThrottledNow
        {
            // True only when IsUploadThrottled is on and either no window is set or the clock
            // falls inside the window. All three settings are read from storage again on every
            // call, so a change made through their setters takes effect on the next check.
            get
            {
                if (IsUploadThrottled)
                {
                    if (IsThrottleWindowEnabled)
                    {
                        // Only the time of day is compared, so the dates stored with ThrottleStart
                        // and ThrottleEnd are ignored. Both ends are inclusive: with the defaults
                        // 07:00 and 18:00, 12:30 and exactly 18:00:00 are throttled, 18:00:01 is
                        // not. A window whose start is later than its end, such as 22:00 to 06:00,
                        // matches no time at all, so throttling is then off all day.
                        if (DateTime.Now.TimeOfDay >= ThrottleStart.TimeOfDay && DateTime.Now.TimeOfDay <= ThrottleEnd.TimeOfDay)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Window disabled: throttling applies at every hour of the day.
                        return true;
                    }

                }

                // IsUploadThrottled is off, so the window settings are never read.
                return false;

            }
        }

        #endregion

        #region PresenterSettings
        /// <summary>
        /// Cache for PresenterSettings; null until the getter first runs, and SavePresenterSettings
        /// writes only what this field holds.
        /// </summary>
        private Presenter _presenterSettings = null;
        /// <summary>
        /// Holds the settings for the Presenter.
        /// </summary>
        public Presenter PresenterSettings
        {
            // Loads once per instance from the User-scope entry "PresenterSettings". Callers edit
            // the returned object in place; those edits stay in memory until SavePresenterSettings
            // serializes this same object back.
            get
            {
                if (this._presenterSettings != null)
                {
                    return this._presenterSettings;
                }

                var presenterString = SettingsHelper.LoadSettingFromLocalXml("PresenterSettings", string.Empty, LocalSettingsType.User);
                // Nothing stored yet: a new Presenter supplies the defaults and is cached, but
                // nothing is written to storage until a save.
                if (!presenterString.HasContent())
                {
                    this._presenterSettings = new Presenter();
                }
                else
                {
                    // The stored text is turned back into a Presenter with the same helper family
                    // that SavePresenterSettings uses to produce it.
                    this._presenterSettings = SettingsHelper.DeserializeFromString<Presenter>(presenterString);
                }

                return this._presenterSettings;
            }
        }

        /// <summary>
        /// Writes the cached Presenter back under "PresenterSettings" and notifies bindings.
        /// Returns without writing or notifying when the getter has never run on this instance,
        /// since no object has then been handed out to edit.
        /// </summary>
        public void SavePresenterSettings()
        {
            if (this._presenterSettings == null)
            {
                return;
            }

            var serializedValue = SettingsHelper.SerializeToString(this._presenterSettings);
            SettingsHelper.SetValue("PresenterSettings", serializedValue, LocalSettingsType.User);
            RaisePropertyChanged("PresenterSettings");
        }
        #endregion

        #region SignInSettings
        /// <summary>
        /// Cache for SignInSettings, filled by its getter and written back by SaveSignInSettings.
        /// </summary>
        private OnDeck _signInSettings = null;
        /// <summary>
        /// Holds the settings for the OnDeck (the SignIn Dialog that pops up prior to viewing a patient).
        /// </summary>
        public OnDeck SignInSettings
        {
            // Same load-once pattern as PresenterSettings, using the User-scope entry
            // "SignInSettings": an empty entry yields a new OnDeck, otherwise the stored text is
            // deserialized, and the object is cached either way.
            get
            {
                if (this._signInSettings != null)
                {
                    return this._signInSettings;
                }

                var signInString = SettingsHelper.LoadSettingFromLocalXml("SignInSettings", string.Empty, LocalSettingsType.User);
                if (!signInString.HasContent())
                {
                    this._signInSettings = new OnDeck();
                }
                else
                {
                    this._signInSettings = SettingsHelper.DeserializeFromString<OnDeck>(signInString);
                }

                return this._signInSettings;
            }
        }
        /// <summary>
        /// Serializes the cached OnDeck back to "SignInSettings" and raises the change; does
        /// nothing if the getter has not been read on this instance.
        /// </summary>
        public void SaveSignInSettings()
        {
            if (this._signInSettings == null)
            {
                return;
            }

            var serializedValue = SettingsHelper.SerializeToString(this._signInSettings);
            SettingsHelper.SetValue("SignInSettings", serializedValue, LocalSettingsType.User);
            RaisePropertyChanged("SignInSettings");
        }
        #endregion

        #region MelsaFenSettings
        private MelsaFenSettings _melsaFenSettings;
        /// <summary>
        /// Holds the settings of the tracing program (MelsaFen). Cached after the first read;
        /// nothing stored yields the defaults.
        /// </summary>
        public MelsaFenSettings MelsaFenSettings
        {
            get
            {
                if (this._melsaFenSettings == null)
                {
                    var melsaFenString = SettingsHelper.LoadSettingFromLocalXml("MelsaFenSettings", string.Empty, LocalSettingsType.User);
                    // Besides an empty entry, a null returned by the deserializer also falls
                    // through to ?? new MelsaFenSettings(), so this getter never returns null.
                    this._melsaFenSettings = (melsaFenString.HasContent() ? SettingsHelper.DeserializeFromString<MelsaFenSettings>(melsaFenString) : null) ?? new MelsaFenSettings();
                }

                return this._melsaFenSettings;
            }
        }
        #endregion

        /// <summary>
        /// Cache for FeatureUsages; null both before the first read and when nothing is stored.
        /// </summary>
        private List<FeatureUsage> _featureUsages;
        /// <summary>
        /// Stores the counts of different things as they are used within the client.
        /// </summary>
        public List<FeatureUsage> FeatureUsages
        {
            // Uses the Machine scope, unlike most settings here, which use User. Empty or
            // whitespace text gives null rather than an empty list, and since null is also the
            // not-loaded state, each read in that case goes back to storage. Callers that add
            // counts must handle null and assign the list back through the setter.
            get
            {
                if (this._featureUsages != null)
                {
                    return this._featureUsages;
                }

                var json = SettingsHelper.LoadSettingFromLocalXml("FeatureUsages", string.Empty, LocalSettingsType.Machine);

                this._featureUsages = String.IsNullOrWhiteSpace(json) ? null : SettingsHelper.DeserializeFromString<List<FeatureUsage>>(json);
                return this._featureUsages;
            }
            // Clears the cache instead of keeping value, so the next read deserializes what was
            // just written and returns a new list, not the caller's instance. Null is stored as an
            // empty string, which reads back as null.
            set
            {
                this._featureUsages = null;

                var serializedValue = value == null ? string.Empty : SettingsHelper.SerializeToString(value);
                SettingsHelper.SetValue("FeatureUsages", serializedValue, LocalSettingsType.Machine);
                RaisePropertyChanged("FeatureUsages");
            }
        }

        /// <summary>
        /// No cache: each read deserializes a new list from "LoginServers", so adding to or
        /// removing from the returned list changes nothing stored; modify the list and assign it
        /// back to persist it.
        /// </summary>
        public List<LoginLayerInfo> LoginServers
        {
            get
            {
                string indexerString = SettingsHelper.LoadSettingFromLocalXml("LoginServers", string.Empty, LocalSettingsType.User);
                if (!indexerString.HasContent())
                {
                    return new List<LoginLayerInfo>();
                }
                else
                {
                    return SettingsHelper.DeserializeFromString<List<LoginLayerInfo>>(indexerString);
                }
            }
            set
            {
                string indexerString = SettingsHelper.SerializeToString(value);
                SettingsHelper.SetValue("LoginServers", indexerString, LocalSettingsType.User);
                RaisePropertyChanged("LoginServers");
            }
        }

        /// <summary>
        /// Holds the last non-empty list read from storage; a null or empty field makes the getter
        /// reload.
        /// </summary>
        private List<QuickReportPrinterSetting> _cachedQuickReportPrintSettings;
        public List<QuickReportPrinterSetting> QuickReportPrintSettings
        {
            // Serves the cache only when it has at least one entry, so a stored empty list is
            // decoded again on every read. The stored text is Base64 of the helper's binary form
            // under "QuickReportPrintSettingsBinary"; a null decode result becomes an empty list,
            // which is returned but not cached.
            get
            {
                if (this._cachedQuickReportPrintSettings != null && this._cachedQuickReportPrintSettings.Count > 0)
                {
                    return this._cachedQuickReportPrintSettings;
                }

                string settingString = SettingsHelper.LoadSettingFromLocalXml("QuickReportPrintSettingsBinary", string.Empty, LocalSettingsType.User);
                if (!settingString.HasContent())
                {
                    return new List<QuickReportPrinterSetting>();
                }
                else
                {
                    // Convert.FromBase64String throws FormatException on text that is not valid
                    // Base64, and that exception is not caught here.
                    var result = SettingsHelper.DeserializeFromBytes<List<QuickReportPrinterSetting>>(Convert.FromBase64String(settingString)) ?? new List<QuickReportPrinterSetting>();
                    // Only a list with entries is cached, matching the Count test at the top of
                    // the getter.
                    if (result != null && result.Count > 0)
                    {
                        this._cachedQuickReportPrintSettings = result;
                    }
                    return result;
                }
            }
            // Drops the cache first so the next read decodes the freshly written bytes. The value
            // is serialized to bytes and then Base64-encoded, because SetValue takes the setting
            // as text.
            set
            {
                this._cachedQuickReportPrintSettings = null;
                byte[] serializedBytes = SettingsHelper.SerializeToBytes(value);
                string settingString = Convert.ToBase64String(serializedBytes);
                SettingsHelper.SetValue("QuickReportPrintSettingsBinary", settingString, LocalSettingsType.User);
                RaisePropertyChanged("QuickReportPrintSettings");
            }
        }

        /// <summary>
        /// Gets and sets the list of login names of cached users
        /// </summary>
        public List<string> RecentLoginUsers
        {
            // Each read deserializes a new list from "RecentLoginUsers"; an empty entry gives an
            // empty list. Edits to the returned list persist only when the list is assigned back.
            get
            {
                string indexerString = SettingsHelper.LoadSettingFromLocalXml("RecentLoginUsers", string.Empty, LocalSettingsType.User);
                if (!indexerString.HasContent())
                {
                    return new List<string> { };
                }
                else
                {
                    return SettingsHelper.DeserializeFromString<List<string>>(indexerString);
                }
            }
            // Serializes the whole list and replaces the stored entry, then notifies bindings.
            set
            {
                string indexerString = SettingsHelper.SerializeToString(value);
                SettingsHelper.SetValue("RecentLoginUsers", indexerString, LocalSettingsType.User);
                RaisePropertyChanged("RecentLoginUsers");
            }
        }

        /// <summary>
        /// Gets and sets the widget settings for this user
        /// </summary>
        public List<WidgetSettings> WidgetSettings
        {
            // Empty or whitespace text gives a new empty list; every read builds a new list from
            // storage, so changes must be assigned back through the setter.
            get
            {
                string indexerString = SettingsHelper.LoadSettingFromLocalXml("WidgetSettings", "", LocalSettingsType.User);
                if (String.IsNullOrWhiteSpace(indexerString))
                {
                    return new List<WidgetSettings>();
                }
                else
                {
                    return SettingsHelper.DeserializeFromString<List<WidgetSettings>>(indexerString);
                }
            }
            // Null is stored as an empty string, which the getter turns back into an empty list
            // rather than null.
            set
            {
                string indexerString = String.Empty;

                if (value != null)
                {
                    indexerString = SettingsHelper.SerializeToString(value);
                }

                SettingsHelper.SetValue("WidgetSettings", indexerString, LocalSettingsType.User);
                RaisePropertyChanged("WidgetSettings");
            }
        }

        /// <summary>
        /// Gets and sets whether users are allowed to login to this computer based on location.
        /// </summary>
        public bool LoginByLocation
        {
            // Boolean.Parse accepts "True" or "False" in any case and throws FormatException for
            // other text, so a stored "1" or "yes" makes this getter throw. The loader is handed
            // "false" as the default.
            get
            {
                return Boolean.Parse(SettingsHelper.LoadSettingFromLocalXml("LoginByLocation", "false", LocalSettingsType.User));
            }
            set
            {
                // bool.ToString writes "True" or "False", which both Boolean.Parse and
                // Convert.ToBoolean read back.
                SettingsHelper.SetValue("LoginByLocation", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("LoginByLocation");
            }
        }

        /// <summary>
        /// Default "Name". ToString on the loaded string returns it unchanged; in the setter it
        /// means assigning null throws NullReferenceException before anything is written.
        /// </summary>
        public string AutoImportOrderField
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("AutoImportOrderField", "Name", LocalSettingsType.User).ToString();
            }
            set
            {
                SettingsHelper.SetValue("AutoImportOrderField", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("AutoImportOrderField");
            }
        }
        /// <summary>
        /// Plain string under User scope with an empty default; the setter stores the value as
        /// given, without a ToString call.
        /// </summary>
        public string DolphinImagePath
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("DolphinImagePath", "", LocalSettingsType.User);
            }
            set
            {
                SettingsHelper.SetValue("DolphinImagePath", value, LocalSettingsType.User);
                RaisePropertyChanged("DolphinImagePath");
            }
        }
        /// <summary>
        /// Like DolphinImagePath, an entry never written reads as an empty string.
        /// </summary>
        public string DolphinPath
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("DolphinPath", "", LocalSettingsType.User);
            }
            set
            {
                SettingsHelper.SetValue("DolphinPath", value, LocalSettingsType.User);
                RaisePropertyChanged("DolphinPath");
            }
        }
        /// <summary>
        /// Empty by default. The setter calls ToString on the value, so the value must not be null.
        /// </summary>
        public string EdgeAnimationsLocation
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("EdgeAnimationsLocation", "", LocalSettingsType.User).ToString();
            }
            set
            {
                SettingsHelper.SetValue("EdgeAnimationsLocation", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("EdgeAnimationsLocation");
            }
        }
        /// <summary>
        /// Empty by default; the path is not checked here, so callers receive whatever text is
        /// stored.
        /// </summary>
        public string ImageCachePath
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("ImageCachePath", "", LocalSettingsType.User);
            }
            set
            {
                SettingsHelper.SetValue("ImageCachePath", value, LocalSettingsType.User);
                RaisePropertyChanged("ImageCachePath");
            }
        }
        /// <summary>
        /// Empty text means no printer name has been saved; the setter requires a non-null value
        /// because it calls ToString.
        /// </summary>
        public string ImagePrinterName
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("ImagePrinterName", "", LocalSettingsType.User).ToString();
            }
            set
            {
                SettingsHelper.SetValue("ImagePrinterName", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ImagePrinterName");
            }
        }
        /// <summary>
        /// Empty by default and stored exactly as assigned.
        /// </summary>
        public string ImagingImportPath
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("ImagingImportPath", "", LocalSettingsType.User);
            }
            set
            {
                SettingsHelper.SetValue("ImagingImportPath", value, LocalSettingsType.User);
                RaisePropertyChanged("ImagingImportPath");
            }
        }
        /// <summary>
        /// Empty by default; stored as assigned under User scope.
        /// </summary>
        public string InVivoDataPath
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("InVivoDataPath", "", LocalSettingsType.User);
            }
            set
            {
                SettingsHelper.SetValue("InVivoDataPath", value, LocalSettingsType.User);
                RaisePropertyChanged("InVivoDataPath");
            }
        }
        /// <summary>
        /// Empty by default; kept separately from InVivoDataPath, each with its own entry.
        /// </summary>
        public string InVivoPath
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("InVivoPath", "", LocalSettingsType.User);
            }
            set
            {
                SettingsHelper.SetValue("InVivoPath", value, LocalSettingsType.User);
                RaisePropertyChanged("InVivoPath");
            }
        }
        /// <summary>
        /// Empty by default; the setter's ToString call means null cannot be assigned.
        /// </summary>
        public string KodakLegacyPath
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("KodakLegacyPath", "", LocalSettingsType.User).ToString();
            }
            set
            {
                SettingsHelper.SetValue("KodakLegacyPath", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("KodakLegacyPath");
            }
        }
        /// <summary>
        /// Default is new Version().ToString(), which is "0.0", so a profile that has never stored
        /// a version reads "0.0". The setter stores the text as given.
        /// </summary>
        public string PreviousClientVersion
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("PreviousClientVersion", new Version().ToString(), LocalSettingsType.User);
            }
            set
            {
                SettingsHelper.SetValue("PreviousClientVersion", value, LocalSettingsType.User);
                RaisePropertyChanged("PreviousClientVersion");
            }
        }
        /// <summary>
        /// Empty by default; assigning null throws because the setter calls ToString.
        /// </summary>
        public string ScannerDocument
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("ScannerDocument", "", LocalSettingsType.User).ToString();
            }
            set
            {
                SettingsHelper.SetValue("ScannerDocument", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ScannerDocument");
            }
        }
        /// <summary>
        /// Empty by default and handled the same way as ScannerDocument, under its own entry.
        /// </summary>
        public string ScannerImage
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("ScannerImage", "", LocalSettingsType.User).ToString();
            }
            set
            {
                SettingsHelper.SetValue("ScannerImage", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ScannerImage");
            }
        }
        /// <summary>
        /// Default "Name", the same default as AutoImportOrderField, but stored under its own
        /// entry.
        /// </summary>
        public string SingleImportOrderField
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("SingleImportOrderField", "Name", LocalSettingsType.User).ToString();
            }
            set
            {
                SettingsHelper.SetValue("SingleImportOrderField", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("SingleImportOrderField");
            }
        }
        /// <summary>
        /// Default "Me"; the text is returned as stored.
        /// </summary>
        public string FacebookLocation
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("FacebookLocation", "Me", LocalSettingsType.User).ToString();
            }
            set
            {
                SettingsHelper.SetValue("FacebookLocation", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("FacebookLocation");
            }
        }
        /// <summary>
        /// Empty by default; the setter's ToString call means null cannot be assigned.
        /// </summary>
        public string EdgeAnimationsDefaultBackgroundMusic
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("EdgeAnimationsDefaultBackgroundMusic", string.Empty, LocalSettingsType.User);
            }
            set
            {
                SettingsHelper.SetValue("EdgeAnimationsDefaultBackgroundMusic", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("EdgeAnimationsDefaultBackgroundMusic");
            }
        }
        /// <summary>
        /// Kept as text, not DateTime: the getter returns the stored string without parsing, so any
        /// date conversion is left to the caller.
        /// </summary>
        public string EdgeAnimationsPublishedDateUTC
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("EdgeAnimationsPublishedDateUTC", string.Empty, LocalSettingsType.User);
            }
            set
            {
                SettingsHelper.SetValue("EdgeAnimationsPublishedDateUTC", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("EdgeAnimationsPublishedDateUTC");
            }
        }
        /// <summary>
        /// Empty by default; read alongside ProxyPort and ProxyBypassLocal, each stored under its
        /// own entry.
        /// </summary>
        public string ProxyAddress
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("ProxyAddress", "", LocalSettingsType.User);
            }
            set
            {
                SettingsHelper.SetValue("ProxyAddress", value, LocalSettingsType.User);
                RaisePropertyChanged("ProxyAddress");
            }
        }
        /// <summary>
        /// Empty string when nothing is stored; the setter writes the value as given.
        /// </summary>
        public string InitialExpandedModePanel
        {
            get
            {
                return SettingsHelper.LoadSettingFromLocalXml("InitialExpandedModePanel", string.Empty, LocalSettingsType.User);
            }
            set
            {
                SettingsHelper.SetValue("InitialExpandedModePanel", value, LocalSettingsType.User);
                RaisePropertyChanged("InitialExpandedModePanel");
            }
        }
        /// <summary>
        /// Convert.ToBoolean(string) returns false for null and otherwise parses like
        /// Boolean.Parse, so non-boolean text still throws FormatException.
        /// </summary>
        public bool UseOnScreenSignInKeyboard
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("UseOnScreenSignInKeyboard", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("UseOnScreenSignInKeyboard", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("UseOnScreenSignInKeyboard");
            }
        }
        /// <summary>
        /// Default false; stored separately from AutoImportOrderField.
        /// </summary>
        public bool AutoImportIsOrderDescending
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("AutoImportIsOrderDescending", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("AutoImportIsOrderDescending", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("AutoImportIsOrderDescending");
            }
        }
        /// <summary>
        /// Default false; stored independently of AutoLogOffInactivityMinutes, and neither is
        /// checked against the other here.
        /// </summary>
        public bool AutoLogOutEnabled
        {
            get
            {
                return Boolean.Parse(SettingsHelper.LoadSettingFromLocalXml("AutoLogOutEnabled", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("AutoLogOutEnabled", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("AutoLogOutEnabled");
            }
        }
        /// <summary>
        /// Uses Boolean.Parse, so a null from the loader throws ArgumentNullException instead of
        /// reading as false as Convert.ToBoolean would.
        /// </summary>
        public bool ClaimConnectTestingMode
        {
            get
            {
                return Boolean.Parse(SettingsHelper.LoadSettingFromLocalXml("ClaimConnectTestingMode", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("ClaimConnectTestingMode", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ClaimConnectTestingMode");
            }
        }
        /// <summary>
        /// Default false, parsed with Convert.ToBoolean.
        /// </summary>
        public bool EdgeAnimationsIsSoftwareRender
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("EdgeAnimationsIsSoftwareRender", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("EdgeAnimationsIsSoftwareRender", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("EdgeAnimationsIsSoftwareRender");
            }
        }
        /// <summary>
        /// Default false; any text other than "True" or "False" makes the getter throw.
        /// </summary>
        public bool EdgeAnimationsExcludeStereoVideos
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("EdgeAnimationsExcludeStereoVideos", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("EdgeAnimationsExcludeStereoVideos", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("EdgeAnimationsExcludeStereoVideos");
            }
        }
        /// <summary>
        /// Default false; kept separately from EdgeAnimationsIsSoftwareRender.
        /// </summary>
        public bool EdgeIsSoftwareRender
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("EdgeIsSoftwareRender", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("EdgeIsSoftwareRender", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("EdgeIsSoftwareRender");
            }
        }
        /// <summary>
        /// Default false, parsed with Boolean.Parse.
        /// </summary>
        public bool ElementTestingMode
        {
            get
            {
                return Boolean.Parse(SettingsHelper.LoadSettingFromLocalXml("ElementTestingMode", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("ElementTestingMode", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ElementTestingMode");
            }
        }

        /// <summary>
        /// Cache for LogServiceCalls; null means the stored value has not been read since the
        /// instance was created or since the last write.
        /// </summary>
        private bool? _logServiceCalls;
        public bool LogServiceCalls
        {
            // Reads storage only once, then answers from the cache, so repeated checks do not go
            // back to storage.
            get
            {
                if (this._logServiceCalls.HasValue)
                {
                    return this._logServiceCalls.Value;
                }

                this._logServiceCalls = Boolean.Parse(SettingsHelper.LoadSettingFromLocalXml("LogServiceCalls", "false", LocalSettingsType.User));
                return this._logServiceCalls.Value;
            }
            // Writes first and then clears the cache instead of storing value, so the next read
            // reparses the stored text; "True" or "False" round-trips to the same value.
            set
            {
                SettingsHelper.SetValue("LogServiceCalls", value.ToString(), LocalSettingsType.User);

                this._logServiceCalls = null;

                RaisePropertyChanged("LogServiceCalls");
            }
        }
        /// <summary>
        /// Whether the scanner has asked for the image scanner
        /// </summary>
        public bool IsPromptedForImageScanner
        {
            // Default false; read fresh from storage on each access.
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("IsPromptedForImageScanner", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("IsPromptedForImageScanner", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("IsPromptedForImageScanner");
            }
        }
        /// <summary>
        /// Whether the scanner has asked for the document scanner
        /// </summary>
        public bool IsPromptedForDocumentScanner
        {
            // Default false; stored separately from IsPromptedForImageScanner.
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("IsPromptedForDocumentScanner", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("IsPromptedForDocumentScanner", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("IsPromptedForDocumentScanner");
            }
        }
        /// <summary>
        /// Whether to give the user a warning when the imaging update would overrun the image cache directory
        /// </summary>
        public bool IsImageCacheWarningEnabled
        {
            // Default "true", so the warning is on until a false value is written.
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("IsImageCacheWarningEnabled", "true", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("IsImageCacheWarningEnabled", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("IsImageCacheWarningEnabled");
            }
        }
        /// <summary>
        /// Default false, parsed with Convert.ToBoolean.
        /// </summary>
        public bool EnableTouchFriendlyStyles
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("EnableTouchFriendlyStyles", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("EnableTouchFriendlyStyles", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("EnableTouchFriendlyStyles");
            }
        }
        /// <summary>
        /// Default false; read fresh from storage on each access.
        /// </summary>
        public bool HavePromptedForTouch
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("HavePromptedForTouch", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("HavePromptedForTouch", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("HavePromptedForTouch");
            }
        }
        /// <summary>
        /// Default false; independent of EnableTouchFriendlyStyles.
        /// </summary>
        public bool EnableTouchFindings
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("EnableTouchFindings", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("EnableTouchFindings", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("EnableTouchFindings");
            }
        }
        /// <summary>
        /// Default false; read fresh on every access.
        /// </summary>
        public bool InPatientPanelExpandedMode
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("InPatientPanelExpandedMode", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("InPatientPanelExpandedMode", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("InPatientPanelExpandedMode");
            }
        }
        /// <summary>
        /// Default false; stored separately from InPatientPanelExpandedMode.
        /// </summary>
        public bool InDashboardPanelExpandedMode
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("InDashboardPanelExpandedMode", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("InDashboardPanelExpandedMode", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("InDashboardPanelExpandedMode");
            }
        }
        /// <summary>
        /// Default "true", so the limit applies until a false value is written.
        /// </summary>
        public bool IsImportSizeLimited
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("IsImportSizeLimited", "true", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("IsImportSizeLimited", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("IsImportSizeLimited");
            }
        }
        /// <summary>
        /// Default false, parsed with Convert.ToBoolean.
        /// </summary>
        public bool IsPanorexOrientationBurned
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("IsPanorexOrientationBurned", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("IsPanorexOrientationBurned", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("IsPanorexOrientationBurned");
            }
        }
        /// <summary>
        /// Default false; stored separately from IsPanorexOrientationBurned.
        /// </summary>
        public bool IsPanorexOrientationMirrored
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("IsPanorexOrientationMirrored", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("IsPanorexOrientationMirrored", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("IsPanorexOrientationMirrored");
            }
        }
        /// <summary>
        /// Default "true", so throttling is on until turned off; IsUploadThrottledNow checks this
        /// first and reads nothing else when it is false.
        /// </summary>
        public bool IsUploadThrottled
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("IsUploadThrottled", "true", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("IsUploadThrottled", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("IsUploadThrottled");
            }
        }
        /// <summary>
        /// Default false, which makes IsUploadThrottledNow treat every hour as throttled and skip
        /// ThrottleStart and ThrottleEnd.
        /// </summary>
        public bool IsThrottleWindowEnabled
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("IsThrottleWindowEnabled", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("IsThrottleWindowEnabled", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("IsThrottleWindowEnabled");
            }
        }
        /// <summary>
        /// Default false; Boolean.Parse throws on any other text.
        /// </summary>
        public bool OrthoBancTestMode
        {
            get
            {
                return Boolean.Parse(SettingsHelper.LoadSettingFromLocalXml("OrthoBancTestMode", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("OrthoBancTestMode", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("OrthoBancTestMode");
            }
        }
        /// <summary>
        /// Default false; Boolean.Parse throws on any other text.
        /// </summary>
        public bool PatientRemindersTestMode
        {
            get
            {
                return Boolean.Parse(SettingsHelper.LoadSettingFromLocalXml("PatientRemindersTestMode", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("PatientRemindersTestMode", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("PatientRemindersTestMode");
            }
        }
        /// <summary>
        /// Default false, parsed with Boolean.Parse.
        /// </summary>
        public bool ShowDatabaseSelector
        {
            get
            {
                return Boolean.Parse(SettingsHelper.LoadSettingFromLocalXml("ShowDatabaseSelector", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("ShowDatabaseSelector", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ShowDatabaseSelector");
            }
        }
        /// <summary>
        /// Default false; stored separately from AutoImportIsOrderDescending.
        /// </summary>
        public bool SingleImportIsOrderDescending
        {
            get
            {
                return Convert.ToBoolean(SettingsHelper.LoadSettingFromLocalXml("SingleImportIsOrderDescending", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("SingleImportIsOrderDescending", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("SingleImportIsOrderDescending");
            }
        }
        /// <summary>
        /// Default false, parsed with Boolean.Parse.
        /// </summary>
        public bool VancoTestingMode
        {
            get
            {
                return Boolean.Parse(SettingsHelper.LoadSettingFromLocalXml("VancoTestingMode", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("VancoTestingMode", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("VancoTestingMode");
            }
        }
        /// <summary>
        /// Default false, parsed with Boolean.Parse.
        /// </summary>
        public bool XWebTestingMode
        {
            get
            {
                return Boolean.Parse(SettingsHelper.LoadSettingFromLocalXml("XWebTestingMode", "false", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("XWebTestingMode", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("XWebTestingMode");
            }
        }
        /// <summary>
        /// bool.TryParse instead of Parse: unreadable text yields false rather than an exception.
        /// </summary>
        public bool ProxyBypassLocal
        {
            get
            {
                bool settingValue = false;
                if (bool.TryParse(SettingsHelper.LoadSettingFromLocalXml("ProxyBypassLocal", "False", LocalSettingsType.User), out settingValue))
                {
                    return settingValue;
                }
                return false;
            }
            set
            {
                SettingsHelper.SetValue("ProxyBypassLocal", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ProxyBypassLocal");
            }
        }
        /// <summary>
        /// Double.Parse and double.ToString both use the current culture here, unlike the volume
        /// settings below, which fix en-US; under a comma-decimal culture 8.5 is written as "8,5".
        /// Default 8.
        /// </summary>
        public double EdgeAnimationsPencilSize
        {
            get
            {
                return Double.Parse(SettingsHelper.LoadSettingFromLocalXml("EdgeAnimationsPencilSize", "8", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("EdgeAnimationsPencilSize", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("EdgeAnimationsPencilSize");
            }
        }
        /// <summary>
        /// Default 785; stored with the current culture like the other double settings.
        /// </summary>
        public double NewPatientWindowHeight
        {
            get
            {
                return Double.Parse(SettingsHelper.LoadSettingFromLocalXml("NewPatientWindowHeight", "785", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("NewPatientWindowHeight", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("NewPatientWindowHeight");
            }
        }
        /// <summary>
        /// Default 900; stored with the current culture like NewPatientWindowHeight.
        /// </summary>
        public double NewPatientWindowWidth
        {
            get
            {
                return Double.Parse(SettingsHelper.LoadSettingFromLocalXml("NewPatientWindowWidth", "900", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("NewPatientWindowWidth", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("NewPatientWindowWidth");
            }
        }
        /// <summary>
        /// Both directions use en-US, so 0.5 is always stored as "0.5" whatever culture the UI runs
        /// under. Default 1.0.
        /// </summary>
        public float EdgeAnimationsDefaultVideoVolume
        {
            get
            {
                return Convert.ToSingle(SettingsHelper.LoadSettingFromLocalXml("EdgeAnimationsDefaultVideoVolume", "1.0", LocalSettingsType.User), CultureInfo.GetCultureInfo("en-US"));
            }
            set
            {
                SettingsHelper.SetValue("EdgeAnimationsDefaultVideoVolume", value.ToString(CultureInfo.GetCultureInfo("en-US")), LocalSettingsType.User);
                RaisePropertyChanged("EdgeAnimationsDefaultVideoVolume");
            }
        }
        /// <summary>
        /// Default 0.1, read and written with the en-US culture like the other two volume settings.
        /// </summary>
        public float EdgeAnimationsDefaultBackgroundVolume
        {
            get
            {
                return Convert.ToSingle(SettingsHelper.LoadSettingFromLocalXml("EdgeAnimationsDefaultBackgroundVolume", "0.1", LocalSettingsType.User), CultureInfo.GetCultureInfo("en-US"));
            }
            set
            {
                SettingsHelper.SetValue("EdgeAnimationsDefaultBackgroundVolume", value.ToString(CultureInfo.GetCultureInfo("en-US")), LocalSettingsType.User);
                RaisePropertyChanged("EdgeAnimationsDefaultBackgroundVolume");
            }
        }
        /// <summary>
        /// Default 1.0, culture fixed to en-US in both directions.
        /// </summary>
        public float EdgeAnimationsDefaultAnnotationVolume
        {
            get
            {
                return Convert.ToSingle(SettingsHelper.LoadSettingFromLocalXml("EdgeAnimationsDefaultAnnotationVolume", "1.0", LocalSettingsType.User), CultureInfo.GetCultureInfo("en-US"));
            }
            set
            {
                SettingsHelper.SetValue("EdgeAnimationsDefaultAnnotationVolume", value.ToString(CultureInfo.GetCultureInfo("en-US")), LocalSettingsType.User);
                RaisePropertyChanged("EdgeAnimationsDefaultAnnotationVolume");
            }
        }
        /// <summary>
        /// Int32.Parse throws on null, empty or non-numeric text; default "0".
        /// </summary>
        public int BarcodePrinterTypeId
        {
            get
            {
                return Int32.Parse(SettingsHelper.LoadSettingFromLocalXml("BarcodePrinterTypeId", "0", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("BarcodePrinterTypeId", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("BarcodePrinterTypeId");
            }
        }
        /// <summary>
        /// Default 5. No range check: 0 or negative values are stored and returned as given.
        /// </summary>
        public int AutoLogOffInactivityMinutes
        {
            get
            {
                return Int32.Parse(SettingsHelper.LoadSettingFromLocalXml("AutoLogOffInactivityMinutes", "5", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("AutoLogOffInactivityMinutes", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("AutoLogOffInactivityMinutes");
            }
        }
        /// <summary>
        /// Stored under the Machine scope, like the other DefaultNewPatient ids, unlike the
        /// neighbouring User-scope settings. Convert.ToInt32 turns null into 0 but throws on other
        /// non-numeric text.
        /// </summary>
        public int DefaultNewPatientOfficeId
        {
            get
            {
                return Convert.ToInt32(SettingsHelper.LoadSettingFromLocalXml("DefaultNewPatientOfficeId", "0", LocalSettingsType.Machine));
            }
            set
            {
                SettingsHelper.SetValue("DefaultNewPatientOfficeId", value.ToString(), LocalSettingsType.Machine);
                RaisePropertyChanged("DefaultNewPatientOfficeId");
            }
        }
        /// <summary>
        /// Machine scope, default 0.
        /// </summary>
        public int DefaultNewPatientOrthodontistId
        {
            get
            {
                return Convert.ToInt32(SettingsHelper.LoadSettingFromLocalXml("DefaultNewPatientOrthodontistId", "0", LocalSettingsType.Machine));
            }
            set
            {
                SettingsHelper.SetValue("DefaultNewPatientOrthodontistId", value.ToString(), LocalSettingsType.Machine);
                RaisePropertyChanged("DefaultNewPatientOrthodontistId");
            }
        }
        /// <summary>
        /// Machine scope, default 0.
        /// </summary>
        public int DefaultNewPatientPhaseId
        {
            get
            {
                return Convert.ToInt32(SettingsHelper.LoadSettingFromLocalXml("DefaultNewPatientPhaseId", "0", LocalSettingsType.Machine));
            }
            set
            {
                SettingsHelper.SetValue("DefaultNewPatientPhaseId", value.ToString(), LocalSettingsType.Machine);
                RaisePropertyChanged("DefaultNewPatientPhaseId");
            }
        }
        /// <summary>
        /// Machine scope, default 0.
        /// </summary>
        public int DefaultNewPatientStatusId
        {
            get
            {
                return Convert.ToInt32(SettingsHelper.LoadSettingFromLocalXml("DefaultNewPatientStatusId", "0", LocalSettingsType.Machine));
            }
            set
            {
                SettingsHelper.SetValue("DefaultNewPatientStatusId", value.ToString(), LocalSettingsType.Machine);
                RaisePropertyChanged("DefaultNewPatientStatusId");
            }
        }
        /// <summary>
        /// User scope, default 0.
        /// </summary>
        public int EdgeAnimationsHistoryCategoryId
        {
            get
            {
                return Convert.ToInt32(SettingsHelper.LoadSettingFromLocalXml("EdgeAnimationsHistoryCategoryId", "0", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("EdgeAnimationsHistoryCategoryId", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("EdgeAnimationsHistoryCategoryId");
            }
        }
        /// <summary>
        /// Default -1. The getter parses with the en-US culture; the setter formats with the
        /// current culture.
        /// </summary>
        public int SelectedMicrophoneIndex
        {
            get
            {
                return Convert.ToInt32(SettingsHelper.LoadSettingFromLocalXml("SelectedMicrophoneIndex", "-1", LocalSettingsType.User), CultureInfo.GetCultureInfo("en-US"));
            }
            set
            {
                SettingsHelper.SetValue("SelectedMicrophoneIndex", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("SelectedMicrophoneIndex");
            }
        }
        /// <summary>
        /// Default 128. IsUploadThrottledNow does not read this; it only decides whether throttling
        /// applies.
        /// </summary>
        public int ThrottleSpeed
        {
            get
            {
                return Convert.ToInt32(SettingsHelper.LoadSettingFromLocalXml("ThrottleSpeed", "128", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("ThrottleSpeed", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ThrottleSpeed");
            }
        }
        /// <summary>
        /// Default 0, parsed with Convert.ToInt32.
        /// </summary>
        public int TwainDriver
        {
            get
            {
                return Convert.ToInt32(SettingsHelper.LoadSettingFromLocalXml("TwainDriver", "0", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("TwainDriver", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("TwainDriver");
            }
        }
        /// <summary>
        /// TryParse sets settingValue to 0 on failure, which is why the failure branch returns 80
        /// explicitly rather than settingValue. No port range check is made.
        /// </summary>
        public int ProxyPort
        {
            get
            {
                int settingValue = 80;
                if (int.TryParse(SettingsHelper.LoadSettingFromLocalXml("ProxyPort", "80", LocalSettingsType.User), out settingValue))
                {
                    return settingValue;
                }
                return 80;
            }
            set
            {
                SettingsHelper.SetValue("ProxyPort", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ProxyPort");
            }
        }
        /// <summary>
        /// Default "0"; an entry without content also gives 0 before Convert.ToInt32, which throws
        /// on empty text, would see it.
        /// </summary>
        public int LocationOfficeId
        {
            get
            {
                string indexerString = SettingsHelper.LoadSettingFromLocalXml("LocationOfficeId", "0", LocalSettingsType.User);
                if (!indexerString.HasContent())
                {
                    return 0;
                }
                return Convert.ToInt32(indexerString);
            }
            set
            {
                SettingsHelper.SetValue("LocationOfficeId", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("LocationOfficeId");
            }
        }
        /// <summary>
        /// Stored as the enum's integer value, default 2. The cast accepts any integer, so a number
        /// outside BarCodeFormat's members comes back as an unnamed value rather than an error.
        /// </summary>
        public BarCodeFormat BarcodePrintFormat
        {
            get
            {
                return (BarCodeFormat)Int32.Parse(SettingsHelper.LoadSettingFromLocalXml("BarcodePrintFormat", "2", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("BarcodePrintFormat", ((int)value).ToString(), LocalSettingsType.User);
                RaisePropertyChanged("BarcodePrintFormat");
            }
        }

        /// <summary>
        /// Default is 07:00 on 1 January of year 1, formatted with ToString and parsed back with
        /// Convert.ToDateTime, both in the current culture, so the stored text follows whichever
        /// culture was active. IsUploadThrottledNow uses only TimeOfDay.
        /// </summary>
        public DateTime ThrottleStart
        {
            get
            {
                return Convert.ToDateTime(SettingsHelper.LoadSettingFromLocalXml("ThrottleStart", new DateTime(1, 1, 1, 7, 0, 0).ToString(), LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("ThrottleStart", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ThrottleStart");
            }
        }
        /// <summary>
        /// Default 18:00 on the same placeholder date; IsUploadThrottledNow treats this end as
        /// inclusive.
        /// </summary>
        public DateTime ThrottleEnd
        {
            get
            {
                return Convert.ToDateTime(SettingsHelper.LoadSettingFromLocalXml("ThrottleEnd", new DateTime(1, 1, 1, 18, 0, 0).ToString(), LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("ThrottleEnd", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ThrottleEnd");
            }
        }
        /// <summary>
        /// Default DateTime.MinValue; DateTime.Parse throws FormatException on text it cannot read
        /// in the current culture.
        /// </summary>
        public DateTime DateToSkipUpdateCheck
        {
            get
            {
                string settingName = "DateToSkipUpdateCheck";
                var defaultDate = DateTime.MinValue;
                return DateTime.Parse(SettingsHelper.LoadSettingFromLocalXml(settingName, defaultDate.ToString(), LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("DateToSkipUpdateCheck", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("DateToSkipUpdateCheck");
            }
        }

        private Dictionary<int, PrinterSettingsObject> _cachedWorkflowReportPrintSettings;
        /// <summary>
        /// Every read decodes the Base64 text under "WorkflowReportPrintSettingsBinary" into a new
        /// dictionary keyed by int, so edits must be assigned back. An empty entry or a null decode
        /// result gives an empty dictionary.
        /// </summary>
        public Dictionary<int, PrinterSettingsObject> WorkflowReportPrintSettings
        {
            get
            {
                string settingString = SettingsHelper.LoadSettingFromLocalXml("WorkflowReportPrintSettingsBinary", string.Empty, LocalSettingsType.User);
                if (!settingString.HasContent())
                {
                    return new Dictionary<int, PrinterSettingsObject>();
                }
                else
                {
                    var result = SettingsHelper.DeserializeFromBytes<Dictionary<int, PrinterSettingsObject>>(Convert.FromBase64String(settingString)) ?? new Dictionary<int, PrinterSettingsObject>();
                    if (result != null && result.Count > 0)
                    {
                        this._cachedWorkflowReportPrintSettings = result;
                    }
                    return result;
                }
            }
            // Clears the cache, then serializes to bytes, Base64-encodes and stores as text,
            // mirroring QuickReportPrintSettings.
            set
            {
                this._cachedWorkflowReportPrintSettings = null;

                byte[] serializedBytes = SettingsHelper.SerializeToBytes(value);
                string settingString = Convert.ToBase64String(serializedBytes);
                SettingsHelper.SetValue("WorkflowReportPrintSettingsBinary", settingString, LocalSettingsType.User);
                RaisePropertyChanged("WorkflowReportPrintSettings");
            }
        }

        /// <summary>
        /// Cache of floating state keyed by Type.ToString(); SavePageFloatingInfoSettings writes
        /// this field as it stands.
        /// </summary>
        private Dictionary<string, FloatingInfo> _pageFloatingInfos;
        public Dictionary<string, FloatingInfo> PageFloatingInfos
        {
            // Loads once. An empty or unreadable entry, or any exception while loading or
            // deserializing, leaves a new empty dictionary, so this getter never returns null.
            get
            {
                try
                {
                    if (this._pageFloatingInfos == null)
                    {
                        var pageFloatingInfo = SettingsHelper.LoadSettingFromLocalXml("PageFloatingInfos", "", LocalSettingsType.User);
                        this._pageFloatingInfos = SettingsHelper.DeserializeFromString<Dictionary<string, FloatingInfo>>(pageFloatingInfo);
                        if (this._pageFloatingInfos == null)
                        {
                            this._pageFloatingInfos = new Dictionary<string, FloatingInfo>();
                        }
                    }
                }
                catch (Exception)
                {
                    this._pageFloatingInfos = new Dictionary<string, FloatingInfo>();
                }

                return this._pageFloatingInfos;
            }
            // Only replaces the in-memory dictionary and notifies; nothing is written until
            // SavePageFloatingInfoSettings runs. Assigning null makes the next read reload from
            // storage.
            set
            {
                this._pageFloatingInfos = value;
                RaisePropertyChanged("PageFloatingInfos");
            }
        }

        /// <summary>
        /// A dictionary containing the different settings that plugins create.
        /// </summary>
        public Dictionary<string, string> PluginSettings
        {
            // Each read deserializes a new dictionary; a plugin that changes a key must assign the
            // whole dictionary back, which rewrites every plugin's entries in one write.
            get
            {
                string indexerString = SettingsHelper.LoadSettingFromLocalXml("PluginSettings", string.Empty, LocalSettingsType.User);
                if (!indexerString.HasContent())
                {
                    return new Dictionary<string, string> { };
                }
                else
                {
                    return SettingsHelper.DeserializeFromString<Dictionary<string, string>>(indexerString);
                }
            }
            set
            {
                string indexerString = SettingsHelper.SerializeToString(value);
                SettingsHelper.SetValue("PluginSettings", indexerString, LocalSettingsType.User);
                RaisePropertyChanged("PluginSettings");
            }
        }

        /// <summary>
        /// This stores the most recent database that a user logs into so when they attempt to login again they default to the DB they logged into last
        /// </summary>
        public Guid RecentDatabase
        {
            // An empty entry reads as Guid.Empty; other text goes to the Guid constructor, which
            // throws FormatException if it is not a GUID.
            get
            {
                string indexerString = SettingsHelper.LoadSettingFromLocalXml("RecentDatabase", string.Empty, LocalSettingsType.User);
                if (!indexerString.HasContent())
                {
                    return Guid.Empty;
                }
                else
                {
                    return new Guid(indexerString);
                }
            }
            set
            {
                SettingsHelper.SetValue("RecentDatabase", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("RecentDatabase");
            }
        }

        /// <summary>
        /// Cache for WindowsUserAccountIdentifier; Guid.Empty means not loaded yet.
        /// </summary>
        private Guid _windowsUserAccountIdentifier;
        public Guid WindowsUserAccountIdentifier
        {
            // On first read, creates the identifier if storage holds none. A never-written entry
            // gets Guid.Empty's text as its loader default, so it compares equal and a new random
            // Guid is stored. For example, a new profile reads that default, writes a fresh Guid,
            // and returns it; later reads use the cache.
            get
            {
                if (_windowsUserAccountIdentifier == Guid.Empty)
                {
                    string settingName = "WindowsUserAccountIdentifier";
                    var defaultSettingValue = Guid.Empty;

                    // First time here, check if setting is the default, if so, create a unique setting
                    if (SettingsHelper.LoadSettingFromLocalXml(settingName, defaultSettingValue.ToString(), LocalSettingsType.User) == Guid.Empty.ToString())
                    {
                        SettingsHelper.SetValue("WindowsUserAccountIdentifier", Guid.NewGuid().ToString(), LocalSettingsType.User);
                    }

                    // Read back from storage rather than reusing the generated Guid, so the cache
                    // holds exactly what was stored.
                    _windowsUserAccountIdentifier = new Guid(SettingsHelper.LoadSettingFromLocalXml("WindowsUserAccountIdentifier", Guid.Empty.ToString(), LocalSettingsType.User));
                }

                return _windowsUserAccountIdentifier;
            }
            // Assigning Guid.Empty stores the empty value and leaves the cache empty, so the next
            // read generates and stores a new identifier.
            set
            {
                _windowsUserAccountIdentifier = value;
                SettingsHelper.SetValue("WindowsUserAccountIdentifier", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("WindowsUserAccountIdentifier");
            }
        }

        /// <summary>
        /// This stores the layout ID of the last applied layout
        /// </summary>
        public Guid? AppliedLayoutId
        {
            // Returns null for an empty entry or for text Guid.TryParse rejects, so no GUID format
            // error escapes this getter.
            get
            {
                var guidValue = default(Guid);
                string settingString = SettingsHelper.LoadSettingFromLocalXml("AppliedLayoutId", string.Empty, LocalSettingsType.User);

                if (string.IsNullOrWhiteSpace(settingString) || !Guid.TryParse(settingString, out guidValue))
                {
                    return null;
                }

                return guidValue;
            }
            // Null is stored as an empty string, which the getter maps back to null.
            set
            {
                SettingsHelper.SetValue("AppliedLayoutId", value == null ? string.Empty : value.Value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("AppliedLayoutId");
            }
        }
        /// <summary>
        /// Stored as the enum's integer value with default 0; the cast accepts any integer.
        /// </summary>
        public ImagingImportDeleteType ImportDeleteType
        {
            get
            {
                return (ImagingImportDeleteType)Convert.ToInt32(SettingsHelper.LoadSettingFromLocalXml("ImportDeleteType", "0", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("ImportDeleteType", ((int)value).ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ImportDeleteType");
            }
        }



        /// <summary>
        /// Uses the Machine scope; an empty entry reads as null, and assigning null stores an empty
        /// string.
        /// </summary>
        [Obsolete("Replaced by FeatureUsages on 8/14/14")]
        public IntegrationLog IntegrationLog
        {
            get
            {
                string json = SettingsHelper.LoadSettingFromLocalXml("IntegrationLog", string.Empty, LocalSettingsType.Machine);
                if (String.IsNullOrWhiteSpace(json))
                {
                    return null;
                }
                else
                {
                    return SettingsHelper.DeserializeFromString<IntegrationLog>(json);
                }
            }
            set
            {
                string json = value == null ? string.Empty : SettingsHelper.SerializeToString(value);
                SettingsHelper.SetValue("IntegrationLog", json, LocalSettingsType.Machine);
                RaisePropertyChanged("IntegrationLog");
            }
        }
        /// <summary>
        /// Stored as an integer, default 0; any integer casts, named member or not.
        /// </summary>
        public RibbonBarState RibbonBarState
        {
            get
            {
                return (RibbonBarState)Convert.ToInt32(SettingsHelper.LoadSettingFromLocalXml("RibbonBarState", "0", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("RibbonBarState", ((int)value).ToString(), LocalSettingsType.User);
                RaisePropertyChanged("RibbonBarState");
            }
        }
        /// <summary>
        /// Stored as an integer, default 0; Convert.ToInt32 throws on non-numeric text.
        /// </summary>
        public ScannerType ImageScannerType
        {
            get
            {
                return (ScannerType)Convert.ToInt32(SettingsHelper.LoadSettingFromLocalXml("ImageScannerType", "0", LocalSettingsType.User));
            }
            set
            {
                SettingsHelper.SetValue("ImageScannerType", ((int)value).ToString(), LocalSettingsType.User);
                RaisePropertyChanged("ImageScannerType");
            }
        }
        /// <summary>
        /// Int16.Parse accepts decimal text from -32768 to 32767; larger values throw
        /// OverflowException and non-numeric text throws FormatException.
        /// </summary>
        public short BarcodeScannerVID
        {
            get
            {
                return Int16.Parse(SettingsHelper.LoadSettingFromLocalXml("BarcodeScannerVID", "0", LocalSettingsType.User).ToString());
            }
            set
            {
                SettingsHelper.SetValue("BarcodeScannerVID", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("BarcodeScannerVID");
            }
        }
        /// <summary>
        /// Same range and parsing as BarcodeScannerVID, default 0.
        /// </summary>
        public short BarcodeScannerPID
        {
            get
            {
                return Int16.Parse(SettingsHelper.LoadSettingFromLocalXml("BarcodeScannerPID", "0", LocalSettingsType.User).ToString());
            }
            set
            {
                SettingsHelper.SetValue("BarcodeScannerPID", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("BarcodeScannerPID");
            }
        }
        /// <summary>
        /// The loader default is "en-US", and an entry without content also falls back to it. Any
        /// other name goes to the CultureInfo constructor, which throws CultureNotFoundException
        /// for names it does not recognise. The setter stores value.Name.
        /// </summary>
        public System.Globalization.CultureInfo UICulture
        {
            get
            {
                string culture = SettingsHelper.LoadSettingFromLocalXml("UICulture", "en-US", LocalSettingsType.User);
                if (!culture.HasContent())
                {
                    return new System.Globalization.CultureInfo("en-US");
                }
                return new System.Globalization.CultureInfo(culture);
            }
            set
            {
                SettingsHelper.SetValue("UICulture", value.Name, LocalSettingsType.User);
                RaisePropertyChanged("UICulture");
            }
        }
        /// <summary>
        /// Color.ToString writes a "#AARRGGBB" string that ColorConverter.ConvertFromString parses
        /// back; a blank entry gives Colors.Black. Text the converter does not recognise throws
        /// rather than falling back.
        /// </summary>
        public System.Windows.Media.Color EdgeAnimationsPencilColor
        {
            get
            {
                string colorString = SettingsHelper.LoadSettingFromLocalXml("EdgeAnimationsPencilColor", "", LocalSettingsType.User);
                if (!String.IsNullOrWhiteSpace(colorString))
                {
                    return (Color)ColorConverter.ConvertFromString(colorString);
                }
                return Colors.Black;
            }
            set
            {
                SettingsHelper.SetValue("EdgeAnimationsPencilColor", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("EdgeAnimationsPencilColor");
            }
        }
        /// <summary>
        /// Blank or unrecognised text gives Maximized. Enum.TryParse also accepts numeric text, so
        /// a stored "1" reads as Minimized.
        /// </summary>
        public WindowState MainWindowState
        {
            get
            {
                string settingString = SettingsHelper.LoadSettingFromLocalXml("MainWindowState", String.Empty, LocalSettingsType.User);
                if (String.IsNullOrWhiteSpace(settingString))
                {
                    return WindowState.Maximized;
                }
                else
                {
                    WindowState parsedEnum;

                    if (Enum.TryParse<WindowState>(settingString, out parsedEnum))
                        return parsedEnum;

                    return WindowState.Maximized;
                }
            }
            set
            {
                SettingsHelper.SetValue("MainWindowState", value.ToString(), LocalSettingsType.User);
                RaisePropertyChanged("MainWindowState");
            }
        }



        /// <summary>
        /// Looks up the page by type.ToString(), the full type name, in Default's dictionary rather
        /// than this instance's, so every instance gives the same answer. A type with no entry
        /// counts as not floated.
        /// </summary>
        public bool IsFloating_Get(Type type)
        {
            if (SettingsWrapper.Default.PageFloatingInfos.ContainsKey(type.ToString()))
            {
                FloatingInfo info = SettingsWrapper.Default.PageFloatingInfos[type.ToString()];
                return info.IsFloated;
            }
            return false;

        }
        /// <summary>
        /// An existing entry is updated either way; a missing entry is created only when value is
        /// true, so setting false for an unknown type adds nothing. The dictionary is saved after
        /// every call, even when nothing changed.
        /// </summary>
        public void IsFloating_Set(Type type, bool value)
        {
            // Reading PageFloatingInfos here also loads the cache, so the save at the end
            // serializes a loaded dictionary.
            if (SettingsWrapper.Default.PageFloatingInfos.ContainsKey(type.ToString()))
            {
                FloatingInfo info = SettingsWrapper.Default.PageFloatingInfos[type.ToString()];
                if (value)
                {
                    info.IsFloated = true;
                }
                else
                {
                    info.IsFloated = false;
                }
            }
            else if (value)
            {
                FloatingInfo info = new FloatingInfo();
                info.IsFloated = true;
                SettingsWrapper.Default.PageFloatingInfos.Add(type.ToString(), info);
            }

            SettingsWrapper.Default.SavePageFloatingInfoSettings();
        }
        /// <summary>
        /// Serializes the _pageFloatingInfos field directly, not through the getter, so it writes
        /// whatever is in memory; call it after the dictionary has been read or assigned.
        /// </summary>
        public void SavePageFloatingInfoSettings()
        {
            string pageFloatingInfoString = SettingsHelper.SerializeToString(this._pageFloatingInfos);
            SettingsHelper.SetValue("PageFloatingInfos", pageFloatingInfoString, LocalSettingsType.User);
            RaisePropertyChanged("PageFloatingInfos");
        }

        #region INotifyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscribers nothing happens. Callers pass the property name as a string literal,
        /// and it must match the property's name for WPF bindings to refresh.
        /// </summary>
        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
