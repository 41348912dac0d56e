using System;
using System.IO;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Xunit;

namespace Dorvolor.Server.Tests
{
    /// <summary>
    /// Points the user's application data folder (XDG_CONFIG_HOME under Mono) at a fresh folder.
    /// </summary>
    public class SettingsHelperTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public SettingsHelperTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previous);
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public void SavedSettingIsReadBackFromTheSettingsFile()
        {
            SettingsHelper.SetValue("PresentationLayerUri", "https://localhost:29002/", LocalSettingsType.CurrentUser);

            Assert.StartsWith(_folder, Globals.ApplicationDataPath);
            Assert.True(File.Exists(Path.Combine(Globals.ApplicationDataPath, "ProductSettings.xml")));
            Assert.Equal("https://localhost:29002/", SettingsHelper.LoadSettingFromLocalXml("PresentationLayerUri", "none", LocalSettingsType.Global));
            Assert.Equal("none", SettingsHelper.LoadSettingFromLocalXml("LoginLayerUri", "none", LocalSettingsType.Global));
        }

        [Fact]
        public void DatabaseAndOperatorSettingsKeepTheirOwnFiles()
        {
            SettingsHelper.CurrentClientDatabase = Guid.NewGuid();
            SettingsHelper.CurrentClientOperatorId = 7;
            SettingsHelper.SetValue("GridZoom", "2", LocalSettingsType.Database);

            Assert.Equal("2", SettingsHelper.LoadSettingFromLocalXml("GridZoom", "1", LocalSettingsType.Database));
            Assert.Equal("1", SettingsHelper.LoadSettingFromLocalXml("GridZoom", "1", LocalSettingsType.Operator_Database));
            Assert.Equal("1", SettingsHelper.LoadSettingFromLocalXml("GridZoom", "1", LocalSettingsType.Operator));
        }

        [Fact]
        public void UnreadableSettingsFileIsReplacedByAnEmptyOne()
        {
            Directory.CreateDirectory(Globals.ApplicationDataPath);
            var path = Path.Combine(Globals.ApplicationDataPath, "ProductSettings.xml");
            File.WriteAllText(path, "<ClientSettings><PresentationLayerUri>");

            Assert.Equal("none", SettingsHelper.LoadSettingFromLocalXml("PresentationLayerUri", "none", LocalSettingsType.Global));
            SettingsHelper.SetValue("PresentationLayerUri", "https://localhost:29002/", LocalSettingsType.Global);
            Assert.Equal("https://localhost:29002/", SettingsHelper.LoadSettingFromLocalXml("PresentationLayerUri", "none", LocalSettingsType.Global));
        }

        [Fact]
        public void DataContractStringRoundTripKeepsTheObject()
        {
            var info = new Dorvolor.Server.LoginLayer.DbInfo { Id = 4, Name = "Main", Identifier = Guid.NewGuid() };

            var copy = SettingsHelper.DeserializeFromString<Dorvolor.Server.LoginLayer.DbInfo>(SettingsHelper.SerializeToString(info));

            Assert.Equal(info.Identifier, copy.Identifier);
            Assert.Equal("Main", copy.Name);
            Assert.Null(SettingsHelper.DeserializeFromString<Dorvolor.Server.LoginLayer.DbInfo>("<not a contract"));
        }
    }
}
