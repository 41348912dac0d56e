using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls.ProposedContractWizardPages
{
    /// <summary>
    /// Base of the pages of the proposed contract wizard: each page works for the patient in
    /// PatientId and says through IsValid whether the wizard may go on from it.
    /// </summary>
    public class BaseProposedContractWizardPage : OurBaseUserControl
    {
        public int PatientId
        {
            get { return (int)GetValue(PatientIdProperty); }
            set { SetValue(PatientIdProperty, value); }
        }

        public static readonly DependencyProperty PatientIdProperty =
            DependencyProperty.Register("PatientId", typeof(int), typeof(BaseProposedContractWizardPage), new FrameworkPropertyMetadata(0));

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register("IsValid", typeof(bool), typeof(BaseProposedContractWizardPage), new FrameworkPropertyMetadata(false));
    }
}
