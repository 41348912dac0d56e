using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.PresentationLayer;

namespace Dorvolor.Client.Controls.ClientControls.AlertControls
{
    /// <summary>
    /// Edits the active alerts of one patient: they are loaded when the window opens and saved for
    /// that patient by Save, which closes the dialog with a true result.
    /// </summary>
    public partial class AlertEditorWindow : Window
    {
        public static readonly DependencyProperty AlertsProperty = DependencyProperty.Register("Alerts", typeof(ObservableCollection<Alert>), typeof(AlertEditorWindow), new FrameworkPropertyMetadata(null));

        public AlertEditorWindow()
        {
            InitializeComponent();
        }

        public int PatientId { get; set; }

        public ObservableCollection<Alert> Alerts
        {
            get { return (ObservableCollection<Alert>)GetValue(AlertsProperty); }
            set { SetValue(AlertsProperty, value); }
        }

        private void alertEditorWindow_Loaded(object sender, RoutedEventArgs e)
        {
            int patientId = PatientId;
            Alerts = new ObservableCollection<Alert>(CommManager<IPatientFolder>.Invoke("PatientFolder", client => client.GetAlerts(patientId, AlertType.AllActive)) ?? Enumerable.Empty<Alert>());
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            dgAlerts.CommitEdit(DataGridEditingUnit.Row, true);
            int patientId = PatientId;
            var alerts = Alerts.ToList();
            alerts.ForEach(alert => alert.PatientId = patientId);
            CommManager<IPatientFolder>.Invoke("PatientFolder", client => client.SaveAlerts(patientId, alerts));
            DialogResult = true;
        }
    }
}
