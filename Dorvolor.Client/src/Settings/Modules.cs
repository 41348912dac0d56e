using System.Windows;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.WidgetSettings;

namespace Dorvolor.Client.Settings
{
    /// <summary>
    /// Module settings
    /// </summary>
    public class Modules : OurSettingsBase
    {

        #region Declarations


        /// <summary>
        /// Last access modules settings
        /// </summary>
        protected static Modules _defaultInstance;

        #endregion

        #region Constructor

        /// <summary>
        /// Gives this instance its own operatory settings, not the shared metadata default.
        /// </summary>
        public Modules()
        {
            OperatorySettings = new OperatoryWidgetSettings();
        }

        #endregion


        #region GridInstance

        /// <summary>
        /// Created on first read of GridSettings, so after construction this field may be null
        /// until then.
        /// </summary>
        private SettingsSubClass.ModuleSettings.Grid GridInstance;

        #endregion

        #region OnDeckInstance

        /// <summary>
        /// Created on first read of OnDeckSettings. Assign never copies it.
        /// </summary>
        private SettingsSubClass.ModuleSettings.OnDeck OnDeckInstance;

        #endregion

        #region TreatmentChartInstance

        /// <summary>
        /// Created on first read of TreatmentChartSettings.
        /// </summary>
        private SettingsSubClass.ModuleSettings.TreatmentChart TreatmentChartInstance;

        #endregion



        #region IsLoaded

        /// <summary>
        /// Is Loaded
        /// </summary>
        public static bool IsLoaded => _defaultInstance != null && _defaultInstance.HasBeenLoaded;

        #endregion



        #region Reload


        /// <summary>
        /// Reload settings from the last save point.
        /// </summary>
        public override void Reload()
        {
            // Loads user-scope values into a new instance and replaces the static default.
            // References taken from Default before this call keep pointing at the old object.
            _defaultInstance = LoadSettings (new Modules(), SettingsType.User);
        }
        #endregion

        #region Save


        /// <summary>
        /// Save settings modifications.
        /// </summary>
        public override void Save()
        {
            // Saves the static default instance, not this one. After Clear, or before any load,
            // the default is null.
            SaveSettings (_defaultInstance);
        }
        #endregion

        #region Reset


        /// <summary>
        /// Reset the modified settings to default.
        /// </summary>
        public override void Reset()
        {
            // Loads application-scope values, discarding user changes held in memory. They are
            // written back only if Save is called afterwards.
            _defaultInstance = LoadSettings (new Modules(), SettingsType.Application);
        }
        #endregion

        #region Clear


        /// <summary>
        /// Clear the loaded Settings
        /// </summary>
        public override void Clear()
        {
            // The next read of Default loads user settings again. IsLoaded reports false until
            // then.
            _defaultInstance = null;
        }


        #endregion

        #region Assign


        /// <summary>
        /// Assigns specific settings from a source settings instance (usually an embedded instance).
        /// </summary>
        /// <param name="sourceSettings">Source Settings object</param>
        /// <param name="assignType">Type of settings to re-assign.</param>
        /// <exception cref="NotImplementedException">Thrown when a non implemented AssignSettingsType value is passed to the method.</exception>
        public override void Assign(OurSettingsBase sourceSettings, AssignSettingsType assignType)
        {
            // If the source is null or not a Modules, this cast yields null, and the three
            // supported branches then fail with a NullReferenceException.
            var sourceModules = sourceSettings as Modules;

            if (assignType == AssignSettingsType.PatientTracker)
            {
                // Copies the reference, not a clone, so this object and the source share the same
                // settings object afterwards.
                OperatorySettings = sourceModules.OperatorySettings;
            }
            else if (assignType == AssignSettingsType.Scheduler)
            {
                // Reading GridSettings on the source creates an empty Grid there if it had none,
                // so this never assigns null from an unset source.
                GridSettings = sourceModules.GridSettings;
            }
            else if (assignType == AssignSettingsType.TxChart)
            {
                TreatmentChartSettings = sourceModules.TreatmentChartSettings;
            }
            else
            {
                // Any other assign type, including on-deck settings, is rejected here.
                throw new System.NotImplementedException();
            }
        }
        #endregion


        #region Default instance

        /// <summary>
        /// Default instance of the settings class.
        /// </summary>
        public static Modules Default
        {
            get
            {
                // Loads lazily on first access. IsLoaded does not trigger this load.
                if (_defaultInstance == null)
                {
                    _defaultInstance = LoadSettings (new Modules(), SettingsType.User);
                }
                return _defaultInstance;
            }
            set
            {
                // Accepts null. The next read of Default then loads user settings again.
                _defaultInstance = value;
            }
        }
        #endregion



        #region GridSettings

        /// <summary>
        /// Grid related settings
        /// </summary>
        public SettingsSubClass.ModuleSettings.Grid GridSettings
        {
            // Never returns null. Setting null only causes a new default Grid to be created on the
            // next read.
            get { return GridInstance ?? (GridInstance = new SettingsSubClass.ModuleSettings.Grid()); }
            set { GridInstance = value; }
        }
        #endregion

        #region OnDeckSettings

        /// <summary>
        /// On Deck related settings
        /// </summary>
        public SettingsSubClass.ModuleSettings.OnDeck OnDeckSettings
        {
            // Never returns null. A null set is replaced by a new OnDeck on the next read.
            get { return OnDeckInstance ?? (OnDeckInstance = new SettingsSubClass.ModuleSettings.OnDeck()); }
            set { OnDeckInstance = value; }
        }
        #endregion

        #region OperatorySettings

        /// <summary>
        /// OperatorySettings Dependency Property.
        /// </summary>
        public static readonly DependencyProperty OperatorySettingsProperty =
                DependencyProperty.Register (
                    "OperatorySettings",
                    typeof (OperatoryWidgetSettings),
                    typeof (Modules),
                    new FrameworkPropertyMetadata(new OperatoryWidgetSettings()));

        /// <summary>
        /// Operatory settings
        /// </summary>
        public OperatoryWidgetSettings OperatorySettings
        {
            // Unlike the other module settings, this is a dependency property. Its metadata
            // default is one OperatoryWidgetSettings shared by every instance, so the constructor
            // sets each instance its own.
            get { return (OperatoryWidgetSettings)GetValue(OperatorySettingsProperty); }
            set { SetValue(OperatorySettingsProperty, value); }
        }
        #endregion

        #region TreatmentChartSettings

        /// <summary>
        /// Treatment Chart related settings
        /// </summary>
        public SettingsSubClass.ModuleSettings.TreatmentChart TreatmentChartSettings
        {
            // Never returns null. A null set is replaced by a new TreatmentChart on the next read.
            get { return TreatmentChartInstance ?? (TreatmentChartInstance = new SettingsSubClass.ModuleSettings.TreatmentChart()); }
            set { TreatmentChartInstance = value; }
        }
        #endregion

    }
}
