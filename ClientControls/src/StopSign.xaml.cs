/*
 * Shows an alert sign for one patient, with a header built from the patient's name and primary
 * code, and exposes the patient and its alerts as dependency properties for the XAML. Clicking the
 * border closes the sign. The edit button opens a modal alert editor for the patient and then
 * closes the sign. Closing removes the control from its parent panel and raises StopSignClosed.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Dorvolor.Client.Controls.ClientControls.AlertControls;
using static Dorvolor.Client.Globals;
using Dorvolor.Client.Helpers;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.PresentationLayer;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    ///     Interaction logic for StopSign.xaml
    /// </summary>
    public partial class StopSign : UserControl 
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(StopSign));
        public static readonly DependencyProperty PatientProperty = DependencyProperty.Register("Patient", typeof(Patient), typeof(StopSign));
        public static readonly DependencyProperty AlertsProperty = DependencyProperty.Register("Alerts", typeof(List<Alert>), typeof(StopSign));

        public event EventHandler<EventArgs> StopSignClosed;

        public StopSign(Patient patient, List<Alert> alerts)
        {
            // The properties are set before InitializeComponent so the values are in place when
            // the XAML content is created. The patient must not be null, because Header is built
            // from its fields.
            Patient = patient;
            Header  = Patient.FullName + " - " + Patient.PrimaryCode;
            Alerts = alerts;

            InitializeComponent();
        }

        private void Border_MouseUp(object sender, MouseButtonEventArgs e)
        {
            CloseStopSign();
        }

        private void EditAlerts_Click(object sender, RoutedEventArgs e)
        {
            // The editor is owned by the nearest ancestor Window, and the sign closes once the
            // modal dialog returns, whatever its result.
            var editWindow = new AlertEditorWindow {PatientId = Patient.Id, Owner = this.FindTypedParentInVisualTree<Window>()};

            editWindow.ShowDialog();

            CloseStopSign();
        }

        private void RaiseStopSignClosed()
        {
            if (StopSignClosed != null)
                StopSignClosed(this, new EventArgs());
        }

        public void CloseStopSign()
        {
            var panel = Parent as Panel;
            // Only a sign hosted in a Panel is removed; otherwise nothing happens and
            // StopSignClosed is not raised.
            if (panel == null)
                return;

            panel.Children.Remove(this);

            // The event is raised after removal, so listeners see the sign already gone.
            RaiseStopSignClosed();
        }

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public Patient Patient
        {
            get { return (Patient)GetValue(PatientProperty); }
            set { SetValue(PatientProperty, value); }
        }

        public List<Alert> Alerts
        {
            get { return (List<Alert>)GetValue(AlertsProperty); }
            set { SetValue(AlertsProperty, value); }
        }
    }
}
