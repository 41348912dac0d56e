/*
 * Reads and writes small XML settings files and provides generic string and byte serialization
 * helpers. GetSettingsFilePath builds the file path from a LocalSettingsType and from the shared
 * static CurrentClientDatabase and CurrentClientOperatorId, so those must be set before Database,
 * Operator or Operator_Database settings are used. Apart from DoesSettingsNodeExist, every
 * settings reader and SetValue first calls CreateSettingsFile. Each then loads the whole file and
 * uses the first element that matches "//" plus the given name at any depth. Settings errors are
 * swallowed and become defaults or false, while the string serializers log failures.
 */
#region Imports

using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

#endregion

namespace Dorvolor.Server
{
    /// <summary>
    /// Loads and saves local settings like server IP address and port.
    /// </summary>
    public static class SettingsHelper
    {
        #region Member Fields

        /// <summary>
        /// Shared by all client settings types; the Global, Database, Operator and
        /// Operator_Database files differ only in their folder.
        /// </summary>
        private static readonly string _clientSettingsFileName = "ProductSettings.xml";
        /// <summary>
        /// Used only for the Server type and placed in the application base directory, not under
        /// Globals.ApplicationDataPath.
        /// </summary>
        private static readonly string _serverSettingsFileName = "ServerSettings.xml";
        private static readonly string _clientSettingsSubDirectory = "Settings";

        #endregion

        #region Properties

        /// <summary>
        /// Its ToString() form becomes a folder name for Database and Operator_Database settings,
        /// so it must be set before those paths are built.
        /// </summary>
        public static Guid CurrentClientDatabase { get; set; }

        /// <summary>
        /// Folder name for Operator and Operator_Database settings; if it is left unset, the folder
        /// is 0.
        /// </summary>
        public static int CurrentClientOperatorId { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Makes sure a client settings file exists and parses as XML. A missing or unparsable file
        /// is overwritten with an empty document, so anything in a malformed file is lost.
        /// </summary>
        public static void CreateSettingsFile(LocalSettingsType settingsType)
        {
            // Server files are never created or repaired here; if the server file is missing,
            // readers return their defaults and SetValue does nothing.
            if (settingsType == LocalSettingsType.Server)
                return;

            string xmlPath = GetSettingsFilePath(settingsType);

            bool isValid = false;
            if (File.Exists(xmlPath))
            {
                try
                {
                    //SettingsFile Exists, see if valid
                    var xdoc = new XmlDocument();
                    xdoc.Load(xmlPath);
                    isValid = true;
                }
                catch (Exception)
                {
                }
            }

            if (!isValid)
            {
                string FolderPath = new FileInfo(xmlPath).DirectoryName;
                // Directory.CreateDirectory creates every missing level, e.g. Settings, then the
                // database folder, then the operator id folder.
                if (!Directory.Exists(FolderPath))
                {
                    Directory.CreateDirectory(FolderPath);
                }

                var xdoc = new XmlDocument();
                XmlDeclaration xmldecl = xdoc.CreateXmlDeclaration("1.0", null, null);
                XmlElement root = xdoc.DocumentElement;
                xdoc.InsertBefore(xmldecl, root);

                root = xdoc.CreateElement(settingsType == LocalSettingsType.Server ? "ServerSettings" : "ClientSettings");

                xdoc.AppendChild(root);

                // InnerXml has no indentation, so the file is one line holding the declaration and
                // an empty ClientSettings root.
                File.WriteAllText(xmlPath, xdoc.InnerXml);
            }
        }

        /// <summary>
        /// With operator id 7: Global gives ApplicationDataPath\ProductSettings.xml, Database gives
        /// ApplicationDataPath\Settings\&lt;database Guid&gt;\ProductSettings.xml, Operator gives
        /// ApplicationDataPath\Settings\7\ProductSettings.xml, and Operator_Database gives
        /// ApplicationDataPath\Settings\&lt;database Guid&gt;\7\ProductSettings.xml.
        /// </summary>
        private static string GetSettingsFilePath(LocalSettingsType settingsType)
        {
            var serverSettingsPath = AppDomain.CurrentDomain.BaseDirectory;
            serverSettingsPath = Path.Combine(serverSettingsPath, _serverSettingsFileName);

            var basePath = Globals.ApplicationDataPath;
            string clientSettingsPath;
            switch (settingsType)
            {
                case LocalSettingsType.Server:
                    // used for server specific login, etc
                    return serverSettingsPath;
                case LocalSettingsType.Global:
                    return Path.Combine(basePath, _clientSettingsFileName);
                case LocalSettingsType.Database:
                    basePath = Path.Combine(basePath, _clientSettingsSubDirectory);
                    clientSettingsPath = Path.Combine(basePath, CurrentClientDatabase.ToString());

                    return Path.Combine(clientSettingsPath, _clientSettingsFileName);
                case LocalSettingsType.Operator:
                    basePath = Path.Combine(basePath, _clientSettingsSubDirectory);
                    clientSettingsPath = Path.Combine(basePath, CurrentClientOperatorId.ToString());

                    return Path.Combine(clientSettingsPath, _clientSettingsFileName);
                case LocalSettingsType.Operator_Database:
                    basePath = Path.Combine(basePath, _clientSettingsSubDirectory);
                    string dboPath = Path.Combine(basePath, CurrentClientDatabase.ToString());
                    dboPath = Path.Combine(dboPath, CurrentClientOperatorId.ToString());

                    return Path.Combine(dboPath, _clientSettingsFileName);
                default:
                    // Every caller resolves the path outside its try block, so for an undefined
                    // enum value this exception reaches the caller.
                    throw new NotImplementedException("Settings type not implemented " + settingsType.ToString());
            }
        }

        /// <summary>
        /// Unlike Exists, this does not create the file, and it returns true for a matching element
        /// even when that element's text is empty.
        /// </summary>
        public static bool DoesSettingsNodeExist(string xPath, LocalSettingsType settingsType)
        {
            string xmlPath = GetSettingsFilePath(settingsType);

            if (!File.Exists(xmlPath))
                return false;

            try
            {
                var xdoc = new XmlDocument();
                xdoc.Load(xmlPath);

                XmlNode xNode;
                // The argument is raw XPath after "//", so the first match at any depth counts; an
                // invalid expression throws inside the try and gives false.
                if ((xNode = xdoc.SelectSingleNode("//" + xPath)) != null)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// An empty element returns an empty string, not defaultValue; defaultValue comes back only
        /// when the file or node is missing or loading fails. E.g. after SetValue("Port", "8080",
        /// Global), a call with default "80" returns "8080".
        /// </summary>
        public static string LoadSettingFromLocalXml(string xpath, string defaultValue, LocalSettingsType settingsType)
        {
            CreateSettingsFile(settingsType);

            var xmlPath = GetSettingsFilePath(settingsType);

            try
            {
                if (File.Exists(xmlPath))
                {
                    var xdoc = new XmlDocument();
                    xdoc.Load(xmlPath);

                    XmlNode xNode;

                    if ((xNode = xdoc.SelectSingleNode("//" + xpath)) != null)
                    {
                        return xNode.InnerText;
                    }
                }
            }
            catch (Exception)
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// True only when a match exists and its InnerText is non-empty. InnerText joins all
        /// descendant text, so an element that holds only non-empty child elements also counts.
        /// </summary>
        public static bool Exists(string xpath, LocalSettingsType settingsType)
        {
            CreateSettingsFile(settingsType);

            var xmlPath = GetSettingsFilePath(settingsType);

            try
            {
                if (File.Exists(xmlPath))
                {
                    var xdoc = new XmlDocument();
                    xdoc.Load(xmlPath);

                    XmlNode xNode;

                    if ((xNode = xdoc.SelectSingleNode("//" + xpath)) != null)
                    {
                        return xNode.InnerText != null && xNode.InnerText != "";
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Loads a node and returns it as string represented node
        /// </summary>
        public static string LoadNodeFromLocalXml(string xpath, string defaultValue, LocalSettingsType settingsType)
        {
            CreateSettingsFile(settingsType);

            var xmlPath = GetSettingsFilePath(settingsType);

            try
            {
                if (File.Exists(xmlPath))
                {
                    var xdoc = new XmlDocument();
                    xdoc.Load(xmlPath);

                    XmlNode xNode;

                    if ((xNode = xdoc.SelectSingleNode("//" + xpath)) != null)
                    {
                        // OuterXml keeps the element's own tags and attributes, e.g.
                        // <Port>8080</Port> where LoadSettingFromLocalXml returns 8080.
                        return xNode.OuterXml;
                    }
                }
            }
            catch (Exception)
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// Failures are swallowed, so the caller cannot tell whether the value was saved.
        /// </summary>
        public static void SetValue(string settingsNodeName, string settingsValue, LocalSettingsType localSettingsType)
        {
            CreateSettingsFile(localSettingsType);

            var xmlPath = GetSettingsFilePath(localSettingsType);

            try
            {
                if (File.Exists(xmlPath))
                {
                    var xdoc = new XmlDocument();
                    xdoc.Load(xmlPath);

                    XmlNode xNode;

                    // The same string is first an XPath lookup and, when nothing matches, the new
                    // element's name, so it should be a plain element name. An existing match may
                    // sit at any depth, but a new element is appended directly under the root.
                    if ((xNode = xdoc.SelectSingleNode("//" + settingsNodeName)) == null)
                    {
                        xNode = xdoc.CreateElement(settingsNodeName);

                        if (xdoc.DocumentElement != null)
                        {
                            xdoc.DocumentElement.AppendChild(xNode);
                        }
                    }

                    // Setting InnerText replaces all of the node's children, child elements
                    // included, with a single text node.
                    xNode.InnerText = settingsValue;
                    // Reparsing through XDocument produces indented output, and XDocument.ToString
                    // leaves out the XML declaration, so the rewritten file has none.
                    File.WriteAllText(xmlPath, System.Xml.Linq.XDocument.Parse(xdoc.InnerXml).ToString());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uses the runtime type of value, preserves object references and allows int.MaxValue
        /// items. Null input and failures both return an empty string, so a caller cannot tell them
        /// apart.
        /// </summary>
        public static string SerializeToString<T>(T value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            try
            {
                var serializer = new DataContractSerializer(value.GetType(), null, int.MaxValue, false, /*preserve object references*/true, null);
                using (var memoryStream = new MemoryStream())
                {
                    serializer.WriteObject(memoryStream, value);
                    // GetBuffer can be longer than the data written; Position marks the end of the
                    // written bytes and bounds the decode.
                    return Encoding.UTF8.GetString(memoryStream.GetBuffer(), 0, (int)memoryStream.Position);
                }
            }
            catch (Exception ex)
            {
                GlobalLoggerServer.WriteLog(ex, EventLogEntryType.Error, DorvolorServerEventSource.DeserializeObjectFormat);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same null and failure handling as SerializeToString, but uses XmlSerializer, so the
        /// output belongs with XmlDeserializeFromString.
        /// </summary>
        public static string XmlSerializeToString<T>(T value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            try
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(value.GetType());
                using (var memoryStream = new MemoryStream())
                {
                    serializer.Serialize(memoryStream, value);
                    return Encoding.UTF8.GetString(memoryStream.GetBuffer(), 0, (int)memoryStream.Position);
                }
            }
            catch (Exception ex)
            {
                GlobalLoggerServer.WriteLog(ex, EventLogEntryType.Error, DorvolorServerEventSource.DeserializeObjectFormat);
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads with typeof(T). Any failure, including null input, is logged and gives default(T):
        /// null for reference types, zero-like for value types.
        /// </summary>
        public static T DeserializeFromString<T>(string serializedString)
        {
            try
            {
                var serializer = new DataContractSerializer(typeof(T), null, int.MaxValue, false, /*preserve object references*/true, null);
                var raw = new MemoryStream(Encoding.UTF8.GetBytes(serializedString));
                return (T)serializer.ReadObject(raw);
            }
            catch (Exception ex)
            {
                // The log records T's full name, the input length (0 for null) and the exception,
                // but not the input text.
                String Message = string.Format("Settings Type: {0}\r\nString Length: {1}\r\nException Message:\r\n{2}Stack Trace:\r\n{3}",
                    typeof(T).FullName,
                    (serializedString ?? string.Empty).Length,
                    ex.Message,
                    ex.StackTrace);
                GlobalLoggerServer.WriteLog(Message, EventLogEntryType.Error, DorvolorServerEventSource.DeserializeObjectFormat);
                return default(T);
            }
        }

        public static T XmlDeserializeFromString<T>(string serializedString)
        {
            try
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                var raw = new MemoryStream(Encoding.UTF8.GetBytes(serializedString));
                return (T)serializer.Deserialize(raw);
            }
            catch (Exception ex)
            {
                GlobalLoggerServer.WriteLog(ex, EventLogEntryType.Error, DorvolorServerEventSource.DeserializeObjectFormat);
                return default(T);
            }
        }

        /// <summary>
        /// There is no try block, so unlike the string helpers, a value BinaryFormatter cannot
        /// serialize throws to the caller.
        /// </summary>
        public static byte[] SerializeToBytes(object value)
        {
            using (var memoryStream = new MemoryStream())
            {
                var serializer = new BinaryFormatter();
                serializer.Serialize(memoryStream, value);

                // create a real copy of what was written to memoryStream because once you close memoryStream, the bytes are gone
                var toReturn = new Byte[memoryStream.Length];
                memoryStream.Position = 0;
                memoryStream.Read(toReturn, 0, (int)memoryStream.Length);

                // returns the serialized object as bytes
                return toReturn;
            }
        }

        /// <summary>
        /// The class constraint makes null the failure result. Any exception, such as null input or
        /// bytes holding another type, returns null without logging.
        /// </summary>
        public static T DeserializeFromBytes<T>(byte[] serializedBytes) where T : class
        {
            try
            {
                using (var memoryStream = new MemoryStream(serializedBytes))
                {
                    var deserializer = new BinaryFormatter();
                    return (T)deserializer.Deserialize(memoryStream);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
