using System;
using System.Reflection;
using Dorvolor.Client.Helpers;
using Xunit;

namespace Dorvolor.Client.Tests
{
    public class ClientVersionHelperTests
    {
        private const string Manifest =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<asmv1:assembly xsi:schemaLocation=\"urn:schemas-microsoft-com:asm.v1 assembly.adaptive.xsd\" manifestVersion=\"1.0\" xmlns:asmv1=\"urn:schemas-microsoft-com:asm.v1\" xmlns=\"urn:schemas-microsoft-com:asm.v2\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" +
            "<assemblyIdentity name=\"DorvolorClient.application\" version=\"5.2.3.17\" publicKeyToken=\"0000000000000000\" language=\"neutral\" processorArchitecture=\"msil\" xmlns=\"urn:schemas-microsoft-com:asm.v1\" />" +
            "<deployment install=\"true\" />" +
            "</asmv1:assembly>";

        /// <summary>
        /// The update check reads the latest version from the published DorvolorClient.application;
        /// the entry assembly (which names the update location) is the test runner here, so the
        /// manifest step is called directly.
        /// </summary>
        [Fact]
        public void PublishVersionIsReadFromTheApplicationManifest()
        {
            var parse = typeof(ClientVersionHelper).GetMethod("ParseVersionFromManifest", BindingFlags.NonPublic | BindingFlags.Static);

            Assert.Equal(new Version(5, 2, 3, 17), parse.Invoke(null, new object[] { Manifest }));
        }
    }
}
