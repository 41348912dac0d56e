using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.Server.PresentationLayer;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Shows the postal address of one person, fetched from the server when the id of a patient,
    /// responsible party or professional is set. Blank address lines are skipped unless
    /// ShowBlankContactDetails is set. Other referrers have no address call, so they show nothing.
    /// </summary>
    public class ContactLabel : TextBlock
    {
        public static readonly DependencyProperty ShowBlankContactDetailsProperty = DependencyProperty.Register("ShowBlankContactDetails", typeof(bool), typeof(ContactLabel), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty PatientIdProperty = DependencyProperty.Register("PatientId", typeof(int), typeof(ContactLabel), new FrameworkPropertyMetadata(0, OnIdChanged));
        public static readonly DependencyProperty ResponsiblePartyIdProperty = DependencyProperty.Register("ResponsiblePartyId", typeof(int), typeof(ContactLabel), new FrameworkPropertyMetadata(0, OnIdChanged));
        public static readonly DependencyProperty ProfessionalIdProperty = DependencyProperty.Register("ProfessionalId", typeof(int), typeof(ContactLabel), new FrameworkPropertyMetadata(0, OnIdChanged));
        public static readonly DependencyProperty ReferrerOtherIdProperty = DependencyProperty.Register("ReferrerOtherId", typeof(int), typeof(ContactLabel), new FrameworkPropertyMetadata(0, OnIdChanged));

        public bool ShowBlankContactDetails
        {
            get { return (bool)GetValue(ShowBlankContactDetailsProperty); }
            set { SetValue(ShowBlankContactDetailsProperty, value); }
        }

        public int PatientId
        {
            get { return (int)GetValue(PatientIdProperty); }
            set { SetValue(PatientIdProperty, value); }
        }

        public int ResponsiblePartyId
        {
            get { return (int)GetValue(ResponsiblePartyIdProperty); }
            set { SetValue(ResponsiblePartyIdProperty, value); }
        }

        public int ProfessionalId
        {
            get { return (int)GetValue(ProfessionalIdProperty); }
            set { SetValue(ProfessionalIdProperty, value); }
        }

        public int ReferrerOtherId
        {
            get { return (int)GetValue(ReferrerOtherIdProperty); }
            set { SetValue(ReferrerOtherIdProperty, value); }
        }

        private static void OnIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var label = (ContactLabel)d;
            int id = (int)e.NewValue;
            label.Text = string.Empty;
            if (id <= 0)
                return;

            if (e.Property == PatientIdProperty)
                CommManager<IPatientFolder>.InvokeAsync("PatientFolder", client => client.GetPatientAddress(id), label.OnAddressReturned, label.Dispatcher);
            else if (e.Property == ResponsiblePartyIdProperty)
                CommManager<IResponsibleParty>.InvokeAsync("ResponsibleParty", client => client.GetResponsiblePartyAddress(id), label.OnAddressReturned, label.Dispatcher);
            else if (e.Property == ProfessionalIdProperty)
                CommManager<IProfessional>.InvokeAsync("Professional", client => client.GetProfessionalAddress(id), label.OnAddressReturned, label.Dispatcher);
        }

        private void OnAddressReturned(object sender, AsyncInvokeEventArgs<Address> returnArgs)
        {
            if (returnArgs.ErrorOccurred)
            {
                ExceptionManager.HandleClientException(returnArgs.InvokeException, true, true);
                return;
            }

            Address address = returnArgs.Value;
            if (address == null)
                return;

            var lines = new[] { address.AddressLine1, address.AddressLine2, string.Format("{0} {1} {2}", address.City, address.State, address.Zip).Trim() };
            Text = string.Join(Environment.NewLine, lines.Where(line => ShowBlankContactDetails || !string.IsNullOrWhiteSpace(line)));
        }
    }
}
