using System.Collections.Generic;
using Dorvolor.DataTypes.Enumerations;
using ImagingLibrary;
using Xunit;

public class OfficeSettingsTests
{
    /// <summary>Office settings kept in a dictionary, loaded the way a program's subclass loads them.</summary>
    class OfficeSettings : ImagingOfficeSettingsBase
    {
        public readonly Dictionary<string, string> Store;

        public OfficeSettings(Dictionary<string, string> store) { Store = store; }

        public override void Load()
        {
            IsImageBurnEnabled = GetSystemDataBool("IsImageBurnEnabled", true);
            IsPanorexOrientationMirrored = GetSystemDataBool("IsPanorexOrientationMirrored", false);
            CornerRadius = GetSystemDataInt("CornerRadius", 5);
            LayoutExportSize = GetLayoutExportSize("LayoutExportSize", LayoutExportSize.NoSize);
            ImagingDateFormat = GetImagingDateFormat("ImagingDateFormat", ImagingDateFormat.Mdyyyy);
            ZoomType = GetZoomType("ZoomType", ImagingZoomType.Standard);
            LogoCaptionItems = GetSettingsObject("LogoCaptionItems", GetDefaultLogoCaptionItems());
        }

        protected override string GetSystemData(string key)
        {
            string value;
            return Store.TryGetValue(key, out value) ? value : null;
        }

        protected override void SetSystemData(string key, string value) { Store[key] = value; }
    }

    [Fact]
    public void Saved_settings_are_read_back_by_Load()
    {
        var store = new Dictionary<string, string>();
        var saved = new OfficeSettings(store)
        {
            IsImageBurnEnabled = false,
            IsPanorexOrientationMirrored = true,
            CornerRadius = 12,
            ImagingDateFormat = ImagingDateFormat.ddMMMyyyy,
            ZoomType = ImagingZoomType.DragBoxZoom,
            LogoCaptionItems = new List<CaptionItem> { new CaptionItem(CaptionType.ImageDate, 3) },
        };
        saved.Save();

        var loaded = new OfficeSettings(store);
        loaded.Load();
        Assert.False(loaded.IsImageBurnEnabled);
        Assert.True(loaded.IsPanorexOrientationMirrored);
        Assert.Equal(12, loaded.CornerRadius);
        Assert.Equal(ImagingDateFormat.ddMMMyyyy, loaded.ImagingDateFormat);
        Assert.Equal(ImagingZoomType.DragBoxZoom, loaded.ZoomType);
        var item = Assert.Single(loaded.LogoCaptionItems);
        Assert.Equal(CaptionType.ImageDate, item.Type);
        Assert.Equal(3, item.Line);
    }

    [Fact]
    public void Missing_or_unreadable_values_give_the_defaults_which_are_then_stored()
    {
        var store = new Dictionary<string, string> { { "CornerRadius", "round" }, { "ZoomType", "Sideways" }, { "LogoCaptionItems", "<broken" } };
        var settings = new OfficeSettings(store);
        settings.Load();

        Assert.Equal(5, settings.CornerRadius);
        Assert.Equal(ImagingZoomType.Standard, settings.ZoomType);
        Assert.Equal(4, settings.LogoCaptionItems.Count);
        Assert.Equal("5", store["CornerRadius"]);
        Assert.Equal("Standard", store["ZoomType"]);
        Assert.Equal("True", store["IsImageBurnEnabled"]);
        Assert.Equal("NoSize", store["LayoutExportSize"]);
        Assert.Contains("PatientFullName", store["LogoCaptionItems"]);
    }
}
