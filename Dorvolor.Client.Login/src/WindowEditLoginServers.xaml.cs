/*
 * Shows the stored login servers from SettingsWrapper.Default.LoginServers in a grid and lets the
 * user add, edit, delete and test them. Add and Edit open WindowNewLoginServer as an owned modal
 * dialog, and that dialog writes the list back to the settings. Delete builds a filtered copy of
 * the list and writes it back itself. After every dialog or delete, the grid is rebound through
 * SetDataSource so it shows whatever list the settings now hold. Before opening the dialog, Edit
 * fills in a missing port or DNS name on the selected entry by parsing its base address.
 */
using System.Windows;
using System.Windows.Controls;
using Dorvolor.Server.LoginLayer;
using Dorvolor.Client.Login.Properties;
using System.Collections.Generic;

namespace Dorvolor.Client.Login
{
    /// <summary>
    /// Interaction logic for WindowEditLoginServers.xaml
    /// </summary>
    public partial class WindowEditLoginServers : Window
    {
        public WindowEditLoginServers()
        {
            InitializeComponent();

            // The grid is first bound when the window raises Loaded, not in the constructor.
            Loaded += WindowEditLoginServers_Loaded;
        }

        #region Functions

        void WindowEditLoginServers_Loaded(object sender, RoutedEventArgs e)
        {
            SetDataSource();
        }

        void SetDataSource()
        {
            // Clearing ItemsSource first makes the grid rebuild its rows; assigning the same list
            // reference again would raise no property change, so entries edited in place would not
            // refresh.
            dataGrid.ItemsSource = null;
            dataGrid.ItemsSource = SettingsWrapper.Default.LoginServers;
        }

        #endregion Functions

        #region UI Event Handlers

        private void TestConnection_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens without a selection, or when the selected row is not a
            // LoginLayerInfo.
            if (dataGrid.SelectedItem == null) return;

            LoginLayerInfo loginInfo = dataGrid.SelectedItem as LoginLayerInfo;
            if (loginInfo == null) return;

            string connStatus;

            // Only the host is taken from the base address, which is parsed as a Uri; the port
            // comes from the separate Port field, which may differ from any port written in the
            // address.
            string dnsName = new System.Uri(loginInfo.LoginLayerBaseAddress).DnsSafeHost;

            if (LoginHelper.TestConnection(dnsName, loginInfo.Port))
                connStatus = "Connected Successfully!";
            else
                connStatus = "Connection Failed.";

            MessageBox.Show(connStatus, "Test Result");
        }

        private void OptionsConnection_Click(object sender, RoutedEventArgs e)
        {
            WindowOptions winOptions = new WindowOptions();
            winOptions.ShowDialog();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion UI Event Handlers

        #region Button Events

        void AddLoginServer_Click(object sender, RoutedEventArgs e)
        {
            LoginLayerInfo newLoginServer = new LoginLayerInfo();
            // New entries start with port 59000, which the dialog can change before saving.
            newLoginServer.Port = 59000;
            WindowNewLoginServer newLoginServerWindow = new WindowNewLoginServer()
                                                            {
                                                                Owner = this,
                                                                LoginInfoToEdit = newLoginServer,
                                                                NewLoginServer = true
                                                            };

            // ShowDialog blocks until the dialog closes. The dialog appends the entry to the
            // settings when saved, and NewLoginServer tells it to add rather than replace.
            newLoginServerWindow.ShowDialog();
            // Rebinding happens whether the user saved or cancelled.
            SetDataSource();
        }

        void DeleteLoginServer_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid.SelectedItem == null) return;

            if (MessageBox.Show("Are you sure you want to delete this login server?", "Confirm Delete.",
                MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;

            LoginLayerInfo loginServer = dataGrid.SelectedItem as LoginLayerInfo;

            // The settings list is copied, filtered and assigned back, so the settings property
            // receives a new list instead of being changed in place.
            List<LoginLayerInfo> loginServers = new List<LoginLayerInfo>();
            if (SettingsWrapper.Default.LoginServers != null && SettingsWrapper.Default.LoginServers.Count > 0)
                loginServers.AddRange(SettingsWrapper.Default.LoginServers);

            // Entries are matched on description, base address and reliability flag rather than by
            // identity. Every entry equal to the selected one on these three fields is removed at
            // once.
            loginServers.RemoveAll(lInfo =>
                lInfo.Description == loginServer.Description &&
                lInfo.LoginLayerBaseAddress == loginServer.LoginLayerBaseAddress &&
                lInfo.UseReliable == loginServer.UseReliable);

            SettingsWrapper.Default.LoginServers = loginServers;
            SetDataSource();
        }

        void EditLoginServer_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid.SelectedItem == null) return;

            LoginLayerInfo loginServer = dataGrid.SelectedItem as LoginLayerInfo;

            // This code is for backwards compatibility where users should not have to fix their server listings.
            #region Backwards Compatibility
            if ((string.IsNullOrWhiteSpace(loginServer.ServerDnsName) || loginServer.Port == 0) && loginServer.LoginLayerBaseAddress != null)
            {
                // Fill port and server dns name based on LoginLayerBaseAddress
                int portStartIndex = loginServer.LoginLayerBaseAddress.LastIndexOf(':') + 1;
                if (portStartIndex >= 0)
                {
                    // For an address ending in ':59000/Login', the last ':' puts portStartIndex at
                    // the '5', the next '/' ends the span, and '59000' is parsed into Port. With
                    // no port in the address, the last ':' is the scheme's and the next '/' sits
                    // right at portStartIndex. The span is then empty, parsing fails and Port
                    // keeps its value.
                    int portEndIndex = loginServer.LoginLayerBaseAddress.IndexOf('/', portStartIndex);
                    if (portEndIndex >= portStartIndex)
                    {
                        int port = loginServer.Port;
                        // If the text between the last ':' and the next '/' does not parse,
                        // the stored port is kept.
                        if (int.TryParse(loginServer.LoginLayerBaseAddress.Substring(portStartIndex, portEndIndex - portStartIndex), out port))
                            loginServer.Port = port;
                    }
                }

                portStartIndex = loginServer.LoginLayerBaseAddress.LastIndexOf(':') + 1;
                if (portStartIndex >= 0)
                {
                    // The DNS name is the text from just after the last '//' up to the port colon,
                    // e.g. 'srv' from '//srv:59000/'. When the only ':' is the scheme's,
                    // dnsStartIndex lies past portStartIndex and ServerDnsName is left as it was.
                    int dnsStartIndex = loginServer.LoginLayerBaseAddress.LastIndexOf("//") + 2;
                    if (dnsStartIndex >= 0 && dnsStartIndex < portStartIndex)
                        loginServer.ServerDnsName = loginServer.LoginLayerBaseAddress.Substring(dnsStartIndex, portStartIndex - dnsStartIndex - 1);
                }
            }
            #endregion Backwards Compatibility

            // The dialog is given the listed object itself, so the values filled in above are
            // already on it. Because NewLoginServer is not set, saving replaces the entry that has
            // the same Identifier.
            WindowNewLoginServer newLoginServerWindow = new WindowNewLoginServer()
            {
                Owner = this,
                LoginInfoToEdit = loginServer
            };

            newLoginServerWindow.ShowDialog();
            SetDataSource();
        }

        #endregion Button Event
    }
}
