using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Controls.ClientControls.PatientReminders
{
    /// <summary>
    /// Chooses the table a new message's subgroup is built on: the patient, or the appointment it
    /// reminds of.
    /// </summary>
    public partial class MessageBaseEditor : UserControl
    {
        public static readonly DependencyProperty SelectedSubgroupTableProperty = DependencyProperty.Register("SelectedSubgroupTable", typeof(ReportTableType), typeof(MessageBaseEditor), new FrameworkPropertyMetadata(ReportTableType.Patient, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public MessageBaseEditor()
        {
            InitializeComponent();
        }

        public ReportTableType SelectedSubgroupTable
        {
            get { return (ReportTableType)GetValue(SelectedSubgroupTableProperty); }
            set { SetValue(SelectedSubgroupTableProperty, value); }
        }

        private void rbPatient_Checked(object sender, RoutedEventArgs e)
        {
            SelectedSubgroupTable = ReportTableType.Patient;
        }

        private void rbAppointment_Checked(object sender, RoutedEventArgs e)
        {
            SelectedSubgroupTable = ReportTableType.Appointment;
        }
    }
}
