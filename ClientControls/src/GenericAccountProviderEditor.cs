/*
 * Edits a payment account's provider-specific detail object and keeps the owning PaymentAccount in
 * step with it. Assigning AccountTypeDetail hands it to the base editor as its DataClass, sets the
 * Title from its AccountType, and subscribes to its PropertyChanged so that each change is
 * serialized back into PaymentAccount. A separate pair of calls, FreezePasswords then
 * RestorePasswords, takes a snapshot of the Password of every PasswordBox in the visual tree and
 * later writes those values back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using static Dorvolor.Client.Globals;
using Dorvolor.Client.Helpers;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Financial;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class GenericAccountProviderEditor : GenericDataEditor
    {
        /// <summary>
        /// Only this property has a change callback, so replacing PaymentAccount alone serializes
        /// nothing until the detail next raises PropertyChanged.
        /// </summary>
        public static readonly DependencyProperty AccountTypeDetailProperty =
            DependencyProperty.Register("AccountTypeDetail", typeof(IPaymentAccountTypeDetail), typeof(GenericAccountProviderEditor), new FrameworkPropertyMetadata(null, OnAccountTypeDetailChanged));

        public static readonly DependencyProperty PaymentAccountProperty =
            DependencyProperty.Register("PaymentAccount", typeof(PaymentAccount), typeof(GenericAccountProviderEditor), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Snapshot filled by FreezePasswords; null means there is nothing to restore.
        /// </summary>
        private Dictionary<PasswordBox, string> _persistedPasswords;

        public IPaymentAccountTypeDetail AccountTypeDetail
        {
            get { return (IPaymentAccountTypeDetail)GetValue(AccountTypeDetailProperty); }
            set { SetValue(AccountTypeDetailProperty, value); }
        }

        private static void OnAccountTypeDetailChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GenericAccountProviderEditor)d).OnAccountTypeDetailChanged(e);
        }

        protected virtual void OnAccountTypeDetailChanged(DependencyPropertyChangedEventArgs e)
        {
            // Unhooking the previous detail stops it from writing into PaymentAccount after it has
            // been replaced, and the type checks also skip a null old or new value.
            if (e.OldValue is IPaymentAccountTypeDetail)
            {
                ((IPaymentAccountTypeDetail)e.OldValue).PropertyChanged -= AccountTypeDetail_PropertyChanged;
            }

            if (e.NewValue is IPaymentAccountTypeDetail)
            {
                ((IPaymentAccountTypeDetail)e.NewValue).PropertyChanged += AccountTypeDetail_PropertyChanged;
            }

            DataClass = AccountTypeDetail;
            // A null detail clears the title rather than leaving the previous provider's name.
            Title = (AccountTypeDetail == null) ? String.Empty : AccountTypeDetail.AccountType;
        }

        private void AccountTypeDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if ((PaymentAccount != null) && (AccountTypeDetail != null))
            {
                // Any property change re-serializes the whole detail, not just the property that
                // changed.
                PaymentAccount.SerializeDetailType(AccountTypeDetail);
            }
        }

        public PaymentAccount PaymentAccount
        {
            get { return (PaymentAccount)GetValue(PaymentAccountProperty); }
            set { SetValue(PaymentAccountProperty, value); }
        }

        public override void Cleanup()
        {
            base.Cleanup();
            _persistedPasswords = null;
        }

        public void FreezePasswords()
        {
            // Each call starts a fresh snapshot and discards any earlier one that was never
            // restored.
            _persistedPasswords = new Dictionary<PasswordBox, string>();

            foreach (PasswordBox passwordBox in VisualWalker.FindVisualChildren<PasswordBox>(this))
            {
                _persistedPasswords.Add(passwordBox, passwordBox.Password);
            }
        }

        public void RestorePasswords()
        {
            if (_persistedPasswords != null)
            {
                foreach (KeyValuePair<PasswordBox, string> kvp in _persistedPasswords)
                {
                    var passwordBox = kvp.Key;
                    var password = kvp.Value;

                    passwordBox.Password = password;
                }
            }
            // The snapshot is used once, so a second call without a new FreezePasswords does
            // nothing.
            _persistedPasswords = null;
        }

        private void ValidateVancoCredentials_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing unless the detail is a VancoAccount.
            VancoAccount vancoAccount = AccountTypeDetail as VancoAccount;
            if (vancoAccount == null)
            {
                return;
            }

            // MainWindow is typed dynamic, so ValidateVancoCredentials is bound at run time and
            // the main window's class must provide it.
            dynamic mainWindow = MainApplication.MainWindow;
            if (mainWindow == null)
            {
                return;
            }

            mainWindow.ValidateVancoCredentials(vancoAccount);
        }
    }
}
