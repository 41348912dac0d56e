/*
 * A WPF user control that exposes a checked flag and a piece of toggle content as dependency
 * properties, so markup, styles and bindings can set them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for ContentToggleButton.xaml
    /// </summary>
    public partial class ContentToggleButton : UserControl
    {
        /// <summary>
        /// Registered with a default of false, so a new instance reads as unchecked until something
        /// sets or binds it.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
                 "IsChecked", typeof(bool), typeof(ContentToggleButton), new FrameworkPropertyMetadata(false));
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// Typed as object so any value, including another element, can be supplied; defaults to
        /// null.
        /// </summary>
        public static readonly DependencyProperty ToggleContentProperty = DependencyProperty.Register(
                 "ToggleContent", typeof(object), typeof(ContentToggleButton), new FrameworkPropertyMetadata(null));
        public object ToggleContent
        {
            get { return GetValue(ToggleContentProperty); }
            set { SetValue(ToggleContentProperty, value); }
        }

        public ContentToggleButton()
        {
            InitializeComponent();
        }
    }
}
