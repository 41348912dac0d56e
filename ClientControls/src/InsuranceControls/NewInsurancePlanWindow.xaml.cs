using System;
using System.Windows;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Client.Controls.ClientControls.InsuranceControls
{
    /// <summary>
    /// Asks for a new insurance plan of InsuranceCompany and/or Employer; OK gives the plan to
    /// them, which puts it in their InsurancePlans, and Cancel drops it.
    /// </summary>
    public partial class NewInsurancePlanWindow : Window
    {
        public NewInsurancePlanWindow()
        {
            Plan = new InsurancePlan { EntryDate = DateTimeOffset.Now, EntryOperator = Globals.OperatorId };
            InitializeComponent();
        }

        public InsurancePlan Plan { get; private set; }

        public Insurance InsuranceCompany { get; set; }

        public Employer Employer { get; set; }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            Plan.Insurance = InsuranceCompany;
            Plan.Employer = Employer;
            DialogResult = true;
        }
    }
}
