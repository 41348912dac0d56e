/*
 * Handles the client side of logging in: it builds and caches a WCF channel factory for the login
 * service, sends credentials, and on a successful reply fills Globals and resolves the
 * presentation-layer address. It also derives a customer id by decrypting one registry value with
 * two others, caching each lazily in static fields until ResetCustomerInformation clears them.
 * Every service call goes through CreateLoginChannel, which rebuilds the shared factory when the
 * login endpoint address changes, so TestConnection can point it at another server and then
 * restore it.
 */
namespace Dorvolor.Client.Login {
    using System;
    using System.ServiceModel;
    using System.Text;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.DataClasses;
    using Dorvolor.DataTypes.ExtensionMethods;
    using Dorvolor.Server.Common;
    using Dorvolor.Server.LoginLayer;
    using Microsoft.Win32;
    using Dorvolor.Server.Common.Encryption;

    /// <summary>
    /// Contains helpers related to the logging process.
    /// </summary>
    internal static class LoginHelper {
        internal const string DataCenterDnsName = "datacenter.vendor.example";
        internal const string DataCenterIpAddress = "203.0.113.10";
        /// <summary>
        /// Shared by every login call and null until first built; CreateLoginChannel replaces it
        /// when it faults or its address stops matching, and CleanupLoginFactory closes and nulls
        /// it.
        /// </summary>
        private static ChannelFactory<ILogin> _loginFactory = null;
        /// <summary>
        /// An empty string marks each cached registry value as not loaded, so a value stored empty
        /// in the registry is read again on every access.
        /// </summary>
        private static string _activationCode = string.Empty;
        private static string _machineIdentifier = string.Empty;
        /// <summary>
        /// -1 marks the customer id as not yet derived; CheckCustomerIdAndActivationCode relies on
        /// this sentinel.
        /// </summary>
        private static int _customerId = -1;
        private static string _serialNumber = string.Empty;

        /// <summary>
        /// Returns <value>True</value> if this client application is configured to directly connect to the
        /// Selvinor Datacenter (using the designated Dns name.)
        /// This property is generally used to determine whether or not the user interface should be hidden.
        /// </summary>
        public static Boolean IsConnectingToDatacenterUsingDns {
            get {
                // Lower-cases the base address before the substring test, so letter case never
                // matters; with no address set it returns false.
                return
                    OurEndpointAddress.LoginLayerBaseAddress != null &&
                            OurEndpointAddress.LoginLayerBaseAddress.ToLower().Contains(DataCenterDnsName);
            }
        }

        /// <summary>
        /// Clears the cached customer information.
        /// </summary>
        internal static void ResetCustomerInformation() {
            _serialNumber =
            _machineIdentifier =
            _activationCode = string.Empty;
            _customerId = -1;
        }

        /// <summary>
        /// Gets the customer id.
        /// </summary>
        internal static int CustomerId {
            get {
                // Any negative id triggers a load, so after a failed load every read retries the
                // registry and decryption.
                if (_customerId < 0) {
                    LoadCustomerId();
                }
                return _customerId;
            }
        }

        /// <summary>
        /// Requests that the web portal password is recovered and sent to the email address.
        /// </summary>
        internal static void RecoverWebPortalPassword(String email, String customerIdentifier) {
            // Exceptions go to ExceptionManager and are not rethrown, so callers get no sign of
            // failure; the channel is disposed either way.
            using (var loginClient = CreateLoginChannel()) {
                try {
                    loginClient.WebPortalRecoverPassword(email, customerIdentifier);
                } catch (Exception ex) {
                    ExceptionManager.HandleClientException(ex, true, true);
                }
            }
        }

        /// <summary>
        /// Sends login to the server and sets the appropiate values.
        /// </summary>
        internal static LoginResult SendLogin(LoginCredentials loginCredentials, DbInfo databaseInfo, LoginLayerInfo loginLayerInfo) {
            LoginResult loginResult = null;

            try {
                using (var loginClient = CreateLoginChannel()) {
                    try {
                        loginCredentials.IsReliable = databaseInfo.UseReliable;
                        loginResult = loginClient.SendLogin(loginCredentials);
                    } catch (Exception ex) {
                        // A failed service call is reported and becomes a null result, distinct
                        // from a reply that carries an error message.
                        ExceptionManager.HandleClientException(ex, true, true);
                        return null;
                    }
                }
                // Success needs a reply, a token and an empty error message; otherwise the reply
                // is returned unchanged and no global state is touched, so callers must inspect
                // ErrorMessage.
                if (loginResult != null
                       && loginResult.Token != null
                       && !loginResult.ErrorMessage.HasContent()) {
                    loginResult.Token.CompressionType = 1;
                    // Runs before any Globals assignment, so if it throws the exception leaves
                    // SendLogin and the previous globals stay intact; the token is passed directly
                    // because Globals.Token is not set yet.
                    SetPresentationBaseAddress(loginLayerInfo, databaseInfo, loginResult.Token);
                    Globals.Token = loginResult.Token;
                    Globals.LocationOfficeId = loginCredentials.LocationOfficeId;
                    Globals.SecurityModel = EdgeSecurityModel.CreateSecurityModel(loginResult.OperatorSecurity);
                    Globals.VisibleOffices = loginResult.VisibleOffices;
                    Globals.DatabaseInfo = databaseInfo;
                    Globals.LoginServerInfo = loginLayerInfo;
                    Globals.EncryptionKey = Encryption.MD5Hash(Globals.CustomerId);
                    Globals.CustomerIdentifier = loginResult.CustomerIdentifier;
                    // Falls back to CustomerIdentifier when the server sends Guid.Empty as the
                    // real identifier.
                    Globals.CustomerIdentifierReal = loginResult.CustomerIdentifierReal.Equals(Guid.Empty) ?
                                                        loginResult.CustomerIdentifier : loginResult.CustomerIdentifierReal;
                    Globals.OperatorPassword = loginCredentials.Password;
                    GlobalLogger.WriteLog("User Logged In with Session Id = " + Globals.SessionId, System.Diagnostics.EventLogEntryType.Information, DorvolorEventSource.General);
                    // A fresh id per successful login; Globals.Token refers to the same token
                    // object, so it carries the id too.
                    loginResult.Token.ClientInstanceId =
                    Globals.ClientInstanceId = Guid.NewGuid();
                }
                return loginResult;
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Verifies that the login server is reachable.
        /// </summary>
        internal static Boolean TestConnection(String loginServer, int port) {
            // Saved so the finally block can restore it whatever the outcome.
            String previousLoginServer = OurEndpointAddress.LoginLayerBaseAddress;
            CleanupLoginFactory();

            try {
                OurEndpointAddress.LoginLayerBaseAddress = String.Format("net.tcp://{0}:{1}/", loginServer, port);

                using (var loginClient = CreateLoginChannel()) {
                    // Any successful round trip counts as reachable and the reply is ignored; any
                    // exception, including one from disposing the channel, yields false.
                    loginClient.GetPresentationLayerAddresses(new LoginParameters() { RequestReliable = false, SessionId = 0 });
                    return true;
                }
            } catch (Exception) {
                return false;
            } finally {
                OurEndpointAddress.LoginLayerBaseAddress = previousLoginServer;
                // Cleaning up again stops the factory built for the test address from being reused
                // for the restored one.
                CleanupLoginFactory();
            }
        }

        /// <summary>
        /// Sets the presentation base address.
        /// </summary>
        private static void SetPresentationBaseAddress(LoginLayerInfo loginInfo, DbInfo databaseInfo, ClientToken token) {
            var bnd = new OurNetTcpBinding(true, false);
            bnd.ReliableSession.Enabled = false;

            var loginClient = CreateLoginChannel();

            try {
                using (loginClient) {
                    Globals.UseReliableSessions = databaseInfo.UseReliable;
                    var addressPIDs = loginClient.GetPresentationLayerAddresses_Ex(new LoginParameters() {
                        RequestReliable = Globals.UseReliableSessions,
                        SessionId = token.SessionId
                    });
                    // Picks an address from the returned list and sets up the service binding; a
                    // still-blank presentation address afterwards becomes an exception for
                    // SendLogin's caller.
                    Globals.SelectEndpointAddressAndSetupServiceBinding(addressPIDs);
                    if (String.IsNullOrWhiteSpace(OurEndpointAddress.PresentationLayerBaseAddress))
                        throw new Exception(
                            "The PresentationLayer Address returned from LoginLayer is Empty.  Please contact Selvinor Support.");
                }
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Gets the Selvinor software key.
        /// </summary>
        private static RegistryKey Ortho2SoftwareKey {
            get {
                // Opens the 32-bit registry view, so on 64-bit Windows the WOW6432Node branch is
                // read; the result is null when the subkey is absent, and each access opens a new
                // key.
                RegistryKey software = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                                                               RegistryView.Registry32);
                return software.OpenSubKey("Software\\Selvinor");
            }
        }

        /// <summary>
        /// Loads the customer id.
        /// </summary>
        internal static void LoadCustomerId() {
            // Any missing input leaves _customerId unchanged, so CustomerId still sees -1 after a
            // reset.
            if (Ortho2SoftwareKey == null)
                return;

            if (!ActivationCode.HasContent())
                return;

            if (!MachineIdentifier.HasContent())
                return;

            if (!SerialNumber.HasContent())
                return;

            int customerId = 0;
            // The activation code is Base64 cipher text decrypted with serial number plus machine
            // identifier as the password; a decrypted "1234" sets the id to 1234, while null or
            // non-numeric text leaves it unchanged, and invalid Base64 makes Crypt throw to the
            // caller.
            string cryptoOuput = CryptoEncryption.Crypt(ActivationCode, SerialNumber + MachineIdentifier, false);

            if (!cryptoOuput.HasContent() || !int.TryParse(cryptoOuput, out customerId))
                return;

            _customerId = customerId;
        }

        /// <summary>
        /// Gets the activation code.
        /// </summary>
        internal static string ActivationCode {
            get {
                if (_activationCode == string.Empty)
                    LoadActivationCode();

                return _activationCode;
            }
        }

        /// <summary>
        /// Gets the machine identifier.
        /// </summary>
        internal static string MachineIdentifier {
            get {
                if (_machineIdentifier == string.Empty)
                    LoadMachineIdentifier();

                return _machineIdentifier;
            }
        }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        internal static string SerialNumber {
            get {
                if (_serialNumber == string.Empty)
                    LoadSerialNumber();

                return _serialNumber;
            }
        }

        /// <summary>
        /// Loads the serial number.
        /// </summary>
        private static void LoadSerialNumber() {
            if (Ortho2SoftwareKey == null)
                return;

            // GetValue gives null for an absent value name, leaving the cache empty so the next
            // read tries again; any registry type is turned into text.
            var objSerialNumber = Ortho2SoftwareKey.GetValue("SerialNumber");
            if (objSerialNumber == null)
                return;

            _serialNumber = objSerialNumber.ToString();
        }

        /// <summary>
        /// Loads the machine identifier.
        /// </summary>
        private static void LoadMachineIdentifier() {
            if (Ortho2SoftwareKey == null)
                return;

            var objMachineIdentifier = Ortho2SoftwareKey.GetValue("MachineIdentifier");
            if (objMachineIdentifier == null)
                return;

            _machineIdentifier = objMachineIdentifier.ToString();
        }

        /// <summary>
        /// Loads the activation code.
        /// </summary>
        private static void LoadActivationCode() {
            if (Ortho2SoftwareKey == null)
                return;

            var objActivationCode = Ortho2SoftwareKey.GetValue("ActivationCode");
            if (objActivationCode == null)
                return;

            _activationCode = objActivationCode.ToString();
        }

        /// <summary>
        /// Checks the customer id and activation code.
        /// </summary>
        internal static bool CheckCustomerIdAndActivationCode() {
            // Reading CustomerId here triggers the registry load and decryption when needed.
            bool customerIdDetermined = (CustomerId != -1);
            return customerIdDetermined;
        }

        /// <summary>
        /// Cleanup the login factory.
        /// </summary>
        internal static void CleanupLoginFactory() {
            if (_loginFactory == null)
                return;

            try {
                // Close throws on a faulted factory, and disposing may too; both are swallowed so
                // cleanup always ends with the field cleared.
                using (_loginFactory) {
                    _loginFactory.Close();
                }
            } catch (Exception) { }

            _loginFactory = null;
        }

        /// <summary>
        /// Creates the login channel.
        /// </summary>
        internal static ILogin CreateLoginChannel() {
            // EndpointAddress equality compares by value, so a factory whose address differs from
            // the one OurEndpointAddress builds now is replaced.
            if (_loginFactory == null ||
                (_loginFactory.State == CommunicationState.Faulted) ||
                (_loginFactory.Endpoint.Address != OurEndpointAddress.CreateLoginLayerEndpointAddress(
                    "Dorvolor.Server.LoginLayer", "Login"))) {
                CleanupLoginFactory();
                CreateLoginFactory();
            }

            // Each call returns a new channel from the shared factory; callers dispose it through
            // using.
            return _loginFactory.CreateChannel();
        }

        /// <summary>
        /// Creates the login factory.
        /// </summary>
        private static void CreateLoginFactory() {
            _loginFactory = new ChannelFactory<ILogin>(
                new OurNetTcpBinding(true, false) { ReliableSession = { Enabled = false } },
                OurEndpointAddress.CreateLoginLayerEndpointAddress(
                    "Dorvolor.Server.LoginLayer", "Login")
                    );
            // The server certificate is accepted only if it chains to a trusted root on this
            // machine.
            _loginFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode
                = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;

        }

        /// <summary>
        /// Null becomes an empty string; the text is UTF-8 encoded, encrypted with
        /// Globals.OperatorEncryptionKey and returned as Base64, the same format
        /// WindowChangePassword produces.
        /// </summary>
        internal static string Encrypt(string text) {
            if (text == null)
                text = string.Empty;

            byte[] c_Data = System.Text.Encoding.UTF8.GetBytes(text);
            byte[] c_Encrypted = Encryption.Encrypt(Globals.OperatorEncryptionKey, c_Data);
            return Convert.ToBase64String(c_Encrypted);
        }

    }
}
