/*
 * Exposes a ledger account through the Contract dependency property and a bool
 * AnimatePercentageBar that defaults to true. A static change callback passes each Contract change
 * to a virtual instance method, which is empty here, so derived controls react by overriding it.
 * Cleanup releases three named child elements before the base cleanup runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Interaction logic for ContractPercentageBarContainer.xaml
    /// </summary>
    public partial class ContractPercentageBarContainer : OurBaseUserControl
    {
        public ContractPercentageBarContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default value is null, and every change goes through the static OnContractChanged
        /// callback.
        /// </summary>
        public static readonly DependencyProperty ContractProperty =
                                      DependencyProperty.Register("Contract",
                                      typeof(DataTypes.DataClasses.LedgerAccount),
                                      typeof(ContractPercentageBarContainer),
                                      new FrameworkPropertyMetadata(null,
                                          new PropertyChangedCallback(OnContractChanged)));
        public DataTypes.DataClasses.LedgerAccount Contract
        {
            get { return (DataTypes.DataClasses.LedgerAccount)GetValue(ContractProperty); }
            set { SetValue(ContractProperty, value); }
        }
        /// <summary>
        /// Casts the sender to this control and hands the event args to the overridable instance
        /// overload.
        /// </summary>
        private static void OnContractChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContractPercentageBarContainer usercontrol =
                d as ContractPercentageBarContainer;

            usercontrol.OnContractChanged(e);
        }

        /// <summary>
        /// Registered without a change callback, so setting a new value runs no code in this class.
        /// </summary>
        public static readonly DependencyProperty AnimatePercentageBarProperty =
                                      DependencyProperty.Register("AnimatePercentageBar",
                                      typeof(bool),
                                      typeof(ContractPercentageBarContainer),
                                      new FrameworkPropertyMetadata(true));
        public bool AnimatePercentageBar
        {
            get { return (bool)GetValue(AnimatePercentageBarProperty); }
            set { SetValue(AnimatePercentageBarProperty, value); }
        }

        protected virtual void OnContractChanged(DependencyPropertyChangedEventArgs e)
        {
            ;
        }

        /// <summary>
        /// Cleans up the two child maps and the timeline first, then the base class.
        /// </summary>
        public override void Cleanup()
        {
            contractPaymentMap.Cleanup();
            contractChargeMap.Cleanup();
            contractTimeLine.Cleanup();
            base.Cleanup();
        }
    }
}
