using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Dorvolor.Client.Controls.ClientControls
{
	/// <summary>
	/// A TextBlock whose LinkText becomes a clickable link when it parses as an absolute URI, and
	/// plain text otherwise.
	/// </summary>
	public class HyperLinkTextBlock : TextBlock
	{
		#region Private Variables
		private Hyperlink _internalLink;
		#endregion

		#region Dependency Properties
		public static readonly DependencyProperty LinkTextProperty =
			DependencyProperty.Register("LinkText", typeof(string), typeof(HyperLinkTextBlock),
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnLinkTextChanged))
			);

		/// <summary>
		/// Gets or sets the LinkText
		/// Text with a hyperlink as the entire contents
		/// </summary>
		public string LinkText
		{
			get { return (string)GetValue(LinkTextProperty); }
			set { SetValue(LinkTextProperty, value); }
		}

		/// <summary>
		/// Handles when the LinkText is changed
		/// 
		/// If the contents of the string are an absolute path, then a hyperlink will be created
		/// otherwise, it defaults to typical text
		/// </summary>
		/// <param name="d"></param>
		/// <param name="e"></param>
		private static void OnLinkTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((HyperLinkTextBlock)d).OnLinkTextChanged(e);
		}
		/// <summary>
		/// Absolute means the text has a scheme. A rooted Windows path also parses, as a file URI,
		/// and becomes a link. Null is treated as empty, which is not absolute.
		/// </summary>
		protected virtual void OnLinkTextChanged(DependencyPropertyChangedEventArgs e)
		{
			string txt = LinkText ?? string.Empty;
			Uri uri = null;

			// Test to see if the LinkText is an absolute Uri (i.e. http://google.com)
			if (Uri.TryCreate(txt, UriKind.Absolute, out uri))
			{
				// Remove old hyperlink if necessary
				this.Cleanup();

				// Create a new one from the new text
				this.CreateHyperlink(txt);
			}else
			{
				// It was not a valid URI, so just default it to text
				this.Text = this.LinkText;
			}
		}

		#endregion

		/// <summary>
		/// Clears all inlines, so any earlier content of the block is discarded.
		/// </summary>
		private void CreateHyperlink(string contents)
		{
			this.Inlines.Clear();
			_internalLink = new Hyperlink(new Run(contents));
			_internalLink.Click += new RoutedEventHandler(InternalLink_Click);

			this.Inlines.Add(_internalLink);
		}

		/// <summary>
		/// Handler for when the internal link is clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void InternalLink_Click(object sender, RoutedEventArgs e)
		{
			if (_internalLink == null || _internalLink.Inlines.Count == 0)
			{
				return;
			}

			Run target = _internalLink.Inlines.FirstInline as Run;
			if (target == null)
			{
				return;
			}

			// The Run holds LinkText exactly as given, so that string, not the parsed Uri, is
			// handed to the shell.
			string url = target.Text;

			// On .NET Framework, ProcessStartInfo uses shell execute by default, so the URI opens
			// in its registered handler. Any failure is shown to the user instead of propagating.
			try
			{
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url));
			}catch (Exception exc)
			{
				MessageBox.Show(string.Format("Could not open link.\n{0}", exc.Message), "Error occured.", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// Releases any resources held by this control
		/// </summary>
		public void Cleanup()
		{
			// Detaches the click handler and drops the link. Calling it again does nothing.
			if (_internalLink == null)
			{
				return;
			}

			_internalLink.Click -= new RoutedEventHandler(InternalLink_Click);
			_internalLink = null;
		}
	}
}
