using System.Xml.Linq;
using Dorvolor.Client.Settings;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.Helpers;
using Xunit;

namespace Dorvolor.Client.Tests
{
    public class SettingsTests
    {
        private static Integrations CreateSettings(bool includeTransaction)
        {
            // Mono's DependencyObject refuses null for these, so they are set.
            return new Integrations
            {
                OrthoBancIncludeTransactionOnDepositSlip = includeTransaction,
                ClaimConnectPatientFormSettings = new ElectronicInsuranceSettings(),
                ClaimConnectScheduledFormSettings = new ElectronicInsuranceSettings()
            };
        }

        /// <summary>
        /// Save sends the operator's settings under GetSettingsFieldName(Operator); a load answers
        /// with the operator's and the practice's fields. Reload reads the operator's field back,
        /// Reset-style loads the practice's.
        /// </summary>
        [Fact]
        public void SavedSettingsAreReadBackUnderTheNameTheyAreSavedUnder()
        {
            var operatorSettings = CreateSettings(true);
            var practiceSettings = CreateSettings(false);
            var stored = new XElement("Settings", new XElement("Operator",
                new XElement(OurSettingsBase.GetSettingsFieldName(operatorSettings, SettingsType.Operator),
                    Compression.Decompress(OurSettingsBase.GetSerializedSettings(operatorSettings))),
                new XElement(OurSettingsBase.GetSettingsFieldName(practiceSettings, SettingsType.Universal),
                    Compression.Decompress(OurSettingsBase.GetSerializedSettings(practiceSettings)))));
            var loaded = Compression.Compress(stored.ToString(), CompressionType.GZip);

            Assert.True(OurSettingsBase.Deserialize<Integrations>(new Integrations(), loaded, SettingsType.Instance).OrthoBancIncludeTransactionOnDepositSlip);
            Assert.False(OurSettingsBase.Deserialize<Integrations>(CreateSettings(true), loaded, SettingsType.Application).OrthoBancIncludeTransactionOnDepositSlip);
        }

        [Fact]
        public void UnreadableSettingsLeaveTheGivenSettings()
        {
            var settings = CreateSettings(true);

            Assert.Same(settings, OurSettingsBase.Deserialize<Integrations>(settings, "not compressed settings", SettingsType.Operator));
        }
    }
}
