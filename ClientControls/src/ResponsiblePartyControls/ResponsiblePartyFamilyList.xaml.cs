/*
 * Loads and lists the family of a responsible party. Setting ResponsibleParty starts an
 * asynchronous server call that returns the full family as an XML string. The reply handler is
 * given the control's Dispatcher, and it parses the XML into a DataSet that becomes the
 * DataContext for the rows in the markup. Clicking a name reads that row's PrimaryKey and role
 * flags, then raises a routed event to open the matching patient or responsible-party folder.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.PresentationLayer;

namespace Dorvolor.Client.Controls.ClientControls.ResponsiblePartyControls
{
    /// <summary>
    /// Interaction logic for ResponsiblePartyFamilyList.xaml
    /// </summary>
    public partial class ResponsiblePartyFamilyList : OurBaseUserControl
    {
        public ResponsiblePartyFamilyList()
        {
            InitializeComponent();
        }

        public ResponsibleParty ResponsibleParty
        {
            get { return (ResponsibleParty)GetValue(ResponsiblePartyProperty); }
            set { SetValue(ResponsiblePartyProperty, value); }
        }

        public static readonly DependencyProperty ResponsiblePartyProperty =
            DependencyProperty.Register("ResponsibleParty", typeof(ResponsibleParty), typeof(ResponsiblePartyFamilyList), new FrameworkPropertyMetadata(null, OnResponsiblePartyChanged));

        private static void OnResponsiblePartyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ResponsiblePartyFamilyList)d).OnResponsiblePartyChanged(e);
        }

        protected virtual void OnResponsiblePartyChanged(DependencyPropertyChangedEventArgs e)
        {
            // A null value returns early, so DataContext keeps showing the previous family's
            // DataSet.
            if (ResponsibleParty == null)
                return;

            // The id is copied to a local first, so the request lambda uses the value from the
            // moment of the change.
            int rpid = ResponsibleParty.Id;

            // Now call the Server for an Full Family Package
            Client.CommManager<IResponsibleParty>.InvokeAsync(
                "ResponsibleParty",
                client => client.GetResponsiblePartyFullFamily(rpid),
                OnGetResponsiblePartyFullFamilyReturned,
                this.Dispatcher);
        }

        private void OnGetResponsiblePartyFullFamilyReturned(object sender, Client.AsyncInvokeEventArgs<string> returnArgs)
        {
            // On failure the exception goes to the client exception manager, and the current
            // DataContext is left as it was.
            if (returnArgs.ErrorOccurred)
            {
                Exception e = returnArgs.InvokeException;
                Client.ExceptionManager.HandleClientException(e, true, true);
                return;
            }
            // Success
            string xml = returnArgs.Value;
            DataSet ds = new DataSet();
            // ReadXml builds the tables and columns from the XML itself. The click handlers below
            // therefore depend on the server sending PrimaryKey and the Is* columns.
            ds.ReadXml(new StringReader(xml));
            this.DataContext = ds;
        }

        private void txtPatientName_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Each clicked TextBlock's DataContext is the DataRowView of its row. PrimaryKey is
            // converted to int and used as the patient id.
            int patientId = Convert.ToInt32(((DataRowView)(sender as TextBlock).DataContext)["PrimaryKey"]);
            OurRoutedEventManager.RaiseOpenPatientEvent(this, patientId, PatientFolderSubPageType.Home);
        }

        private void txtMemberName_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            int memberId = Convert.ToInt32(((DataRowView)(sender as TextBlock).DataContext)["PrimaryKey"]);
            bool isPatient = Convert.ToBoolean(((DataRowView)(sender as TextBlock).DataContext)["IsPatient"]);
            bool isRP = Convert.ToBoolean(((DataRowView)(sender as TextBlock).DataContext)["IsResponsibleParty"]);
            bool isFam = Convert.ToBoolean(((DataRowView)(sender as TextBlock).DataContext)["IsFamilyMember"]);

            // The patient flag is checked first, so a row flagged as both patient and responsible
            // party opens the patient folder. A row with neither flag set raises no event.
            if (isPatient == true)
            {
                OurRoutedEventManager.RaiseOpenPatientEvent(this, memberId, PatientFolderSubPageType.Home);
            }
            else if (isRP == true)
            {
                OurRoutedEventManager.RaiseOpenResponsiblePartyEvent(this, memberId);
            }
        }
    }
}
