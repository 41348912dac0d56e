/*
 * Base class for the client's settings objects, which are stored on a server as GZip-compressed
 * DataContract XML under a field name chosen by concrete type and settings scope. Derived types
 * call LoadSettings to fetch the text through the Settings service and Deserialize to unwrap and
 * read it, and LoadMachineSettings adds machine-local values. SaveSettings goes the other way
 * through GetSerializedSettings, which strips printer and machine-level widget data from the
 * object before writing it. ClearAllSettings finds concrete subclasses in this assembly by
 * reflection and calls Clear on a fresh instance of each.
 */
using System;
using System.CodeDom;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.Server.PresentationLayer;
using Dorvolor.Client.Settings;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server;
using Dorvolor.DataTypes.WidgetSettings;

namespace Dorvolor.Client
{
    public abstract class OurSettingsBase : DependencyObject
    {
        #region Constants

        #endregion Constants

        #region Instance Variables

        /// <summary>
        /// Being static in the base, this one slot is shared by every derived settings type.
        /// </summary>
        protected static OurSettingsBase _defaultInstance = null;

        #endregion Instance Variables

        #region Constructors

        protected OurSettingsBase()
        {
        } //end of constructor

        #endregion Constructors
        #region Properties

        /// <summary>
        /// Set to true only by LoadSettings, after a load that did not throw.
        /// </summary>
        public bool HasBeenLoaded { get; set; }
        #endregion Properties
        #region Methods

        #region Maintenace Functions

        /// <summary>
        /// Use to clear all application and user settings
        /// </summary>
        public static void ClearAllSettings()
        {
            // Scans only the assembly that defines this class. Each concrete subclass needs a
            // public parameterless constructor for Activator.CreateInstance, and Clear is bound at
            // run time through dynamic.
            var assmblyTypes = Assembly.GetAssembly(typeof(OurSettingsBase)).GetTypes();
            foreach (var eachType in assmblyTypes)
            {
                if (typeof(OurSettingsBase).IsAssignableFrom(eachType) && !eachType.IsAbstract)
                {
                    dynamic settingsInstance = Activator.CreateInstance(eachType);
                    settingsInstance.Clear();
                }
            }
        }

        protected static T LoadSettings<T>(T settings, SettingsType typeToLoad = SettingsType.Default) where T : OurSettingsBase
        {
            // Without a service binding nothing is fetched, and the result is null rather than the
            // passed-in object.
            if (Globals.ServiceBinding == null)
                return default(T);

            var settingsData = string.Empty;

            try
            {
                // The field name comes from the concrete type and scope; for example, Reports with
                // Operator gives "opReportSettings".
                settingsData = CommManager<ISettings>.Invoke("Settings", client => client.LoadSettings(GetSettingsFieldName(settings, typeToLoad), typeToLoad), "LoadSettings - " + typeof(T).Name);
                
                // Empty data keeps the passed-in object as it is, but it still gets machine
                // settings and is marked loaded.
                if (settingsData.HasContent())
                {
                    settings = Deserialize<T>(settings, settingsData, typeToLoad, true);
                }

                settings.LoadMachineSettings();
                settings.HasBeenLoaded = true;
            }
            catch (Exception e)
            {
                // On failure the error is reported and logged together with the raw data, and
                // whatever settings holds at that point is returned without being marked loaded.
                ExceptionManager.HandleClientException(e);
                GlobalLogger.WriteToDebugLog("SettingsLoadErrors", e, settingsData);
            }

            return settings;
        }

        /// <summary>
        /// Hook for derived types to fill in values kept on this machine; LoadSettings calls it
        /// after reading the server data, and it is empty here.
        /// </summary>
        protected virtual void LoadMachineSettings()
        {
        }


        public static string GetSettingsFieldName(OurSettingsBase settings, SettingsType settingsType)
        {

            // Types are compared exactly, so a subclass of one of the five listed types, or any
            // scope other than these two, throws NotImplementedException. Operator names start
            // with "op" and Universal names with "ur".
            if (settingsType == SettingsType.Operator)
            {
                if (settings.GetType() == typeof(DorvolorMain))
                {
                    return "opDorvolorMainSettings";
                }
                if (settings.GetType() == typeof(Integrations))
                {
                    return "opIntegrationSettings";
                }
                else if (settings.GetType() == typeof(Reports))
                {
                    return "opReportSettings";
                }
                else if (settings.GetType() == typeof(Widgets))
                {
                    return "opWidgetSettings";
                }
                else if (settings.GetType() == typeof(Modules))
                {
                    return "opModuleSettings";
                }
                else
                {
                    throw new NotImplementedException();
                }
            }
            else if (settingsType == SettingsType.Universal)
            {
                if (settings.GetType() == typeof(DorvolorMain))
                {
                    return "urDorvolorMainSettings";
                }
                if (settings.GetType() == typeof(Integrations))
                {
                    return "urIntegrationSettings";
                }
                else if (settings.GetType() == typeof(Reports))
                {
                    return "urReportSettings";
                }
                else if (settings.GetType() == typeof(Widgets))
                {
                    return "urWidgetSettings";
                }
                else if (settings.GetType() == typeof(Modules))
                {
                    return "urModuleSettings";
                }
                else
                {
                    throw new NotImplementedException();
                }

            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public static string GetSerializedSettings(OurSettingsBase settings)
        {
            string serializedString;

            // This changes the caller's object: quick reports lose their printer settings before
            // writing.
            if (settings.GetType() == typeof(Reports))
            {
                ClearOutQuickReportPrinters((Reports)settings);
            }
            else if (settings.GetType() == typeof(Widgets))
            {
                var widgetSettings = (Widgets)settings;
                if (widgetSettings != null && widgetSettings.WidgetSettingsList != null)
                {
                    // FindAll returns a new list, never null. The machine-level entries move to
                    // SettingsWrapper.Default and are removed from the caller's list, so the
                    // serialized data carries only the rest.
                    var machineSettings = widgetSettings.WidgetSettingsList.FindAll(setting => setting.IsMachineSetting);

                    if (machineSettings != null)
                    {
                        SettingsWrapper.Default.WidgetSettings = machineSettings;
                    }

                    widgetSettings.WidgetSettingsList.RemoveAll(setting => setting.IsMachineSetting);
                 
                    settings = widgetSettings;
                }
            }

            // Arguments: no known types, no item limit, extension data kept, and object references
            // preserved so shared or cyclic objects round-trip; Deserialize builds the same
            // serializer.
            var dataContractSerializer = new DataContractSerializer(settings.GetType(), null, int.MaxValue, false, true, null);
            var ms = new MemoryStream();
            dataContractSerializer.WriteObject(ms, settings);
            
            // GetBuffer returns the whole internal buffer, which can be longer than what was
            // written, so only the bytes up to Position are decoded.
            serializedString = Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Position);
            serializedString = Compression.Compress(serializedString, CompressionType.GZip);

            return serializedString;
        }

        protected static void SaveSettings<T>(T settings) where T : OurSettingsBase
        {
            try
            {
                // Always saves under the Operator field name, whatever scope the settings were
                // loaded from. Serialization and the service call both run inside the try, so
                // their failures go to the exception handler instead of the caller.
                CommManager<ISettings>.Invoke("Settings", client => client.SaveSettings(GetSettingsFieldName(settings, SettingsType.Operator), GetSerializedSettings(settings)));
            }
            catch (Exception e)
            {
                ExceptionManager.HandleClientException(e, true);
            }
        }

        private static void ClearOutQuickReportPrinters(Reports reportSettings)
        {
            if (reportSettings == null || reportSettings.QuickReportList == null)
            {
                return;
            }

            foreach (QuickReport qReport in reportSettings.QuickReportList)
            {
                // Printer settings are cleared on the live objects, not on a copy.
                qReport.PrinterSettings = null;
            }
        }

        #endregion Maintenace Functions
        #region Abstract Functions

        public abstract void Clear();

        public abstract void Reload();

        public abstract void Reset();

        public abstract void Save();

        public abstract void Assign(OurSettingsBase sourceSettings, AssignSettingsType assignType);

        #endregion Abstract Functions

        #endregion Methods

        #region Helper Methods

        /// <summary>
        /// Any exception is swallowed, and the passed-in settings object is then returned
        /// unchanged.
        /// </summary>
        public static T Deserialize<T>(OurSettingsBase settings, string compressedSettingsData, SettingsType typeToLoad, bool isCompressed = true) where T : OurSettingsBase
        {
            try
            {
                string decompressedSettingsData;
                if (isCompressed)
                {
                    decompressedSettingsData = Compression.Decompress(compressedSettingsData);
                }
                else
                {
                    decompressedSettingsData = compressedSettingsData;
                }
                
                XmlDocument xmlDocument = new XmlDocument();
                // A null resolver stops the parser from fetching external resources, such as DTDs
                // referenced by the data.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(decompressedSettingsData);

                string fieldName;
                // Any scope other than Operator is looked up under the Universal name.
                if (typeToLoad == SettingsType.Operator)
                {
                    fieldName = GetSettingsFieldName(settings, SettingsType.Operator);
                }
                else
                {
                    fieldName = GetSettingsFieldName(settings, SettingsType.Universal);
                }

                // If the first node has an Operator child holding an element named after the
                // field, that element's inner text is the settings XML; otherwise the whole
                // document is read as the settings object.
                if (xmlDocument.ChildNodes[0] != null && xmlDocument.ChildNodes[0]["Operator"] != null)
                {
                    if (xmlDocument.ChildNodes[0]["Operator"][fieldName] != null)
                    {
                        decompressedSettingsData = xmlDocument.ChildNodes[0]["Operator"][fieldName].InnerText;
                    }
                }

                DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T), null, int.MaxValue, false, true, null);

                using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(decompressedSettingsData)))
                {
                    settings = (T)dataContractSerializer.ReadObject(memoryStream);
                }
            }
            catch (Exception)
            {
            }

            return (T)settings;
        }

        #endregion
    }
}
