using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
	public partial class GuidEditor : UserControl
	{
		#region Private Variables
		/// <summary>
		/// True while an edit in a box pushes its value into Guid. This stops OnGuidChanged from
		/// rewriting the boxes under the user's caret.
		/// </summary>
		private bool _isChanging = false;
		#endregion

		#region Constructor
		/// <summary>
		/// Default Constructor
		/// </summary>
		public GuidEditor()
		{
			InitializeComponent();
			this.Loaded += new RoutedEventHandler(GuidEditor_Loaded);
		}
		#endregion

		#region Events
		private void GuidEditor_Loaded(object sender, RoutedEventArgs e)
		{
			// Attach paste listeners for all of our controls
			DataObject.AddPastingHandler(txt1, PastingObject);
			DataObject.AddPastingHandler(txt2, PastingObject);
			DataObject.AddPastingHandler(txt3, PastingObject);
			DataObject.AddPastingHandler(txt4, PastingObject);
			DataObject.AddPastingHandler(txt5, PastingObject);

			// Attach copy functionality so that even a ctrl-C on a text box will copy
			// the entire GUID as text and not as just the digits to the left
			DataObject.AddCopyingHandler(txt1, CopyingObject);
			DataObject.AddCopyingHandler(txt2, CopyingObject);
			DataObject.AddCopyingHandler(txt3, CopyingObject);
			DataObject.AddCopyingHandler(txt4, CopyingObject);
			DataObject.AddCopyingHandler(txt5, CopyingObject);
		}

		/// <summary>
		/// Handles the copy process
		/// Overrides the standard text source for copying the Guid when
		/// the individual inputs are copied
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CopyingObject(object sender, DataObjectCopyingEventArgs e)
		{
			// Instead of copying from the textbox compoenent, we will restore the GUID to the clipboard
			// Once we've overriden the copy with the textbox GUID as its source, we set the handled to true
			e.DataObject.SetData(DataFormats.Text, Guid.ToString());
			e.DataObject.SetData(DataFormats.UnicodeText, Guid.ToString());
			e.Handled = true;
		}

		/// <summary>
		/// Handles the paste process
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PastingObject(object sender, DataObjectPastingEventArgs e)
		{
			// A pasted string replaces the whole Guid only when Guid.TryParse accepts it, in any
			// format it supports, such as with braces. Otherwise the paste is left unhandled and
			// goes into the focused box, cut to that box's MaxLength.
			Guid g;
			string[] formats = e.DataObject.GetFormats();

			// If the clipboard has data to paste
			if (formats.Contains(DataFormats.Text))
			{
				string rawClip = (string)e.DataObject.GetData(DataFormats.Text, true);

				if (Guid.TryParse(rawClip, out g))
				{
					// Broadcast GUID to the rest of the boxes
					this.Guid = g;

					// Mark as handled so no actual paste in the current control occurrs
					e.Handled = true;
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the Guid
		/// </summary>
		public Guid Guid
		{
			get { return (Guid)GetValue(GuidProperty); }
			set { SetValue(GuidProperty, value); }
		}
		#endregion

		#region Method Overrides
		private static void OnGuidChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((GuidEditor)d).OnGuidChanged(e);
		}

		protected virtual void OnGuidChanged(DependencyPropertyChangedEventArgs e) 
		{
			if (_isChanging == false)
			{
				// Guid.ToString() gives five hyphen-separated groups of 8, 4, 4, 4 and 12 hex
				// digits, which match each box's MaxLength.
				string[] parts = Guid.ToString().Split(new char[] { '-' });
				
				if (parts.Length > 0)
				{
					txt1.Text = parts[0];
				}

				if (parts.Length > 1)
				{
					txt2.Text = parts[1];
				}

				if (parts.Length > 2)
				{
					txt3.Text = parts[2];
				}

				if (parts.Length > 3)
				{
					txt4.Text = parts[3];
				}

				if (parts.Length > 4)
				{
					txt5.Text = parts[4];
				}
			}
		}
		#endregion

		/// <summary>
		/// Dependency Properties
		/// </summary>
		public static readonly DependencyProperty GuidProperty = 
			DependencyProperty.Register("Guid", typeof(Guid), typeof(GuidEditor),
			new FrameworkPropertyMetadata(new Guid(), new PropertyChangedCallback(OnGuidChanged))
			);

		/// <summary>
		/// Any edit rebuilds the full string from all five boxes. Until that string parses, for
		/// example while a box is only partly typed, Guid is reset to the default value and the
		/// boxes keep what was typed.
		/// </summary>
		private void txt_TextChanged(object sender, TextChangedEventArgs e)
		{
			Guid g;
			string temp = txt1.Text + "-" + txt2.Text + "-" + txt3.Text + "-" + txt4.Text + "-" + txt5.Text;

			if (Guid.TryParse(temp, out g))
			{
				_isChanging = true;
				this.Guid = g;
				_isChanging = false;
			}else
			{
				_isChanging = true;
				this.Guid = new Guid();
				_isChanging = false;
			}
		}

		/// <summary>
		/// Selecting everything on focus lets a typed segment replace the old one rather than be
		/// inserted into it.
		/// </summary>
		private void txt_GotFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			TextBox txt = (sender as TextBox);
			if (txt != null)
			{
				txt.SelectAll();
			}
		}

	}
}
