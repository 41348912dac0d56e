using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Tells the user that the feature they asked for needs a module their practice has not enabled.
    /// </summary>
    public partial class MissingModuleWindow : Window
    {
        public MissingModuleWindow()
        {
            InitializeComponent();
        }
    }
}
