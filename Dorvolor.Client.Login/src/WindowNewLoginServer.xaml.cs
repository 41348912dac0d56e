/*
 * Dialog for creating or editing one LoginLayerInfo, passed in through LoginInfoToEdit together
 * with the NewLoginServer flag. The SaveConnection command is enabled only when description,
 * address and a numeric port are filled in. It copies the settings list, appends or replaces the
 * entry, and writes the list back to SettingsWrapper.Default.LoginServers before closing. While an
 * entry is attached, changing its ServerDnsName also copies the value into CertificateName. Test
 * Connection tries the typed address and port, and closing releases the login factory.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.Client.Login.Properties;
using Dorvolor.Server.LoginLayer;

namespace Dorvolor.Client.Login
{
    /// <summary>
    /// Interaction logic for WindowNewLoginServer.xaml
    /// </summary>
    public partial class WindowNewLoginServer : Window
    {
        #region Constructor

        /// <summary>
        /// Initializes the <see cref="WindowNewLoginServer"/> class.
        /// </summary>
        static WindowNewLoginServer()
        {
            // The command and its binding are registered once per type, so every instance goes
            // through the static query and execute handlers.
            _SaveConnectionCommand = new RoutedCommand("SaveConnection", typeof(WindowNewLoginServer));
            CommandManager.RegisterClassCommandBinding(typeof(WindowNewLoginServer),
                new CommandBinding(SaveConnectionCommand, OnExecuteSaveConnectionCommand, OnQuerySaveConnectionCommand));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowNewLoginServer"/> class.
        /// </summary>
        public WindowNewLoginServer()
        {
            InitializeComponent();

            this.Closing += WindowNewLoginServer_Closing;
        }

        #endregion Constructor

        #region Public Members

        /// <summary>
        /// Gets or sets a value indicating whether [new login server].
        /// </summary>
        /// <value><c>true</c> if [new login server]; otherwise, <c>false</c>.</value>
        public bool NewLoginServer { get; set; }

        #endregion Public Members

        #region Commands

        private static RoutedCommand _SaveConnectionCommand = null;
        public static RoutedCommand SaveConnectionCommand { get { return _SaveConnectionCommand; } }
        protected virtual void OnSaveConnectionCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            // Working on a copy means the settings property is assigned a new list, not altered in
            // place.
            List<LoginLayerInfo> loginServers = new List<LoginLayerInfo>();
            if (SettingsWrapper.Default.LoginServers != null && SettingsWrapper.Default.LoginServers.Count > 0)
                loginServers.AddRange(SettingsWrapper.Default.LoginServers);

            if (NewLoginServer)
            {
                // New entries are appended without checking for an existing entry with the same
                // values.
                loginServers.Add(LoginInfoToEdit);
            }
            else
            {
                // Existing entries are found by Identifier, and RemoveAt followed by Insert keeps
                // the entry at its original position. If no entry has that Identifier, the list is
                // written back unchanged.
                int index = loginServers.FindIndex(lServer => lServer.Identifier == LoginInfoToEdit.Identifier);

                if (index >= 0)
                {
                    loginServers.RemoveAt(index);
                    loginServers.Insert(index, LoginInfoToEdit);
                }
            }

            SettingsWrapper.Default.LoginServers = loginServers;

            // Closing ends the caller's ShowDialog call, after which WindowEditLoginServers
            // rebinds its grid.
            this.Close();
        }
        private bool CanSaveExecute()
        {
            // All three fields must have content and the port text must parse as an int. For
            // example, '59000' enables Save and '59k' disables it; any value int.TryParse accepts
            // passes.
            if (txtDescription.Text.HasContent() && txtIpAddress.Text.HasContent() && txtPort.Text.HasContent())
            {
                int port;

                if (!int.TryParse(txtPort.Text, out port)) return false;
                return true;
            }

            return false;
        }
        private static void OnQuerySaveConnectionCommand(object target, CanExecuteRoutedEventArgs args)
        {
            WindowNewLoginServer windowNewLoginServer = target as WindowNewLoginServer;
            // For any other target, CanExecute stays false.
            if (windowNewLoginServer != null) 
                args.CanExecute = windowNewLoginServer.CanSaveExecute();
        }
        private static void OnExecuteSaveConnectionCommand(object target, ExecutedRoutedEventArgs args)
        {
            WindowNewLoginServer windowNewLoginServer = target as WindowNewLoginServer;
            if (windowNewLoginServer != null) 
                windowNewLoginServer.OnSaveConnectionCommandExecute(target, args);
        }

        #endregion Commands

        #region Events

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void TestConnection_Click(object sender, RoutedEventArgs e)
        {
            string connStatus;
            // Port text that does not parse is tested as port 0.
            int port = 0;

            int.TryParse(txtPort.Text, out port);

            // The typed address is passed as it is, without the Uri host extraction the list
            // window uses.
            if (LoginHelper.TestConnection(txtIpAddress.Text, port))
                connStatus = (string)FindResource("connectSucess");
            else
                connStatus = (string)FindResource("connectFail");

            MessageBox.Show(connStatus, "Test Result");
        }

        private void WindowNewLoginServer_Closing(object sender, CancelEventArgs e)
        {
            // Releases LoginHelper's login factory whenever the dialog closes, whether saved or
            // not.
            LoginHelper.CleanupLoginFactory();
        }

        #endregion UI Event Handlers

        #region Public DependancyProperties

        /// <summary>
        /// Gets or sets the login information being edited
        /// </summary>
        /// <value>The login information to edit.</value>
        public LoginLayerInfo LoginInfoToEdit
        {
            get { return (LoginLayerInfo) GetValue(LoginInfoToEditProperty); }
            set { SetValue(LoginInfoToEditProperty, value); }
        }
        
        /// <summary>
        /// The login information to edit property
        /// </summary>
        public static readonly DependencyProperty LoginInfoToEditProperty = DependencyProperty.Register(
        "LoginInfoToEdit", typeof(LoginLayerInfo), typeof(WindowNewLoginServer), new FrameworkPropertyMetadata(null, OnLoginInfoToEditChanged));
        private static void OnLoginInfoToEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((WindowNewLoginServer)d).OnLoginInfoToEditChanged(e);
        }
        /// <summary>
        /// Called when [login info to edit changed].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnLoginInfoToEditChanged(DependencyPropertyChangedEventArgs e)
        {
            // Detaching from the previous entry stops its property changes from updating
            // CertificateName through this window.
            if (e.OldValue != null)
                (e.OldValue as LoginLayerInfo).PropertyChanged -= LoginInfoToEdit_PropertyChanged;

            LoginInfoToEdit.PropertyChanged += LoginInfoToEdit_PropertyChanged;
        }

        void LoginInfoToEdit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // CertificateName is overwritten whenever ServerDnsName changes. A CertificateName
            // typed afterwards stays until the DNS name changes again.
            if (e.PropertyName == "ServerDnsName")
                LoginInfoToEdit.CertificateName = LoginInfoToEdit.ServerDnsName;
        }

        #endregion Public Dependancy Properties
    }
}
