namespace Dorvolor.Client.Settings
{
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    using DevComponents.WpfDock;
    using DevComponents.WpfEditors;
    using DevComponents.WpfRibbon;
    using DevComponents.WpfSchedule;
    using Dorvolor.Client.SettingsSubClass.IntegrationSettings;
    using Dorvolor.DataTypes.DataClasses;
    using Dorvolor.DataTypes.Enumerations;
    
    
    /// <summary>
    /// This class allows you to change settings that effect the logic of the modules in your application.
    /// </summary>
    public class Integrations : OurSettingsBase
    {
        
        /// <summary>
        /// Backing store for Default; it stays null until first use, and Clear resets it to null so
        /// the next read of Default loads the settings again.
        /// </summary>
        protected static Integrations _defaultInstance;
        
        /// <summary>
        /// Gets a value indicating whether the settings have been loaded.
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                // Being non-null is not enough: an instance can exist before its loading has
                // finished, so HasBeenLoaded must also be true.
                return ((_defaultInstance != null) 
                            && _defaultInstance.HasBeenLoaded);
            }
        }
        
        /// <summary>
        /// Loads the settings into an Integrations instance.
        /// </summary>
        public override void Reload()
        {
            // Replaces the cached instance rather than updating it, so callers holding an old
            // Integrations reference keep the old values.
            _defaultInstance = LoadSettings<Integrations>(new Integrations(), SettingsType.Instance);
        }
        
        /// <summary>
        /// Saves the settings of the Integrations instance.
        /// </summary>
        public override void Save()
        {
            // Saves the shared cached instance, not this object; changes made to any other
            // Integrations instance are not written by this call.
            SaveSettings<Integrations>(_defaultInstance);
        }
        
        /// <summary>
        /// Loads the default settings into an Integrations instance.
        /// </summary>
        public override void Reset()
        {
            // Same as Reload but with SettingsType.Default, so the cached values become the
            // defaults; nothing is saved until Save is called.
            _defaultInstance = LoadSettings<Integrations>(new Integrations(), SettingsType.Default);
        }
        
        /// <summary>
        /// Clears the settings cache.
        /// </summary>
        public override void Clear()
        {
            // Does not save; unsaved changes to the cached instance are dropped.
            _defaultInstance = null;
        }
        
        /// <summary>
        /// No AssignSettingsType names the integration settings, so every assignment is rejected.
        /// </summary>
        public override void Assign(OurSettingsBase sourceSettings, AssignSettingsType assignType)
        {
            throw new System.NotImplementedException();
        }
        
        /// <summary>
        /// Gets the default instance of the Integrations class.
        /// </summary>
        public static Integrations Default
        {
            get
            {
                // Lazy load with no lock; two threads reading Default at once can each load and
                // assign a separate instance.
                if ((_defaultInstance == null))
                {
                    _defaultInstance = LoadSettings<Integrations>(new Integrations(), SettingsType.Instance);
                }
                return _defaultInstance;
            }
        }
        
        /// <summary>
        /// Plain field, not a dependency property, so it is not part of this object's property
        /// system.
        /// </summary>
        private PatientReminder PatientReminderInstance;
        
        /// <summary>
        /// Gets settings related to the Patient Reminder tasks.
        /// </summary>
        public PatientReminder PatientReminder
        {
            get
            {
                // Lazily creates a PatientReminder with its registered defaults, so this getter
                // never returns null, even after null has been assigned.
                if ((PatientReminderInstance == null))
                {
                    PatientReminderInstance = new PatientReminder();
                }
                return PatientReminderInstance;
            }
            set
            {
                PatientReminderInstance = value;
            }
        }
        
        /// <summary>
        /// Default is null, so callers must handle a missing value until one is loaded or assigned.
        /// </summary>
        public static readonly DependencyProperty ClaimConnectScheduledFormSettingsProperty = DependencyProperty.Register("ClaimConnectScheduledFormSettings", typeof(ElectronicInsuranceSettings), typeof(Integrations), new PropertyMetadata(null));
        
        /// <summary>
        /// Gets or sets user preference settings for the required fields to send a claim form for current patients from the scheduled page.
        /// </summary>
        public ElectronicInsuranceSettings ClaimConnectScheduledFormSettings
        {
            get
            {
                return ((ElectronicInsuranceSettings)(this.GetValue(ClaimConnectScheduledFormSettingsProperty)));
            }
            set
            {
                this.SetValue(ClaimConnectScheduledFormSettingsProperty, value);
            }
        }
        
        /// <summary>
        /// Same rule as the scheduled settings: null until set.
        /// </summary>
        public static readonly DependencyProperty ClaimConnectPatientFormSettingsProperty = DependencyProperty.Register("ClaimConnectPatientFormSettings", typeof(ElectronicInsuranceSettings), typeof(Integrations), new PropertyMetadata(null));
        
        /// <summary>
        /// Gets or sets user preference settings for the required fields to send a claim form for existing patients from the patient window.
        /// </summary>
        public ElectronicInsuranceSettings ClaimConnectPatientFormSettings
        {
            get
            {
                return ((ElectronicInsuranceSettings)(this.GetValue(ClaimConnectPatientFormSettingsProperty)));
            }
            set
            {
                this.SetValue(ClaimConnectPatientFormSettingsProperty, value);
            }
        }
        
        /// <summary>
        /// Off (false) unless the loaded settings turn it on.
        /// </summary>
        public static readonly DependencyProperty OrthoBancIncludeTransactionOnDepositSlipProperty = DependencyProperty.Register("OrthoBancIncludeTransactionOnDepositSlip", typeof(bool), typeof(Integrations), new PropertyMetadata(false));
        
        /// <summary>
        /// Determines whether the credit card integration will include the transaction on the deposit slip.
        /// </summary>
        public bool OrthoBancIncludeTransactionOnDepositSlip
        {
            get
            {
                return ((bool)(this.GetValue(OrthoBancIncludeTransactionOnDepositSlipProperty)));
            }
            set
            {
                this.SetValue(OrthoBancIncludeTransactionOnDepositSlipProperty, value);
            }
        }
        
        /// <summary>
        /// The metadata default is one Dictionary created at registration and shared by every
        /// Integrations instance that has not set its own. Adding to it through one object's getter
        /// changes what every other such object sees.
        /// </summary>
        public static readonly DependencyProperty PluginSettingsProperty = DependencyProperty.Register("PluginSettings", typeof(Dictionary<string, string>), typeof(Integrations), new PropertyMetadata(new Dictionary<string, string>()));
        
        /// <summary>
        /// Holds the user settings associated with individual plugins.
        /// </summary>
        public Dictionary<string, string> PluginSettings
        {
            get
            {
                // Keys are plugin identifiers chosen by the plugins; values are stored as raw
                // strings and parsed by the plugin that owns them.
                return ((Dictionary<string, string>)(this.GetValue(PluginSettingsProperty)));
            }
            set
            {
                this.SetValue(PluginSettingsProperty, value);
            }
        }
        
        /// <summary>
        /// Shares one default Dictionary across instances, in the same way as PluginSettings.
        /// </summary>
        public static readonly DependencyProperty PluginActiveProperty = DependencyProperty.Register("PluginActive", typeof(Dictionary<string, bool>), typeof(Integrations), new PropertyMetadata(new Dictionary<string, bool>()));
        
        /// <summary>
        /// Holds whether individual plugins are active.
        /// </summary>
        public Dictionary<string, bool> PluginActive
        {
            get
            {
                // A plugin with no entry here has no stored switch; callers must choose what a
                // missing key means, because the indexer throws on an absent key.
                return ((Dictionary<string, bool>)(this.GetValue(PluginActiveProperty)));
            }
            set
            {
                this.SetValue(PluginActiveProperty, value);
            }
        }
    }
}
