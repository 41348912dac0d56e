namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    using Globals = Dorvolor.Client.Globals;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Collections.Generic;
    using DataTypes;
    using DataTypes.DataClasses;
    using DataTypes.Enumerations;
    using Dorvolor.Client.Settings;

    /// <summary>
    /// Interaction logic for ContractSummaryContainer.xaml
    /// </summary>
    public partial class ContractSummaryContainer : OurBaseUserControl
    {
        #region Fields (4)

        /// <summary>
        /// Default header text comes from Messages.PaymentStructure and is shown through the
        /// ElementName binding in the top bar.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(ContractSummaryContainer),
            new FrameworkPropertyMetadata(Messages.PaymentStructure));

        public static readonly DependencyProperty UseViewModeSavedSettingProperty =
            DependencyProperty.Register("UseViewModeSavedSetting", typeof(bool), typeof(ContractSummaryContainer),
            new FrameworkPropertyMetadata(true));

        /// <summary>
        /// The changed callback fires only when a different list instance is assigned. Adding to or
        /// removing from the same List raises nothing, and a plain List gives the ItemsControl no
        /// change notifications.
        /// </summary>
        public static readonly DependencyProperty ContractsProperty =
            DependencyProperty.Register("Contracts", typeof(List<LedgerAccount>), typeof(ContractSummaryContainer),
            new FrameworkPropertyMetadata(null, OnContractsChanged));

        /// <summary>
        /// Normal is the starting mode and also what LoadViewModeSetting falls back to when the
        /// saved setting is skipped, since that runs before DetailMode can be set from outside.
        /// </summary>
        public static readonly DependencyProperty DetailModeProperty =
            DependencyProperty.Register("DetailMode", typeof(ContractSummaryDetailMode), typeof(ContractSummaryContainer),
            new FrameworkPropertyMetadata(ContractSummaryDetailMode.Normal, OnDetailModeChanged));

        #endregion Fields

        #region Constructors (1)

        public ContractSummaryContainer()
        {
            // Must run first, because LoadViewModeSetting sets the radio buttons and the Checked
            // handler uses stateAnimator and lstSummaries, which are created here.
            this.InitializeComponent();
            LoadViewModeSetting();
            // Needed even after the load. If the restored mode is Normal, assigning the same value
            // to DetailMode raises no change callback, so the item style would otherwise never be
            // applied.
            UpdateViewMode();
        }

        #endregion Constructors

        #region Properties (5)

        /// <summary>
        /// Gets or sets the Header for this container for various uses
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use view mode saved setting].
        /// </summary>
        public bool UseViewModeSavedSetting
        {
            get { return (bool)GetValue(UseViewModeSavedSettingProperty); }
            set { SetValue(UseViewModeSavedSettingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the contracts to be displayed in this control.
        /// </summary>
        /// <value>
        /// The contracts.
        /// </value>
        public List<LedgerAccount> Contracts
        {
            get
            {
                return (List<LedgerAccount>)GetValue(ContractsProperty);
            }
            set
            {
                SetValue(ContractsProperty, value);
            }
        }

        /// <summary>
        /// Called when [contracts changed].
        /// </summary>
        private static void OnContractsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContractSummaryContainer)d).OnContractsChanged(e);
        }

        /// <summary>
        /// Gets or sets the side of the display boxes.
        /// </summary>
        /// <value>
        /// The side of the display boxes.
        /// </value>
        public ContractSummaryDetailMode DetailMode
        {
            get
            {
                return (ContractSummaryDetailMode)GetValue(DetailModeProperty);
            }
            set
            {
                SetValue(DetailModeProperty, value);
            }
        }

        /// <summary>
        /// Called when [detail mode changed].
        /// </summary>
        private static void OnDetailModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContractSummaryContainer)d).OnDetailModeChanged(e);
        }

        #endregion Properties

        /// <summary>
        /// Called when [contracts changed].
        /// </summary>
        protected virtual void OnContractsChanged(DependencyPropertyChangedEventArgs e)
        {
            CreateContractSummaries();
        }

        /// <summary>
        /// Called when [detail mode changed].
        /// </summary>
        protected virtual void OnDetailModeChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdateViewMode();
        }

        /// <summary>
        /// Handles the Checked event of the DetailButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void DetailButton_Checked(object sender, RoutedEventArgs e)
        {
            // The transition is started before DetailMode changes and animated after it, so the
            // style swap made by UpdateViewMode falls between the two calls.
            stateAnimator.AnimationType = DevComponents.WpfEditors.eStateAnimationType.All;
            stateAnimator.StartStateTransition();

            // WPF unchecks the other buttons in the group before raising Checked, so only the
            // newly picked one reads true here.
            if (rbnNormal.IsChecked == true)
            {
                DetailMode = ContractSummaryDetailMode.Normal;
            }
            else if (rbnCollapsed.IsChecked == true)
            {
                DetailMode = ContractSummaryDetailMode.Summary;
            }
            else if (rbnExpanded.IsChecked == true)
            {
                DetailMode = ContractSummaryDetailMode.Expanded;
            }

            stateAnimator.AnimateStateTransition();
        }

        /// <summary>
        /// Call from a surface that is about to go away
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            // Reads the radio buttons rather than DetailMode, so only a mode shown in the buttons
            // is stored.
            SaveViewState();
        }

        /// <summary>
        /// Create a view of contract summaries to display
        /// </summary>
        private void CreateContractSummaries()
        {
            // Each contract shows as its percentage bars (payments, charges, time line); the item
            // container styles of the detail mode apply around them.
            var summary = new FrameworkElementFactory(typeof(ContractPercentageBarContainer));
            summary.SetBinding(ContractPercentageBarContainer.ContractProperty, new Binding());
            lstSummaries.ItemTemplate = Contracts == null ? null : new DataTemplate { VisualTree = summary };
        }

        /// <summary>
        /// Loads the view mode setting.
        /// </summary>
        private void LoadViewModeSetting()
        {
            // This runs from the constructor, so a UseViewModeSavedSetting value assigned by the
            // parent after construction is not seen here. The stored setting is read only while a
            // user is logged in.
            var mode = UseViewModeSavedSetting && Globals.IsLoggedIn ? DorvolorMain.Default.FinancialSettings.ContractSummaryViewMode : DetailMode;

            switch (mode)
            {
                case ContractSummaryDetailMode.Summary:
                    // Checking a button fires DetailButton_Checked, which sets DetailMode and so
                    // applies the matching style.
                    rbnCollapsed.IsChecked = true;
                    break;
                case ContractSummaryDetailMode.Normal:
                    rbnNormal.IsChecked = true;
                    break;
                case ContractSummaryDetailMode.Expanded:
                    rbnExpanded.IsChecked = true;
                    break;
                // An unknown value leaves every button unchecked and DetailMode unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the user's choice of the view mode selected.
        /// </summary>
        private void SaveViewState()
        {
            // With the setting disabled the user's pick is not written back, and the stored mode
            // stays as it was.
            if (!UseViewModeSavedSetting)
            {
                return;
            }

            if (rbnNormal.IsChecked == true)
            {
                DorvolorMain.Default.FinancialSettings.ContractSummaryViewMode = ContractSummaryDetailMode.Normal;
            }
            else if (rbnCollapsed.IsChecked == true)
            {
                DorvolorMain.Default.FinancialSettings.ContractSummaryViewMode = ContractSummaryDetailMode.Summary;
            }
            else if (rbnExpanded.IsChecked == true)
            {
                DorvolorMain.Default.FinancialSettings.ContractSummaryViewMode = ContractSummaryDetailMode.Expanded;
            }
        }

        /// <summary>
        /// Changes the display of the contract summaries to fit tightly, normal or expanded view.
        /// </summary>
        private void UpdateViewMode()
        {
            // Stays null for an unknown mode, which clears ItemContainerStyle and gives items the
            // default container look.
            Style newStyle = null;

            switch (DetailMode)
            {
                case ContractSummaryDetailMode.Summary:
                    // FindResource throws if a key is missing. The three keys are declared in this
                    // control's Resources.
                    newStyle = FindResource("CollapsedViewStyle") as Style;
                    break;
                case ContractSummaryDetailMode.Normal:
                    newStyle = FindResource("NormalViewStyle") as Style;
                    break;
                case ContractSummaryDetailMode.Expanded:
                    newStyle = FindResource("ExpandedViewStyle") as Style;
                    break;
                default:
                    break;
            }

            // ItemsControl wraps each item in a ContentPresenter, which is why the three styles
            // target that type.
            lstSummaries.ItemContainerStyle = newStyle;
        }
    }
}
