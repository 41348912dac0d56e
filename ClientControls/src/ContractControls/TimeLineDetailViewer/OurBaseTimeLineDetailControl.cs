/*
 * Base class for the time-line detail controls. It holds the contract, a LedgerAccount, in a
 * dependency property, and each change of that property is forwarded to the virtual
 * OnContractChanged. Derived viewers can override that method to reload; the default does nothing.
 */
using Dorvolor.DataTypes.DataClasses;
using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls.TimeLineDetailViewer
{
    public class OurBaseTimeLineDetailControl : OurBaseUserControl
    {
        public static readonly DependencyProperty ContractProperty = DependencyProperty.Register(
                                                                                    "Contract",
                                                                                    typeof(LedgerAccount),
                                                                                    typeof(OurBaseTimeLineDetailControl),
                                                                                    new FrameworkPropertyMetadata(null, OnContractChanged));

        public LedgerAccount Contract
        {
            get { return (LedgerAccount)GetValue(ContractProperty); }
            set { SetValue(ContractProperty, value); }
        }

        /// <summary>
        /// The static WPF callback casts the sender to this type and calls the instance method, so
        /// derived controls receive each change.
        /// </summary>
        private static void OnContractChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OurBaseTimeLineDetailControl control = (OurBaseTimeLineDetailControl)d;
            control.OnContractChanged(e);
        }
        protected virtual void OnContractChanged(DependencyPropertyChangedEventArgs e)
        {}
    }
}
