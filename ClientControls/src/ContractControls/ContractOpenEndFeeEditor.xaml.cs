/*
 * Provides an editor control whose interval combo boxes list every Interval value paired with its
 * description text, and which sets an account's open-end charge interval to Monthly when it is
 * None. PaymentIntervals builds that list once and caches it, so every combo box initialized
 * through this control receives the same list instance. The Accounts dependency property forwards
 * each change through a static callback to a virtual instance method.
 */
using Dorvolor.DataTypes.DataClasses;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Interaction logic for ContractOpenEndFeeEditor.xaml
    /// </summary>
    public partial class ContractOpenEndFeeEditor : OurBaseUserControl
    {

        #region CTOR

        public ContractOpenEndFeeEditor()
        {
            InitializeComponent();
        }

        #endregion // CTOR

        #region EVENT HANDLERS

        #region INITIALIZATION

        /// <summary>
        /// Runs once each combo box finishes initializing, and a sender that is not a ComboBox is
        /// ignored. The default interval is applied only if the DataContext is already a
        /// LedgerAccount at that moment.
        /// </summary>
        private void IntervalCombo_Initialized(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox == null)
            {
                return;
            }

            comboBox.ItemsSource = PaymentIntervals;

            LedgerAccount account = comboBox.DataContext as LedgerAccount;

            // Replacing None with Monthly writes into the account itself, not just the display, so
            // a new account is stored and shown as Monthly.
            if (account != null && account.OpenEndChargeInterval == Interval.None)
            {
                account.OpenEndChargeInterval = Interval.Monthly;
            }

        }

        #endregion //INITIALIZATION
        
        #endregion //EVENT HANDLERS
                
        #region BINDING PROPERTIES

        // Using a DependencyProperty as the backing store for Accounts.
        public static readonly DependencyProperty AccountsProperty =
            DependencyProperty.Register(
            "Accounts",
            typeof(List<LedgerAccount>),
            typeof(ContractOpenEndFeeEditor),
            new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnAccountsChanged)));
                
        /// <summary>
        /// Null until PaymentIntervals is first read, then holds the cached list.
        /// </summary>
        private List<Tuple<Interval, string>> _paymentIntervals;
        public List<Tuple<Interval, string>> PaymentIntervals
        {
            get
            {
                if (_paymentIntervals == null)
                { 
                    _paymentIntervals = new List<Tuple<Interval, string>>();
                    
                    // Every enum value is included, None among them, in the order Enum.GetValues
                    // returns them. Each entry pairs the value with its ToDescriptionString text.
                    Array values = Enum.GetValues(typeof(Interval));

                    foreach (Interval interval in values)
                    {
                        _paymentIntervals.Add(new Tuple<Interval, string>(interval, interval.ToDescriptionString()));
                    }

                }

                return _paymentIntervals;
            }
        }

        #endregion //BINDING PROPERTIES

        #region EVENT NOTIFICATIONS
                
        public List<LedgerAccount> Accounts
        {
            get { return (List<LedgerAccount>)GetValue(AccountsProperty); }
            set { SetValue(AccountsProperty, value); }
        }

        /// <summary>
        /// The property metadata needs a static callback, so this casts the owner and passes the
        /// change to the instance method.
        /// </summary>
        private static void OnAccountsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContractOpenEndFeeEditor editor = (ContractOpenEndFeeEditor)d;
            editor.OnAccountsChanged(e);
        }

        /// <summary>
        /// Empty here, so a derived control can override it to react when a new Accounts list is
        /// assigned.
        /// </summary>
        protected virtual void OnAccountsChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion
        
    }
}
