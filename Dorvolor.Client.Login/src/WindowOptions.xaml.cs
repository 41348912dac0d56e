/*
 * Proxy dialog that loads address, port and local-bypass flag from SettingsWrapper.Default, and on
 * OK validates the port, stores the values and calls Globals.SetupProxy; Cancel closes without
 * saving.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Login
{
    /// <summary>
    /// Interaction logic for WindowOptions.xaml
    /// </summary>
    public partial class WindowOptions : Window
    {
        public WindowOptions()
        {
            InitializeComponent();
            txtAddress.Text = SettingsWrapper.Default.ProxyAddress;
            txtPort.Text = SettingsWrapper.Default.ProxyPort.ToString();
            chkBypassOnLocal.IsChecked = SettingsWrapper.Default.ProxyBypassLocal;
        }

        #region Events

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            int port = 80;

            if (!int.TryParse(txtPort.Text, out port))
            {
                MessageBox.Show("Port is not a number", "Login Options");
                return;
            }

            SettingsWrapper.Default.ProxyAddress = txtAddress.Text.Trim();
            // This parse cannot throw, because the default integer style already allows
            // surrounding whitespace, so text that passed TryParse also parses once trimmed.
            SettingsWrapper.Default.ProxyPort = int.Parse(txtPort.Text.Trim());
            // IsChecked is a nullable bool, so comparing with true turns the null state into
            // false.
            SettingsWrapper.Default.ProxyBypassLocal = chkBypassOnLocal.IsChecked == true;

            // Called only after all three settings are stored, so it reads the new values.
            Globals.SetupProxy();

            this.Close();
        }

        #endregion
    }
}
