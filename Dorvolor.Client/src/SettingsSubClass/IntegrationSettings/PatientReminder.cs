namespace Dorvolor.Client.SettingsSubClass.IntegrationSettings
{
    using System.Data;
    using System.Runtime;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// Defines Settings associated with patient notifications.
    /// </summary>
    public class PatientReminder : DependencyObject
    {
        
        /// <summary>
        /// The default is a fixed site identifier string, so a new PatientReminder is tied to that
        /// one site until the value is changed.
        /// </summary>
        public static readonly DependencyProperty ReminderActiveProperty = DependencyProperty.Register("ReminderActive", typeof(string), typeof(PatientReminder), new PropertyMetadata("6fb842d8-bab9-453e-81c1-e62be0648ddf"));
        
        /// <summary>
        /// If this value is an empty string the plugin will be enabled for this site.
        /// A UnqSiteID would indicate that this plugin with be run for that site.
        /// If whatever site this practice is running on does not match the ReminderActive, the plugin will be disabled for that practice.
        /// </summary>
        public string ReminderActive
        {
            get
            {
                // Matched against the running site's identifier to decide whether reminders run
                // for this site.
                return ((string)(this.GetValue(ReminderActiveProperty)));
            }
            set
            {
                this.SetValue(ReminderActiveProperty, value);
            }
        }
    }
}
