/*
 * Collects a name for a new reminder message and builds a NamedMessage from it. The message gets
 * empty phone, email and SMS parts and the chosen subgroup table. The static constructor binds a
 * class-level routed command to static handlers, which pass the call to virtual instance methods.
 * The can-execute step checks MessageName against ExistingMessageNames. The execute step stores
 * the result in the read-only NewMessage property and closes the dialog with a true result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataClasses;
namespace Dorvolor.Client.Controls.ClientControls.PatientReminders
{
	/// <summary>
	/// Interaction logic for WindowNewMessage.xaml
	/// </summary>
	public partial class WindowNewMessage : GenericOkCancelDialog
	{
		#region Fields
		/// <summary>
		/// Assigned once in the static constructor and exposed through CreateMessageCommand.
		/// </summary>
		private static RoutedCommand _createMessageCommand = null;
		#endregion // Fields

		#region Constructors
		public WindowNewMessage()
		{
			InitializeComponent();

			// Focus and the default radio choice are set on Loaded, once the controls built from
			// XAML are in the visual tree.
			Loaded += new RoutedEventHandler( WindowNewMessage_Loaded );
		}
		static WindowNewMessage()
		{
			_createMessageCommand = new RoutedCommand( "CreateMessage", typeof( WindowNewMessage ) );

			// A class binding covers every instance, so any element in the dialog that raises
			// CreateMessageCommand reaches these static handlers.
			CommandManager.RegisterClassCommandBinding( typeof( WindowNewMessage ), new CommandBinding(
				CreateMessageCommand, new ExecutedRoutedEventHandler( OnExecuteCreateMessageCommand ), new CanExecuteRoutedEventHandler( OnQueryCreateMessageCommand ) ) );
		}
		#endregion // Constructors

		#region Command Methods

		protected virtual bool CanCreateMessageCommandExecute( CanExecuteRoutedEventArgs args )
		{
			// The name must be non-blank and not already taken, compared case-insensitively. With
			// existing names "Recall" and "Promo" and MessageName "recall", the lower-cased
			// strings match, FirstOrDefault returns non-null, and the command is disabled. A null
			// list skips the duplicate check.
			return	!String.IsNullOrWhiteSpace( MessageName ) &&
							( ExistingMessageNames == null ||
							  ExistingMessageNames.FirstOrDefault( eName => eName.ToLower() == MessageName.ToLower() ) == null );
		}
		protected virtual void OnCreateMessageCommandExecute( object target, ExecutedRoutedEventArgs args )
		{
			NamedMessage newMessage = new NamedMessage() {
				Name = MessageName,
				EditablePhoneReminder = new EditablePhoneMessage(),
				EditableEmailReminder = new EditableEmailMessage(),
				EditableSmsReminder = new EditableSmsMessage(),
				SubgroupTable = SelectedSubgroupTable
			};

			SetNewMessage( newMessage );

			// NewMessage is already set when DialogResult becomes true and closes the dialog, so
			// the caller can read it after a true result.
			DialogResult = true;
		}

		static void OnQueryCreateMessageCommand( Object target, CanExecuteRoutedEventArgs args )
		{
			WindowNewMessage newMesageWindow = target as WindowNewMessage;
			// If the target is not this window, CanExecute keeps its default of false.
			if( newMesageWindow != null ) 
				args.CanExecute = newMesageWindow.CanCreateMessageCommandExecute( args );
		}
		static void OnExecuteCreateMessageCommand( Object target, ExecutedRoutedEventArgs args )
		{
			WindowNewMessage newMesageWindow = target as WindowNewMessage;
			if( newMesageWindow != null ) 
				newMesageWindow.OnCreateMessageCommandExecute( target, args );
		}

		public static RoutedCommand CreateMessageCommand { get { return _createMessageCommand; } }
		#endregion // Command Methods

		#region Dependency Properties
		#region SelectedSubgroupTable
		/// <summary>
		/// Defaults to Patient, which becomes the new message's SubgroupTable unless the caller or
		/// the UI changes it.
		/// </summary>
		public static readonly DependencyProperty SelectedSubgroupTableProperty = DependencyProperty.Register( "SelectedSubgroupTable", typeof( ReportTableType ), typeof( WindowNewMessage ), new FrameworkPropertyMetadata( ReportTableType.Patient ) );
		public ReportTableType SelectedSubgroupTable
		{
			get { return ( ReportTableType ) GetValue( SelectedSubgroupTableProperty); }
			set { SetValue( SelectedSubgroupTableProperty, value ); }
		}
		#endregion // SelectedSubgroupTable

		#region MessageName
		public static readonly DependencyProperty MessageNameProperty = DependencyProperty.Register("MessageName", typeof(string), typeof(WindowNewMessage), new FrameworkPropertyMetadata(String.Empty));
		public string MessageName
		{
			get { return (string)GetValue(MessageNameProperty); }
			set { SetValue(MessageNameProperty, value); }
		}
		#endregion // MessageName

		#region NewMessage
		/// <summary>
		/// Registered read-only, so outside code can read NewMessage, but only SetNewMessage, which
		/// holds the private key, can assign it.
		/// </summary>
		private static readonly DependencyPropertyKey NewMessagePropertyKey = DependencyProperty.RegisterReadOnly( "NewMessage", typeof( NamedMessage ), typeof( WindowNewMessage ), new FrameworkPropertyMetadata( null ) );
		public static readonly DependencyProperty NewMessageProperty = NewMessagePropertyKey.DependencyProperty;
		public NamedMessage NewMessage { get { return ( NamedMessage ) GetValue( NewMessageProperty ); } }
		protected void SetNewMessage( NamedMessage value )
		{
			SetValue( NewMessagePropertyKey, value );
		}
		#endregion // NewMessage

		#region ExistingMessageNames
		public static readonly DependencyProperty ExistingMessageNamesProperty = DependencyProperty.Register("ExistingMessageNames", typeof(List<string>), typeof(WindowNewMessage), new FrameworkPropertyMetadata(null));
		public List<string> ExistingMessageNames
		{
			get { return (List<string>)GetValue(ExistingMessageNamesProperty); }
			set { SetValue(ExistingMessageNamesProperty, value); }
		}
		#endregion // ExistingMessageNames
		#endregion // Dependency Properties

		#region Event Handlers
		void WindowNewMessage_Loaded( object sender, RoutedEventArgs e )
		{
			// Each load checks rbAppointment inside mbe and puts keyboard focus in the name box,
			// ready for typing.
			mbe.rbAppointment.IsChecked = true;
			Keyboard.Focus( txtMessageName );
		}
		#endregion // Event Handlers
	}
}
