/*
 * Shows a window whose XAML can bind to a ContractProposal held in a dependency property, and
 * closes the window when the close handler runs.
 */
using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes.DataClasses;
using System.Windows.Media.Animation;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Interaction logic for EditContractProposalNoteWindow.xaml
    /// </summary>
    public partial class EditContractProposalNoteWindow : Window
    {
        /// <summary>
        /// Registered with a null default, so the property reads null until a caller or binding
        /// assigns a proposal.
        /// </summary>
        public static readonly DependencyProperty ContractProposalProperty = 
            DependencyProperty.Register("ContractProposal", typeof(ContractProposal), typeof(EditContractProposalNoteWindow), new FrameworkPropertyMetadata(null));

        public EditContractProposalNoteWindow()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reads and writes go through the dependency property, so code assignments and bindings
        /// share one value.
        /// </summary>
        public ContractProposal ContractProposal
        {
            get { return (ContractProposal)GetValue(ContractProposalProperty); }
            set { SetValue(ContractProposalProperty, value); }
        }

    }
}
