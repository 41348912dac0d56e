/*
 * Shows or collapses the shade according to the ShowShade dependency property, and also holds a
 * Message string. Setting ShowShade fires the static change callback, which forwards to the
 * overridable instance handler that sets Visibility.
 */
using System.Windows;
using System.Windows.Controls;

// ReSharper disable CheckNamespace

namespace Dorvolor.Client.Controls.ClientControls
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Interaction logic for Shade.xaml
    /// </summary>
    public partial class Shade : UserControl
    {
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(Shade), new FrameworkPropertyMetadata(string.Empty));
        
        /// <summary>
        /// Defaults to false, but the change callback runs only when the value changes, so the
        /// default by itself never collapses the control.
        /// </summary>
        public static readonly DependencyProperty ShowShadeProperty = DependencyProperty.Register("ShowShade", typeof(bool), typeof(Shade), new FrameworkPropertyMetadata(false, OnShowShadeChanged));

        public Shade()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Virtual so a subclass can act on each toggle: true gives Visible and false gives
        /// Collapsed, which takes no layout space.
        /// </summary>
        protected virtual void OnShowShadeChanged(DependencyPropertyChangedEventArgs e)
        {
            this.Visibility = this.ShowShade ? Visibility.Visible : Visibility.Collapsed;
        }

        public string Message
        {
            get { return (string)this.GetValue(MessageProperty); }
            set { this.SetValue(MessageProperty, value); }
        }

        public bool ShowShade
        {
            get { return (bool)this.GetValue(ShowShadeProperty); }
            set { this.SetValue(ShowShadeProperty, value); }
        }

        private static void OnShowShadeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Shade)d).OnShowShadeChanged(e);
        }
    }
}
