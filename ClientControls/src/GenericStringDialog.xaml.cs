using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorvolor.Client.Controls.ClientControls
{
	/// <summary>
	/// Interaction logic for GenericStringDialog.xaml
	/// </summary>
	public partial class GenericStringDialog : Window
	{
		#region Dependency Property Declarations
		/// <summary>
		/// The text box binds this two-way with UpdateSourceTrigger=PropertyChanged. Message
		/// therefore changes on every keystroke, and Save's enabled state follows the typing.
		/// </summary>
		public static readonly DependencyProperty MessageProperty =
			DependencyProperty.Register("Message", typeof(String), typeof(GenericStringDialog),
			new FrameworkPropertyMetadata(String.Empty)
			);

		private static RoutedCommand _saveCommand = null;

		public static readonly DependencyProperty AllowBlankMessageProperty =
			DependencyProperty.Register("AllowBlankMessage", typeof(Boolean), typeof(GenericStringDialog),
			new FrameworkPropertyMetadata(true)
			);

		public static readonly DependencyProperty InstructionsProperty =
			DependencyProperty.Register("Instructions", typeof(String), typeof(GenericStringDialog),
			new FrameworkPropertyMetadata(String.Empty)
			);
		#endregion

		/// <summary>
		/// Default Constructor
		/// </summary>
		public GenericStringDialog()
		{
			InitializeComponent();
			this.Loaded += new RoutedEventHandler(GenericStringDialog_Loaded);
		}

		/// <summary>
		/// Register Command Bindings
		/// </summary>
		static GenericStringDialog()
		{
			// The command must exist before the class binding below is registered, because that
			// binding takes SaveCommand as it stands at that moment.
			_saveCommand = new RoutedCommand("Save", typeof(GenericStringDialog));
			// The class binding makes every instance handle SaveCommand, which the Save button
			// invokes. The query handler decides whether Save is enabled.
			CommandManager.RegisterClassCommandBinding(typeof(GenericStringDialog), new CommandBinding(SaveCommand, OnExecuteSaveCommand, OnQuerySaveCommand));
		}

		#region Methods
		/// <summary>
		/// With AllowBlankMessage false, Save stays disabled while Message is null, empty or only
		/// whitespace.
		/// </summary>
		protected virtual bool CanSaveCommandExecute(CanExecuteRoutedEventArgs args)
		{
			return (AllowBlankMessage || !(String.IsNullOrWhiteSpace(Message)));
		}

		/// <summary>
		/// Setting DialogResult requires that the dialog was opened with ShowDialog. A true result
		/// tells the caller to read Message.
		/// </summary>
		protected virtual void OnSaveCommandExecute(object target, ExecutedRoutedEventArgs args)
		{
			// Indicate we chose to save
			this.DialogResult = true;
			this.Close();
		}

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			this.Close();
		}

		/// <summary>
		/// Focus plus select-all means typing replaces any preset Message instead of appending to
		/// it.
		/// </summary>
		private void GenericStringDialog_Loaded(object sender, RoutedEventArgs e)
		{
			// Select the text so that it is all highlighted on focus like a boss
			Keyboard.Focus(txtMessage);
			txtMessage.SelectAll();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the Message
		/// </summary>
		public String Message
		{
			get { return (String)GetValue(MessageProperty); }
			set { SetValue(MessageProperty, value); }
		}

		/// <summary>
		/// Gets a reference the the Control.SaveCommand
		/// </summary>
		public static RoutedCommand SaveCommand
		{
			get { return _saveCommand; }
		}
		#endregion

		#region Static Callbacks
		/// <summary>
		/// For a target that is not this dialog, CanExecute is left unset, so Save stays disabled.
		/// </summary>
		private static void OnQuerySaveCommand(object target, CanExecuteRoutedEventArgs args)
		{
			GenericStringDialog control = target as GenericStringDialog;
			if (control == null)
			{
				return;
			}

			args.CanExecute = control.CanSaveCommandExecute(args);
		}

		private static void OnExecuteSaveCommand(object target, ExecutedRoutedEventArgs args)
		{
			GenericStringDialog control = target as GenericStringDialog;
			if (control == null)
			{
				return;
			}

			control.OnSaveCommandExecute(target, args);
		}
		#endregion

		/// <summary>
		/// If true, the message box allows blank messages
		/// If false, the message box requires they input at least one character or digit into the message box
		/// </summary>
		public bool AllowBlankMessage
		{
			get { return (Boolean)GetValue(AllowBlankMessageProperty); }
			set { SetValue(AllowBlankMessageProperty, value); }
		}

		/// <summary>
        /// Instructions to display under the title
		/// </summary>
		public string Instructions
		{
			get { return (String)GetValue(InstructionsProperty); }
			set { SetValue(InstructionsProperty, value); }
		}
	}
}
