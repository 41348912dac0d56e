using System.Globalization;
using System.Windows;
using Dorvolor.Client;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server;

namespace MelsaFen
{
    /// <summary>
    /// Edits the tracing settings the client keeps for MelsaFen: how the ceph is calibrated
    /// (CalibrationMode 0 clicks the two ends of CalibrationValue mm, 1 takes CalibrationValue as
    /// the image's pixels per inch), audio prompts, landmark abbreviations, and what the zoom window
    /// shows and how far it magnifies. OK stores them where SettingsWrapper reads them; Cancel
    /// leaves them as they were.
    /// </summary>
    public partial class frmTracingOptions : Window
    {
        public frmTracingOptions()
        {
            InitializeComponent();
            var settings = SettingsWrapper.Default.MelsaFenSettings;
            rdoCalibrationClick.IsChecked = settings.CalibrationMode != 1;
            rdoCalibrationManual.IsChecked = settings.CalibrationMode == 1;
            txtCalibrationValue.Text = settings.CalibrationValue.ToString(CultureInfo.CurrentCulture);
            chkAudioPrompts.IsChecked = settings.AudioPrompts;
            chkDisplayAbbreviations.IsChecked = settings.DisplayAbbreviations;
            chkDisplayStructures.IsChecked = settings.DisplayStructures;
            txtZoomLevel.Text = settings.ZoomLevel.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A number that does not parse keeps the value it had.
        /// </summary>
        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            var settings = SettingsWrapper.Default.MelsaFenSettings;
            double calibrationValue, zoomLevel;
            if (double.TryParse(txtCalibrationValue.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out calibrationValue))
                settings.CalibrationValue = calibrationValue;
            if (double.TryParse(txtZoomLevel.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out zoomLevel))
                settings.ZoomLevel = zoomLevel;
            settings.CalibrationMode = rdoCalibrationManual.IsChecked == true ? 1 : 0;
            settings.AudioPrompts = chkAudioPrompts.IsChecked == true;
            settings.DisplayAbbreviations = chkDisplayAbbreviations.IsChecked == true;
            settings.DisplayStructures = chkDisplayStructures.IsChecked == true;
            SettingsHelper.SetValue("MelsaFenSettings", SettingsHelper.SerializeToString(settings), LocalSettingsType.User);
            DialogResult = true;
        }
    }
}
