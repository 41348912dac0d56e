/*
 * Keeps widget layout, dashboard and patient widget maps, and a list of per-widget settings as
 * dependency properties, behind a static default instance that is loaded lazily. Default loads
 * user settings on first read, moves three old values out of DorvolorMain, and strips null list
 * entries on every read. Reload, Reset, Save and Clear all act on that shared instance, not on the
 * one they are called on. In WidgetSettingsList an entry is matched by exact runtime type plus
 * WidgetId. An entry with an empty WidgetId is a spare that GetWidgetSettings claims and
 * RemoveWidgetSettings leaves behind for the last entry of a type.
 */
using System;
using System.Windows;
using System.Xml.Serialization;
using System.Collections.Generic;


using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.WidgetSettings;

namespace Dorvolor.Client.Settings {
    // see OurSettingsBase for class overview
    public class Widgets : OurSettingsBase {
        /// <summary>
        /// Shared by the static Default and IsLoaded members and by Reload, Save, Reset and Clear,
        /// which replace or write this field instead of their own instance.
        /// </summary>
        protected static Widgets _defaultInstance;

        // ensures that user cannot tamper with settings for "downstream" comrade clients
        [NonSerialized()]
        public bool IsSettingsLocked = false;

        //
        // CLASS CONSTRUCTORS
        //

        // CTOR
        public Widgets() {
            // Starts empty because AddWidgetSettings, GetWidgetSettings and the count helper use
            // the list without a null check.
            WidgetSettingsList = new List<WidgetSettings>();
        }

        // load settings that are explicitly machine oriented in nature, overriding any user settings previously loaded
        protected override void LoadMachineSettings() {
            // must call first
            base.LoadMachineSettings();

            // A null or empty machine list leaves the current list as it is, including any machine
            // entries from an earlier load.
            List<WidgetSettings> tmp = SettingsWrapper.Default.WidgetSettings;

            if (tmp == null || tmp.Count == 0) {
                return;
            }

            if (WidgetSettingsList == null) {
                WidgetSettingsList = new List<WidgetSettings>();
            }

            // Dropping old machine entries first keeps repeated loads from piling them up, e.g.
            // [userA, machineB] with incoming [machineC] becomes [userA, machineC].
            WidgetSettingsList.RemoveAll(setting => setting.IsMachineSetting);
            WidgetSettingsList.AddRange(tmp);
        }

        //
        // DEPENDENCY PROPERTIES
        //

        // applicationWidgetLayout is applied to all widget layoutmanagers in the clients:
        // Dashboard
        // Patient (one layoutmanager per patient opened)
        // Order Calendar
        // Schedule
        public static readonly DependencyProperty ApplicationWidgetLayoutProperty = DependencyProperty.Register("ApplicationWidgetLayout", typeof(System.String), typeof(Widgets), new PropertyMetadata(null));

        /// <summary>
        /// Null by default; HandleObsoleteProperties treats null as unset and only then copies the
        /// old value in.
        /// </summary>
        public string ApplicationWidgetLayout {
            get {
                return ((string)(GetValue(ApplicationWidgetLayoutProperty)));
            }
            set {
                SetValue(ApplicationWidgetLayoutProperty, value);
            }
        }


        // StartPageWidgets is a dictionary where the key is the name of the widget (e.g. "Widget_" + ID of the widget)
        // and the value is string that's actually the division number on where the widget is located.
        public static readonly DependencyProperty DasboardWidgetsProperty = DependencyProperty.Register("DasboardWidgets", typeof(Dictionary<string, string>), typeof(Widgets), new PropertyMetadata(null));

        public Dictionary<string, string> DasboardWidgets {
            get {
                return (Dictionary<string, string>)GetValue(DasboardWidgetsProperty);
            }
            set {
                SetValue(DasboardWidgetsProperty, value);
            }
        }


        public static readonly DependencyProperty PatientWidgetsProperty = DependencyProperty.Register("PatientWidgets", typeof(Dictionary<string, string>), typeof(Widgets), new PropertyMetadata(null));

        public Dictionary<string, string> PatientWidgets {
            get {
                return (Dictionary<string, string>)GetValue(PatientWidgetsProperty);
            }
            set {
                SetValue(PatientWidgetsProperty, value);
            }
        }


        public static readonly DependencyProperty PatientWidgetHeightsProperty = DependencyProperty.Register("PatientWidgetHeights", typeof(List<double>), typeof(Widgets), new PropertyMetadata(null));

        /// <summary>
        /// Not carried over by HandleObsoleteProperties; only this getter and setter reach it.
        /// </summary>
        [Obsolete()]
        public List<double> PatientWidgetHeights {
            get {
                return (List<double>)GetValue(PatientWidgetHeightsProperty);
            }
            set {
                SetValue(PatientWidgetHeightsProperty, value);
            }
        }


        /// <summary>
        /// Lookups compare exact runtime types, so an entry of a subclass never matches a request
        /// for its base type.
        /// </summary>
        public static readonly DependencyProperty WidgetSettingsListProperty = DependencyProperty.Register("WidgetSettingsList", typeof(List<WidgetSettings>), typeof(Widgets), new PropertyMetadata(null));

        public List<WidgetSettings> WidgetSettingsList {
            get {
                return (List<WidgetSettings>)GetValue(WidgetSettingsListProperty);
            }
            set {
                SetValue(WidgetSettingsListProperty, value);
            }
        }


        //
        // SETTER METHODS
        //


        /// <summary>
        /// Transfers old widget settings from defunct MainSettings class container to this container
        /// </summary>
        /// <param name="mainSettings"></param>
        /// <param name="widgetSettings"></param>
        public static void HandleObsoleteProperties(DorvolorMain mainSettings, Widgets widgetSettings) {
            // For each of the three values, an existing Widgets value wins, and the DorvolorMain
            // value is cleared whenever it was set, so a second run moves nothing; e.g. main
            // layout X with widget layout Y keeps Y here and leaves null in main.
            if (mainSettings.ApplicationWidgetLayout != null) {
                if (widgetSettings.ApplicationWidgetLayout == null) {
                    widgetSettings.ApplicationWidgetLayout = mainSettings.ApplicationWidgetLayout;
                }

                mainSettings.ApplicationWidgetLayout = null;
            }

            if (mainSettings.StartPageWidgets != null) {
                if (widgetSettings.DasboardWidgets == null) {
                    widgetSettings.DasboardWidgets = mainSettings.StartPageWidgets;
                }

                mainSettings.StartPageWidgets = null;
            }

            if (mainSettings.PatientWidgets != null) {
                if (widgetSettings.PatientWidgets == null) {
                    widgetSettings.PatientWidgets = mainSettings.PatientWidgets;
                }

                mainSettings.PatientWidgets = null;
            }
        }


        public void AddWidgetSettings(WidgetSettings widgetSettings) {
            if (widgetSettings == null) {
                return;
            }

            // before adding a new widget, get rid of any previous matching widgets
            for (int i = (WidgetSettingsList.Count - 1); i >= 0; i--) {
                if (WidgetSettingsList[i].GetType() != widgetSettings.GetType()) {
                    continue;
                }

                if (WidgetSettingsList[i].WidgetId == widgetSettings.WidgetId ||
                    WidgetSettingsList[i].WidgetId == "") {
                    WidgetSettingsList.RemoveAt(i);
                }
            }

            WidgetSettingsList.Add(widgetSettings);
        }


        /// <summary>
        /// A null type yields null. Otherwise the first exact type-and-id match is returned
        /// unchanged.
        /// </summary>
        public WidgetSettings GetWidgetSettings(Type widgetSettingsType, string widgetId) {
            if (widgetSettingsType == null) {
                return null;
            }

            foreach (WidgetSettings w in WidgetSettingsList) {
                if (w.GetType() == widgetSettingsType && w.WidgetId == widgetId) {
                    return w;
                }
            }

            // The loop returns on the first type match from the end, so only the last entry of the
            // type counts. A blank id is claimed in place; any other entry is cloned under the new
            // id and appended, e.g. [A "1"] asked for A "2" becomes [A "1", A "2"].
            for (int i = (WidgetSettingsList.Count - 1); i >= 0; i--) {
                WidgetSettings w = WidgetSettingsList[i];

                if (w.GetType() != widgetSettingsType) {
                    continue;
                }

                if (w.WidgetId == "") {
                    w.WidgetId = widgetId;
                    return w;
                }

                WidgetSettings clone = w.Clone();
                clone.WidgetId = widgetId;
                WidgetSettingsList.Add(clone);
                return clone;
            }

            // With no entry of the type, one is built through a constructor taking the id string;
            // a type without such a constructor, or not deriving from WidgetSettings, makes this
            // throw.
            object[] args = { widgetId };
            WidgetSettings defaultSettings = (WidgetSettings)Activator.CreateInstance(widgetSettingsType, args);
            WidgetSettingsList.Add(defaultSettings);

            return defaultSettings;
        }


        public void RemoveWidgetSettings(WidgetSettings widgetSettings) {
            if (widgetSettings == null || IsSettingsLocked) {
                return;
            }

            // With two or more entries of its exact type the entry is removed; otherwise it is
            // kept with a blank id, a spare that GetWidgetSettings reclaims for the next id asked
            // for.
            if (GetWidgetSettingsTypeCount(widgetSettings.GetType()) > 1) {
                WidgetSettingsList.Remove(widgetSettings);
            } else {
                widgetSettings.WidgetId = "";
            }
        }


        /// <summary>
        /// Subclass instances are not counted, only exact runtime type matches.
        /// </summary>
        private int GetWidgetSettingsTypeCount(Type widgetSettingsType) {
            int count = 0;

            foreach (WidgetSettings w in WidgetSettingsList) {
                if (w.GetType() == widgetSettingsType) {
                    count++;
                }
            }

            return count;
        }

        //
        // METHODS
        //

        public static bool IsLoaded {
            // Unlike Default, reading this never triggers a load.
            get {
                return ((_defaultInstance != null) && (_defaultInstance.HasBeenLoaded));
            }
        }

        /// <summary>
        /// Objects from earlier Default reads stop being the default, and the DorvolorMain move is
        /// not rerun here.
        /// </summary>
        public override void Reload() {
            // Reload loads user settings, as Default does, while Reset loads customer settings.
            _defaultInstance = LoadSettings<Widgets>(new Widgets(), SettingsType.User);
        }

        //---------------------------------------------------------------------

        public override void Save() {
            // Writes the shared instance whatever instance this is called on.
            SaveSettings(_defaultInstance);
        }

        //---------------------------------------------------------------------

        public override void Reset() {
            _defaultInstance = LoadSettings<Widgets>(new Widgets(), SettingsType.Customer);
        }

        //---------------------------------------------------------------------

        public override void Clear() {
            // The next Default read loads user settings again and reruns the DorvolorMain move.
            _defaultInstance = null;
        }

        //---------------------------------------------------------------------

        public override void Assign(OurSettingsBase sourceSettings, AssignSettingsType assignType) {
            // Always throws, so assignment must not go through this class.
            throw new NotImplementedException("This is implemented in WindowMain, because it needs access to Widget classes");
        }


        //
        // STATIC CLASS PROPERTIES
        //

        public static Widgets Default {
            get {
                // Only the first read, or the first after Clear, creates and migrates the
                // instance.
                if (_defaultInstance == null) {
                    _defaultInstance = LoadSettings<Widgets>(new Widgets(), SettingsType.User);
                    // Moves the layout values out of DorvolorMain once, on the first load.
                    HandleObsoleteProperties(DorvolorMain.Default, _defaultInstance);
                }

                // Remove returns true while it finds a null, so the loop strips every null entry
                // on every read, not only after a load.
                while (_defaultInstance.WidgetSettingsList.Remove(null)) { }

                return _defaultInstance;
            }
        }
    }
}
