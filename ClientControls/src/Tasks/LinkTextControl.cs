using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls.Tasks
{
    /// <summary>
    /// Read-only MessageTextBox whose text can be bound: LinkText is shown with its InlineLink
    /// markup turned into links.
    /// </summary>
    public class LinkTextControl : MessageTextBox
    {
        public static readonly DependencyProperty LinkTextProperty = DependencyProperty.Register("LinkText", typeof(string), typeof(LinkTextControl), new FrameworkPropertyMetadata(string.Empty, OnLinkTextChanged));

        public LinkTextControl()
        {
            IsReadOnly = true;
        }

        public string LinkText
        {
            get { return (string)GetValue(LinkTextProperty); }
            set { SetValue(LinkTextProperty, value); }
        }

        private static void OnLinkTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LinkTextControl)d).Text = (string)e.NewValue ?? string.Empty;
        }
    }
}
