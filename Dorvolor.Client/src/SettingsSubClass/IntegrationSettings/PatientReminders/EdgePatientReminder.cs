namespace Dorvolor.Client.SettingsSubClass.IntegrationSettings.PatientReminders
{
    using System.Data;
    using System.Runtime;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// Defines Settings associated with phones that have Edge drivers.
    /// </summary>
    public class EdgePatientReminder : DependencyObject
    {
        
        /// <summary>
        /// An empty string by default, meaning no test number has been entered.
        /// </summary>
        public static readonly DependencyProperty TestPhoneNumberProperty = DependencyProperty.Register("TestPhoneNumber", typeof(string), typeof(EdgePatientReminder), new PropertyMetadata(""));
        
        /// <summary>
        /// Defines the phone number of a phone to call when our test button is clicked.
        /// </summary>
        public string TestPhoneNumber
        {
            get
            {
                return ((string)(this.GetValue(TestPhoneNumberProperty)));
            }
            set
            {
                this.SetValue(TestPhoneNumberProperty, value);
            }
        }
        
        /// <summary>
        /// Defaults to 3 retries. Nothing here rejects zero or negative values, so callers should
        /// treat values below 1 as "no retries".
        /// </summary>
        public static readonly DependencyProperty PhoneMaxRetriesProperty = DependencyProperty.Register("PhoneMaxRetries", typeof(int), typeof(EdgePatientReminder), new FrameworkPropertyMetadata(3));
        
        /// <summary>
        /// Determines the number of times to retry a patient message if we weren't able to leave a voice mail.
        /// </summary>
        public int PhoneMaxRetries
        {
            get
            {
                return ((int)(this.GetValue(PhoneMaxRetriesProperty)));
            }
            set
            {
                this.SetValue(PhoneMaxRetriesProperty, value);
            }
        }
        
        /// <summary>
        /// Defaults to 10 minutes. With the default 3 retries, the last retry starts about 30
        /// minutes after the first failed call.
        /// </summary>
        public static readonly DependencyProperty PhoneMinutesBetweenRetriesProperty = DependencyProperty.Register("PhoneMinutesBetweenRetries", typeof(int), typeof(EdgePatientReminder), new FrameworkPropertyMetadata(10));
        
        /// <summary>
        /// Determines the number of minutes to wait on a retry message if we weren't able to leave a voice mail.
        /// </summary>
        public int PhoneMinutesBetweenRetries
        {
            get
            {
                return ((int)(this.GetValue(PhoneMinutesBetweenRetriesProperty)));
            }
            set
            {
                this.SetValue(PhoneMinutesBetweenRetriesProperty, value);
            }
        }
        
        /// <summary>
        /// Empty by default. A sender number must be set before SMS can be sent from a known
        /// number.
        /// </summary>
        public static readonly DependencyProperty SmsFromPhoneNumberProperty = DependencyProperty.Register("SmsFromPhoneNumber", typeof(string), typeof(EdgePatientReminder), new FrameworkPropertyMetadata(string.Empty));
        
        /// <summary>
        /// Determines the phone number from which SMS messages are sent.
        /// </summary>
        public string SmsFromPhoneNumber
        {
            get
            {
                return ((string)(this.GetValue(SmsFromPhoneNumberProperty)));
            }
            set
            {
                this.SetValue(SmsFromPhoneNumberProperty, value);
            }
        }
        
        /// <summary>
        /// This switch applies per machine: only computers whose own settings enable it receive the
        /// exception alerts.
        /// </summary>
        public static readonly DependencyProperty ReceiveSmsAlertsProperty = DependencyProperty.Register("ReceiveSmsAlerts", typeof(bool), typeof(EdgePatientReminder), new FrameworkPropertyMetadata(false));
        
        /// <summary>
        /// Determines if the computer using this setting should receive SMS messages regarding plugin exceptions.
        /// </summary>
        public bool ReceiveSmsAlerts
        {
            get
            {
                return ((bool)(this.GetValue(ReceiveSmsAlertsProperty)));
            }
            set
            {
                this.SetValue(ReceiveSmsAlertsProperty, value);
            }
        }
    }
}
