using System.Collections.Generic;
using Xunit;

namespace Dorvolor.Client.Integrations.PluginInterfaces.Tests
{
    public class SerializeHelperTests
    {
        [Fact]
        public void PluginSettingsSurviveTheRoundTrip()
        {
            // The new patient screen reads its plugins' system settings back in this form.
            var settings = new Dictionary<string, string> { { "Server", "reminders" }, { "Port", "8080" } };

            var text = SerializeHelper.SerializeToString(settings);
            var read = SerializeHelper.DeserializeFromString<Dictionary<string, string>>(text);

            Assert.Equal(settings, read);
        }

        [Fact]
        public void BadInputGivesEmptyValues()
        {
            Assert.Equal(string.Empty, SerializeHelper.SerializeToString<Dictionary<string, string>>(null));
            Assert.Empty(SerializeHelper.DeserializeFromString<Dictionary<string, string>>("<not settings"));
            Assert.Empty(SerializeHelper.DeserializeFromString<Dictionary<string, string>>(string.Empty));
        }
    }
}
