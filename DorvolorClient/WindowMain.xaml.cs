using System.Windows;
using Biometrics;
using Biometrics.BiometricsGUI;
using Dorvolor.Client;
using Dorvolor.Server.PresentationLayer;

namespace DorvolorClient
{
    /// <summary>
    /// The main window: a patient id and a contract id, and a button for each top-level screen
    /// and dialog of the parts.
    /// </summary>
    public partial class WindowMain : Window
    {
        public WindowMain()
        {
            InitializeComponent();
        }

        private int PatientId
        {
            get { return int.TryParse(txtPatientId.Text, out int id) ? id : 0; }
        }

        private int ContractId
        {
            get { return int.TryParse(txtContractId.Text, out int id) ? id : 0; }
        }

        /// <summary>
        /// Shows a screen that is a control in a window of its own.
        /// </summary>
        private void ShowScreen(string title, object screen)
        {
            new Window { Title = title, Content = screen, Owner = this, Width = 900, Height = 650, WindowStartupLocation = WindowStartupLocation.CenterOwner }.Show();
        }

        private void PatientFingerprint_Click(object sender, RoutedEventArgs e)
        {
            int patientId = PatientId;
            var patientInfo = CommManager<IPatientFolder>.Invoke("PatientFolder", client => client.GetPatientInfo(patientId));
            ShowScreen("Patient fingerprint", new FingerprintStoredIndicator { DataContext = patientInfo, LinkId = patientId, BaseId = (int)Enumerators.PrintBase.PatientOperator });
        }

        private void OperatorFingerprint_Click(object sender, RoutedEventArgs e)
        {
            new AcquireFingerprintApplet { Owner = this, LinkId = Globals.OperatorId, BaseId = (int)Enumerators.PrintBase.OperatorOperator }.ShowDialog();
        }
    }
}
