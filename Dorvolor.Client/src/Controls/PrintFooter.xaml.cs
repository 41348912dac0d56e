/*
 * Defines a user control with one string dependency property, PageString, whose registered default
 * is a fixed text that bindings, styles or code can replace.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls
{
	/// <summary>
	/// Interaction logic for PrintFooter.xaml
	/// </summary>
	public partial class PrintFooter : UserControl
	{
		/// <summary>
		/// Bindings and styles write the value straight through this property, not through the
		/// PageString setter, so code added to the setter would not run for them.
		/// </summary>
		public static readonly DependencyProperty PageStringProperty =
			DependencyProperty.Register("PageString", typeof(string), typeof(PrintFooter),
				new FrameworkPropertyMetadata("Page 1 of 2"));

		public PrintFooter()
		{
			InitializeComponent();
		}

		public string PageString
		{
			get { return (string) GetValue(PageStringProperty); }
			set { SetValue(PageStringProperty, value); }
		}
	}
}
