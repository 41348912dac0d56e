using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls.Tasks
{
    /// <summary>
    /// Text box for a time of day. SelectedTime is shown in the short time format; typed text that
    /// parses as a time replaces it when the box loses focus, anything else is put back.
    /// </summary>
    public class TimePicker : TextBox
    {
        public static readonly DependencyProperty SelectedTimeProperty = DependencyProperty.Register("SelectedTime", typeof(DateTime), typeof(TimePicker), new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedTimeChanged));

        public TimePicker()
        {
            Text = SelectedTime.ToShortTimeString();
        }

        public DateTime SelectedTime
        {
            get { return (DateTime)GetValue(SelectedTimeProperty); }
            set { SetValue(SelectedTimeProperty, value); }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);

            DateTime time;
            if (DateTime.TryParse(Text, out time))
                SelectedTime = SelectedTime.Date + time.TimeOfDay;
            Text = SelectedTime.ToShortTimeString();
        }

        private static void OnSelectedTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimePicker)d).Text = ((DateTime)e.NewValue).ToShortTimeString();
        }
    }
}
