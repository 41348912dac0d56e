using System;
using System.IO;
using System.Windows;
using Dorvolor.Client.Managers;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server;
using Dorvolor.Server.Common;
using Dorvolor.Server.LoginLayer;
using Dorvolor.Server.PresentationLayer;
using Microsoft.Win32;
using System.ServiceModel.Channels;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Globalization;
using System.Net;
using Dorvolor.Server.Common.Encryption;
using IHealthCheck = Dorvolor.Server.PresentationLayer.IHealthCheck;

namespace Dorvolor.Client
{
    /// <summary>
    /// Global settings for our client system.
    /// </summary>
    public static class Globals
    {
        #region Constructors and Dtors

        /// <summary>
        /// Prevents a default instance of the <see cref="Globals" /> class from being created.
        /// </summary>
        static Globals()
        {
            // Gives CurrentTheme a default so it has a value before anything else assigns one.
            CurrentTheme = new OurBaseTheme();
        }

        #endregion //Constructors and Dtors

        #region ClientInstanceId

        public static Guid ClientInstanceId { get; set; }

        #endregion ClientInstanceId

        #region CurrentTheme

        /// <summary>
        /// Gets or sets the current theme.
        /// </summary>
        /// <value>The current theme.</value>
        public static OurBaseTheme CurrentTheme { get; set; }

        #endregion //CurrentTheme

        #region CustomerId

        /// <summary>
        /// Returns -1 while no token is set (signed out). OperatorId and RoleId fall back to 0 in
        /// the same case.
        /// </summary>
        public static int CustomerId
        {
            get
            {
                if (Token == null)
                {
                    return -1;
                }

                return Token.CustomerId;
            }
        }

        #endregion //CustomerId

        #region TimeZoneInfoSerialized

        private static string _timeZoneInfoSerialized = string.Empty;

        public static string TimeZoneInfoSerialized
        {
            get
            {
                // Built from the local time zone on first read and then cached. A whitespace-only
                // value counts as unset. A time zone change on the machine after the first read is
                // not picked up.
                if (string.IsNullOrWhiteSpace(_timeZoneInfoSerialized))
                {
                    _timeZoneInfoSerialized = TimeZoneInfo.Local.ToSerializedString();
                }

                return _timeZoneInfoSerialized;
            }
        }

        #endregion TimeZoneInfoSerialized

        #region CustomerIdentifier

        /// <summary>
        /// This is the customer ID that gets pulled back from the direct db connection sent in the conn string.
        /// </summary>
        public static Guid CustomerIdentifier { get; set; }

        #endregion CustomerIdentifier

        #region CustomerIdentifierReal

        /// <summary>
        /// This normally is the same as CustomerIdentifier. But when Impersonating this gets set to the Impersonators customer Id not the actual patients.
        /// So if Joe = Edge, and Jim = Edge, Jim Can "Impersonate" Joe. In that case, the CustomerIdentifier on the client = Jim's customerID, but the real customerIdentifier which trying to View is Joe.
        /// </summary>
        public static Guid CustomerIdentifierReal { get; set; }

        #endregion CustomerIdentifierReal

        #region Data

        /// <summary>
        /// Contains global data for our user profile.
        /// </summary>
        public static GlobalData Data
        {
            get
            {
                // Double-checked creation. The outer test skips the lock once the instance exists.
                // The inner test stops a second instance being built by a thread that passed the
                // outer test at the same time.
                if (_data == null)
                {
                    lock (_dataLock)
                    {

                        if (_data == null)
                        {
                            _data = new GlobalData();
                        }
                    }
                }

                return _data;
            }
        }

        #endregion Data

        /// <summary>
        /// Cleanup runs on the old instance before it is dropped, and the next read of Data builds
        /// a new one. The reminder token cache is reset too, because it is loaded through Data and
        /// would otherwise carry over.
        /// </summary>
        public static void ClearData()
        {
            if (_data != null)
            {
                _data.Cleanup();
            }

            _data = null;
            _patientReminderToken = null;
        }

        #region DatabaseInfo

        public static DbInfo DatabaseInfo { get; set; }

        #endregion //DatabaseInfo

        #region EmailManager

        private static EmailManager _emailManager;
        public static EmailManager EmailManager
        {
            get
            {
                if (_emailManager == null)
                {
                    _emailManager = new EmailManager();
                }

                return _emailManager;
            }
        }

        #endregion //EmailManager

        #region EnabledModules

        /// <summary>
        /// Bit mask of enabled modules. It is 0 (nothing enabled) while DatabaseInfo is unset.
        /// </summary>
        public static int EnabledModules
        {
            get
            {
                if (DatabaseInfo != null)
                {
                    return DatabaseInfo.Modules;
                }

                return 0;
            }
        }

        #endregion //EnabledModules

        #region EncryptionKey

        public static byte[] EncryptionKey { get; set; }

        #endregion EncryptionKey

        #region IsClientRunningLatestVersion

        public static bool IsClientRunningLatestVersion
        {
            get
            {
                // Counts as up to date whenever either version is unknown, so a missing version
                // never marks the client as outdated.
                return ((PublishVersion == null)
                    || (LatestPublishVersion == null)
                    || (PublishVersion >= LatestPublishVersion));
            }
        }

        #endregion IsClientRunningLatestVersion

        #region IsClockedIn

        /// <summary>
        /// Indicates whether the current user is clocked in or not.
        /// </summary>
        public static bool IsClockedIn { get; set; }

        #endregion IsClockedIn

        #region IsExpirationEnabled

        public static bool IsExpirationEnabled { get; set; }

        #endregion

        #region IsInDeveloperMode

        /// <summary>
        /// Simple toggle for debugging.
        /// </summary>
        public static bool IsInDeveloperMode { get; set; }

        #endregion IsInDeveloperMode

        #region IsLoggedIn

        /// <summary>
        /// Indicates whether the current user is logged in or not.
        /// </summary>
        public static bool IsLoggedIn {get; set; }

        #endregion IsLoggedIn

        #region IsNewPanelSystem

        /// <summary>
        /// Indicates if the system is using the new panel architecture.
        /// </summary>
        public static bool IsNewPanelSystem { get; set; }

        #endregion IsNewPanelSystem

        #region NotifyOnPageDestruction

        /// <summary>
        /// gets or sets the flag that determines if we should notify when reporting/problem list pages are destroyed.
        /// </summary>
        public static bool IsNotifyOnPageDestruction { get; set; }

        #endregion NotifyOnPageDestruction

        #region PatientLimitMonitor

        public static bool IsPatientLimitEnabled { get; set; }

        #endregion PatientLimitMonitor

        #region IsPremiereImagingEnabled

        /// <summary>
        /// Gets or sets the flag for enabling premiere imaging options
        /// </summary>
        public static bool IsPremiereImagingEnabled { get; set; }

        #endregion //IsPremiereImagingEnabled

        #region LatestPublishVersion

        public static Version LatestPublishVersion { get; set; }

        #endregion //LatestPublishVersion

        #region LoginServerInfo

        public static LoginLayerInfo LoginServerInfo { get; set; }

        #endregion LoginServerInfo

        #region MainApplication

        /// <summary>
        /// Kept in an object field, so that Globals also loads where PresentationFramework is
        /// absent (the library's non-WPF code under Mono).
        /// </summary>
        private static object _mainApplication;
        public static Application MainApplication
        {
            get { return (Application)_mainApplication; }
            set { _mainApplication = value; }
        }

        #endregion MainApplication

        #region OperatorAbbr

        public static string OperatorAbbr
        {
            get
            {
                if (Token != null)
                {
                    return Token.OperatorAbbr;
                }

                return string.Empty;
            }
        }

        #endregion //OperatorAbbr

        #region OperatorId

        public static int OperatorId
        {
            get
            {
                if (Token == null)
                {
                    return 0;
                }

                return Token.OperatorId;
            }
        }

        #endregion //OperatorId

        #region OperatorName

        public static string OperatorName
        {
            get
            {
                if (Token != null)
                {
                    return Token.OperatorName;
                }

                return string.Empty;
            }
        }

        #endregion //OperatorName

        #region OperatorPassword

        public static string OperatorPassword { get; set; }

        #endregion OperatorPassword

        #region PatientReminderToken

        public static Guid PatientReminderToken
        {
            get
            {
                // Loaded from system data on first read. An empty or missing value gives
                // Guid.Empty. A non-empty value that is not a GUID makes the Guid constructor
                // throw FormatException.
                if (_patientReminderToken == null)
                {
                    var token = Data.GetSystemData("Patient Reminder Token");

                    if (string.IsNullOrEmpty(token))
                    {
                        _patientReminderToken = new Guid();
                    }
                    else
                    {
                        _patientReminderToken = new Guid(token);
                    }
                }

                return _patientReminderToken.Value;

            }
            set
            {
                // The server is written only when the value differs from the cache, and an
                // unloaded cache always counts as different. The cache is updated before the
                // service call is made.
                if (_patientReminderToken == null || _patientReminderToken.Value != value)
                {
                    _patientReminderToken = value;

                    CommManager<ISystemData>.Invoke("SystemData", client =>
                    {
                        client.SetSystemData("Patient Reminder Token", _patientReminderToken.ToString());
                    });

                }
            }
        }

        #endregion PatientReminderToken

        #region PluginPath

        public static string PluginPath
        {
            get
            {
                // Get the location of our assembly
                string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // Gets the plugins folder path
                FileInfo fileInfo = new FileInfo(path);
                // Plugins folder beside the executing assembly. It is created on each read if
                // absent, and creation failures reach the caller.
                string pluginPath = Path.Combine(fileInfo.DirectoryName, "Plugins");
                // Check to see if our directory exists - if not create the directory
                try
                {
                    if (!Directory.Exists(pluginPath))
                    {
                        Directory.CreateDirectory(pluginPath);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Return the path
                return pluginPath;
            }
        }

        #endregion //PluginPath

        #region PublishVersion

        public static Version PublishVersion { get; set; }

        #endregion //PublishVersion

        #region ProgramType

        public static ProgramType ProgramType { get; set; }

        #endregion //ProgramType

        #region RoleId

        public static int RoleId
        {
            get
            {
                if (Token == null)
                {
                    return 0;
                }

                return Token.RoleId;
            }
        }

        #endregion //RoleId

        #region SecurityModel

        private static EdgeSecurityModel _securityModel;
        public static EdgeSecurityModel SecurityModel
        {
            get
            {
                // Never returns null: EdgeSecurityModel.NoAccessToken stands in while nothing is
                // assigned, and assigning null restores that fallback.
                if (_securityModel != null)
                {
                    return _securityModel;
                }

                return EdgeSecurityModel.NoAccessToken;
            }
            set
            {
                _securityModel = value;
            }
        }

        #endregion //SecurityModel

        #region ServiceBinding

        /// <summary>
        /// Gets the service binding, reliable or not depending on <see cref="UseReliableSessions" />.
        /// </summary>
        /// <value>The service binding.</value>
        public static Binding ServiceBinding
        {
            get
            {
                // Both bindings are built together by SetupServiceBinding. This flag picks one on
                // every read, so it can change without a rebuild. Both are null until an address
                // has been selected.
                if (UseReliableSessions == false)
                {
                    return _serviceBinding;
                }

                return _serviceBindingReliable;

            }
        }

        #endregion ServiceBinding

        #region ServiceBindingDuplex

        /// <summary>
        /// Gets the duplex service binding.
        /// </summary>
        public static Binding ServiceBindingDuplex
        {
            get { return _serviceBindingDuplex; }
        }

        #endregion ServiceBindingDuplex

        #region ServiceBindingReliable

        /// <summary>
        /// Gets the reliable service binding.
        /// </summary>
        public static Binding ServiceBindingReliable
        {
            get { return _serviceBindingReliable; }
        }

        #endregion ServiceBindingReliable

        #region ServiceBindingStreamed

        public static Binding ServiceBindingStreamed { get; private set; }

        #endregion ServiceBindingStreamed

        #region SessionId

        public static string SessionId
        {
            get
            {
                if (Token == null)
                {
                    return string.Empty;
                }

                // Token.Token is the session identifier. The result is an empty string while
                // signed out.
                return Token.Token.ToString();
            }
        }

        #endregion

        #region Token

        private static ClientToken _token;

        public static ClientToken Token
        {
            get
            {
                return _token;
            }
            set
            {
                // The stored settings follow the new token. Setting null (sign-out) resets them to
                // Guid.Empty and 0.
                SettingsHelper.CurrentClientDatabase = value == null ? Guid.Empty : value.DatabaseId;
                SettingsHelper.CurrentClientOperatorId = value == null ? 0 : value.OperatorId;
                _token = value;
            }
        }

        #endregion //Token

        #region Visible Offices

        /// <summary>
        /// Gets or sets the visible offices.  The visible offices list is the current users list of visible office ids (controlled by SystemSetting)
        /// </summary>
        /// <value>The visible offices.</value>
        public static List<int> VisibleOffices { get; set; }
        private static int _locationOfficeId;
        public static int LocationOfficeId
        {
            get
            {
                return _locationOfficeId;
            }
            set
            {
                _locationOfficeId = value;
            }
        }
        #endregion

        #region UploadManager

        private static UploadManager _uploadManager;
        public static UploadManager UploadManager
        {
            get
            {
                if (_uploadManager == null)
                {
                    _uploadManager = new UploadManager();
                }

                return _uploadManager;
            }
        }

        #endregion //UploadManager

        #region UseReliableSessions

        /// <summary>
        /// Determines whether the connections to the server use reliable sessions or not.  Set this in the config file.
        /// </summary>
        public static bool UseReliableSessions { get; set; }

        #endregion UseReliableSessions

        #region WindowsUserAccountIdentifier

        /// <summary>
        /// Gets or sets the windows user account identifier, which gets passed back from the server to the client once the server
        /// gets a user name from windows.
        /// </summary>
        /// <value>The windows user account identifier.</value>
        public static Guid WindowsUserAccountIdentifier { get; set; }

        #endregion WindowsUserAccountIdentifier

        #region WordManager

        private static WordManager _wordManager;
        public static WordManager WordManager
        {
            get
            {
                if (_wordManager == null)
                {
                    _wordManager = new WordManager();
                }

                return _wordManager;
            }
        }

        #endregion //WordManager

        #region EdgeNewsLetterSignupURL

        /// <summary>
        /// Edge news letter sign up link text
        /// </summary>
        public static string EdgeNewsLetterUrl
        {
            get
            {
                // While a debugger is attached, a local address is returned instead of the public
                // one.
                if (Debugger.IsAttached)
                {
                    return "http://localhost:61537";
                }
                return "https://newsletter.example";
            }
        }

        #endregion

        /// <summary>
        /// Logs features that customers are accessing from the Edge client.
        ///
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="accessedDate"></param>
        public static void IntegrationAccessed(EdgeIntegration feature, DateTime? accessedDate = null)
        {
            // The usage list lives in the settings object and is created on first use.
            if (SettingsWrapper.Default.FeatureUsages == null)
            {
                SettingsWrapper.Default.FeatureUsages = new List<FeatureUsage>();
            }

            var featureUsages = SettingsWrapper.Default.FeatureUsages;

            if (!accessedDate.HasValue)
            {
                // The default is today's local date with Kind Unspecified. The .Date below also
                // drops any time of day from a supplied value.
                accessedDate = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
            }

            var feat = new FeatureUsage
                {
                    ComputerName = Environment.MachineName,
                    CustomerId = CustomerId,
                    DatabaseName = DatabaseInfo == null ? string.Empty : DatabaseInfo.Name,
                    Date = accessedDate.Value.Date,
                    Feature = feature
                };

            // Keeps at most one entry per usage as judged by FeatureUsage.AreEqual, so repeated
            // access on the same day adds nothing.
            if (featureUsages.Count > 0 && featureUsages.Any(fu => FeatureUsage.AreEqual(fu, feat)))
            {
                return;
            }

            featureUsages.Add(feat);
            SettingsWrapper.Default.FeatureUsages = featureUsages;

        }

        #region IsModuleEnabled
        /// <summary>
        /// Checks to see if the passed in module is enabled.
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        public static bool IsModuleEnabled(EdgeModule module)
        {
            // Module values are bit flags. Example: EnabledModules 6 (binary 110) with module 4
            // gives 4, so it is enabled; with module 1 it gives 0, so it is disabled.
            int rv = EnabledModules & (int)module;
            return rv > 0;
        }
        #endregion

        #region SelectEndpointAndBinding

        /// <summary>
        /// Selects the endpoint address and binding.
        /// </summary>
        public static void SelectEndpointAddressAndSetupServiceBinding(List<string> addresses)
        {
            // With no addresses, the base address and all four bindings are cleared.
            if (addresses == null || addresses.Count == 0)
            {
                OurEndpointAddress.PresentationLayerBaseAddress = string.Empty;
                SetupServiceBinding(string.Empty);
                return;
            }

            //if only one call the service, we don't need to ping it
            if (addresses.Count == 1)
            {
                // A single address is used without a reachability check.
                OurEndpointAddress.PresentationLayerBaseAddress = addresses[0];
                SetupServiceBinding(addresses[0]);
                return;
            }

            // Addresses are tried in list order. The first host that answers on its port within
            // 5000 ms is kept, and a health check is made through it. A silent or failing address,
            // including one whose health check throws, resets everything before the next try. If
            // none succeeds, the method ends with the address and bindings cleared.
            foreach (var s in addresses)
            {
                try
                {
                    // The address and bindings are set before the probe because the health check
                    // call below goes through them.
                    OurEndpointAddress.PresentationLayerBaseAddress = s;

                    SetupServiceBinding(s);

                    // A relative or malformed address throws here and is handled as a failed
                    // attempt.
                    Uri uri = new Uri(s);
                    bool responds = CheckInternet.ValidateHostIsResponding(uri.Host, uri.Port, 5000);

                    if (responds)
                    {
                        //it responded. all good!
                        CommManager<IHealthCheck>.Invoke("HealthCheck",
                                                                client => client.CheckHealth(false));
                        break;
                    }

                    //It didn't respond... try the next address.
                    OurEndpointAddress.PresentationLayerBaseAddress = string.Empty;

                    SetupServiceBinding(string.Empty);
                }
                catch (Exception)
                {
                    //this one failed, let's try the next one.
                    OurEndpointAddress.PresentationLayerBaseAddress = string.Empty;
                    SetupServiceBinding(string.Empty);
                }
                finally
                {
                    // Runs on every attempt, including the one left by break, so the health check
                    // factory is closed each time.
                    CommManagerFactoryTracker.CloseFactory(typeof (IHealthCheck));
                }
            }
        }

        private static void SetupServiceBinding(string address)
        {
            // The scheme picks the transport, compared case-insensitively. "http:" and "https:"
            // give HTTP bindings, with the first argument false or true. Any other non-blank
            // address gives TCP. The duplex binding is TCP in every case. The blank test must come
            // before the TCP fallback so a blank address clears the bindings instead of building
            // them. A null address throws here.
            if (address.ToLower().StartsWith("http:"))
            {
                _serviceBindingReliable = new OurNetHttpsBinding(false, true);
                _serviceBinding = new OurNetHttpsBinding(false, false);
                _serviceBindingDuplex = new OurNetTcpBinding(true, true);
                ServiceBindingStreamed = new OurNetHttpsBindingStreamed(false);
            }
            else if (address.ToLower().StartsWith("https:"))
            {
                _serviceBindingReliable = new OurNetHttpsBinding(true, true);
                _serviceBinding = new OurNetHttpsBinding(true, false);
                _serviceBindingDuplex = new OurNetTcpBinding(true, true);
                ServiceBindingStreamed = new OurNetHttpsBindingStreamed(true);
            }
            else if (string.IsNullOrWhiteSpace(address))
            {
                _serviceBindingReliable = null;
                _serviceBinding = null;
                _serviceBindingDuplex = null;
                ServiceBindingStreamed = null;
            }
            else
            {
                _serviceBindingReliable = new OurNetTcpBinding(true, true);
                _serviceBinding = new OurNetTcpBinding(true, false);
                _serviceBindingDuplex = new OurNetTcpBinding(true, true);
                ServiceBindingStreamed = new OurNetTcpBindingStreamed(true);
            }
        }
        /// <summary>
        /// Sets up the proxy information.
        /// </summary>
        public static void SetupProxy()
        {
            if (string.IsNullOrWhiteSpace(SettingsWrapper.Default.ProxyAddress))
            {
                // With no proxy address, the default proxy is removed, so web requests go direct
                // rather than through any system proxy.
                WebRequest.DefaultWebProxy = null;
                return;
            }

            // Set up proxy information that is held in the application settings
            // This would allow a user to login through a proxy
            var wp = new WebProxy(SettingsWrapper.Default.ProxyAddress, SettingsWrapper.Default.ProxyPort);
            wp.BypassProxyOnLocal = SettingsWrapper.Default.ProxyBypassLocal;
            // The proxy is authenticated with the current Windows user's credentials.
            wp.UseDefaultCredentials = true;

            WebRequest.DefaultWebProxy = wp;
        }
        #endregion


        #region" Private Locked Variables"

        private static readonly object _dataLock = new object();

        private static GlobalData _data;
        private static Guid? _patientReminderToken;
        private const int _operatorEncryptionSeed = 6969;

        private static Binding _serviceBinding;
        private static Binding _serviceBindingDuplex;
        private static Binding _serviceBindingReliable;

        private static CultureInfo _cultureUS;

        #endregion Private Locked Variables

       #region ChildProcesses

        /// <summary>
        /// ChildProcessesGet hands out this list itself, so caller changes affect it.
        /// ChildProcessesClearAll only forgets the processes; it does not stop them.
        /// </summary>
        private static List<Process> _childProcesses = new List<Process>();

        public static CultureInfo CultureUS
        {
            // Created on first use and reused afterwards.
            get { return _cultureUS ?? (_cultureUS = new CultureInfo("en-US")); }
        }

        public static void ChildProcessesAdd(Process proc)
        {
            _childProcesses.Add(proc);
        }

        public static void ChildProcessesClearAll()
        {
            _childProcesses.Clear();
        }

        public static List<Process> ChildProcessesGet()
        {
            return _childProcesses;
        }

        #endregion ChildProcesses

        #region OperatorEncryptionKey

        private static byte[] _operatorEncryptionKey;
        public static byte[] OperatorEncryptionKey
        {
            get
            {
                if (_operatorEncryptionKey == null)
                {
                    // Computed on first read from the constant seed and reused afterwards.
                    _operatorEncryptionKey =  Encryption.MD5Hash(_operatorEncryptionSeed);
                }
                return _operatorEncryptionKey;
            }
        }

        #endregion
    }
}
