/*
 * Routed event data naming a report to run, its settings, and a ViewReportInitially flag.
 */
using Dorvolor.DataTypes.ReportSettings;
using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class RunReportRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Stores all three values exactly as given; a null name or settings object is not rejected
        /// here.
        /// </summary>
        public RunReportRoutedEventArgs(string reportName, ReportSettings reportSettings, bool viewReportInitially)
        {
            this.ReportName = reportName;
            this.ReportSettings = reportSettings;
            this.ViewReportInitially = viewReportInitially;
        }

        public string ReportName { get; set; }
        
        public ReportSettings ReportSettings { get; set; }
        
        public bool ViewReportInitially { get; set; }
    }
}
