using System;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using Dorvolor.DataTypes.ReportSettings;

namespace Dorvolor.Client
{
    /// <summary>
    /// A saved report selection the user can run in one click, or a folder (IsFolder) that holds
    /// other quick reports in Children. Kept in Settings.Reports.QuickReportList.
    /// </summary>
    public class QuickReport
    {
        public QuickReport()
        {
        }

        public QuickReport(bool isFolder, ReportSettings reportSettings, string description, bool isPrintOnly, PrinterSettings printerSettings)
        {
            IsFolder = isFolder;
            ReportSettings = reportSettings;
            Description = description;
            IsPrintOnly = isPrintOnly;
            PrinterSettings = printerSettings;
        }

        public bool IsFolder { get; set; }

        public ReportSettings ReportSettings { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Runs straight to the printer instead of showing the report.
        /// </summary>
        public bool IsPrintOnly { get; set; }

        /// <summary>
        /// Local to this machine: it is cleared before the settings are sent to the server.
        /// </summary>
        public PrinterSettings PrinterSettings { get; set; }

        /// <summary>
        /// Null until the first child is added.
        /// </summary>
        public ObservableCollection<QuickReport> Children { get; set; }

        public void AddChild(QuickReport quickReport)
        {
            if (Children == null)
            {
                Children = new ObservableCollection<QuickReport>();
            }

            Children.Add(quickReport);
        }
    }

    /// <summary>
    /// A quick report's printer choice, kept in the local settings file
    /// (SettingsWrapper.QuickReportPrintSettings) because the server copy drops printers.
    /// </summary>
    [Serializable]
    public class QuickReportPrinterSetting
    {
    }

    /// <summary>
    /// A workflow report's printer choice, kept in the local settings file
    /// (SettingsWrapper.WorkflowReportPrintSettings, keyed by report id).
    /// </summary>
    [Serializable]
    public class PrinterSettingsObject
    {
    }
}
