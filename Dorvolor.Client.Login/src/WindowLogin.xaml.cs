/*
 * Runs the login dialog. It loads the saved login servers and recent user names, then fetches the
 * database list for the selected server on a background worker. Password or fingerprint
 * credentials go to the server on a second worker, and every result is marshalled back to the UI
 * thread through the Dispatcher. Selecting a server calls RefreshDatabases, which points the
 * shared endpoint addresses at that server and reloads the databases; a fingerprint scan may wait
 * up to five seconds for a database before OnLogin is called. The static Login method shows the
 * window in a loop, so choosing the "new login server" entry closes it, opens the server editor
 * and reopens a fresh window. Database lists are cached in a static dictionary keyed by server
 * base address, so they outlive each window that loop creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Dorvolor.Server.Common;
using System.ServiceModel;
using Dorvolor.Client.Controls.ClientControls;
using System.Security.Cryptography;
using System.Windows.Controls.Primitives;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Microsoft.Win32;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.Server.LoginLayer;
using WpfAnimatedGif;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Data;
using System.Windows.Media;

using Biometrics;
using System.Windows.Input;

namespace Dorvolor.Client.Login
{
	/// <summary>
	/// Interaction logic for WindowLogin.xaml
	/// </summary>
	public partial class WindowLogin : Window
	{
		/// <summary>
		/// Only password attempts count toward this limit; LoginResultsReturned does not count
		/// fingerprint attempts.
		/// </summary>
		private const int _maxLoginAttempts = 3;

		/// <summary>
		/// Static, so database lists fetched by one window are reused by the next window that Login
		/// creates. The key is the login layer base address and the value is the list that server
		/// returned.
		/// </summary>
		private static Dictionary<string, List<DbInfo>> _databases = null;
		/// <summary>
		/// Incremented only in LoginResultsReturned for password logins; on reaching
		/// _maxLoginAttempts the window closes with a null DialogResult.
		/// </summary>
		private int _numLoginAttempts = 0;
		/// <summary>
		/// Holds the most recent database loader so LoadDatabases can cancel it when the user
		/// switches servers before it finishes.
		/// </summary>
		private BackgroundWorker _workerLoadDatabases = null;
		/// <summary>
		/// Set once in the constructor. Both null and false are treated as invalid: LoadDatabases
		/// and LoadUserNames return early, and OnRender closes the window.
		/// </summary>
		private bool? _isCustomerValid = null;
		/// <summary>
		/// A placeholder server entry, always added last to the server combo. Selecting it makes
		/// RefreshDatabases close the window so Login can open the server editor.
		/// </summary>
		private LoginLayerInfo _editLoginServer = null;
		private OurPopupControl _capsLockPopup;

		public bool IsPasswordChangeForced { get; set; }

		#region Event Handlers

		private void btnRefresh_Click(object sender, RoutedEventArgs e)
		{
			RefreshDatabases();
		}

		/// <summary>
		/// Re-evaluates LoginAllowed first, then fills the location list from the chosen database's
		/// offices and selects the first office if none is selected yet.
		/// </summary>
		private void cmbDatabase_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			UpdateLoginAllowed();

			DbInfo dbInfo = cmbDatabase.SelectedItem as DbInfo;
			if (dbInfo == null)
			{
				// Clearing the source stops offices from a previously selected database staying on
				// screen when the selection becomes empty.
				cmbLocation.ItemsSource = null;
				return;
			}
			cmbLocation.ItemsSource = dbInfo.Offices;
			if (cmbLocation.SelectedIndex == -1)
			{
				cmbLocation.SelectedIndex = 0;
			}
		}

		private void Login_Click(object sender, RoutedEventArgs e)
		{
			OnLogin();
		}

		private void Username_TextChanged(object sender, TextChangedEventArgs e)
		{
			UpdateLoginAllowed();
		}

		/// <summary>
		/// Detaches this window from the scanner singleton's events, so a scan finishing after the
		/// window closes does not call back into it, then stops scanning.
		/// </summary>
		void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (ScanExisting.Instance != null)
			{
				ScanExisting.Instance.ScanComplete -= new EventHandler<ScanCompleteEventArgs>(FingerprintScanComplete);
				ScanExisting.Instance.ScannerStatusMessage -= new EventHandler<ScannerStatusMessageEventArgs>(FingerprintScannerStatusMessage);
				ScanExisting.Instance.ScanComparisonBeginning -= FingerprintCompareBeginning;
			}
			ScanExisting.QuitScanning();
		}
		#endregion

		/// <summary>
		/// The constructor binds this to the scanner's own IsFingerprintReaderAvailable property.
		/// The change callback decides whether to play the "scanner recognized" storyboard.
		/// </summary>
		public static readonly DependencyProperty IsFingerprintReaderAvailableProperty = DependencyProperty.Register("IsFingerprintReaderAvailable", typeof(bool), typeof(WindowLogin), new FrameworkPropertyMetadata(false, IsFingerprintReaderAvailableChanged));

		/// <summary>
		/// Enables the login command. It is recomputed by UpdateLoginAllowed whenever the server,
		/// database or user name changes.
		/// </summary>
		public static readonly DependencyProperty LoginAllowedProperty = DependencyProperty.Register("LoginAllowed", typeof(bool), typeof(WindowLogin), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Changing the selected server reloads the database list and recomputes LoginAllowed
		/// through OnSelectedLoginServerChanged.
		/// </summary>
		public static readonly DependencyProperty SelectedLoginServerProperty = DependencyProperty.Register("SelectedLoginServer", typeof(LoginLayerInfo), typeof(WindowLogin), new FrameworkPropertyMetadata(null, OnSelectedLoginServerChanged));

		/// <summary>
		/// Marks the time of construction; SendLoginRequestWhenReady uses it to allow five seconds
		/// for the database list to arrive before giving up on a fingerprint login.
		/// </summary>
		DateTime _beganInitialization;

		public WindowLogin()
		{
			InitializeComponent();

			// Only animate the logo when the video system supports hardware rendering
			int tier = RenderCapability.Tier >> 16;
			if (tier > 0)
			{
				var image = new BitmapImage();
				image.BeginInit();
				image.UriSource = new Uri("/Dorvolor.Media;Component/Common/EdgeLogo.gif", UriKind.RelativeOrAbsolute);
				image.EndInit();
			
				ImageBehavior.SetAnimatedSource(imgLogo, image);
			}

			_beganInitialization = DateTime.Now;

			// The scanner is set up before the bindings because Instance may still be null
			// afterwards; in that case no fingerprint events are wired and
			// IsFingerprintReaderAvailable keeps its default of false.
			ScanExisting.InitializeScanner();
			if (ScanExisting.Instance != null)
			{
				Binding isFingerprintReaderAvailableBinding = new Binding("IsFingerprintReaderAvailable")
				{
					Source = ScanExisting.Instance
				};
				
				SetBinding(IsFingerprintReaderAvailableProperty, isFingerprintReaderAvailableBinding);
				ScanExisting.Instance.ScanComparisonBeginning += FingerprintCompareBeginning;
				ScanExisting.Instance.ScanComplete += FingerprintScanComplete;
				ScanExisting.Instance.ScannerStatusMessage += FingerprintScannerStatusMessage;
			}

			// Runs before LoadLoginServers so the server list holds at least the default entry
			// when it is copied into the combo.
			SetupLoginServers();

			if (_databases == null)
			{
				_databases = new Dictionary<string, List<DbInfo>>();
			}

			// The customer check must come before LoadUserNames and the first render, because both
			// read _isCustomerValid. On failure the error message set here is shown by Login after
			// OnRender closes the window.
			_isCustomerValid = LoginHelper.CheckCustomerIdAndActivationCode();
			if (!_isCustomerValid ?? false)
			{
				this.ErrorMessage = FindResource("ActivationErrorMessage") as string;
			}

			// Created before LoadLoginServers, which appends it as the last combo item.
			_editLoginServer = new LoginLayerInfo() { Description = FindResource("newLoginServer").ToString() };
			Closing += WindowLogin_Closing;

			txtPassword.PreviewKeyDown += txtPassword_PreviewKeyDown;

			SetupCapsLockPopup();
			LoadLoginServers();
			LoadUserNames();

			if (SettingsWrapper.Default.LoginByLocation == true)
			{
				cmbLocation.Visibility = System.Windows.Visibility.Visible;
				txtLocation.Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				cmbLocation.Visibility = System.Windows.Visibility.Collapsed;
				txtLocation.Visibility = System.Windows.Visibility.Collapsed;
			}
			this.Loaded += new RoutedEventHandler(WindowLogin_Loaded);
		}
		#region Fingerprint Handlers

		/// <summary>
		/// Scanner events can arrive on a non-UI thread. Each handler in this region re-invokes
		/// itself synchronously through the Dispatcher and does its UI work only once it is running
		/// on the window's thread.
		/// </summary>
		void FingerprintCompareBeginning(object sender, EventArgs e)
		{
			if (this.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
			{
				Storyboard storyboardShowScanning = this.Resources["fingerprintWaitingStoryboard"] as Storyboard;
				if (storyboardShowScanning != null)
				{
					storyboardShowScanning.Begin();
				}
			}
			else
			{
				this.Dispatcher.Invoke(new EventHandler(FingerprintCompareBeginning), sender, e);
			}
		}

		void FingerprintScannerStatusMessage(object sender, ScannerStatusMessageEventArgs e)
		{
			if (this.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
			{
				ShowFingerprintScanFailedAnimation(e.Message);
			}
			else
			{
				this.Dispatcher.Invoke(new EventHandler<ScannerStatusMessageEventArgs>(FingerprintScannerStatusMessage), sender, e);
			}
		}

		/// <summary>
		/// Used for scanner status messages and for failed fingerprint logins: it puts the text in
		/// StatusMessage and plays the "not recognized" storyboard if the resource exists.
		/// </summary>
		void ShowFingerprintScanFailedAnimation(string message)
		{
			StatusMessage = message;

			//- Make the Fingerprint animation appear red and sizzle for awhile and then disappear so that the user
			//- knows the fingerprint was not recognized
			Storyboard storyboardSizzle = (Resources["sbFingerPrintNotRecognized"] as Storyboard);
			if (storyboardSizzle != null)
			{
				storyboardSizzle.Begin();
			}
		}

		void FingerprintScanComplete(object sender, ScanCompleteEventArgs e)
		{
			if (this.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
			{
				SendLoginRequestWhenReady(e.ScanData);
			}
			else
			{
				this.Dispatcher.Invoke(new EventHandler<ScanCompleteEventArgs>(FingerprintScanComplete), sender, e);
			}
		}

		/// <summary>
		/// A fingerprint can be scanned before the database list arrives. While no database is
		/// selected and less than five seconds have passed since construction, a throwaway worker
		/// sleeps about 100 ms and posts this method again to the UI thread. For example, a scan
		/// 1.2 s after start is retried around 1.3 s, 1.4 s and so on until a database appears or
		/// the 5 s mark passes.
		/// </summary>
		private void SendLoginRequestWhenReady(object biometricData)
		{
			if (cmbDatabase.SelectedItem == null && DateTime.Now < _beganInitialization.AddSeconds(5))
			{
				var loginWorker = new BackgroundWorker();
				loginWorker.DoWork += (s, e) =>
				{
					System.Threading.Thread.Sleep(100);
					this.Dispatcher.BeginInvoke(new Action<object>(SendLoginRequestWhenReady), biometricData);
				};
				loginWorker.RunWorkerAsync();
			}
			else if (cmbDatabase.SelectedItem != null)
			{
				// The scan data arrives as object through Dispatcher.BeginInvoke and is cast back
				// to the byte array that OnLogin sends as BiometricData.
				OnLogin((byte[])biometricData);
			}
			else
			{
				// Reached only when five seconds have passed without a database being selected.
				DisplayServerUnavailableMessage();
			}
		}
		
		#endregion

		static WindowLogin()
		{
			// The IsLoadingDatabases property is registered here with the same change callback as
			// IsFingerprintReaderAvailable, so the "scanner recognized" check also runs whenever
			// loading starts or stops.
			IsLoadingDatabasesProperty = DependencyProperty.Register("IsLoadingDatabases", typeof(bool), typeof(WindowLogin), new FrameworkPropertyMetadata(false, IsFingerprintReaderAvailableChanged));
		}

		/// <summary>
		/// Plays the storyboard only when a reader is available, no database load is running and
		/// the database combo shows some text. Both registered properties route here, so whichever
		/// condition becomes true last triggers it.
		/// </summary>
		static void IsFingerprintReaderAvailableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var loginWindow = d as WindowLogin;
			if (loginWindow != null &&
				loginWindow.IsFingerprintReaderAvailable && !loginWindow.IsLoadingDatabases && !string.IsNullOrWhiteSpace(loginWindow.cmbDatabase.Text))
			{
				Storyboard storyboardScanner = loginWindow.Resources["fingerprintScannerRecognizedStoryboard"] as Storyboard;
				if (storyboardScanner != null)
				{
					storyboardScanner.Begin();
				}
			}
		}

		public bool IsFingerprintReaderAvailable
		{
			get { return (bool)GetValue(IsFingerprintReaderAvailableProperty); }
			set { SetValue(IsFingerprintReaderAvailableProperty, value); }
		}

		public bool LoginAllowed
		{
			get { return (bool)GetValue(LoginAllowedProperty); }
			set { SetValue(LoginAllowedProperty, value); }
		}

		public LoginLayerInfo SelectedLoginServer
		{
			get { return (LoginLayerInfo)GetValue(SelectedLoginServerProperty); }
			set { SetValue(SelectedLoginServerProperty, value); }
		}

		private static void OnSelectedLoginServerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((WindowLogin)d).OnSelectedLoginServerChanged(e);
		}

		protected virtual void OnSelectedLoginServerChanged(DependencyPropertyChangedEventArgs e)
		{
			RefreshDatabases();
			UpdateLoginAllowed();
		}

		private string _userNameAttempted = string.Empty;

		#region Methods
		/// <summary>
		/// Customer information is reset before any server switch. Choosing the placeholder entry
		/// sets EditLoginServer and closes the window instead of loading anything; Login's loop
		/// then opens the server editor.
		/// </summary>
		private void RefreshDatabases()
		{
			LoginHelper.ResetCustomerInformation();

			if (SelectedLoginServer != null)
			{
				if (SelectedLoginServer == _editLoginServer)
				{
					EditLoginServer = true;
					Close();
					return;
				}
				// The shared endpoint address must be switched before LoadDatabases, because the
				// cache lookup and the worker's channel both use
				// OurEndpointAddress.LoginLayerBaseAddress.
				SetLoginBaseAddress(SelectedLoginServer);
				LoadDatabases();
			}
		}

		/// <summary>
		/// Login requires a server, a selected database and a non-blank user name; the password may
		/// be blank, in which case OnLogin sends an empty string. The null checks on the combos
		/// cover calls made during InitializeComponent, before those fields are assigned.
		/// </summary>
		private void UpdateLoginAllowed()
		{
			if (SelectedLoginServer == null)
			{
				LoginAllowed = false;
				return;
			}

			if (cmbDatabase == null || cmbDatabase.SelectedItem == null)
			{
				LoginAllowed = false;
				return;
			}

			if (cmbUsername == null || string.IsNullOrWhiteSpace(cmbUsername.Text))
			{
				LoginAllowed = false;
				return;
			}

			LoginAllowed = true;
		}

		void LoadDatabases_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = sender as BackgroundWorker;
			LoadDatabases(worker);
		}

		/// <summary>
		/// Runs on the worker thread. The base address is captured first so the result is cached
		/// under the address it was requested from.
		/// </summary>
		void LoadDatabases(BackgroundWorker worker)
		{
			if (_isCustomerValid == null || _isCustomerValid == false)
			{
				return;
			}

			string baseAddress = OurEndpointAddress.LoginLayerBaseAddress;
			ILogin client = LoginHelper.CreateLoginChannel();

			try
			{
				(client as IClientChannel).Open();

				List<DbInfo> databases = client.GetDatabases(LoginHelper.CustomerId, LoginHelper.ActivationCode, LoginHelper.MachineIdentifier, LoginHelper.SerialNumber);
				if (databases != null)
				{
					// The cache is updated on the UI thread even when the worker has been
					// cancelled, but the combo is filled only if this worker is still current, so
					// a slow reply from a previous server cannot replace the new server's list.
					this.Dispatcher.BeginInvoke((Action<List<DbInfo>>)((List<DbInfo> dbs) =>
					{
						_databases[baseAddress] = dbs;
						if (!worker.CancellationPending)
						{
							SetDatabaseDataSource(dbs);
						}
					}), databases);
				}
			}
			catch (Exception exception)
			{
				// When connecting through the data center's DNS name, a failure rewrites the base
				// address to use the IP address instead, discards the cached channel factory and
				// retries this method with the same worker.
				if (LoginHelper.IsConnectingToDatacenterUsingDns)
				{
					OurEndpointAddress.LoginLayerBaseAddress = OurEndpointAddress.LoginLayerBaseAddress.ToLower().Replace(LoginHelper.DataCenterDnsName, LoginHelper.DataCenterIpAddress);
					LoginHelper.CleanupLoginFactory();
					LoadDatabases(worker);
				}
				else
				{
					GlobalLogger.WriteExceptionToXmlErrorLog(exception, "", true, true);

					if (!worker.CancellationPending)
					{
						// FindResource must run on the UI thread, so the title is fetched through
						// a synchronous Dispatcher.Invoke from this worker thread.
						string title = (string)this.Dispatcher.Invoke(new Func<string>(() => this.FindResource("CantConnectToLoginServer").ToString()));
						string message = string.Empty;

						// An unreachable endpoint gets a message naming the full Login endpoint
						// address; any other exception shows its type and message after the title.
						if (exception is EndpointNotFoundException)
						{
							message = String.Format("Can't connect to the Login Server with endpoint address: {0}.  The server endpoint address is not responding.\n\nPossible causes include; the server may not be running, the port number is incorrect or the server's DNS could not be resolved.", OurEndpointAddress.CreateLoginLayerEndpointAddress("Dorvolor.Server.LoginLayer", "Login").ToString());
						}
						else
						{
							message = title + Environment.NewLine + Environment.NewLine + exception.GetType().ToString() + Environment.NewLine + Environment.NewLine + exception.Message;
						}
						this.Dispatcher.Invoke(new Action(() => MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Error)));
					}
				}
			}
		}

		private delegate void LoadDatabasesCompletedDelegate();

		/// <summary>
		/// Runs after DoWork returns. The completion work is marshalled to the UI thread, which
		/// clears the status and the loading flag.
		/// </summary>
		void LoadDatabases_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (!e.Cancelled)
			{
				this.Dispatcher.Invoke(new LoadDatabasesCompletedDelegate(LoadDatabasesCompleted));
			}
		}

		/// <summary>
		/// Checked on every key press in the password box: the popup opens while Caps Lock is on
		/// and closes as soon as it is off. The key state is read through the Windows Forms
		/// Control.IsKeyLocked helper.
		/// </summary>
		private void txtPassword_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.CapsLock))
			{
				if (!_capsLockPopup.IsOpen)
				{
					_capsLockPopup.IsOpen = true;
				}
			}
			else
			{
				_capsLockPopup.IsOpen = false;
			}
		}

		/// <summary>
		/// Saving settings and releasing the login channel factory happen on every close, whether
		/// the login succeeded, failed or was cancelled.
		/// </summary>
		private void WindowLogin_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			SaveSettings();
			LoginHelper.CleanupLoginFactory();
		}

		/// <summary>
		/// If a recent user name was preselected, focus goes straight to the password box;
		/// otherwise to the user name.
		/// </summary>
		private void WindowLogin_Loaded(object sender, RoutedEventArgs e)
		{
			if (!string.IsNullOrWhiteSpace(cmbUsername.Text))
			{
				Keyboard.Focus(txtPassword);
			}
			else
			{
				Keyboard.Focus(cmbUsername);
			}
		}

		/// <summary>
		/// Closes the dialog with false on its first render when the customer check failed; Login
		/// then shows ErrorMessage.
		/// </summary>
		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);

			if (_isCustomerValid == null || _isCustomerValid == false)
			{
				DialogResult = false;
				Close();
			}
		}

		/// <summary>
		/// Shows the login window until the user stops choosing to edit login servers. It returns
		/// true on success, false when cancelled, when the customer check failed or when a forced
		/// password change was cancelled, and null after too many failed attempts.
		/// Globals.IsLoggedIn is true only when the result is true.
		/// </summary>
		public static bool? Login()
		{
			Globals.SetupProxy();
			
			GlobalLogger.WriteLog("Logging In...");
			
			bool? loginSucceeded;
			
			var loginWindow = new WindowLogin();
			
			do
			{
				// Set by RefreshDatabases when the placeholder server was chosen. The editor runs
				// and a new window is built so the server list reloads from the updated settings.
				if (loginWindow.EditLoginServer)
				{
					WindowEditLoginServers editLoginServers = new WindowEditLoginServers();
					editLoginServers.ShowDialog();
					loginWindow = new WindowLogin();
				}
				
				loginSucceeded = loginWindow.ShowDialog();

				if (loginWindow.ErrorMessage.HasContent())
				{
					MessageBox.Show(loginWindow.ErrorMessage, "Login Error", MessageBoxButton.OK, MessageBoxImage.Error);
				}
				else
				{
					if (loginSucceeded == true && loginWindow.IsPasswordChangeForced)
					{
						// A missing or empty MinimumPasswordLength system value means no minimum
						// (0). Any other value goes through Convert.ToInt32, which throws if it is
						// not a number.
						int minimumPasswordLength = 0;
						var lengthResult = Globals.Data.GetSystemData("MinimumPasswordLength");
						if (string.IsNullOrEmpty(lengthResult))
						{
							minimumPasswordLength = 0;
						}
						else
						{
							minimumPasswordLength = System.Convert.ToInt32(lengthResult);
						}

						MessageBox.Show("You are required to change your password.", "Password Change", MessageBoxButton.OK, MessageBoxImage.Information);
						var frmChangePassword = new WindowChangePassword(Globals.OperatorId, Globals.OperatorName, true, minimumPasswordLength);
						frmChangePassword.ShowDialog();

						loginSucceeded = frmChangePassword.DialogResult;
						if (loginSucceeded == false)
						{
							// If the user cancelled the form, then he cancelled
							// the login too, and they should send his token to
							// the server to cancel the login.
							SendLogout();
						}
					}
				}
			} while (loginWindow.EditLoginServer);

			Globals.IsLoggedIn = loginSucceeded ?? false;

			return loginSucceeded;
		}

		/// <summary>
		/// Sends the current session token to the server, then disposes the channel through its
		/// IDisposable interface.
		/// </summary>
		public static void SendLogout()
		{
			ILogin client = LoginHelper.CreateLoginChannel();

			using (client as IDisposable)
			{
				client.SendLogout(Globals.Token);
			}
		}

		void DragWindow(object sender, MouseButtonEventArgs e)
		{
			DragMove();
		}

		/// <summary>
		/// Shows a cached list for the current address at once, if one exists, while a fresh list
		/// is always fetched in the background. Any worker still running is asked to cancel; its
		/// results then update only the cache.
		/// </summary>
		private void LoadDatabases()
		{
			cmbDatabase.ItemsSource = null;

			if (_databases.ContainsKey(OurEndpointAddress.LoginLayerBaseAddress))
			{
				SetDatabaseDataSource(_databases[OurEndpointAddress.LoginLayerBaseAddress]);
			}

			if (_workerLoadDatabases != null && _workerLoadDatabases.IsBusy)
			{
				_workerLoadDatabases.CancelAsync();
			}

			_workerLoadDatabases = new BackgroundWorker();
			_workerLoadDatabases.WorkerSupportsCancellation = true;
			_workerLoadDatabases.DoWork += LoadDatabases_DoWork;
			_workerLoadDatabases.RunWorkerCompleted += LoadDatabases_RunWorkerCompleted;
			StatusMessage	= Messages.ConnectingToLogin;
			IsLoadingDatabases = true;
			_workerLoadDatabases.RunWorkerAsync();
		}

		/// <summary>
		/// Runs on the UI thread after a database load ends. It clears the status and loading flag,
		/// then moves focus to the password box when a user name is filled in and no password has
		/// been typed. A COMException from Focus is ignored.
		/// </summary>
		private void LoadDatabasesCompleted()
		{
			StatusMessage = string.Empty;
			IsLoadingDatabases = false;

			try
			{
				if (string.IsNullOrWhiteSpace(txtPassword.Password) && !string.IsNullOrWhiteSpace(cmbUsername.Text))
				{
					txtPassword.Focus();
				}
			}
			catch (System.Runtime.InteropServices.COMException)
			{
			}

		}

		/// <summary>
		/// The placeholder entry is appended after the saved servers. Index 0 is selected only when
		/// at least one real server exists, so the placeholder is never selected automatically,
		/// which would close the window.
		/// </summary>
		private void LoadLoginServers()
		{
			List<LoginLayerInfo> loginServers = SettingsWrapper.Default.LoginServers;
			foreach (var loginServer in loginServers)
			{
				cmbLoginServer.Items.Add(loginServer);
			}

			cmbLoginServer.Items.Add(_editLoginServer);

			if (cmbLoginServer.Items.Count > 1)
			{
				cmbLoginServer.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Builds the Caps Lock warning popup from the PopupContent resource and positions it above
		/// the password box.
		/// </summary>
		private void SetupCapsLockPopup()
		{
			_capsLockPopup = new OurPopupControl();
			var capsLockPopupContent = this.FindResource("PopupContent") as UIElement;

			_capsLockPopup.PopupContent = capsLockPopupContent;
			_capsLockPopup.PopupPlacement = PopupPlacementPosition.Top;
			_capsLockPopup.PlacementTarget = txtPassword;
		}

		/// <summary>
		/// When no recent users are stored, the list is seeded with "admin", and the first entry is
		/// preselected.
		/// </summary>
		private void LoadUserNames()
		{
			if (_isCustomerValid == null || _isCustomerValid == false)
			{
				return;
			}

			var recentUsers = SettingsWrapper.Default.RecentLoginUsers;
			if (recentUsers == null || recentUsers.Count == 0)
			{
				SettingsWrapper.Default.RecentLoginUsers = new List<string>() { "admin" };
			}

			cmbUsername.ItemsSource = SettingsWrapper.Default.RecentLoginUsers;
			if (cmbUsername.Items.Count > 0)
			{
				cmbUsername.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Works for both paths: biometricData is null for a password login and holds the scan for
		/// a fingerprint login. Without a database, the error is shown through the scanner status
		/// handler so it gets the "not recognized" animation. Login and Cancel are disabled until
		/// LoginResultsReturned re-enables them or closes the window.
		/// </summary>
		private void OnLogin(byte[] biometricData = null)
		{
			if (cmbDatabase.SelectedItem == null)
			{
				Dispatcher.Invoke(new EventHandler<ScannerStatusMessageEventArgs>(FingerprintScannerStatusMessage), this, new ScannerStatusMessageEventArgs("Database must be selected before scanning fingerprints."));
				return;
			}

			string userName = _userNameAttempted = cmbUsername.Text.Trim();
			int databaseId = ((DbInfo)cmbDatabase.SelectedItem).Id;
			// A blank password is sent as an empty string rather than encrypted.
			string encryptedPassword = (string.IsNullOrWhiteSpace(txtPassword.Password) == true) ? string.Empty : LoginHelper.Encrypt(txtPassword.Password);
			// Location items are KeyValuePair<int, string> pairs of office id and name; with no
			// location selected the id is 0.
			int locationOfficeId = (cmbLocation.SelectedItem != null) ? ((KeyValuePair<int, string>)cmbLocation.SelectedItem).Key : 0;

			this.StatusMessage = Messages.LoggingIn;
			this.cmdLogin.IsEnabled = false;
			this.cmdCancel.IsEnabled = false;
			
			LoginCredentials loginCredentials = new LoginCredentials()
			{
				ClientIdentifier = SettingsWrapper.Default.WindowsUserAccountIdentifier,
				ClientPublishVersion = (Globals.PublishVersion == null) ? "0.0.0.0" : Globals.PublishVersion.ToString(),
				CustomerId = LoginHelper.CustomerId,
				DatabaseId = databaseId,
				MachineName = Environment.MachineName,
				Password = encryptedPassword,
				UserName = userName,
				BiometricData = biometricData,
				TimeZoneInfoSerialized = Globals.TimeZoneInfoSerialized,
				LocationOfficeId = locationOfficeId,
				ProgramType = Globals.ProgramType,
			};
			
			var loginWorker = new BackgroundWorker();
			loginWorker.DoWork += ProcessLogin;
			
			//- Track the Login Layer so we can store it with updated settings
			//- if we were able to successfully connect.
			loginWorker.RunWorkerAsync(new object[] { loginCredentials, cmbDatabase.SelectedItem, SelectedLoginServer });
		}

		/// <summary>
		/// Worker entry point: unpacks the credentials, database and login server that OnLogin
		/// captured on the UI thread.
		/// </summary>
		private void ProcessLogin(object sender, DoWorkEventArgs e)
		{
			object[] logindata = (object[])e.Argument;
			ProcessLogin((LoginCredentials)logindata[0], (DbInfo)logindata[1], (LoginLayerInfo)logindata[2]);

		}
		/// <summary>
		/// Runs on the worker thread. Because result is created before the call, an exception still
		/// yields a non-null result carrying the exception message. The finally block always posts
		/// LoginResultsReturned to the UI thread, so the buttons are re-enabled or the window
		/// closes on every path.
		/// </summary>
		private void ProcessLogin(LoginCredentials loginCredentials, DbInfo dbInfo, LoginLayerInfo loginLayerInfo)
		{
			LoginResult result = new LoginResult();

			try
			{
				result = LoginHelper.SendLogin(loginCredentials, dbInfo, loginLayerInfo);
			}
			catch (Exception exc)
			{
				GlobalLogger.WriteLog("User " + _userNameAttempted + " could not log in.", EventLogEntryType.Information, DorvolorEventSource.Client);
				ExceptionManager.HandleClientException(exc, true, true);
				result.ErrorMessage = exc.Message;
			}
			finally
			{
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					LoginResultsReturned(loginCredentials, result);
				}));
			}
		}

		/// <summary>
		/// On the UI thread. Success needs a token and no error message. Otherwise each password
		/// failure counts toward the limit: with a limit of 3, the first two failures re-enable the
		/// buttons and the third shows a message and closes with a null result. Fingerprint
		/// failures only replay the animation and never count.
		/// </summary>
		private void LoginResultsReturned(LoginCredentials credentials, LoginResult result)
		{
			StatusMessage = string.Empty;

			if (credentials.BiometricData == null)
			{
				//- no credentials passed using biometrics
				_numLoginAttempts++;
			}
			else
			{
				// For a fingerprint login, the waiting animation is stopped and the "scanner
				// recognized" storyboard restarts so the reader looks ready for the next scan.
				Storyboard storyBoardWaitingFingerPrint = this.Resources["fingerprintWaitingStoryboard"] as Storyboard;
				if (storyBoardWaitingFingerPrint != null)
				{
					storyBoardWaitingFingerPrint.Stop();
				}
				Storyboard storyboardScanner = this.Resources["fingerprintScannerRecognizedStoryboard"] as Storyboard;
				if (storyboardScanner != null)
				{
					storyboardScanner.Begin();
				}
			}

			if (result != null && result.Token != null && !result.ErrorMessage.HasContent())
			{
				IsPasswordChangeForced = result.IsPasswordChangeForced;

				//- Login request give us the OK, so close the screen.
				DialogResult = true;
				this.Close();
			}
			else if (_numLoginAttempts >= _maxLoginAttempts)
			{
				MessageBox.Show("Exceeded maximum number of login attempts", "Login failure", MessageBoxButton.OK, MessageBoxImage.Error);
				DialogResult = null;
				Close();
			}
			else
			{
				cmdLogin.IsEnabled = true;
				cmdCancel.IsEnabled = true;

				if (credentials.BiometricData != null && result != null)
				{
					ShowFingerprintScanFailedAnimation(result.ErrorMessage);
				}
				else if (result == null)
				{
					DisplayServerUnavailableMessage();
				}
		        else if (result.ErrorMessage.HasContent())
				{
					txtPassword.SelectAll();
					Keyboard.Focus(txtPassword);
					MessageBox.Show(result.ErrorMessage, "Login failure", MessageBoxButton.OK, MessageBoxImage.Error);
				}
		        else if (result.NeedsProductKey)
				{
					MessageBox.Show("Need product code");
				}
			}
		}

		private static void DisplayServerUnavailableMessage()
		{
			MessageBox.Show("Server can't be accessed", "Login failure", MessageBoxButton.OK, MessageBoxImage.Error);
		}

		/// <summary>
		/// Keeps recent user names most-recent-first with at most 10 entries. A successful new user
		/// is inserted at the front, and the last entry is dropped if there were already 10. An
		/// existing user who is not first is moved to the front.
		/// </summary>
		private void SaveSettings()
		{
			List<string> recentUsers = SettingsWrapper.Default.RecentLoginUsers;

			if (DialogResult == true && !recentUsers.Contains(cmbUsername.Text))
			{
				if (recentUsers.Count < 10)
				{
					recentUsers.Insert(0, cmbUsername.Text);
				}
				else
				{
					recentUsers.RemoveAt(recentUsers.Count - 1);
					recentUsers.Insert(0, cmbUsername.Text);
				}
			}
			else if (DialogResult == true && recentUsers[0] != cmbUsername.Text)
			{
				recentUsers.Remove(cmbUsername.Text);
				recentUsers.Insert(0, cmbUsername.Text);
			}
			SettingsWrapper.Default.RecentLoginUsers = recentUsers;

			// Update the login servers list so that the most recent one with successful login is at the top.
			if (SelectedLoginServer != null && SelectedLoginServer != _editLoginServer)
			{
				List<LoginLayerInfo> loginServers = SettingsWrapper.Default.LoginServers;
				var existingServer = loginServers.Find((LoginLayerInfo loginInfo) =>
				{
					return loginInfo.LoginLayerBaseAddress == SelectedLoginServer.LoginLayerBaseAddress;
				});

				if (existingServer != null)
				{
					loginServers.Remove(existingServer);
				}
				loginServers.Insert(0, SelectedLoginServer);
				SettingsWrapper.Default.LoginServers = loginServers;
			}

			// The database is remembered by its Guid Identifier, which SetDatabaseDataSource
			// matches the next time a list loads.
			if (cmbDatabase.SelectedItem != null)
			{
				SettingsWrapper.Default.RecentDatabase = (cmbDatabase.SelectedItem as DbInfo).Identifier;
			}

			if (SettingsWrapper.Default.LoginByLocation)
			{
				SettingsWrapper.Default.LocationOfficeId = (cmbLocation.SelectedItem != null) ? ((KeyValuePair<int, string>)cmbLocation.SelectedItem).Key : 0;
			}
			else if (!SettingsWrapper.Default.LoginByLocation)
			{
				SettingsWrapper.Default.LocationOfficeId = 0;
			}
		}

		/// <summary>
		/// Selects the first database, then switches to the remembered database if it is in the
		/// list and restores its saved office. If that office is not among the new offices, the
		/// first office is selected.
		/// </summary>
		private void SetDatabaseDataSource(List<DbInfo> databases)
		{
			cmbDatabase.ItemsSource = databases;

			if (cmbDatabase.Items.Count > 0)
			{
				cmbDatabase.SelectedIndex = 0;
			}

			Guid recentDatabase = SettingsWrapper.Default.RecentDatabase;
			if (recentDatabase != Guid.Empty)
			{
				foreach (var item in cmbDatabase.Items)
				{
					if ((item as DbInfo).Identifier == recentDatabase)
					{
						cmbDatabase.SelectedItem = item;
						cmbLocation.SelectedValue = SettingsWrapper.Default.LocationOfficeId;
						if (cmbLocation.SelectedIndex == -1)
						{
							cmbLocation.SelectedIndex = 0;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Sets process-wide endpoint settings: the base address and one certificate name that is
		/// used for the presentation, login and integration layers alike.
		/// </summary>
		private void SetLoginBaseAddress(LoginLayerInfo loginInfo)
		{
			if (loginInfo == null)
			{
				return;
			}

			OurEndpointAddress.LoginLayerBaseAddress = loginInfo.LoginLayerBaseAddress;

			OurEndpointAddress.PresentationLayerCertificateName = loginInfo.CertificateName;
			OurEndpointAddress.LoginLayerCertificateName = loginInfo.CertificateName;
			OurEndpointAddress.IntegrationLayerCertificateName = loginInfo.CertificateName;
		}

		/// <summary>
		/// Seeds the saved settings with a single default hosted login server when none are stored,
		/// so the server combo always has a real entry.
		/// </summary>
		private void SetupLoginServers()
		{
			var loginServers = SettingsWrapper.Default.LoginServers;
			if (loginServers.Count == 0)
			{
				loginServers.Add(new LoginLayerInfo() { Description = "Hosted DataVault", LoginLayerBaseAddress = "net.tcp://logincenter.example:59000/", CertificateName = "logincenter.example", ServerDnsName = "logincenter.example", Port = 59000 });
				SettingsWrapper.Default.LoginServers = loginServers;
			}
		}
		#endregion

		#region STRING StatusMessage
		/// <summary>
		/// Shown in the window's status area: the connecting or logging-in text while a worker
		/// runs, and scanner or fingerprint failure messages.
		/// </summary>
		public string StatusMessage
		{
			get { return (string)GetValue(StatusMessageProperty); }
			set { SetValue(StatusMessageProperty, value); }
		}

		public static readonly DependencyProperty StatusMessageProperty = DependencyProperty.Register("StatusMessage", typeof(string), typeof(WindowLogin), new FrameworkPropertyMetadata(string.Empty));

		#endregion

		#region STRING ErrorMessage
		/// <summary>
		/// Set only when the customer check fails; Login shows it after the dialog closes instead
		/// of handling the login result.
		/// </summary>
		public string ErrorMessage
		{
			get { return (string)GetValue(ErrorMessageProperty); }
			set { SetValue(ErrorMessageProperty, value); }
		}

		public static readonly DependencyProperty ErrorMessageProperty = DependencyProperty.Register("ErrorMessage", typeof(string), typeof(WindowLogin), new FrameworkPropertyMetadata(string.Empty));

		#endregion

		#region BOOL EditLoginServer
		/// <summary>
		/// Set when the placeholder server is chosen; Login's loop reads it to decide whether to
		/// open the server editor and show a new window.
		/// </summary>
		public bool EditLoginServer
		{
			get { return (bool)GetValue(EditLoginServerProperty); }
			set { SetValue(EditLoginServerProperty, value); }
		}

		public static readonly DependencyProperty EditLoginServerProperty = DependencyProperty.Register("EditLoginServer", typeof(bool), typeof(WindowLogin), new FrameworkPropertyMetadata(false));

		#endregion

		#region BOOL IsLoadingDatabases
		/// <summary>
		/// True while a database load is running. Changes re-run
		/// IsFingerprintReaderAvailableChanged through the registration in the static constructor.
		/// </summary>
		public bool IsLoadingDatabases
		{
			get { return (bool)GetValue(IsLoadingDatabasesProperty); }
			set { SetValue(IsLoadingDatabasesProperty, value); }
		}

		public static readonly DependencyProperty IsLoadingDatabasesProperty;

		#endregion
	}
}
