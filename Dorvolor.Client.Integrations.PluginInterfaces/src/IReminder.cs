using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Dorvolor.Client.Integrations.PluginInterfaces
{
    /// <summary>
    /// Contract for reminder plugins. The plugin raises the events declared here and the host
    /// handles them, while the host calls the SMS, phonetic and recording methods on the plugin.
    /// </summary>
    public interface IReminder : IPlugin
    {
        void RefreshGui();
        
        /// <summary>
        /// Returns the GUI to the host app. This GUI must either be in its entirety or as a full view.
        /// </summary>
        /// <param name="isCompactView">If true, the plugin returns the compact view. If false, the plugin returns the full view.</param>
        /// <returns>A UserControl containing the entirety of the GUI.</returns>
        UserControl GetGui(Boolean isCompactView = false);

        /// <summary>
        /// When firing this event, make sure EventArgsAppointmentReminderUpdate contains all relevant information.
        /// </summary>
        event EventHandler<EventArgsAppointmentReminderUpdate> AppointmentReminderUpdateEvent;

        /// <summary>
        /// Carries XML data with its ReportTableTypePlugins table type, plus a subgroup id and that
        /// subgroup's responses keyed by int.
        /// </summary>
        event EventHandler<EventArgsReminderInformation> GetReminderInformationEvent;

        /// <summary>
        /// Carries only the PatientId of the patient to open.
        /// </summary>
        event EventHandler<EventArgsOpenPatient> OpenPatientEvent;

        /// <summary>
        /// Carries the subgroup id, its name and its responses keyed by int.
        /// </summary>
        event EventHandler<EventArgsSelectSubgroup> SelectSubgroupEvent;

        /// <summary>
        /// This be called on itself to check whether message can be sent.
        /// </summary>
        /// <param name="to">10 digit number without 1.</param>
        void SendSms(string to, string message);

        /// <summary>
        /// Test the phonetic of a certain message.
        /// </summary>
        void TestPhonetic(string message);

        /// <summary>
        /// Returns an xml item that contains all reminder lists not yet recorded in the database. It is sent
        /// to the plugin on program initialization.
        /// </summary>
        string GetSmsNotRecorded();

        /// <summary>
        /// Instructs the plugin on the slids to be recorded as "sent".
        /// </summary>
        /// <param name="slids">Each slid corresponds to a given week of appointments.</param>
        void RecordSms(List<int> slids); 

        #region Properties

        /// <summary>
        /// Indicates whether the plugin produces delivery reports.
        /// This will enable the automated SMS processing if that feature is enabled in the host.
        /// If the feature is disabled then the plugin will still be called.
        /// </summary>
        Boolean ReceiveSmsAlerts { get; }

        #endregion
    }
}
