/*
 * Prompts for a user name and password, or a fingerprint scan, and turns the login server's answer
 * into an EdgeSecurityModel held in the SecurityModel dependency property. Callers use the static
 * GetSecurity, which shows the window modally and then reads SecurityModel and the operator id
 * from the returned token. Both the GetSecurityModel command and a completed scan go through
 * CheckCredentials. CheckCredentials sends the credentials over a fresh login channel, counts
 * failed attempts, and closes the window on success or once the limit is reached. A successful
 * login as an operator other than Globals.OperatorId is logged as an impersonation event, and
 * scanner events are marshalled to the UI thread and detached on Closing.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Biometrics;
using Dorvolor.Client.Login.Properties;
using Dorvolor.Client.Controls.ClientControls;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.Server.LoginLayer;
using Dorvolor.Server.PresentationLayer;

namespace Dorvolor.Client.Login
{
    /// <summary>
    /// Interaction logic for WindowGetSecurity.xaml
    /// </summary>
    public partial class WindowGetSecurity : Window
    {
        #region Private Members

        /// <summary>
        /// Holds the last server reply; CheckCredentials resets it to null before each attempt.
        /// </summary>
        private LoginResult _loginResult;
        /// <summary>
        /// Counts failed attempts. It is compared against 3 before being incremented, so a fourth
        /// failed try closes the window.
        /// </summary>
        private int _numberOfLoginAttempts;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Initializes the <see cref="WindowGetSecurity"/> class.
        /// </summary>
        static WindowGetSecurity()
        {
            // The command and its class-level binding are registered once per type, so every
            // instance routes Execute and CanExecute through the static handlers below.
            _getSecurityModelCommand = new RoutedCommand("GetSecurityModel", typeof(WindowGetSecurity));
            CommandManager.RegisterClassCommandBinding(typeof(WindowGetSecurity),
                new CommandBinding(GetSecurityModelCommand, OnExecuteGetSecurityModelCommand, OnQueryGetSecurityModelCommand));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowGetSecurity"/> class.
        /// </summary>
        public WindowGetSecurity()
        {
            InitializeComponent();

            // The scanner is initialized before its Instance is checked. When Instance is null, no
            // binding or scan events are set up and only typed credentials can be used.
            Biometrics.ScanExisting.InitializeScanner();

            if (Biometrics.ScanExisting.Instance != null)
            {
                // Bind to Fingerprint device available property
                var binding = new Binding("IsFingerprintReaderAvailable")
                {
                    Source = Biometrics.ScanExisting.Instance
                };
                // IsFingerprintReaderAvailable follows the scanner's own property, and its change
                // callback starts the 'recognized' animation when the value turns true.
                this.SetBinding(IsFingerprintReaderAvailableProperty, binding);

                Biometrics.ScanExisting.Instance.ScanComparisonBeginning += FingerprintCompareBeginning;
                Biometrics.ScanExisting.Instance.ScanComplete += FingerprintScanComplete;
                Biometrics.ScanExisting.Instance.ScannerStatusMessage += FingerprintScannerStatusMessage;
            }

            LoadUserNames();

            // LoadUserNames may already have selected the current operator, in which case focus
            // goes straight to the password box.
            if (cmbUsername.Text.HasContent())
                txtPassword.Focus();              // Just need the password
            else
                cmbUsername.Focus();              // Need both username and password

            this.Closing += WindowGetSecurity_Closing;

            // The upper 16 bits of RenderCapability.Tier hold the rendering tier, so the animated
            // logo is loaded only when tier 1 or 2 hardware acceleration is available.
            if (System.Windows.Media.RenderCapability.Tier >> 16 > 0)
            { 
                var logo = new System.Windows.Media.Imaging.BitmapImage();
                logo.BeginInit();
                logo.UriSource = new Uri("/Dorvolor.Media;Component/Common/EdgeLogo.gif", UriKind.RelativeOrAbsolute);
                logo.EndInit();
                WpfAnimatedGif.ImageBehavior.SetAnimatedSource(imgLogo, logo);
            }
        }

        private void FingerprintCompareBeginning(object sender, EventArgs e)
        {
            // Scanner events can arrive on another thread. The handler then re-invokes itself on
            // the window's dispatcher, blocking the scanner's thread until the animation has
            // started.
            if (Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                if (this.Resources["fingerprintWaitingStoryboard"] is System.Windows.Media.Animation.Storyboard sb)
                    sb.Begin();
            }
            else
            {
                Dispatcher.Invoke(new EventHandler(FingerprintCompareBeginning), sender, e);
            }
        }

        /// <summary>
        /// Any status message from the scanner plays the 'not recognized' animation; the content of
        /// e is not read.
        /// </summary>
        private void FingerprintScannerStatusMessage(object sender, ScannerStatusMessageEventArgs e)
        {
            if (Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                if (this.Resources["sbFingerPrintNotRecognized"] is System.Windows.Media.Animation.Storyboard sb)
                    sb.Begin();
            }
            else
            {
                Dispatcher.Invoke(new EventHandler<ScannerStatusMessageEventArgs>(FingerprintScannerStatusMessage), sender, e);
            }
        }

        /// <summary>
        /// A finished scan is checked against the server using the scan data plus whatever user
        /// name and password are typed. The waiting animation is then restarted for the next scan.
        /// </summary>
        private void FingerprintScanComplete(object sender, ScanCompleteEventArgs e)
        {
            if (Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                CheckCredentials(e.ScanData);

                if (this.Resources["fingerprintWaitingStoryboard"] is System.Windows.Media.Animation.Storyboard sb)
                    sb.Begin();
            }
            else
            {
                Dispatcher.Invoke(new EventHandler<ScanCompleteEventArgs>(FingerprintScanComplete), sender, e);
            }
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets the login result.
        /// </summary>
        /// <value>The login result.</value>
        public LoginResult LoginResult {get { return _loginResult; }}



        #endregion Public Properties

        #region Commands

        // Note the use of the "SecurityModel" DependencyProperty
        private static RoutedCommand _getSecurityModelCommand = null;
        public static RoutedCommand GetSecurityModelCommand { get { return _getSecurityModelCommand; } }
        /// <summary>
        /// Reached from the static execute handler; logs in with the typed credentials and no
        /// biometric data.
        /// </summary>
        protected virtual void OnGetSecurityModelCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            CheckCredentials();
        }

        /// <summary>
        /// biometricData is null for typed logins and holds the scan bytes for fingerprint logins;
        /// both paths share the attempt counter.
        /// </summary>
        private void CheckCredentials(byte[] biometricData = null)
        {
            _loginResult = null;

            // A new channel is created for each attempt and disposed after the single SendLogin
            // call if it implements IDisposable. The factory behind it is cleaned up when the
            // window closes.
            ILogin loginLayerProxy = LoginHelper.CreateLoginChannel();

            var loginCredentials = new LoginCredentials()
            {
                ClientIdentifier     = SettingsWrapper.Default.WindowsUserAccountIdentifier,
                ClientPublishVersion = Globals.PublishVersion == null ? "0.0.0.0" : Globals.PublishVersion.ToString(),
                CustomerId           = LoginHelper.CustomerId,
                DatabaseId           = Globals.DatabaseInfo.Id,
                MachineName          = Environment.MachineName,
                Password             = LoginHelper.Encrypt(txtPassword.Password),
                UserName             = cmbUsername.Text,
                BiometricData        = biometricData,
                TimeZoneInfoSerialized = Globals.TimeZoneInfoSerialized,
                LocationOfficeId = Globals.LocationOfficeId
            };

            using (loginLayerProxy as IDisposable)
            {
                _loginResult = loginLayerProxy.SendLogin(loginCredentials);
            }

            // A reply counts as a login only when it carries a token; a reply with just an error
            // message is a failure.
            bool authenticated = _loginResult != null && _loginResult.Token != null;

            // On failure, SecurityModel is set to an empty EdgeSecurityModel rather than left
            // null.
            SecurityModel = authenticated ? EdgeSecurityModel.CreateSecurityModel(_loginResult.OperatorSecurity) : new EdgeSecurityModel();

            // The counter starts at 0, so failures one to three each show an error and raise it,
            // reaching 3. A fourth failure meets the limit and closes the window without a
            // message, leaving the empty model.
            if (authenticated || _numberOfLoginAttempts >= 3)
            {
                // Success, or too many attempts!  Close this window
                this.Close();

                // Logging runs after Close, using the token still held in _loginResult. A login as
                // the current operator is not logged.
                if (authenticated && _loginResult.Token.OperatorId != Globals.OperatorId)
                {
                    LogSecurityImpersonation(_loginResult);
                }
            }
            else
            {
                // Wrong username or password
                if (_loginResult != null && _loginResult.ErrorMessage.HasContent())
                    OurMessageBox.Show(_loginResult.ErrorMessage, "Authentication Error.", MessageBoxButton.OK, MessageBoxImage.Exclamation, this);
                else
                    OurMessageBox.Show("Unknown Error", "Authentication Error.", MessageBoxButton.OK, MessageBoxImage.Exclamation, this);
                
                _numberOfLoginAttempts++;
            }
        }

        /// <summary>
        /// The event names both the current operator and the operator whose login was used. It is
        /// sent through CommManager without waiting, and exceptions caught here go to
        /// ExceptionManager.
        /// </summary>
        private void LogSecurityImpersonation(LoginResult result)
        {
            var impersonationEvent = new EventLog() { Action = EventLogAction.SecurityImpersonation, AffectedOperatorId = result.Token.OperatorId, 
                Description = string.Format("{0} attempted to access a secure portion of Edge using {1}'s login", Globals.OperatorName, result.Token.OperatorName) };
            try
            {
                CommManager<ISystemData>.InvokeAsync("SystemData", client => { client.CreateEventLogItem(impersonationEvent); });
            }
            catch (Exception ex) { ExceptionManager.HandleClientException(ex, true, true); }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling leaves an empty, rather than null, SecurityModel for GetSecurity to
            // return.
            SecurityModel = new EdgeSecurityModel();
            Close();
        }

        private void WindowGetSecurity_Closing(object sender, CancelEventArgs e)
        {
            // Releases the login factory and detaches from the scanner singleton so it no longer
            // calls into this window, then stops scanning.
            LoginHelper.CleanupLoginFactory();

            if (Biometrics.ScanExisting.Instance != null)
            {
                Biometrics.ScanExisting.Instance.ScanComparisonBeginning -= FingerprintCompareBeginning;
                Biometrics.ScanExisting.Instance.ScanComplete -= FingerprintScanComplete;
                Biometrics.ScanExisting.Instance.ScannerStatusMessage -= FingerprintScannerStatusMessage;
            }

            Biometrics.ScanExisting.QuitScanning();
        }

        /// <summary>
        /// Returns after the dialog closes. impersonatedOperatorId is the token's operator id, or 0
        /// when there is no token. SecurityModel is still null if the window was closed without
        /// Cancel or any login attempt.
        /// </summary>
        public static EdgeSecurityModel GetSecurity(out int impersonatedOperatorId)
        {
            var loginWindow = new WindowGetSecurity();

            loginWindow.ShowDialog();

            impersonatedOperatorId = loginWindow.LoginResult != null && loginWindow.LoginResult.Token != null ? loginWindow.LoginResult.Token.OperatorId : 0;

            return loginWindow.SecurityModel;
        }

        private bool CanGetSecurityModelExecute()
        {
            // The command stays disabled until a user name is entered; an empty password is
            // allowed.
            return cmbUsername.Text.HasContent();
        }

        private static void OnQueryGetSecurityModelCommand(object target, CanExecuteRoutedEventArgs args)
        {
            WindowGetSecurity windowLogin = target as WindowGetSecurity;
            // For any other target, CanExecute stays at its default of false.
            if (windowLogin != null) args.CanExecute = windowLogin.CanGetSecurityModelExecute();
        }

        private static void OnExecuteGetSecurityModelCommand(object target, ExecutedRoutedEventArgs args)
        {
            WindowGetSecurity windowLogin = target as WindowGetSecurity;
            if (windowLogin != null) windowLogin.OnGetSecurityModelCommandExecute(target, args);
        }

        #endregion Commands

        #region DependancyProperties

        /// <summary>
        /// Gets or sets a value indicating whether [this instance is thumbprint reader available].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [this instance is thumbprint reader available]; otherwise, <c>false</c>.
        /// </value>
        public bool IsFingerprintReaderAvailable
        {
            get { return (bool)GetValue(IsFingerprintReaderAvailableProperty); }
            set { SetValue(IsFingerprintReaderAvailableProperty, value); }
        }
        /// <summary>
        /// Defaults to false; without a scanner instance the binding is never set, so it stays
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsFingerprintReaderAvailableProperty = DependencyProperty.Register("IsFingerprintReaderAvailable", typeof(bool),
            typeof(WindowGetSecurity), new FrameworkPropertyMetadata(false, IsFingerprintReaderAvailableChanged));

        /// <summary>
        /// securityModel the dependancy property
        /// </summary>
        public static readonly DependencyProperty SecurityModelProperty = DependencyProperty.Register("SecurityModel", typeof(EdgeSecurityModel), typeof(WindowGetSecurity), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// This is the result GetSecurity reads; it stays null until a login attempt or Cancel sets
        /// it.
        /// </summary>
        public EdgeSecurityModel SecurityModel
        {
            get { return (EdgeSecurityModel)GetValue(SecurityModelProperty); }
            set { SetValue(SecurityModelProperty, value); }
        }
        
        #endregion Event Handlers

        private void DragWindow(object sender, MouseButtonEventArgs e) => DragMove();

        private void LoadUserNames()
        {
            // User names come from the recent-logins setting, and the first one matching
            // Globals.OperatorName, ignoring case, is preselected.
            cmbUsername.ItemsSource = SettingsWrapper.Default.RecentLoginUsers;

            foreach (object item in cmbUsername.Items)
            {
                if (string.Compare(item.ToString(), Globals.OperatorName, true) == 0)
                {
                    cmbUsername.SelectedItem = item;
                    break;
                }
            }
        }


        #region DependencyProperties

        private static void IsFingerprintReaderAvailableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a change to true plays the animation; losing the reader plays nothing.
            if (e.NewValue.Equals(true))
            {
                if (d is WindowGetSecurity self)
                {
                    if (self.Resources["fingerprintScannerRecognizedStoryboard"] is System.Windows.Media.Animation.Storyboard sb)
                        sb.Begin();
                }
            }
        }

        #endregion DependencyProperties
    }
}
