/*
 * Sends client diagnostics and environment data to a remote edge-information service over WCF, and
 * reads or clears product-key update requests from it. Every service call builds its own channel
 * factory through CreateEdgeInformationFactory, opens one channel, makes a single call and
 * disposes both. Some uploads are queued on the thread pool and swallow their errors. Others run
 * on the caller's thread and pass exceptions to ExceptionManager. Machine details come from
 * registry, WMI, DNS and environment lookups, gathered by the private helpers below. An error log
 * that cannot be sent is written to a numbered file in the application data folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.EdgeInformationModel;
using Dorvolor.DataTypes.Enumerations;


using Dorvolor.Client.Helpers;


using Dorvolor.Server;
using Dorvolor.Server.ClientLayer;
using Dorvolor.Server.Common;
using Microsoft.Win32;

using OperatingSystem = Dorvolor.DataTypes.Enumerations.OperatingSystem;

namespace Dorvolor.Client.Managers
{
    public static class EdgeInformationUploadManager
    {
        #region Fields

        /// <summary>
        /// Serializes WriteFailedErrorLog so that two threads writing failed logs at once cannot
        /// choose the same free file name.
        /// </summary>
        private static readonly object _locker = new object();

        #endregion

        #region Public Methods

        public static void UploadErrorLog(ErrorLogFile errorLog)
        {
            // Fire-and-forget: the blocking upload runs on a thread-pool thread, and its
            // true/false result is discarded.
            ThreadPool.QueueUserWorkItem(obj => UploadErrorLogBlocking(obj as ErrorLogFile), errorLog);
        }

        /// <summary>
        /// Returns true only when SendErrorLog completes without throwing, and false for a null
        /// log. If the send throws, the log bytes are saved to disk through WriteFailedErrorLog.
        /// Exceptions from creating the factory or channel, or from disposing them, reach the outer
        /// handler instead.
        /// </summary>
        public static bool UploadErrorLogBlocking(ErrorLogFile errorLog)
        {
            if (errorLog == null)
            {
                return false;
            }

            var ourErrorLog = errorLog;

            try
            {
                using (var factory = CreateEdgeInformationFactory())
                {
                    var edgeInformationUploadService = factory.CreateChannel();

                    // The channel is cast to IDisposable so the using block closes it; the
                    // factory's own using then disposes the factory.
                    using (edgeInformationUploadService as IDisposable)
                    {
                        try
                        {
                            edgeInformationUploadService.SendErrorLog(ourErrorLog);
                            return true;
                        }
                        catch (Exception ex)
                        {
                            WriteFailedErrorLog(ourErrorLog, ex);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.HandleClientException(ex, false);
                return false;
            }
        }

        /// <summary>
        /// Callers own the returned factory and must dispose it. A null or blank address falls back
        /// to the configured base address. Reliable sessions are turned off, and every contract
        /// operation gets the reference-preserving serializer behaviour.
        /// </summary>
        public static ChannelFactory<IEdgeInformationUpload> CreateEdgeInformationFactory(string endpointAddress = null)
        {
            var binding = new OurNetTcpBinding();
            binding.ReliableSession.Enabled = false;

            if (string.IsNullOrWhiteSpace(endpointAddress))
            {
                endpointAddress = OurEndpointAddress.EdgeInformationBaseAddress;
            }

            var factory = new ChannelFactory<IEdgeInformationUpload>(
               binding,
               OurEndpointAddress.CreateEdgeInformationEndpointAddress(endpointAddress, "Dorvolor.Server.ClientLayer", "EdgeInformationUpload"));

            // Each operation is configured separately, because serializer behaviours are attached
            // per operation and not per endpoint.
            foreach (var o in factory.Endpoint.Contract.Operations)
            {
                o.Behaviors.Add(new ReferencePreservingDataContractSerializerOperationBehavior(o));

                // When a DataContractSerializerOperationBehavior is present, its object-graph item
                // limit is raised to int.MaxValue, so large payloads are not refused by the item
                // count.
                var behavior = o.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>();
                if (behavior != null)
                {
                    behavior.MaxItemsInObjectGraph = int.MaxValue;
                }
            }

            return factory;
        }


        /// <summary>
        /// Saves the raw ErrorLog bytes under the first unused "Failed_{n}_{log file name}" in the
        /// application data path. Any I/O or permission failure is swallowed, so this never throws
        /// to the caller.
        /// </summary>
        public static void WriteFailedErrorLog(ErrorLogFile errorLogToUpload, Exception ex)
        {
            try
            {
                lock (_locker)
                {
                    var index = 1;
                    var fileName = GlobalLogger.ErrorLogFileName;
                    var applicationDataPath = DataTypes.Globals.ApplicationDataPath;
                    string errrorLogFilePath;

                    // Probes names starting at n = 1. If Failed_1_ and Failed_2_ already exist,
                    // the loop stops at Failed_3_, with index left at 4.
                    do
                    {
                        errrorLogFilePath = Path.Combine(applicationDataPath, string.Format("Failed_{0}_{1}", index, fileName));
                        index++;
                    } while (File.Exists(errrorLogFilePath));

                    File.WriteAllBytes(errrorLogFilePath, errorLogToUpload.ErrorLog);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void UploadImageCachePath()
        {
            // Runs on the thread pool. It does nothing when the imaging data access is not
            // available, and ignores every failure of the upload.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                if (Globals.Data == null || Globals.Data.ImagingDataAccess == null)
                {
                    return;
                }

                var cachePath = Globals.Data.ImagingDataAccess.ImageCachePath;
                // The write test runs before the service call, so the reported validity reflects
                // whether this user can write to the cache folder right now.
                var isValid = CheckImageCachePermissions(cachePath);

                try
                {
                    using (var factory = CreateEdgeInformationFactory())
                    {
                        var edgeInformationUploadService = factory.CreateChannel();

                        using (edgeInformationUploadService as IDisposable)
                        {
                            edgeInformationUploadService.UploadImageCacheData_Ex(Globals.Token.CustomerId, Globals.DatabaseInfo.Name, Environment.MachineName, cachePath, isValid, Environment.UserName);
                        }
                    }
                }
                catch { }
            }, null);
        }

        /// <summary>
        /// Tests real write access by creating a randomly named file in the folder and deleting it
        /// again. A blank path, or any exception from the write or the delete, gives false.
        /// </summary>
        private static bool CheckImageCachePermissions(string imageCachePath)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(imageCachePath))
                {
                    return false;
                }

                var perFile = Path.Combine(imageCachePath, Path.GetRandomFileName());
                File.WriteAllText(perFile, "This is a permission test for the Edge Image cache.");
                File.Delete(perFile);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void UploadUpdateLocation()
        {
            // Fire-and-forget like UploadImageCachePath. It reports this machine's update location
            // and auto-update-server flag, and drops any failure.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                if (Globals.Data == null)
                {
                    return;
                }

                try
                {
                    using (var factory = CreateEdgeInformationFactory())
                    {
                        var edgeInformationUploadService = factory.CreateChannel();

                        using (edgeInformationUploadService as IDisposable)
                        {
                            edgeInformationUploadService.UploadUpdateLocation(
                                Globals.Token.CustomerId,
                                Globals.DatabaseInfo.Name,
                                Environment.MachineName,
                                Globals.OperatorName,
                                Globals.Data.UpdateLocation,
                                Globals.Data.IsAutoUpdateServer);
                        }
                    }
                }
                catch { }
            }, null);
        }

        /// <summary>
        /// Synchronous call. It returns the server's pending request for the customer, or null
        /// after the exception has been passed to ExceptionManager.
        /// </summary>
        public static ProductKeyUpdateRequest GetProductKeyUpdateRequest(int customerId)
        {
            try
            {
                using (var factory = CreateEdgeInformationFactory())
                {
                    var edgeInformationUploadService = factory.CreateChannel();

                    using (edgeInformationUploadService as IDisposable)
                    {
                        return edgeInformationUploadService.GetProductKeyUpdateRequest(customerId);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.HandleClientException(ex, false);
                return null;
            }
        }

        /// <summary>
        /// Tells the server the request with this id is completed, recording this machine and the
        /// operator. Failures are reported to ExceptionManager and not rethrown.
        /// </summary>
        public static void ClearProductKeyUpdateRequest(int updateRequestId)
        {
            try
            {
                using (var factory = CreateEdgeInformationFactory())
                {
                    var edgeInformationUploadService = factory.CreateChannel();

                    using (edgeInformationUploadService as IDisposable)
                    {
                        edgeInformationUploadService.MarkProductKeyUpdateRequestAsCompleted(updateRequestId, Environment.MachineName, Globals.OperatorName);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.HandleClientException(ex, false);
            }
        }

        /// <summary>
        /// Synchronous upload of one integration log. Exceptions go to ExceptionManager with an
        /// extra flag set, unlike the other uploads.
        /// </summary>
        public static void UploadIntegrationLog(DataTypes.DataClasses.IntegrationLog integrationLog)
        {
            try
            {
                using (var factory = CreateEdgeInformationFactory())
                {
                    var edgeInformationUploadService = factory.CreateChannel();

                    using (edgeInformationUploadService as IDisposable)
                    {
                        edgeInformationUploadService.UploadIntegrationLog(integrationLog);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.HandleClientException(ex, false, true);
            }
        }


        /// <summary>
        /// Collects machine, Word, OS and network details into one SystemConfiguration and sends it
        /// in a single call. Any failure while gathering or sending is reported to ExceptionManager
        /// and stops the upload.
        /// </summary>
        public static void UploadMachineConfigration()
        {
            try
            {
                var machineInfo = new Machine()
                {
                    CustomerNumber = LoadCustomerNumber(),
                    Identifier = LoadMachineIdentifier(),
                    MachineName = Environment.MachineName
                };

                

              var wordInfo = new WordInfo()
                {
                    VersionNumber = GetWordVersionNumber(),
                    WordVersion = GetWordVersion()
                };

                var operatingSystemInfo = new OperatingSystemInfo()
                {
                    OperatingSystemString = GetOperatingSystemDescription(),
                    OperatingSystem = GetOperatingSystem()
                };

                // GetOperatingSystem can promote a 6.2 build to 8.1 from its caption, while
                // Environment reports 6.2. The kernel is therefore forced to 6.3 for 8.1 so it
                // matches the detected OS.
                if (operatingSystemInfo.OperatingSystem == OperatingSystem.Win8_1 || operatingSystemInfo.OperatingSystem == OperatingSystem.Win8_1_64)
                {
                    operatingSystemInfo.KernelVersion = 6.3;
                }
                else
                {
                    // ToString(2) keeps only major.minor. A 6.1 build gives "6.1", parsed
                    // invariantly to 6.1, so a comma-decimal culture cannot alter it.
                    operatingSystemInfo.KernelVersion = double.Parse(Environment.OSVersion.Version.ToString(2), CultureInfo.InvariantCulture);
                }

                var config = new SystemConfiguration()
                {
                    IpAddresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList.Where(o => o.AddressFamily == AddressFamily.InterNetwork).Select(@add => @add.ToString()).ToArray(),
                    MachineInfo = machineInfo,
                    WordInfo = wordInfo,
                    OperatingSystem = operatingSystemInfo,
                    MachineConfiguration = MachineInformationHelper.GetMachineConfiguration()
                };

                var factory = CreateEdgeInformationFactory();
                IEdgeInformationUpload edgeInformationUploadService;

                using (factory)
                {
                    edgeInformationUploadService = factory.CreateChannel();

                    using (edgeInformationUploadService as IDisposable)
                    {
                        edgeInformationUploadService.UploadMachineConfiguration(config);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.HandleClientException(ex, false);
            }
        }

        #endregion

        #region Misc Methods

        /// <summary>
        /// Maps the reported major/minor version and bitness to the enumeration. Anything outside
        /// 5.x and 6.0–6.3, such as major 10, stays Unknown. For example, 6.1 on a 64-bit OS gives
        /// Win7_64.
        /// </summary>
        private static OperatingSystem GetOperatingSystem()
        {
            var version = Environment.OSVersion.Version;

            var operatingSystem = OperatingSystem.Unknown;

            switch (version.Major)
            {
                case 5:
                    operatingSystem = Environment.Is64BitOperatingSystem ? OperatingSystem.WinXp_64 : OperatingSystem.WinXp;
                    break;

                case 6:
                    switch (version.Minor)
                    {
                        case 0:
                            operatingSystem = Environment.Is64BitOperatingSystem ? OperatingSystem.WinVista_64 : OperatingSystem.WinVista;
                            break;

                        case 1:
                            operatingSystem = Environment.Is64BitOperatingSystem ? OperatingSystem.Win7_64 : OperatingSystem.Win7;
                            break;

                        case 2:
                            operatingSystem = Environment.Is64BitOperatingSystem ? OperatingSystem.Win8_64 : OperatingSystem.Win8;
                            break;

                        case 3:
                            operatingSystem = Environment.Is64BitOperatingSystem ? OperatingSystem.Win8_1_64 : OperatingSystem.Win8_1;
                            break;

                        default:
                            break;
                    }

                    break;
            }

            // This fixes a bug in the older builds of Windows 8.1. It reports the operating system version incorrectly as Windows 8.
            if (operatingSystem == OperatingSystem.Win8 || operatingSystem == OperatingSystem.Win8_64)
            {
                // Compares the lower-cased caption text, so the match does not depend on letter
                // case.
                if (GetOperatingSystemDescription().ToLower().Contains("windows 8.1"))
                {
                    operatingSystem = Environment.Is64BitOperatingSystem ? OperatingSystem.Win8_1_64 : OperatingSystem.Win8_1;
                }
            }

            return operatingSystem;
        }

        /// <summary>
        /// Produces "version - caption" when WMI returns a caption, and the bare four-part version
        /// string otherwise.
        /// </summary>
        private static string GetOperatingSystemDescription()
        {
            var version = Environment.OSVersion.Version.ToString();
            var osName = GetOsName();

            return !string.IsNullOrWhiteSpace(osName) ? string.Format("{0} - {1}", version, osName) : version;
        }

        /// <summary>
        /// Reads the Caption of the first Win32_OperatingSystem instance through WMI. Any failure,
        /// including no instance being returned, yields an empty string.
        /// </summary>
        internal static string GetOsName()
        {
            try
            {
                var name = (from x in new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem").Get().OfType<ManagementObject>()
                            select x.GetPropertyValue("Caption")).First();

                return name.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Looks in the 64-bit registry view first and falls back to the 32-bit view. A version
        /// found in the 64-bit view marks Word as 64-bit. For example, "15.0" found there gives
        /// Word2013x64. Majors not listed, such as 16, give Unknown. A missing or unparsable
        /// version gives NotInstalled.
        /// </summary>
        private static WordVersion GetWordVersion()
        {
            bool isWord64Bit = false;
            string version = GetWordVersionString(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64));

            if (string.IsNullOrWhiteSpace(version))
            {
                version = GetWordVersionString(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32));
            }
            else
            {
                // The buggy 64bit word 2013 is the only difference that we know of.
                isWord64Bit = true;
            }

            Version wordVersion;
            if (string.IsNullOrWhiteSpace(version) || !Version.TryParse(version, out wordVersion))
            {
                return WordVersion.NotInstalled; // Unknown in our little world.
            }

            switch (wordVersion.Major)
            {
                case 7:
                    return WordVersion.Word97;

                case 8:
                    return WordVersion.Word98;

                case 9:
                    return WordVersion.Word2000;

                case 10:
                    return WordVersion.WordXp;

                case 11:
                    return WordVersion.Word2003;

                case 12:
                    return WordVersion.Word2007;

                case 14:
                    if (!isWord64Bit)
                    {
                        return WordVersion.Word2010;
                    }

                    return WordVersion.Word2010x64;

                case 15:
                    if (!isWord64Bit)
                    {
                        return WordVersion.Word2013;
                    }

                    return WordVersion.Word2013x64;

                default:
                    return WordVersion.Unknown;
            }
        }

        /// <summary>
        /// Uses the same 64-then-32-bit lookup as GetWordVersion, but returns the number itself.
        /// "14.0" gives 14.0, and an empty result gives 0, because a failed TryParse leaves the
        /// value at 0.
        /// </summary>
        private static double GetWordVersionNumber()
        {
            var version = GetWordVersionString(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64));

            if (string.IsNullOrWhiteSpace(version))
            {
                version = GetWordVersionString(RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32));
            }

            double.TryParse(version ?? string.Empty, NumberStyles.Float, CultureInfo.InvariantCulture, out double value);
            return value;
        }

        /// <summary>
        /// Returns the highest numeric Office subkey whose Word InstallRoot Path folder really
        /// contains winword.exe, or an empty string. Keys with no path or no executable are
        /// skipped, so a leftover registry entry is not reported.
        /// </summary>
        public static string GetWordVersionString(RegistryKey registryKey)
        {
            using (var officeKey = registryKey.OpenSubKey(@"Software\Microsoft\Office"))
            {
                if (officeKey == null)
                {
                    return string.Empty;
                }

                // Only names made of digits and dots are kept, which excludes non-version subkeys.
                // They are sorted by numeric value, so "16.0" is checked before "15.0" and "9.0".
                var subKeys = officeKey.GetSubKeyNames()
                    .Where(name => name.All(ch => ch == '.' || char.IsNumber(ch)))
                    .OrderByDescending(name => double.Parse(name, CultureInfo.InvariantCulture));

                foreach (var key in subKeys)
                {
                    using (var wordKey = officeKey.OpenSubKey(string.Format(@"{0}\Word\InstallRoot", key)))
                    {
                        if (wordKey == null)
                        {
                            continue;
                        }

                        var wordPath = wordKey.GetValue("Path", string.Empty).ToString();

                        if (string.IsNullOrWhiteSpace(wordPath))
                        {
                            continue;
                        }

                        var wordExe = Path.Combine(wordPath, "winword.exe");

                        if (File.Exists(wordExe))
                        {
                            return key;
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Derives the customer number from the stored serial number, machine identifier and
        /// activation code. When any of these is missing, or the result is not an integer, it falls
        /// back to Globals.CustomerId.
        /// </summary>
        internal static int LoadCustomerNumber()
        {
            var machineIdentifier = LoadMachineIdentifier();

            if (machineIdentifier == Guid.Empty)
            {
                return Globals.CustomerId; 
            }

            var serialNumber = LoadSerialNumber();

            if (string.IsNullOrWhiteSpace(serialNumber))
            {
                return Globals.CustomerId;
            }

            var activationCode = LoadActivationCode();

            if (string.IsNullOrWhiteSpace(activationCode))
            {
                return Globals.CustomerId;
            }

            // The key is the serial number followed by the GUID's default hyphenated text. Both
            // values come from the same registry key as the activation code.
            var key = serialNumber + machineIdentifier;
            var customerNumberStr = CryptoEncryption.Crypt(activationCode, key, false) ?? string.Empty;

            if(!int.TryParse(customerNumberStr, out int customerNumber))
            {
                return Globals.CustomerId;
            }

            return customerNumber;
        }

        /// <summary>
        /// Reads the identifier from the 32-bit registry view. A missing key, a missing value, or
        /// text that is not a GUID all give Guid.Empty, because a failed TryParse sets the GUID to
        /// empty.
        /// </summary>
        private static Guid LoadMachineIdentifier()
        {
            var emptyGuid = Guid.Empty;

            using (var view32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                using (var key = view32.OpenSubKey(@"Software\Selvinor"))
                {
                    if (key == null)
                    {
                        return emptyGuid;
                    }

                    var value = key.GetValue("MachineIdentifier");

                    if (value == null)
                    {
                        return emptyGuid;
                    }

                    Guid.TryParse(value.ToString(), out Guid guid);
                    return guid;
                }
            }
        }

        /// <summary>
        /// Reads from the same 32-bit registry key as LoadMachineIdentifier, returning an empty
        /// string when the key or the value is absent.
        /// </summary>
        private static string LoadSerialNumber()
        {
            var emptyString = string.Empty;

            using (var view32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                using (var key = view32.OpenSubKey(@"Software\Selvinor"))
                {
                    if (key == null)
                    {
                        return emptyString;
                    }

                    var value = key.GetValue("SerialNumber");
                    return value == null ? emptyString : value.ToString();
                }
            }
        }

        /// <summary>
        /// Same lookup pattern as LoadSerialNumber, for the activation code value.
        /// </summary>
        private static string LoadActivationCode()
        {
            var emptyString = string.Empty;

            using (var view32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                using (var key = view32.OpenSubKey(@"Software\Selvinor"))
                {
                    if (key == null)
                    {
                        return emptyString;
                    }

                    var value = key.GetValue("ActivationCode");
                    return value == null ? emptyString : value.ToString();
                }
            }
        }

        #endregion

        /// <summary>
        /// Uploads all feature usages.
        /// </summary>
        public static bool UploadFeatureUsages()
        {
            try
            {
                using (var factory = CreateEdgeInformationFactory())
                {
                    var edgeInformationUploadService = factory.CreateChannel();

                    using (edgeInformationUploadService as IDisposable)
                    {
                        // The stored usages are copied into a list before sending. The result is
                        // the service's own boolean, or false when anything throws.
                        var usages = SettingsWrapper.Default.FeatureUsages.ToList();
                        return edgeInformationUploadService.UploadFeatureUsage(usages);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionManager.HandleClientException(e, false);
                return false;
            }
        }
    }
}
