using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Client.Controls.ClientControls.InsuranceControls
{
    /// <summary>
    /// Offers the insurance plans of the employer (EmployerId) of a responsible party
    /// (ResponsiblePartyId); Link returns the chosen ones in InsurancePlanLinks.
    /// </summary>
    public partial class LinkResPartyToInsurancePlanWindow : Window
    {
        public LinkResPartyToInsurancePlanWindow()
        {
            InitializeComponent();
        }

        public ObservableCollection<InsurancePlan> InsurancePlans
        {
            get { return (ObservableCollection<InsurancePlan>)GetValue(InsurancePlansProperty); }
            set { SetValue(InsurancePlansProperty, value); }
        }

        public static readonly DependencyProperty InsurancePlansProperty =
            DependencyProperty.Register("InsurancePlans", typeof(ObservableCollection<InsurancePlan>), typeof(LinkResPartyToInsurancePlanWindow), new FrameworkPropertyMetadata(null));

        public int EmployerId { get; set; }

        public int ResponsiblePartyId { get; set; }

        public List<InsurancePlan> InsurancePlanLinks { get; private set; }

        private void Link_Click(object sender, RoutedEventArgs e)
        {
            InsurancePlanLinks = lstInsurancePlans.SelectedItems.Cast<InsurancePlan>().ToList();
            DialogResult = true;
        }
    }
}
