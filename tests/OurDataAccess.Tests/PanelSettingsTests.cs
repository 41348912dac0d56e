using System;
using Microsoft.Win32;
using OurDataAccess.HumanResources;
using Xunit;

namespace OurDataAccess.Tests
{
    /// <summary>
    /// The HR panel settings live in HKEY_CURRENT_USER\Software\OrthoII\HR (Mono keeps it in a file).
    /// </summary>
    public class PanelSettingsTests : IDisposable
    {
        public PanelSettingsTests()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\OrthoII\HR", false);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\OrthoII\HR", false);
        }

        [Fact]
        public void StoredSettingsAreReadBack()
        {
            PanelSettings.PersonalPanelPosition = 3;
            PanelSettings.PersonalPanelVisible = false;
            PanelSettings.ChecklistPanelVisible = true;
            PanelSettings.CollapsedPanelAlignment = "Left";

            Assert.Equal(3, PanelSettings.PersonalPanelPosition);
            Assert.False(PanelSettings.PersonalPanelVisible);
            Assert.True(PanelSettings.ChecklistPanelVisible);
            Assert.Equal("Left", PanelSettings.CollapsedPanelAlignment);
        }

        [Fact]
        public void NothingStoredShowsOnlyThePersonalPanelAtPositionZero()
        {
            Assert.True(PanelSettings.PersonalPanelVisible);
            Assert.False(PanelSettings.ChecklistPanelVisible);
            Assert.Equal(0, PanelSettings.PersonalPanelPosition);
        }
    }
}
