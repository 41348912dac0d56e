namespace Dorvolor.Client.Controls.ClientControls.ProfessionalControls
{
    /// <summary>
    /// Edits the name and kind of the professional in its DataContext.
    /// </summary>
    public partial class EditProfessionalInfoControl : OurBaseUserControl
    {
        public EditProfessionalInfoControl()
        {
            InitializeComponent();
        }
    }
}
