using System.Reflection;
using System.Xml;
using System;
using System.Windows;
using System.Net;
using System.IO;
using System.Linq;

namespace Dorvolor.Client.Helpers {
    public static class ClientVersionHelper {
        /// <summary>
        /// Reads PublishLocation from an embedded resource whose name ends in PublishSettings.xml
        /// in the entry assembly. An empty string means no update location is configured.
        /// </summary>
        public static string UpdateLocation {
            get {
                string[] resourceNames = Assembly.GetEntryAssembly().GetManifestResourceNames();
                // When several resources match, the first one returned by the manifest list is
                // used.
                string name = resourceNames.Where(n => n.EndsWith("PublishSettings.xml")).FirstOrDefault();

                if (string.IsNullOrEmpty(name))
                    return string.Empty;

                string publishProperties;
                using (StreamReader reader = new StreamReader(Assembly.GetEntryAssembly().GetManifestResourceStream(name)))
                    publishProperties = reader.ReadToEnd();

                if (string.IsNullOrWhiteSpace(publishProperties))
                    return string.Empty;

                XmlDocument publishPropertiesDoc = new XmlDocument();
                // Malformed XML here throws out of the getter. GetLatestPublishVersion catches
                // that and returns its default version.
                publishPropertiesDoc.LoadXml(publishProperties);

                var locationNode = publishPropertiesDoc.SelectSingleNode("//PublishLocation");
                return (locationNode == null ? string.Empty : locationNode.InnerText);
            }
        }

        /// <summary>
        /// Parses out the contents of the manifest file at the given location based on if it is a network location or web server one.
        /// </summary>
        /// <param name="updateLocation">Location of the manifest file.</param>
        private static string GetCurrentApplicationManifest(string updateLocation) {
            string applicationManifest = string.Empty;

            // A location starting with a double backslash is treated as a UNC share and read
            // directly. Anything else is taken as a host name for plain HTTP.
            if (updateLocation.StartsWith(@"\\")) {
                // It's an unc path so point to it instead.
                try {
                    // Get the current folder that has the files.
                    string latestFilesFile = File.ReadAllText(Path.Combine(updateLocation, "LatestFiles.txt"));

                    // Get the current manifest from the updatepath.
                    applicationManifest = File.ReadAllText(Path.Combine(updateLocation, latestFilesFile, "DorvolorClient.application"));
                } catch { }
            } else {
                // Not a unc path so point to a web server.
                try {
                    using (WebClient client = new WebClient()) {
                        // The URL depends on Globals.Data.PublishType. If Globals.Data is null,
                        // the exception is swallowed and an empty manifest is returned.
                        string latestPublishURI = string.Format("http://{0}/LatestFiles.{1}.txt", updateLocation, Globals.Data.PublishType.ToLower());
                        string latestFilesFile = client.DownloadString(latestPublishURI);

                        string latestManifestURI = string.Format("http://{0}/Files/{1}/DorvolorClient.application", updateLocation, latestFilesFile);
                        applicationManifest = client.DownloadString(latestManifestURI);
                    }
                } catch { }
            }

            // Any I/O or network failure leaves the result empty, and callers treat that as "no
            // version known".
            return applicationManifest;
        }

        /// <summary>
        /// Gets the version number of the latest ClickOnce publish from the configured update location.
        /// </summary>
        public static Version GetLatestPublishVersion() {
            Version latestVersion = new Version();
            try{
                // Quit if no update path is configured.
                if (string.IsNullOrWhiteSpace(UpdateLocation)) {
                    return latestVersion;
                }

                // UpdateLocation is evaluated again here, so the embedded resource is read and
                // parsed a second time.
                string applicationManifest = GetCurrentApplicationManifest(UpdateLocation);
                if (string.IsNullOrWhiteSpace(applicationManifest)) {
                    return latestVersion;
                }

                latestVersion = ParseVersionFromManifest(applicationManifest);
            }catch{ }
            return latestVersion;
        }

        /// <summary>
        /// Gets the version number from the ClickOnce deployment manifest of the installed application.
        /// </summary>
        public static Version GetPublishVersion() {
            Version publishVersion = new Version(0, 0, 0, 0);
            try {
                AssemblyName currentAssembly = Assembly.GetEntryAssembly().GetName();
                // The path is relative to the current working directory, not to the executable's
                // folder.
                string applicationManifest = string.Format(@"..\{0}.application.deployment.manifest", currentAssembly.Name);

                if (File.Exists(applicationManifest)) {
                    string manifestContents = File.ReadAllText(applicationManifest);
                    // If "assemblyIdentity" is absent, IndexOf returns -1, Match throws on the
                    // negative start, and the catch keeps 0.0.0.0.
                    int index = manifestContents.IndexOf("assemblyIdentity");

                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"version=*");
                    
                    var match = regex.Match(manifestContents, index);
                    if (match != null) {
                        string version = manifestContents.Substring(match.Index + match.Length + 1);
                        char[] versionChars = version.TakeWhile(ch => (ch != '"')).ToArray();

                        publishVersion = new Version(new string(versionChars));
                    }
                } else if(Directory.Exists(@"..\Debug")){
                    // Running from a build folder rather than a ClickOnce install. Return a fairly low version so the application update prompt is shown.
                    publishVersion = new Version(string.Format("{0}.{1}.9.9999", currentAssembly.Version.Major, currentAssembly.Version.Minor));
                }
            } catch(Exception) {
                /* Anything that goes wrong should just return a 0.0.0.0 version. */
            }
            
            return publishVersion;
        }

        /// <summary>
        /// Parses the version number out of the provided ClickOnce manifest contents.
        /// </summary>
        /// <param name="manifestContents">Contents of the ClickOnce manifest file to parse.</param>
        private static Version ParseVersionFromManifest(string manifestContents) {
            // Parse out the version data.
            XmlDocument manifestDoc = new XmlDocument();
            // Setting the resolver to null stops external DTDs and entities in the downloaded
            // manifest from being fetched.
            manifestDoc.XmlResolver = null;
            manifestDoc.LoadXml(manifestContents);
            var manifestNode = manifestDoc.DocumentElement["assemblyIdentity"];

            if (manifestNode != null) {
                // A missing version attribute causes a NullReferenceException here.
                // GetLatestPublishVersion catches it.
                return new Version(manifestNode.Attributes["version"].Value);
            } else {
                return new Version(0, 0, 0, 0);
            }
        }
    }
}
