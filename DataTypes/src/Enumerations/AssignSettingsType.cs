/*
 * Settings categories with explicit codes 0 to 17. Each carries a Description for display and an
 * Abbreviation string shared by several members: Widgets, Reports, DorvolorMain, Modules or
 * RibbonSettings.
 */
using System.ComponentModel;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.Enumerations {
    public enum AssignSettingsType {
        /// <summary>
        /// Abbreviation is not unique: ApplicationWidgets through PracticeMonitorGoals (0 to 3) all
        /// share Widgets, so an abbreviation cannot map back to a single member.
        /// </summary>
        [Description("Widgets - Application"), Abbreviation("Widgets")]
        ApplicationWidgets = 0,
        [Description("Widgets - Dashboard"), Abbreviation("Widgets")]
        DashboardWidgets = 1,
        [Description("Widgets - Patient Folder"), Abbreviation("Widgets")]
        PatientFolderWidgets = 2,
        [Description("Practice Monitor Goals"), Abbreviation("Widgets")]
        PracticeMonitorGoals = 3,
        [Description("Reporting"), Abbreviation("Reports")]
        Reporting = 4,
        [Description("Imaging"), Abbreviation("DorvolorMain")]
        Imaging = 5,
        [Description("Messaging"), Abbreviation("DorvolorMain")]
        Messaging = 6,
        [Description("Tooth Chart"), Abbreviation("DorvolorMain")]
        ToothChart = 7,
        [Description("Search"), Abbreviation("DorvolorMain")]
        Search = 8,
        [Description("Financial"), Abbreviation("DorvolorMain")]
        Financial = 9,
        [Description("General"), Abbreviation("DorvolorMain")]
        General = 10,
        [Description("Patient Folder Panels"), Abbreviation("DorvolorMain")]
        PatientPanels = 11,
        [Description("Patient Tracker"), Abbreviation("Modules")]
        PatientTracker = 12,
        [Description("Scheduler"), Abbreviation("Modules")]
        Scheduler = 13,
        [Description("Treatment Chart"), Abbreviation("Modules")]
        TxChart = 14,
        /// <summary>
        /// HrManagerPanels (15) joins the DorvolorMain group out of numeric order, after the
        /// Modules block of 12 to 14.
        /// </summary>
        [Description("HR Manager Panels"), Abbreviation("DorvolorMain")]
        HrManagerPanels = 15,
        /// <summary>
        /// MailMerge (16) shares the Reports abbreviation with Reporting (4).
        /// </summary>
        [Description("Mail Merge"), Abbreviation("Reports")]
        MailMerge = 16,
        [Description("Ribbon Settings"), Abbreviation("RibbonSettings")]
        RibbonSettings = 17
    }
}
