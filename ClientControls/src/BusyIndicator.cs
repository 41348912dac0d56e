using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Covers the control it is placed over with a "please wait" message while IsBusy is true,
    /// and is hidden otherwise.
    /// </summary>
    public class BusyIndicator : OurBaseUserControl
    {
        public BusyIndicator()
        {
            Background = new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF));
            Content = new TextBlock { Text = "Please wait...", HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            Visibility = Visibility.Collapsed;
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(BusyIndicator), new FrameworkPropertyMetadata(false, OnIsBusyChanged));

        private static void OnIsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BusyIndicator)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
