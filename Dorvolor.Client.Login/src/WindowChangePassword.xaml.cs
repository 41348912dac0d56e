/*
 * Shows a dialog in which a new password is typed twice; the ChangePassword routed command is
 * enabled only while both entries match and meet the minimum length, and each check updates
 * StatusMessage. Executing it encrypts the password with the operator key, builds an EventLog
 * entry and, when saveChange is true, sends both through the Operator service, staying open if the
 * server rejects the change. On success it sets DialogResult to true and closes, leaving
 * NewPassword and PasswordChangeEvent for the caller, which needs them when saveChange is false
 * and nothing was sent.
 */
namespace Dorvolor.Client.Login {
    using System;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Dorvolor.DataTypes.DataModel;
    using Dorvolor.DataTypes.Enumerations;
    using Dorvolor.Server.Common.Encryption;
    using Dorvolor.Server.PresentationLayer;
    using WpfAnimatedGif;
    using Globals = Dorvolor.Client.Globals;

    public partial class WindowChangePassword : Window {

        public static readonly DependencyProperty StatusMessageProperty =
                                DependencyProperty.Register("StatusMessage", typeof(String), typeof(WindowChangePassword),
                                new FrameworkPropertyMetadata((String)null));

        /// <summary>
        /// Registering a class command binding once here makes every instance handle
        /// ChangePasswordCommand without per-instance bindings.
        /// </summary>
        static WindowChangePassword() {
            _changePasswordCommand = null;
            _changePasswordCommand = new RoutedCommand("ChangePassword", typeof(WindowChangePassword));
            CommandManager.RegisterClassCommandBinding(typeof(WindowChangePassword), new CommandBinding(ChangePasswordCommand,
                    new ExecutedRoutedEventHandler(OnExecuteChangePasswordCommand),
                    new CanExecuteRoutedEventHandler(OnQueryChangePasswordCommand)));
        }

        string m_NewPassword;
        public string NewPassword { get { return m_NewPassword; } set { m_NewPassword = value; } }

        EventLog m_PasswordChangeEvent;
        public EventLog PasswordChangeEvent { get { return m_PasswordChangeEvent; } set { m_PasswordChangeEvent = value; } }

        private Int32 _targetOperatorId, _minPasswordLength;
        private String _targetOperatorName;
        private Boolean _saveChange;

        public String StatusMessage { get { return (String)GetValue(StatusMessageProperty); } set { SetValue(StatusMessageProperty, value); } }

        public WindowChangePassword(Int32 targetOperatorId, String targetOperatorName, Boolean saveChange, Int32 minPasswordLength) {
            _targetOperatorId   = targetOperatorId;
            _targetOperatorName = targetOperatorName;
            _saveChange         = saveChange;
            _minPasswordLength  = minPasswordLength;
            InitializeComponent();

            // The rendering tier sits in the high word of RenderCapability.Tier, so shifting by 16
            // gives 0, 1 or 2, e.g. 0x00020000 becomes 2; the animated logo loads only with some
            // hardware acceleration.
            var renderMode = RenderCapability.Tier >> 16;
            if (renderMode > 0) {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri("/Dorvolor.Media;Component/Common/EdgeLogo.gif", UriKind.RelativeOrAbsolute);
                image.EndInit();
                ImageBehavior.SetAnimatedSource(imgLogo, image);
            }
        }

        private void ChangePassword() {
            // Encrypted before any server call; this Base64 value is both what the server receives
            // and what the caller reads from NewPassword.
            NewPassword = Encrypt(txtPassword1.Password);
            PasswordChangeEvent = new EventLog() { Action = EventLogAction.PasswordChange,
                                                   AffectedOperatorId = _targetOperatorId,
                                                   Description = String.Format("{0}'s password changed by {1}", _targetOperatorName, Globals.OperatorName) };

            if (_saveChange) {
                // A false reply clears both boxes and keeps the dialog open with DialogResult
                // unset; without saveChange nothing is sent and the dialog closes at once.
                var valid = CommManager<IOperator>.Invoke("Operator", client => client.ChangePassword(_targetOperatorId, NewPassword, PasswordChangeEvent));
                if (!valid) {
                    txtPassword1.Password = "";
                    txtPassword2.Password = "";
                    MessageBox.Show("New password must be different than the previous password.", "Password Change Failure", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            DialogResult = true;
            Close();
        }

        // Encrypts the given text string with the operator key.
        private static string Encrypt(string text) {
            if (text == null)
                text = string.Empty;

            var c_Data = Encoding.UTF8.GetBytes(text);
            var c_Encrypted = Encryption.Encrypt(Globals.OperatorEncryptionKey, c_Data);
            return Convert.ToBase64String(c_Encrypted);
        }

        /// <summary>
        /// The change password command.
        /// </summary>
        private static RoutedCommand _changePasswordCommand;
        /// <summary>
        /// The ChangePassword command.
        /// </summary>
        public static RoutedCommand ChangePasswordCommand {
            get { return _changePasswordCommand; }
        }

        private static void OnQueryChangePasswordCommand(object target, CanExecuteRoutedEventArgs args) {
            WindowChangePassword _this = target as WindowChangePassword;
            if (_this == null)
                return;

            // WPF re-queries this as input changes, so the status text follows the user's typing.
            args.CanExecute = _this.CanChangePasswordCommandExecute(args);
        }

        private static void OnExecuteChangePasswordCommand(object target, ExecutedRoutedEventArgs args) {
            WindowChangePassword _this = target as WindowChangePassword;
            if (_this == null)
                return;

            _this.OnChangePasswordCommandExecute(target, args);
        }
        protected virtual void OnChangePasswordCommandExecute(object target, ExecutedRoutedEventArgs args) {
            ChangePassword();
        }
        protected virtual bool CanChangePasswordCommandExecute(CanExecuteRoutedEventArgs args) {
            // Case-sensitive comparison; the mismatch check runs first, so its message wins over
            // the length one.
            if (String.Compare(txtPassword1.Password, txtPassword2.Password, false) != 0) {
                this.StatusMessage = "Passwords do not match.";
                return false;
            }
            // A minimum of 0 disables the length rule; with 8, a 6-character password shows
            // "Minimum password length is 8." and keeps the command disabled.
            if (_minPasswordLength != 0 && txtPassword1.Password.Length < _minPasswordLength) {
                this.StatusMessage = "Minimum password length is " + _minPasswordLength + ".";
                return false;
            }

            this.StatusMessage = "";
            return true;
        }
        private void DragWindow(object sender, MouseButtonEventArgs e) {
            DragMove();
        }
    }
}
