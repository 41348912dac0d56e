using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// The toasts of Notification.Show, stacked in the bottom right corner of the work area. A toast
    /// goes away when clicked (running its click action), closed, or after a few seconds; the
    /// window closes with its last toast.
    /// </summary>
    public partial class ToastNotificationWindow : Window
    {
        private static readonly TimeSpan DisplayTime = TimeSpan.FromSeconds(8);

        private readonly NotificationCollection _notifications = new NotificationCollection();

        public ToastNotificationWindow()
        {
            InitializeComponent();
            notificationsList.ItemsSource = _notifications;
        }

        public void ShowNotification(Notification notification)
        {
            _notifications.Add(notification);

            var timer = new DispatcherTimer { Interval = DisplayTime };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                Remove(notification);
            };
            timer.Start();

            if (!IsVisible)
            {
                Show();
            }
        }

        private void Remove(Notification notification)
        {
            _notifications.Remove(notification);
            if (_notifications.Count == 0)
            {
                Close();
            }
        }

        private void Notification_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var notification = ((FrameworkElement)sender).DataContext as Notification;
            if (notification == null)
                return;

            notification.InvokeClickAction();
            Remove(notification);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // The close button sits inside the clickable panel: the click must not run the action.
            e.Handled = true;
            Remove(((FrameworkElement)sender).DataContext as Notification);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Left = SystemParameters.WorkArea.Right - ActualWidth;
            Top = SystemParameters.WorkArea.Bottom - ActualHeight;
        }
    }
}
