namespace Dorvolor.Client.Controls.ClientControls.InsuranceControls
{
    /// <summary>
    /// Edits the insurance plan in its DataContext.
    /// </summary>
    public partial class SingleInsurancePlanEditor : OurBaseUserControl
    {
        public SingleInsurancePlanEditor()
        {
            InitializeComponent();
        }
    }
}
