/*
 * Stores per-page visibility flags for patient information and a tab height as WPF dependency
 * properties, each read and written through GetValue and SetValue on the owning DependencyObject.
 * The eight visibility flags all default to true, so every page reads as showing patient
 * information until its flag is set to false.
 */
using System.Windows;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Settings.DorvolorMainSubSettings
{
    public class PatientFolder : DependencyObject
    {
        /// <summary>
        /// Each flag repeats this registration and wrapper pattern; registering a second property
        /// under the same name for PatientFolder throws, so a new page flag needs its own name.
        /// </summary>
        public static readonly DependencyProperty PatInfoVisibleOnHomePageProperty = DependencyProperty.Register("PatInfoVisibleOnHomePage",
          typeof(bool), typeof(PatientFolder), new PropertyMetadata(true));

        /// <summary>
        /// Patient mode visible settings per pages
        /// </summary>
        public bool PatInfoVisibleOnHomePage
        {
            // Returns the value set on this instance if there is one, otherwise the metadata
            // default of true.
            get { return (bool)GetValue(PatInfoVisibleOnHomePageProperty); }
            set { SetValue(PatInfoVisibleOnHomePageProperty, value); }
        }

        public static readonly DependencyProperty PatInfoVisibleOnTxChartPageProperty = DependencyProperty.Register("PatInfoVisibleOnTxChartPage",
          typeof(bool), typeof(PatientFolder), new PropertyMetadata(true));

        /// <summary>
        /// Patient mode visible settings per pages
        /// </summary>
        public bool PatInfoVisibleOnTxChartPage
        {
            // SetValue stores a local value on this instance only; other PatientFolder instances
            // keep their own values or the default.
            get { return (bool)GetValue(PatInfoVisibleOnTxChartPageProperty); }
            set { SetValue(PatInfoVisibleOnTxChartPageProperty, value); }
        }

        public static readonly DependencyProperty PatInfoVisibleOnImagingPageProperty = DependencyProperty.Register("PatInfoVisibleOnImagingPage",
          typeof(bool), typeof(PatientFolder), new PropertyMetadata(true));

        /// <summary>
        /// Patient mode visible settings per pages
        /// </summary>
        public bool PatInfoVisibleOnImagingPage
        {
            get { return (bool)GetValue(PatInfoVisibleOnImagingPageProperty); }
            set { SetValue(PatInfoVisibleOnImagingPageProperty, value); }
        }

        public static readonly DependencyProperty PatInfoVisibleOnTxPlanPageProperty = DependencyProperty.Register("PatInfoVisibleOnTxPlanPage",
          typeof(bool), typeof(PatientFolder), new PropertyMetadata(true));

        /// <summary>
        /// Patient mode visible settings per pages
        /// </summary>
        public bool PatInfoVisibleOnTxPlanPage
        {
            get { return (bool)GetValue(PatInfoVisibleOnTxPlanPageProperty); }
            set { SetValue(PatInfoVisibleOnTxPlanPageProperty, value); }
        }

        /// <summary>
        /// The flags are independent; nothing here keeps at least one page visible, so all eight
        /// can be false at once.
        /// </summary>
        public static readonly DependencyProperty PatInfoVisibleOnFinancialPageProperty = DependencyProperty.Register("PatInfoVisibleOnFinancialPage",
          typeof(bool), typeof(PatientFolder), new PropertyMetadata(true));

        /// <summary>
        /// Patient mode visible settings per pages
        /// </summary>
        public bool PatInfoVisibleOnFinancialPage
        {
            get { return (bool)GetValue(PatInfoVisibleOnFinancialPageProperty); }
            set { SetValue(PatInfoVisibleOnFinancialPageProperty, value); }
        }

        public static readonly DependencyProperty PatInfoVisibleOnInsurancePageProperty = DependencyProperty.Register("PatInfoVisibleOnInsurancePage",
          typeof(bool), typeof(PatientFolder), new PropertyMetadata(true));

        /// <summary>
        /// Patient mode visible settings per pages
        /// </summary>
        public bool PatInfoVisibleOnInsurancePage
        {
            get { return (bool)GetValue(PatInfoVisibleOnInsurancePageProperty); }
            set { SetValue(PatInfoVisibleOnInsurancePageProperty, value); }
        }

        public static readonly DependencyProperty PatInfoVisibleOnOnlineFormsPageProperty = DependencyProperty.Register("PatInfoVisibleOnOnlineFormsPage",
          typeof(bool), typeof(PatientFolder), new PropertyMetadata(true));

        /// <summary>
        /// Patient mode visible settings per pages
        /// </summary>
        public bool PatInfoVisibleOnOnlineFormsPage
        {
            get { return (bool)GetValue(PatInfoVisibleOnOnlineFormsPageProperty); }
            set { SetValue(PatInfoVisibleOnOnlineFormsPageProperty, value); }
        }

        /// <summary>
        /// Last of the eight page flags, again defaulting to true.
        /// </summary>
        public static readonly DependencyProperty PatInfoVisibleOnTxFindingsPageProperty = DependencyProperty.Register("PatInfoVisibleOnTxFindingsPage",
          typeof(bool), typeof(PatientFolder), new PropertyMetadata(true));

        /// <summary>
        /// Patient mode visible settings per pages
        /// </summary>
        public bool PatInfoVisibleOnTxFindingsPage
        {
            get { return (bool)GetValue(PatInfoVisibleOnTxFindingsPageProperty); }
            set { SetValue(PatInfoVisibleOnTxFindingsPageProperty, value); }
        }

        /// <summary>
        /// The default must be a double because Register checks it against typeof(double); 42d
        /// passes where a plain 42 would make registration throw when the type is first used.
        /// </summary>
        public static readonly DependencyProperty TabHeightProperty = DependencyProperty.Register("TabHeight",
          typeof(double), typeof(PatientFolder), new PropertyMetadata(42d));

        public double TabHeight
        {
            // The cast unboxes straight to double, which holds because SetValue refuses values of
            // any other type, so an int is never stored here.
            get { return (double)GetValue(TabHeightProperty); }
            set { SetValue(TabHeightProperty, value); }
        }
    }
}
