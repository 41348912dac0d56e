/*
 * Dialog that lets the user pick recipients from a table of available addresses into To, Cc and
 * Bcc tables, and returns them as CorrespondenceRecipient lists. The three target tables are
 * schema copies of the available table. Buttons and double-clicks import selected rows into them
 * or remove rows from them, and Clear empties all three. A class-level Ok command is enabled only
 * while at least one recipient is chosen, and it closes the dialog with a true result; the caller
 * then reads the lists through the Get methods.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes;
namespace Dorvolor.Client.Controls.ClientControls
{
	public partial class SelectRecipientsWindow
	{
		public static readonly DependencyProperty EmailsProperty =
            DependencyProperty.Register("Emails",
                typeof(DataTable),
                typeof(SelectRecipientsWindow),
                new FrameworkPropertyMetadata(null));

		public DataTable Emails
		{
			get { return (DataTable)GetValue(EmailsProperty); }
			set { SetValue(EmailsProperty, value); }
		}

		public static readonly DependencyProperty ToProperty =
			DependencyProperty.Register("To",
				typeof(DataTable),
				typeof(SelectRecipientsWindow),
				new FrameworkPropertyMetadata(null));

		public DataTable To
		{
			get { return (DataTable)GetValue(ToProperty); }
			set { SetValue(ToProperty, value); }
		}

		public static readonly DependencyProperty CcProperty =
			DependencyProperty.Register("Cc",
				typeof(DataTable),
				typeof(SelectRecipientsWindow),
				new FrameworkPropertyMetadata(null));

		public DataTable Cc
		{
			get { return (DataTable)GetValue(CcProperty); }
			set { SetValue(CcProperty, value); }
		}

		public static readonly DependencyProperty BccProperty =
			DependencyProperty.Register("Bcc",
				typeof(DataTable),
				typeof(SelectRecipientsWindow),
				new FrameworkPropertyMetadata(null));

		public DataTable Bcc
		{
			get { return (DataTable)GetValue(BccProperty); }
			set { SetValue(BccProperty, value); }
		}

		public SelectRecipientsWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The available table must be non-null because Reset clones it. The patient id is stamped
		/// onto every recipient returned.
		/// </summary>
		public SelectRecipientsWindow(DataTable emails, int patientId)
			: this()
		{
			Emails = emails;
			_patientId = patientId;
			Reset();
		}

		private void Reset()
		{
			// DataTable.Clone copies columns but no rows, so each target starts empty with the
			// same schema, which ImportRow and the column lookups in GetRecipients rely on.
			To = Emails.Clone();
			Cc = Emails.Clone();
			Bcc = Emails.Clone();
		}
		private int _patientId;

		public List<CorrespondenceRecipient> GetToRecipients()
		{
			return GetRecipients(To);
		}

		public List<CorrespondenceRecipient> GetCcRecipients()
		{
			return GetRecipients(Cc);
		}

		public List<CorrespondenceRecipient> GetBccRecipients()
		{
			return GetRecipients(Bcc);
		}

		private List<CorrespondenceRecipient> GetRecipients(DataTable table)
		{
			// An empty table yields null rather than an empty list, so callers must check for
			// null.
			if (table.Rows.Count == 0)
			{
				return null;
			}

			List<CorrespondenceRecipient> recipients = new List<CorrespondenceRecipient>();
			foreach (DataRow row in table.Rows)
			{
				// Id and OutputTable must hold int values and the Name and Email columns must
				// exist, or the cast or lookup throws.
				CorrespondenceRecipient recipient = new CorrespondenceRecipient
				{
					RecordId = (int)row["Id"],
					Name = row["Name"].ToString(),
					Email = row["Email"].ToString(),
					OutputTableId = (int)row["OutputTable"],
					PatientId = _patientId,
				};

				recipients.Add(recipient);
			}

			return recipients;
		}

		#region Event Handling

		private void btnTo_Click(object sender, RoutedEventArgs e)
		{
			// ImportRow copies each selected row into the target, so selecting the same address
			// twice adds it twice.
			foreach (DataRowView row in lstAvailable.SelectedItems)
			{
				To.ImportRow(row.Row);
			}
		}

		private void btnCc_Click(object sender, RoutedEventArgs e)
		{
			foreach (DataRowView row in lstAvailable.SelectedItems)
			{
				Cc.ImportRow(row.Row);
			}
		}

		private void btnBcc_Click(object sender, RoutedEventArgs e)
		{
			foreach (DataRowView row in lstAvailable.SelectedItems)
			{
				Bcc.ImportRow(row.Row);
			}
		}

		private void ListBoxItem_DoubleTouch(object sender, RoutedEventArgs e)
		{
			DoubleClick(sender);
			// Marked handled so the touch gesture is not processed further up the tree.
			e.Handled = true;
		}

		private void ListBoxItem_DoubleClick(object sender, MouseButtonEventArgs e)
		{
			DoubleClick(sender);
		}

		private void DoubleClick(object sender)
		{
			ListBoxItem item = sender as ListBoxItem;
			// The owning ListBox decides the action: a double-click on an available entry adds it
			// to To, and one in a target list removes that row. The row comes from the list's
			// SelectedItem, which the click is expected to have set.
			ListBox parentList = VisualElementHelper.GetParentElement(item, typeof(ListBox)) as ListBox;
			DataRowView row = parentList.SelectedItem as DataRowView;

			if (parentList == lstAvailable)
			{
				To.ImportRow(row.Row);
			}
			else if (parentList == lstTo)
			{
				To.Rows.Remove(row.Row);
			}
			else if (parentList == lstCc)
			{
				Cc.Rows.Remove(row.Row);
			}
			else if (parentList == lstBcc)
			{
				Bcc.Rows.Remove(row.Row);
			}
		}

		private void btnClear_Click(object sender, RoutedEventArgs e)
		{
			Reset();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			this.Close();
		}

		#endregion

		#region Commands

		/// <summary>
		/// Created in the static constructor, so it exists before any window is shown.
		/// </summary>
		private static RoutedCommand _okCommand = null; // Our singleton command.
		public static RoutedCommand OkCommand
		{
			get
			{
				return SelectRecipientsWindow._okCommand;
			}
		}

		// We declare 2 classs handlers for our commands, one to see if we can
		// process the command, and one to actually process the command.
		private static void OnQueryOkCommand(Object target, CanExecuteRoutedEventArgs args)
		{
			// Class handlers can be invoked with any target, so targets that are not this window
			// are ignored.
			SelectRecipientsWindow s = target as SelectRecipientsWindow;
			if (s == null)
				return;
			args.CanExecute = s.CanOkCommandExecute(args);
		}

		private static void OnExecuteOkCommand(Object target, ExecutedRoutedEventArgs args)
		{
			SelectRecipientsWindow s = target as SelectRecipientsWindow;
			if (s == null)
				return;
			s.OnOkCommandExecute(target, args);
		}

		protected virtual void OnOkCommandExecute(Object target, ExecutedRoutedEventArgs args)
		{
			DialogResult = true;
			Close();
		}

		protected virtual bool CanOkCommandExecute(CanExecuteRoutedEventArgs args)
		{
			// The tables are null when the parameterless constructor was used and nothing was
			// assigned.
			if (To == null || Cc == null || Bcc == null)
			{
				return false;
			}
			// Example: To empty, Cc with one row and Bcc empty enables Ok.
			return To.Rows.Count > 0 || Cc.Rows.Count > 0 || Bcc.Rows.Count > 0;
		}

		// static constructor -- invoked once and setup the command
		static SelectRecipientsWindow()
		{
			// Create the singleton command.
			_okCommand = new RoutedCommand("Ok", typeof(SelectRecipientsWindow));

			// Register the class handlers.
			CommandManager.RegisterClassCommandBinding(typeof(SelectRecipientsWindow),
				new CommandBinding(OkCommand, OnExecuteOkCommand,
				new CanExecuteRoutedEventHandler(OnQueryOkCommand)));
		}
		#endregion
	}
}
