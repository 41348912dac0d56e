using System;
using System.Globalization;
using Dorvolor.DataTypes.Enumerations;
using Xunit;

namespace Dorvolor.Client.Tests
{
    [Collection("Application data")]
    public class LocalSettingsTests
    {
        [Fact]
        public void LoginByLocationIsReadBackFromTheSettingsFile()
        {
            SettingsWrapper.Default.LoginByLocation = true;

            Assert.True(SettingsWrapper.Default.LoginByLocation);
        }

        [Fact]
        public void VolumeIsReadBackUnderACommaDecimalCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                SettingsWrapper.Default.EdgeAnimationsDefaultVideoVolume = 0.5f;

                Assert.Equal(0.5f, SettingsWrapper.Default.EdgeAnimationsDefaultVideoVolume);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void FeatureUseIsStoredOncePerDay()
        {
            SettingsWrapper.Default.FeatureUsages = null;
            var today = DateTime.Today;

            Globals.IntegrationAccessed(EdgeIntegration.PatientRewards, today);
            Globals.IntegrationAccessed(EdgeIntegration.PatientRewards, today.AddHours(15));
            Globals.IntegrationAccessed(EdgeIntegration.PatientRewards, today.AddDays(1));

            Assert.Equal(2, SettingsWrapper.Default.FeatureUsages.Count);
        }
    }
}
