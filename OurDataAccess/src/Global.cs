/*
 * Holds process-wide settings in public static fields, turns licence-key sections into per-module
 * flags, and wraps each operation of the IIpcService contract in a one-shot WCF named-pipe call.
 * CheckForModulesViewPoint splits a key at its dashes and passes each section, with the customer
 * number, to ScrambleCDKey. ScrambleCDKey writes a flag set back through its ref argument, and the
 * caller then tests one bit chosen by the module constant. Every IPC wrapper builds its own
 * binding, endpoint and channel factory from OurEndpointAddress.BaseIpcAddress plus a relative
 * address, makes a single call, then disposes the channel and closes the factory, so no connection
 * state is kept between calls. GetPublishVersion reads a version from a deployment manifest one
 * folder up, with a fallback for debug layouts.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ImagingClasses;
using Dorvolor.Server;
using Dorvolor.Server.ClientLayer;
using Dorvolor.Server.Common;
using Dorvolor.Server.LoginLayer;

namespace OurDataAccess
{
    /// <summary>
    /// A static class, so every field is shared by the whole process. Nothing here locks them, so a
    /// value written by one caller is what every other caller reads next.
    /// </summary>
    public static class Global
    {
        #region public properties
        #region viewpoint properties

        /// <summary>
        /// None of the methods in this class read these session fields. They are shared storage
        /// that callers assign and read, starting out empty or zero until something sets them.
        /// </summary>
        public static String ConnectStr = String.Empty;
        public static String CustomerID = String.Empty;
        public static String EmployeeID = String.Empty;
        public static int HRCalendarSecurityLevel = 0;
        public static int HRCompensationSecurityLevel = 0;
        /// <summary>
        /// Parsed with the en-US culture, so the month and day order of the literal does not depend
        /// on the culture of the machine running the client.
        /// </summary>
        public static DateTime MinDate = Convert.ToDateTime("01/01/1800", CultureInfo.GetCultureInfo("en-US"));
        public static int OperatorID = 0;
        public static int SecurityLevel = 0;
        /// <summary>
        /// Starts at 30. Because the field is static and writable, a change made by any caller
        /// applies to every later reader.
        /// </summary>
        public static int SqlTimeout = 30;
        public static String StartDay = String.Empty;
        public static String strImagingPackage = String.Empty;
        public static String strImagingPath = String.Empty;
        public static Boolean tempInactive = false;
        public static String VPCDKEY = String.Empty;

        #endregion
        #region edge modules

        /// <summary>
        /// The values 1 to 17 serve only as the ComponentToCheckFor selector in
        /// CheckForModulesViewPoint, where each picks one key section and one bit. For example,
        /// MODULE_GRID (2) tests value 4 of the first section and MODULE_EDGEIMAGING (13) tests
        /// value 2 of the section after the second dash. A value outside this range matches no case
        /// and yields false.
        /// </summary>
        public const short MODULE_ORTHO = 1;
        public const short MODULE_GRID = 2;
        public const short MODULE_ONDECK = 3;
        public const short MODULE_HOUSECALLS = 4;
        public const short MODULE_TXCHART = 5;
        public const short MODULE_ECLAIM = 6;
        public const short MODULE_IMAGING = 7;
        public const short MODULE_DATAMOVE = 8;
        public const short MODULE_HRMANAGER = 9;
        public const short MODULE_ORTHOCAD = 10;
        public const short MODULE_REPORTDESIGNER = 11;
        public const short MODULE_MELSAFEN = 12;
        public const short MODULE_EDGEIMAGING = 13;
        public const short MODULE_EDGEANIMATIONS = 14;
        public const short MODULE_EDGEREMINDERS = 15;
        public const short MODULE_HASPATIENTLIMIT = 16;
        public const short MODULE_HASEXPIRATIONDATE = 17;        

        #endregion
        #endregion
        #region general
        /// <summary>
        /// Returns true only when the key section for the module decodes, against custNum, to a
        /// flag set with that module's bit. The key is split at its first two dashes. The first
        /// part carries ORTHO to ECLAIM, the second carries IMAGING to MELSAFEN, and everything
        /// after the second dash carries EDGEIMAGING to HASEXPIRATIONDATE. A key with no dash, or
        /// one that starts with a dash (spot == 0), unlocks nothing. A null CDKEY throws from
        /// IndexOf.
        /// </summary>
        public static bool CheckForModulesViewPoint(int ComponentToCheckFor, String custNum, String CDKEY)
        {
            // comps, cmps and dCmps must start at 0. ScrambleCDKey decodes a non-empty section
            // only when the ref value it receives is 0, and otherwise leaves it untouched.
            int comps = 0;
            int cmps = 0;
            int dCmps = 0;
            String cCDKEY = String.Empty;
            String dCDKEY = String.Empty;

            String componentsStr = String.Empty;

            int spot = CDKEY.IndexOf("-");
            if (spot > 0)
            {
                // cCDKEY is the text before the first dash, and dCDKEY starts as everything after
                // it before being narrowed below. For example, "AB-CD-EF" gives "AB", then "CD"
                // and "EF"; "AB-CD-EF-GH" leaves "EF-GH" as the third section.
                cCDKEY = CDKEY.Substring(0, spot);
                dCDKEY = CDKEY.Substring(spot + 1, CDKEY.Length - (spot + 1));

                // A second dash at position 0 of the remainder, as in "AB--CD", is handled like no
                // second dash: componentsStr stays empty and dCDKEY keeps the leading dash.
                spot = dCDKEY.IndexOf("-");
                if (spot > 0)
                {
                    componentsStr = dCDKEY.Substring(spot + 1, dCDKEY.Length - (spot + 1));
                    dCDKEY = dCDKEY.Substring(0, spot);
                }
                else
                    componentsStr = string.Empty;

                // The last argument picks the character table and divisor inside ScrambleCDKey: 0
                // and 1 use 65, and 200 uses 55. The returned strings are discarded, since only
                // the ref flags matter. An empty section goes down ScrambleCDKey's encoding
                // branch, which never writes the ref value, so that flag stays 0 and every module
                // in the section reads as off.
                ScrambleCDKey(cCDKEY, custNum, ref comps, 0);
                ScrambleCDKey(dCDKEY, custNum, ref cmps, 1);
                ScrambleCDKey(componentsStr, custNum, ref dCmps, 200);

                switch (ComponentToCheckFor)
                {
                    case Global.MODULE_ORTHO:
                        // Convert.ToBoolean(int) is true for any nonzero value, so each case tests
                        // exactly one bit. Bit value 1 is not tested for any module in any
                        // section.
                        if (System.Convert.ToBoolean((comps & 2)))
                            return true;
                        break;
                    case Global.MODULE_GRID:
                        if (System.Convert.ToBoolean((comps & 4)))
                            return true;
                        break;
                    case Global.MODULE_ONDECK:
                        if (System.Convert.ToBoolean((comps & 8)))
                            return true;
                        break;
                    case Global.MODULE_HOUSECALLS:
                        if (System.Convert.ToBoolean((comps & 16)))
                            return true;
                        break;
                    case Global.MODULE_TXCHART:
                        if (System.Convert.ToBoolean((comps & 32)))
                            return true;
                        break;
                    case Global.MODULE_ECLAIM:
                        if (System.Convert.ToBoolean((comps & 64)))
                            return true;
                        break;
                    case Global.MODULE_IMAGING:
                        if (System.Convert.ToBoolean((cmps & 2)))
                            return true;
                        break;
                    case Global.MODULE_DATAMOVE:
                        if (System.Convert.ToBoolean((cmps & 4)))
                            return true;
                        break;
                    case Global.MODULE_HRMANAGER:
                        if (System.Convert.ToBoolean((cmps & 8)))
                            return true;
                        break;
                    case Global.MODULE_ORTHOCAD:
                        if (System.Convert.ToBoolean((cmps & 16)))
                            return true;
                        break;
                    case Global.MODULE_REPORTDESIGNER:
                        if (System.Convert.ToBoolean((cmps & 32)))
                            return true;
                        break;
                    case Global.MODULE_MELSAFEN:
                        if (System.Convert.ToBoolean((cmps & 64)))
                            return true;
                        break;
                    case Global.MODULE_EDGEIMAGING:
                        if (System.Convert.ToBoolean((dCmps & 2)))
                            return true;
                        break;
                    case Global.MODULE_EDGEANIMATIONS:
                        if (System.Convert.ToBoolean((dCmps & 4)))
                            return true;
                        break;
                    case Global.MODULE_EDGEREMINDERS:
                        if (System.Convert.ToBoolean((dCmps & 8)))
                            return true;
                        break;
                    case Global.MODULE_HASPATIENTLIMIT:
                        if (System.Convert.ToBoolean((dCmps & 16)))
                            return true;
                        break;
                    case Global.MODULE_HASEXPIRATIONDATE:
                        if (System.Convert.ToBoolean((dCmps & 32)))
                            return true;
                        break;
                }

                // Reached when the module id has no case or its bit is clear.
                return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns whatever the IPC host's GetDatabaseInfo returns. The channel is created and torn
        /// down just for this one call.
        /// </summary>
        public static DbInfo GetDatabaseInfo(String relativeAddress)
        {
            try
            {
                // The binding and factory are rebuilt on every call. BaseIpcAddress plus
                // relativeAddress must form a valid absolute URI, or the EndpointAddress
                // constructor throws before any channel exists.
                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                // CreateChannel only builds a proxy. The pipe is opened implicitly by the first
                // operation call, so a host that is not running makes the next line throw.
                var service = channelFactory.CreateChannel();
                var dbInfo = service.GetDatabaseInfo();

                (service as IDisposable).Dispose();

                // Reached only when the call and Dispose succeed. An exception from either skips
                // the Close and goes straight to the rethrow below.
                channelFactory.Close();

                return dbInfo;
            }
            catch (Exception)
            {
                // Most likely the LoginLayer host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// Follows the same one-shot pattern as GetDatabaseInfo. The token returned is exactly what
        /// the host's GetCurrentToken returns.
        /// </summary>
        public static ClientToken GetIpcClientToken(String relativeAddress)
        {
            try
            {
                // This null is always replaced by the call result before being returned, and on
                // failure the method throws instead.
                ClientToken clientToken = null;

                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                clientToken = service.GetCurrentToken();
                (service as IDisposable).Dispose();

                channelFactory.Close();

                return clientToken;
            }
            catch (Exception)
            {
                // Most likely the IPC host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// Asks the host for the login layer address over a fresh channel and returns its string
        /// unchanged.
        /// </summary>
        public static string GetLoginLayerAddress(String relativeAddress)
        {
            try
            {
                string address = null;

                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                address = service.GetLoginLayerAddress();
                (service as IDisposable).Dispose();

                channelFactory.Close();

                return address;
            }
            catch (Exception)
            {
                // Most likely the IPC host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// Asks the host for the login layer certificate name over a fresh channel and returns it
        /// unchanged.
        /// </summary>
        public static string GetLoginLayerCertificateName(String relativeAddress)
        {
            try
            {
                string certificateName = null;

                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                certificateName = service.GetLoginLayerCertificateName();
                (service as IDisposable).Dispose();

                channelFactory.Close();

                return certificateName;
            }
            catch (Exception)
            {
                // Most likely the IPC host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// Returns the host's LoginLayerInfo from a single call. Failures reach the caller through
        /// the rethrow.
        /// </summary>
        public static LoginLayerInfo GetLoginServerInfo(String relativeAddress)
        {
            try
            {
                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                var loginInfo = service.GetLoginServerInfo();

                (service as IDisposable).Dispose();

                channelFactory.Close();

                return loginInfo;
            }
            catch (Exception)
            {
                // Most likely the LoginLayer host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// The password comes back as the raw bytes the host sends. No conversion happens in this
        /// method.
        /// </summary>
        public static byte[] GetOperatorPassword(String relativeAddress)
        {
            try
            {
                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                var vpPw = service.GetOperatorPassword();

                (service as IDisposable).Dispose();

                channelFactory.Close();

                return vpPw;
            }
            catch (Exception)
            {
                // Most likely the IPC host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }
        
        /// <summary>
        /// Forwards all five image selectors to the host unchanged, so the host decides which image
        /// matches. The result is returned as received.
        /// </summary>
        public static OurImage GetPatientImage(String relativeAddress, int patientId, string primaryCode, TimePoint timePoint, ImageType imageType, ImageFormat imageFormat)
        {
            try
            {
                OurImage image = null;

                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                image = service.GetPatientImage(patientId, primaryCode, timePoint, imageType, imageFormat);
                (service as IDisposable).Dispose();

                channelFactory.Close();

                return image;
            }
            catch (Exception)
            {
                // Most likely the IIpcHost is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// Returns the host's list of default time points from a single call on a fresh channel.
        /// </summary>
        public static List<DefaultTimePoint> GetDefaultTimePoints(String relativeAddress)
        {
            try
            {
                List<DefaultTimePoint> timePoints = null;

                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                timePoints = service.GetDefaultTimePoints();
                (service as IDisposable).Dispose();

                channelFactory.Close();

                return timePoints;
            }
            catch (Exception)
            {
                // Most likely the IIpcHost is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// Returns the host's list of image types from a single call on a fresh channel.
        /// </summary>
        public static List<ImageType> GetImageTypes(String relativeAddress)
        {
            try
            {
                List<ImageType> imageTypes = null;

                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                imageTypes = service.GetImageTypes();
                (service as IDisposable).Dispose();

                channelFactory.Close();

                return imageTypes;
            }
            catch (Exception)
            {
                // Most likely the IIpcHost is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// Asks the host for the presentation layer address and returns its string unchanged.
        /// </summary>
        public static string GetPresentationLayerAddress(String relativeAddress)
        {
            try
            {
                string address = null;

                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                address = service.GetPresentationLayerAddress();
                (service as IDisposable).Dispose();

                channelFactory.Close();

                return address;
            }
            catch (Exception)
            {
                // Most likely the IPC host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// Asks the host for the presentation layer certificate name and returns it unchanged.
        /// </summary>
        public static string GetPresentationLayerCertificateName(String relativeAddress)
        {
            try
            {
                string certificateName = null;

                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                certificateName = service.GetPresentationLayerCertificateName();
                (service as IDisposable).Dispose();

                channelFactory.Close();

                return certificateName;
            }
            catch (Exception)
            {
                // Most likely the IPC host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }
        
        public static Version GetPublishVersion()
        {
            Version version = new Version(0, 0, 0, 0);

            try
            {
                // Only the debug fallback below uses this assembly's major and minor numbers.
                AssemblyName fileAssemblyName = Assembly.GetExecutingAssembly().GetName();

                if (File.Exists(@"..\DorvolorClient.application.deployment.manifest"))
                  {
                    string manifestContents = File.ReadAllText(@"..\DorvolorClient.application.deployment.manifest");
                    // If "assemblyIdentity" is absent, IndexOf returns -1 and Regex.Match throws
                    // for a negative start position. The catch then turns that into 0.0.0.0.
                    int index = manifestContents.IndexOf("assemblyIdentity");

                    // The pattern matches "version" followed by zero or more '=' characters. The
                    // search starts at the assemblyIdentity position, so the first such text after
                    // it is used.
                    Regex regex = new Regex("version=*");
                    Match match = regex.Match(manifestContents, index);

                    if (match != null)
                    {
                        string versionString = manifestContents.Substring(match.Index + match.Length + 1);
                        version = new Version(new string(versionString.TakeWhile(ch => ch != '"').ToArray()));
                    }
                }
                else
                {
                    if (Directory.Exists(@"..\Debug"))
                    {
                        version = new Version(string.Format("{0}.{1}.9.999", fileAssemblyName.Version.Major, fileAssemblyName.Version.Minor));
                    }
                }
            }
            catch (Exception)
            {
            }

            return version;
        } 

        /// <summary>
        /// Asks the host whether an EdgeModule is enabled. Unlike CheckForModulesViewPoint, no key
        /// decoding happens in this process.
        /// </summary>
        public static Boolean IsModuleEnabled(String relativeAddress, EdgeModule module)
        {
            try
            {
                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                bool success = service.IsModuleEnabled(module);

                (service as IDisposable).Dispose();

                channelFactory.Close();

                return success;
            }
            catch (Exception)
            {
                // Most likely the IPC host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }        

        /// <summary>
        /// Returns the host's answer. A host that cannot be reached throws here rather than
        /// producing false.
        /// </summary>
        public static Boolean IsPresentationLayerReliable(String relativeAddress)
        {
            try
            {
                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                bool success = service.IsPresentationLayerReliable();

                (service as IDisposable).Dispose();

                channelFactory.Close();

                return success;
            }
            catch (Exception)
            {
                // Most likely the IPC host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// Passes every argument to the host's ShowEmail in one call. Nothing is sent or shown by
        /// this process itself.
        /// </summary>
        public static void ShowEmail(String relativeAddress, String emailTo, String emailCc, String emailBcc,
            String subject, String body, String attachmentPath, Correspondence uploadDetails)
        {
            try
            {
                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                service.ShowEmail(emailTo, emailCc, emailBcc, subject, body, attachmentPath, uploadDetails);

                (service as IDisposable).Dispose();

                channelFactory.Close();
            }
            catch (Exception)
            {
                // Most likely the IPC host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// The only IPC helper here that reports failure as a return value. Any exception,
        /// including a malformed address, an unreachable pipe or a failing Dispose or Close, yields
        /// false instead of propagating.
        /// </summary>
        public static Boolean TryToConnectToIpcHost(String relativeAddress)
        {                        
            try
            {
                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                // Opening the channel lets a faulted channel exception surface here
                //   for handling high on the call stack.    
                var service = channelFactory.CreateChannel();
                ((IClientChannel)service).Open();

                (service as IDisposable).Dispose();

                channelFactory.Close();

                // True means the channel opened and was released. No operation on the service is
                // invoked by this probe.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the correspondence to the host in one call. Any failure is rethrown to the caller.
        /// </summary>
        public static void UploadCorrespondence(String relativeAddress, Correspondence correspondence)  
        {
            try
            {
                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                service.UploadCorrespondence(correspondence);
                (service as IDisposable).Dispose();

                channelFactory.Close();
            }
            catch (Exception)
            {
                // Most likely the IPC host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// Sends the image to the host in one call over a fresh channel. Any failure is rethrown to
        /// the caller.
        /// </summary>
        public static void UploadImage(String relativeAddress, OurImage image)
        {
            try
            {
                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                service.UploadImage(image);
                (service as IDisposable).Dispose();

                channelFactory.Close();
            }
            catch (Exception)
            {
                // Most likely the IIpcHost is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// Passes controlId and the image bytes to the host as they are, over a fresh channel.
        /// </summary>
        public static void UploadSignature(String relativeAddress, Guid controlId, byte[] image)
        {
            try
            {
                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                service.UploadSignature(controlId, image);
                (service as IDisposable).Dispose();

                channelFactory.Close();
            }
            catch (Exception)
            {
                // Most likely the IIpcHost is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }

        /// <summary>
        /// Sends the data object to the host in one call. Any failure is rethrown to the caller.
        /// </summary>
        public static void UploadMelsaFenData(String relativeAddress, MelsaFenData data)
        {
            try
            {
                var binding = new OurNetNamedPipeBinding();
                var endpointAddress = new EndpointAddress(OurEndpointAddress.BaseIpcAddress + relativeAddress);
                var channelFactory = new ChannelFactory<IIpcService>(binding, endpointAddress);

                var service = channelFactory.CreateChannel();
                service.UploadMelsaFenData(data);
                (service as IDisposable).Dispose();

                channelFactory.Close();
            }
            catch (Exception)
            {
                // Most likely the IPC host is not running - throw this to the UI to Handle with FullMessageBox
                throw;
            }
        }
        #endregion


        #region private

        /// <summary>
        /// Has two modes, chosen by whether CDKEY is empty. When empty, it builds an encoded string
        /// from custNum and the ref value, returns it, and leaves comps unchanged. When CDKEY is
        /// non-empty and comps is 0, it decodes CDKEY against custNum, writes the recovered flag
        /// set into comps (0 when the key does not match) and returns an empty string. A non-empty
        /// CDKEY with a nonzero comps changes nothing.
        /// </summary>
        private static string ScrambleCDKey(String CDKEY, String custNum, ref int comps, Int16 Current)
        {
            int iAdjustor;
            string[] chars;
            // Current selects a character table and the divisor iAdjustor. Any value other than 0,
            // 1 and 200 gets the same table and divisor as 1.
            switch (Current)
            {
                case 0:
                    iAdjustor = 65;
                    chars = new string[] { "E", "6", "G", "D", "*", "H", "#", "L", "J", "(", "K", "B", "M", "P", "R", "N", "S", "T", "@", "U", "V", "3", "W", "X", "Y", "Z", "2", "F", "4", "A", "5", "Q", "7", "8", "C", "9", "q", "e", "t", "u", "a", "d", "%", "g", "j", "x", "$", "v", "n", "&", "w", "r", "!", "y", "i", "p", ")", "s", "f", "h", "k", "z", "c", "b", "m" };
                    break;
                case 1:
                    iAdjustor = 65;
                    chars = new string[] { "j", "g", "x", "&", "H", "h", ")", "s", "f", "S", "T", "@", "Z", "2", "F", "9", "q", "e", "E", "6", "J", "(", "%", "$", "v", "X", "Y", "4", "7", "8", "C", "*", "w", "r", "W", "A", "5", "Q", "t", "u", "c", "b", "!", "y", "i", "R", "D", "P", "M", "d", "n", "L", "p", "#", "k", "z", "m", "B", "N", "G", "3", "K", "U", "V", "a" };
                    break;
                case 200:
                    iAdjustor = 55;
                    chars = new string[] { "r", "z", "Y", "E", "M", "w", "f", "u", "3", "n", "i", "B", "6", "x", "W", "L", "U", "T", "X", "d", "2", "c", "h", "q", "G", "D", "a", "p", "b", "m", "K", "s", "C", "R", "Z", "7", "g", "Q", "H", "V", "9", "k", "v", "P", "e", "N", "S", "8", "y", "J", "t", "F", "5", "j", "A" };
                    break;
                default:
                    iAdjustor = 65;
                    chars = new string[] { "j", "g", "x", "&", "H", "h", ")", "s", "f", "S", "T", "@", "Z", "2", "F", "9", "q", "e", "E", "6", "J", "(", "%", "$", "v", "X", "Y", "4", "7", "8", "C", "*", "w", "r", "W", "A", "5", "Q", "t", "u", "c", "b", "!", "y", "i", "R", "D", "P", "M", "d", "n", "L", "p", "#", "k", "z", "m", "B", "N", "G", "3", "K", "U", "V", "a" };
                    break;
            }
            if (CDKEY.Length == 0)
            {
                // custNum is reversed character by character, so its last digit is encoded first.
                String custComps = custNum;
                int num = custComps.Length;
                String custCompsRev = "";
                int i;
                for (i = 0; i < custComps.Length; i++)
                { custCompsRev = custCompsRev + custComps.Substring(custComps.Length - 1 - i, 1); }
                int Mult = 0;
                String chouse = string.Empty;
                String result = "";
                // Each position i keeps a running value mod1 = digit + 9*i + comps*7 + previous
                // mod1, reduced by one subtraction of 5183 if it goes above that. Each position
                // emits two table entries, at indices mod1 / iAdjustor + i + 1 and mod1 %
                // iAdjustor, so the output is twice as long as custNum.
                for (i = 0; i < num; i++)
                {
                    chouse = custCompsRev.Substring(i, 1);
                    // Every character of custNum must be a decimal digit, or int.Parse throws.
                    // Example with custNum "12", comps 0 and divisor 65: the reversed text is
                    // "21", so i=0 gives mod1 2 and indices 1 and 2, and i=1 gives mod1 1+9+0+2 =
                    // 12 and indices 2 and 12.
                    int mod1 = (int.Parse(chouse)) + 9 * i + comps * 7 + Mult;
                    if (mod1 > 5183)
                        mod1 -= 5183;
                    int cent1 = mod1 / iAdjustor;
                    cent1 = cent1 + i + 1;
                    int rec1 = mod1 % iAdjustor;
                    // Mult chains each position to the one before it, so changing one digit
                    // changes every later pair.
                    Mult = mod1;

                    result = result + chars[cent1] + chars[rec1];
                }
                return result;
            }
            else
            {
                if (comps == 0)
                {
                    String status = CDKEY;
                    int stale = status.Length;
                    String chonky = "";
                    String cent = "";
                    String rec = "";
                    int cour = 0;
                    int col_count = 0;
                    int col_count2 = 0;
                    int subt_val = 0;
                    String col_res = "";
                    // One step per custNum digit, reading the character pair at 2k and 2k+1. CDKEY
                    // must therefore be at least twice custNum's length, or Substring throws.
                    for (int k = 0; k < custNum.Length; k++)
                    {
                        cent = status.Substring(k * 2, 1);
                        rec = status.Substring(k * 2 + 1, 1);
                        // Finds each character's index among the first iAdjustor table entries. A
                        // character that is not found leaves cour or col_count at its value from
                        // the previous pair, which is 0 for the first pair.
                        for (int mi = 0; mi <= iAdjustor - 1; mi++)
                        {
                            if (cent == chars[mi])
                            {
                                cour = mi;
                                break;

                            }
                        }
                        for (int mi = 0; mi <= iAdjustor - 1; mi++)
                        {
                            if (rec == chars[mi])
                            {
                                col_count = mi;
                                break;

                            }

                        }

                        // calc rebuilds the encoder's running value: subtracting k+1 from the
                        // first index and multiplying by iAdjustor undoes the division and offset,
                        // and adding the second index restores the remainder.
                        int calc2 = (cour - (k + 1)) * iAdjustor;
                        int calc3 = col_count;
                        int calc = calc2 + calc3;
                        if (custNum.Length < k)
                        {
                            comps = 0;
                        }
                        else
                        {
                            // Solves the encoder formula for the flag. It subtracts the previous
                            // running value (col_count2), 9*k and the k-th digit of reversed
                            // custNum, then divides by 7 using integer division. Example with
                            // custNum "12", flag 2 and divisor 65: the encoder's running values
                            // are 16 and 40, so k=0 gives (16-0-0-2)/7 = 2 and k=1 gives
                            // (40-16-9-1)/7 = 2.
                            comps = ((calc - col_count2 - 9 * k) - int.Parse(custNum.Substring(custNum.Length - k - 1, 1))) / 7;
                            if (comps < 0)
                            {
                                // A negative result is taken as the encoder's 5183 reduction, so
                                // calc is raised by 5183 before solving again.
                                calc += 5183;
                                comps = ((calc - col_count2 - 9 * (k - 1)) - int.Parse(custNum.Substring(custNum.Length - k + 1, 1))) / 7;
                            }
                        }


                        // The first position's flag becomes the reference, and a later position
                        // yielding a different nonzero flag sets comps to 0 for that step. Since
                        // comps is recalculated at every k, the value left after the loop is the
                        // one from the last position.
                        if (k == 0)
                        {
                            subt_val = comps;
                        }
                        else if (subt_val != comps && comps != 0)
                        {
                            comps = 0;

                        }
                        // subt_val2 recovers the digit using the flag just computed, and only
                        // results from 0 to 9 are appended. Continuing the example, 16-0-14-0 = 2
                        // and 40-9-14-16 = 1 give "21".
                        int subt_val2 = (calc - 9 * k) - comps * 7 - col_count2;
                        if (subt_val2 >= 0 && subt_val2 <= 9)
                        {
                            col_res += subt_val2.ToString();
                        }
                        // col_count2 carries this position's running value into the next step,
                        // mirroring Mult in the encoder.
                        col_count2 = calc;
                    }
                    // Requires one recovered digit per character pair, using the integer half of
                    // the key length. The reversed digits must then equal custNum: in the example,
                    // "21" reverses to "12", so comps stays 2 and the MODULE_ORTHO bit test
                    // passes. Any other outcome sets comps to 0.
                    if (col_res.Length == stale / 2)
                    {
                        for (int k = stale / 2; k >= 1; k--)
                        {
                            chonky += col_res.Substring(k - 1, 1);

                        }
                        if (chonky != custNum)
                        {
                            comps = 0;
                        }
                    }
                    else
                    {

                        comps = 0;


                    }
                    // Decoding reports only through comps, and the string returned on this path is
                    // always empty.
                    return string.Empty;
                }
                else
                {
                    // A nonzero ref value on entry means decoding is skipped and comps is left as
                    // it was.
                    return string.Empty;
                }

            }

        }
        #endregion
    }
}
