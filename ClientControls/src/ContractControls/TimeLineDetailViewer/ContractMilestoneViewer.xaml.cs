/*
 * Timeline detail control whose code only loads its XAML-defined content through
 * InitializeComponent, leaving behaviour to the XAML and base control.
 */
using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls.TimeLineDetailViewer
{
    /// <summary>
    /// Interaction logic for ContractMilestoneViewer.xaml
    /// </summary>
    public partial class ContractMilestoneViewer : OurBaseTimeLineDetailControl
    {
        public ContractMilestoneViewer()
        {
            InitializeComponent();
        }
    }
}
