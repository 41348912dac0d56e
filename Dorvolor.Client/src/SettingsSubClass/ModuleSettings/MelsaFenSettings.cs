namespace Dorvolor.Client.SettingsSubClass.ModuleSettings {
    /// <summary>
    /// Settings of the cephalometric tracing program (MelsaFen), kept in the local settings file.
    /// </summary>
    public class MelsaFenSettings {
        /// <summary>
        /// 1 calibrates from CalibrationValue alone (manual); any other value asks for two clicks
        /// CalibrationValue millimetres apart.
        /// </summary>
        public int CalibrationMode { get; set; }

        public double CalibrationValue { get; set; } = 10;

        public bool AudioPrompts { get; set; }

        public bool DisplayStructures { get; set; } = true;

        public bool DisplayAbbreviations { get; set; } = true;

        /// <summary>
        /// Magnification of the zoom window.
        /// </summary>
        public double ZoomLevel { get; set; } = 2;
    }
}
