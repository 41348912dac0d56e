/*
 * Polls network state every two seconds while the window is open, and closes the window itself
 * once both the local network and the internet report available. The constructor starts a one-shot
 * System.Timers.Timer. Its Elapsed handler runs off the UI thread and checks both states. It then
 * either closes the window or passes the results to UpdateNetworkStatusWindow, which marshals onto
 * the Dispatcher to set the two dependency properties and swap the online/offline images and
 * texts. The handler restarts the timer itself, and the Closing handler stops and disposes it.
 * Exception messages can also be appended to an error text box and copied to the clipboard.
 */
using System;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Threading;
using System.Timers;
using System.Windows;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.Client
{
    public partial class NetworkStatusWindow : Window
    {
        /// <summary>
        /// Both registrations default to false and route changes through static callbacks to the
        /// virtual instance hooks below.
        /// </summary>
        public static readonly DependencyProperty IsInternetAvailableProperty = DependencyProperty.Register("IsInternetAvailable", typeof(bool), typeof(NetworkStatusWindow), new FrameworkPropertyMetadata(default(bool), OnIsInternetAvailableChanged));
        public static readonly DependencyProperty IsLocalNetworkAvailableProperty = DependencyProperty.Register("IsLocalNetworkAvailable", typeof(bool), typeof(NetworkStatusWindow), new FrameworkPropertyMetadata(default(bool), OnIsLocalNetworkAvailableChanged));
        /// <summary>
        /// Created in StartUpdateTimer and disposed on Closing; because the Elapsed handler
        /// restarts it, it fires at most once per cycle.
        /// </summary>
        private System.Timers.Timer _networkStatusUpdateTimer;

        public NetworkStatusWindow()
        {
            this.InitializeComponent();
            // Polling begins before the window is shown, so the first check runs about two seconds
            // after construction.
            this.StartUpdateTimer();
            this.Closing += this.NetworkStatusWindow_Closing;
        }

        #region Properties

        public bool IsInternetAvailable
        {
            get => (bool)this.GetValue(IsInternetAvailableProperty);
            set => this.SetValue(IsInternetAvailableProperty, value);
        }

        public bool IsLocalNetworkAvailable
        {
            get => (bool)this.GetValue(IsLocalNetworkAvailableProperty);
            set => this.SetValue(IsLocalNetworkAvailableProperty, value);
        }

        #endregion Properties
        #region Methods

        #region Dependency Properties

        /// <summary>
        /// The registration needs a static callback; it casts the sender and forwards to the
        /// overridable instance hook, which does nothing here.
        /// </summary>
        private static void OnIsInternetAvailableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkStatusWindow)d).OnIsInternetAvailableChanged(e);
        }

        protected virtual void OnIsInternetAvailableChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnIsLocalNetworkAvailableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NetworkStatusWindow)d).OnIsLocalNetworkAvailableChanged(e);
        }

        protected virtual void OnIsLocalNetworkAvailableChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion Dependency Properties
        #region Event Handlers

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs on a thread-pool thread, so every access to the window goes through the Dispatcher.
        /// </summary>
        private void NetworkStatusUpdateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            bool isLocalNetworkAvailable = NetworkInterface.GetIsNetworkAvailable();
            bool isInternetAvailable = GlobalLogger.IsInternetConnectionAvailable;

            // When both are up, the window closes and the timer is not restarted; Closing then
            // disposes it.
            if (isLocalNetworkAvailable && isInternetAvailable)
            {
                Dispatcher.Invoke(new Action(() => this.Close()));
                return;
            }

            // IsVisible is read through the Dispatcher; a hidden window skips the UI update but
            // still keeps polling.
            if ((bool)this.Dispatcher.Invoke(new Func<bool>(() => this.IsVisible)))
            {
                this.UpdateNetworkStatusWindow(isLocalNetworkAvailable, isInternetAvailable);
            }

            // With AutoReset false the timer fires once per Start, so the next check begins two
            // seconds after this one finishes and checks never overlap.
            this._networkStatusUpdateTimer.Start();
        }

        private void NetworkStatusWindow_Closing(object sender, CancelEventArgs e)
        {
            if (this._networkStatusUpdateTimer != null)
            {
                this._networkStatusUpdateTimer.Stop();
                this._networkStatusUpdateTimer.Dispose();
            }
        }

        #endregion Event Handlers
        #region Public Methods

        /// <summary>
        /// Can be called from any thread because the whole update runs through Dispatcher.Invoke.
        /// Example: internet false and local true shows the internet offline image with "Offline"
        /// and the local online image with "Online".
        /// </summary>
        public void UpdateNetworkStatusWindow(bool isLocalNetworkAvailable, bool isInternetAvailable)
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                    this.IsLocalNetworkAvailable = isLocalNetworkAvailable;
                    this.IsInternetAvailable = isInternetAvailable;

                    this.imageInternetOffline.Visibility = IsInternetAvailable ? Visibility.Collapsed : Visibility.Visible;
                    this.imageInternetOnline.Visibility = IsInternetAvailable ? Visibility.Visible : Visibility.Collapsed;
                    this.txtInternetStatus.Text = this.IsInternetAvailable ? "Online" : "Offline";

                    this.imageLocalNetworkOffline.Visibility = IsLocalNetworkAvailable ? Visibility.Collapsed : Visibility.Visible;
                    this.imageLocalNetworkOnline.Visibility = IsLocalNetworkAvailable ? Visibility.Visible : Visibility.Collapsed;
                    this.txtLocalNetworkStatus.Text = this.IsLocalNetworkAvailable ? "Online" : "Offline";
                }));
        }

        #endregion Public Methods
        #region Private Methods

        private void StartUpdateTimer()
        {
            this._networkStatusUpdateTimer = new System.Timers.Timer(2000d);
            this._networkStatusUpdateTimer.AutoReset = false;
            this._networkStatusUpdateTimer.Elapsed += this.NetworkStatusUpdateTimer_Elapsed;

            this._networkStatusUpdateTimer.Start();
        }

        #endregion Private Methods
        #endregion Methods
        internal void AddExceptionMessage(string exceptionMessage)
        {
            // Appends a blank line, the current date in short date format (no time), a newline and
            // the message. It touches the text box directly, so callers must be on the UI thread.
            txtErrorMessages.Text = string.Format("{0}\n\n{1:d}\n{2}", txtErrorMessages.Text ?? string.Empty, DateTime.Now, exceptionMessage);
            txtErrorMessages.ScrollToEnd();
        }

        private void CopyToClipboard_Click(object sender, RoutedEventArgs e)
        {
            if (txtErrorMessages == null)
            {
                return;
            }

            Clipboard.SetText(txtErrorMessages.Text);
        }


    }
}
