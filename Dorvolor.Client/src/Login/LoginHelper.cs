using System;
using System.Diagnostics;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.Server.Common;
using Dorvolor.Server.Common.Encryption;
using Dorvolor.Server.LoginLayer;
using Microsoft.Win32;
using System.ServiceModel;
using System.ServiceModel.Security;

namespace Dorvolor.Client.Login {
    /// <summary>
    /// Static login state shared by the whole client; licence values are read lazily from the
    /// registry and cached until ResetCustomerInformation clears them.
    /// </summary>
    internal static class LoginHelper {
        internal const string DataCenterDnsName = "logindatacenter.example";
        internal const string DataCenterIpAddress = "203.0.113.96";

        private static string _activationCode = string.Empty;
        private static string _machineIdentifier = string.Empty;
        private static int _customerId = -1;
        private static string _serialNumber = string.Empty;
        private static ChannelFactory<ILogin> _loginFactory;

        /// <summary>
        /// True only when the login base address contains the DNS name, compared
        /// case-insensitively; a null address gives false.
        /// </summary>
        public static bool IsConnectingToDatacenterUsingDns {
            get {
                return OurEndpointAddress.LoginLayerBaseAddress != null &&
                       OurEndpointAddress.LoginLayerBaseAddress.ToLower().Contains(DataCenterDnsName);
            }
        }

        /// <summary>
        /// Clearing to empty strings and -1 makes the next read of each property go back to the
        /// registry, because the lazy getters treat those values as "not loaded".
        /// </summary>
        internal static void ResetCustomerInformation() {
            _serialNumber = _machineIdentifier = _activationCode = String.Empty;
            _customerId = -1;
        }


        /// <summary>
        /// -1 means not yet loaded or not derivable; every read retries LoadCustomerId while it
        /// stays negative, so a machine with no licence data hits the registry on each access.
        /// </summary>
        internal static int CustomerId {
            get {
                if (_customerId < 0)
                    LoadCustomerId();
                return _customerId;
            }
        }

        /// <summary>
        /// Errors are shown to the user and swallowed, so callers get no signal that recovery
        /// failed.
        /// </summary>
        internal static void RecoverWebPortalPassword(string email, string customerIdentifier) {
            ILogin loginChannel = CreateLoginChannel();
            using (loginChannel as IDisposable) {
                try {
                    loginChannel.WebPortalRecoverPassword(email, customerIdentifier);
                }
                catch (Exception ex) {
                    ExceptionManager.HandleClientException(ex, true, true);
                    return;
                }
            }
        }
        #region internal implementation details

        /// <summary>
        /// Returns null when the login call throws; a non-null result with an error message or no
        /// token is returned without touching any globals.
        /// </summary>
        internal static LoginResult SendLogin(LoginCredentials loginCredentials, DbInfo databaseInfo,
            LoginLayerInfo loginLayerInfo) {
            LoginResult loginResult = null;
            try {
                ILogin loginServerModel = CreateLoginChannel();
                using (loginServerModel as IDisposable) {
                    try {
                        // The reliable flag travels with the credentials, so it has to be set
                        // before the login call.
                        loginCredentials.IsReliable = databaseInfo.UseReliable;
                        loginResult = loginServerModel.SendLogin(loginCredentials);
                    }
                    catch (Exception ex) {
                        ExceptionManager.HandleClientException(ex, true, true);
                        return null;
                    }

                }
                // Globals are set only when there is a token and an empty error message; a partial
                // result leaves the previous session's globals in place.
                if (loginResult != null && loginResult.Token != null &&
                    loginResult.ErrorMessage.HasContent() == false) {
                    // Login successful so set up globals

                    loginResult.Token.CompressionType = (Byte)CompressionType.GZip;

                    // Reset PL host and port
                    SetPresentationBaseAddress(loginLayerInfo, databaseInfo, loginResult.Token);

                    //Set client instance, token, and SecurityModel
                    Globals.Token = loginResult.Token;

                    // The presentation endpoint is picked first, so a failure there throws before
                    // any session global below is assigned.
                    Globals.LocationOfficeId = loginCredentials.LocationOfficeId;

                    var securityModel = EdgeSecurityModel.CreateSecurityModel(loginResult.OperatorSecurity);
                    Globals.SecurityModel = securityModel;
                    Globals.VisibleOffices = loginResult.VisibleOffices;

                    // Set data in the Globals class
                    Globals.DatabaseInfo = databaseInfo;
                    Globals.LoginServerInfo = loginLayerInfo;

                    // The key derives from Globals.CustomerId, so that value has to be valid
                    // before this line runs.
                    Globals.EncryptionKey = Encryption.MD5Hash(Globals.CustomerId);

                    Globals.CustomerIdentifier = loginResult.CustomerIdentifier;
                    // An empty real identifier falls back to CustomerIdentifier, so
                    // CustomerIdentifierReal is never Guid.Empty unless both are.
                    Globals.CustomerIdentifierReal = loginResult.CustomerIdentifierReal == Guid.Empty
                        ? loginResult.CustomerIdentifier
                        : loginResult.CustomerIdentifierReal;

                    Globals.OperatorPassword = loginCredentials.Password;


                    GlobalLogger.WriteLog("User Logged In with Session Id = " + Globals.SessionId,
                        EventLogEntryType.Information, DorvolorEventSource.Client);

                    // The token and Globals get the same fresh id, and a new one is made on every
                    // successful login.
                    loginResult.Token.ClientInstanceId = Globals.ClientInstanceId = Guid.NewGuid();
                }

                return loginResult;
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Swaps the login address in temporarily, then restores it and drops the factory, so the
        /// factory built for the test address is never reused afterwards.
        /// </summary>
        internal static bool TestConnection(string loginServer, int port) {
            string oldAddress = OurEndpointAddress.LoginLayerBaseAddress;

            // The cached factory may point at the old address, so it is cleared before the probe.
            CleanupLoginFactory();

            try {
                OurEndpointAddress.LoginLayerBaseAddress = string.Format("net.tcp://{0}:{1}/", loginServer, port);

                // Use GetPresentationLayerAddresses to test because
                // method doesn't throw an exeption for an unrecognized database
                ILogin loginServerModel = CreateLoginChannel();
                using (loginServerModel as IDisposable) {
                    // Any exception, including connection refusal or timeout, makes the result
                    // false.
                    loginServerModel.GetPresentationLayerAddresses(
                        new LoginParameters { RequestReliable = false, SessionId = 0 });
                    return true;
                }
            }
            catch (Exception) {
                return false;
            }
            finally {
                OurEndpointAddress.LoginLayerBaseAddress = oldAddress;
                CleanupLoginFactory();
            }
        }

        /// <summary>
        /// Asks the login layer for presentation addresses and selects one; throws if none gets
        /// set.
        /// </summary>
        private static void SetPresentationBaseAddress(LoginLayerInfo loginInfo, DbInfo databaseInfo,
            ClientToken token) {

            var binding = new OurNetTcpBinding(true, false);
            binding.ReliableSession.Enabled = false;

            ILogin loginServer = CreateLoginChannel();

            try {
                using (loginServer as IDisposable) {

                    // Stored before the request, because the request reads the flag back from
                    // Globals.
                    Globals.UseReliableSessions = databaseInfo.UseReliable;
                    var webServers = loginServer.GetPresentationLayerAddresses_Ex(new LoginParameters {
                        RequestReliable = Globals.UseReliableSessions,
                        SessionId = token.SessionId
                    });
                    Globals.SelectEndpointAddressAndSetupServiceBinding(webServers);

                    if (string.IsNullOrWhiteSpace(OurEndpointAddress.PresentationLayerBaseAddress)) {
                        throw new System.Exception(
                            "The PresentationLayer Address returned from LoginLayer is Empty.  Please contact Selvinor Support.");
                    }
                }
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Opens a new base key on every access and returns null when the subkey is absent.
        /// </summary>
        private static RegistryKey Ortho2SoftwareKey {
            get {
                // This option forces 32 bit even when installed on a 64 bit system
                RegistryKey localKey =
                    RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32);

                return localKey.OpenSubKey("Software\\Selvinor");
            }
        }

        /// <summary>
        /// Leaves _customerId unchanged (still -1) at any missing or non-numeric step, so the
        /// caller sees "no customer".
        /// </summary>
        internal static void LoadCustomerId() {
            if (Ortho2SoftwareKey == null) return;

            if (ActivationCode.HasContent() == false) return;

            if (MachineIdentifier.HasContent() == false) return;

            if (SerialNumber.HasContent() == false) return;

            int customerId = 0;

            // The activation code is decrypted with the serial number followed by the machine
            // identifier as key; the order of the two matters.
            var intString = CryptoEncryption.Crypt(ActivationCode, SerialNumber + MachineIdentifier, false);

            if (intString.HasContent() == false) return;

            if (!Int32.TryParse(intString, out customerId)) return;


            _customerId = customerId;
        }

        internal static string ActivationCode {
            get {
                // An empty registry value never gets cached, so it is read again on every access.
                if (_activationCode == String.Empty)
                    LoadActivationCode();
                return _activationCode;
            }
        }

        internal static string MachineIdentifier {
            get {
                if (_machineIdentifier == String.Empty)
                    LoadMachineIdentifier();
                return _machineIdentifier;
            }
        }

        internal static string SerialNumber {
            get {
                if (_serialNumber == String.Empty)
                    LoadSerialNumber();
                return _serialNumber;
            }
        }

        private static void LoadSerialNumber() {
            if (Ortho2SoftwareKey == null) return;

            var value = Ortho2SoftwareKey.GetValue("SerialNumber");

            if (value == null) return;

            _serialNumber = value.ToString();
        }

        private static void LoadMachineIdentifier() {
            if (Ortho2SoftwareKey == null) return;

            object value = Ortho2SoftwareKey.GetValue("MachineIdentifier");

            if (value == null) return;

            _machineIdentifier = value.ToString();
        }

        private static void LoadActivationCode() {
            if (Ortho2SoftwareKey == null) return;

            var value = Ortho2SoftwareKey.GetValue("ActivationCode");

            if (value == null) return;

            _activationCode = value.ToString();
        }

        /// <summary>
        /// Reading CustomerId triggers the lazy registry load.
        /// </summary>
        internal static bool CheckCustomerIdAndActivationCode() {
            return (CustomerId != -1);
        }

        /// <summary>
        /// Errors on close are ignored; the field is always nulled so the next channel request
        /// builds a fresh factory.
        /// </summary>
        internal static void CleanupLoginFactory() {
            if (_loginFactory == null) return;

            try {
                using (_loginFactory) {
                    _loginFactory.Close();
                }
            }
            catch (Exception) { }
            _loginFactory = null;
        }

        internal static ILogin CreateLoginChannel() {
            // The factory is rebuilt when it has faulted or when the login address has changed
            // since it was created.
            if (_loginFactory == null || _loginFactory.State == CommunicationState.Faulted ||
                _loginFactory.Endpoint.Address != OurEndpointAddress.CreateLoginLayerEndpointAddress("Dorvolor.Server.LoginLayer", "Login")) {
                CleanupLoginFactory();
                CreateLoginFactory();
            }
            
            return _loginFactory.CreateChannel();
        }

        /// <summary>
        /// Reliable sessions are turned off explicitly on top of whatever OurNetTcpBinding sets.
        /// </summary>
        private static void CreateLoginFactory() {
            var clientBinding=new OurNetTcpBinding(true, false);
            clientBinding.ReliableSession.Enabled=false;
            
            _loginFactory = new ChannelFactory<ILogin>(clientBinding, OurEndpointAddress.CreateLoginLayerEndpointAddress("Dorvolor.Server.LoginLayer", "Login"));
            _loginFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode
                = X509CertificateValidationMode.ChainTrust;
        }

        /// <summary>
        /// Encrypts the text with the operator encryption key and returns it as base64; null counts
        /// as an empty string.
        /// </summary>
        internal static string Encrypt(string text) {
            if (text == null)
                text = string.Empty;

            byte[] c_Data = System.Text.Encoding.UTF8.GetBytes(text);
            byte[] c_Encrypted = Encryption.Encrypt(Globals.OperatorEncryptionKey, c_Data);
            return Convert.ToBase64String(c_Encrypted);
        }

        #endregion
    }
}
