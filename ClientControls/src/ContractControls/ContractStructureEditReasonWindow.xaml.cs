/*
 * Shows a dialog that asks for a reason for a contract structure edit. A class-level routed
 * command saves the reason; it is enabled only while EditReason has content and closes the dialog
 * with a true result, while Cancel closes it with false. The static constructor binds the command
 * once for the whole class, so every instance handles it without per-instance bindings.
 */
using System.Windows;
using System.Windows.Input;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Interaction logic for ContractStructureEditReasonWindow.xaml
    /// </summary>
    public partial class ContractStructureEditReasonWindow 
    {
        public string EditReason
        {
            get { return (string)GetValue(EditReasonProperty); }
            set { SetValue(EditReasonProperty, value); }
        }
        public static readonly DependencyProperty EditReasonProperty =
            DependencyProperty.Register("EditReason", typeof(string), typeof(ContractStructureEditReasonWindow),
                                       new FrameworkPropertyMetadata(string.Empty));

        #region Commands

        public static RoutedCommand SaveEditReasonCommand
        {
            get { return _SaveEditReasonCommand; }
        }

        private static RoutedCommand _SaveEditReasonCommand = null;
        static ContractStructureEditReasonWindow()
        {
            _SaveEditReasonCommand = new RoutedCommand("SaveEditReason", typeof(ContractStructureEditReasonWindow));
            // A class command binding makes each instance answer the command's CanExecute queries
            // and executions through these static handlers.
            CommandManager.RegisterClassCommandBinding(typeof(ContractStructureEditReasonWindow), new CommandBinding(SaveEditReasonCommand, OnExecuteSaveEditReasonCommand, OnQuerySaveEditReasonCommand));
        }

        private static void OnQuerySaveEditReasonCommand(object target, CanExecuteRoutedEventArgs args)
        {
            var wnd = target as ContractStructureEditReasonWindow;
            if (wnd == null)
                return;
            // The save command stays disabled until the reason has content, so it cannot close the
            // dialog with an empty reason.
            args.CanExecute = wnd.EditReason.HasContent();
        }

        private static void OnExecuteSaveEditReasonCommand(object target, ExecutedRoutedEventArgs args)
        {
            var wnd = target as ContractStructureEditReasonWindow;
            if (wnd == null)
                return;
            wnd.OnSaveEditReasonCommandExecute(target, args); 
        }

        /// <summary>
        /// Virtual so a subclass can change what saving does. Setting DialogResult needs the window
        /// to have been opened with ShowDialog, or WPF throws InvalidOperationException.
        /// </summary>
        protected virtual void OnSaveEditReasonCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }

        #endregion Commands

        public ContractStructureEditReasonWindow()
        {
            InitializeComponent();
            txtEditReason.Focus();
        }
        
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // A false DialogResult lets the caller of ShowDialog tell a cancel apart from a save.
            DialogResult = false;
            Close();
        }
    }
}
