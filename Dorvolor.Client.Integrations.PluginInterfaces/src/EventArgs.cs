using System;
using System.Collections.Generic;

namespace Dorvolor.Client.Integrations.PluginInterfaces
{
    /// <summary>
    /// Payload of IReminder.SelectSubgroupEvent.
    /// </summary>
    public class EventArgsSelectSubgroup : EventArgs
    {
        public int SubgroupId { get; set; }
        public string SubgroupName { get; set; }
        public Dictionary<int, string> SubgroupResponses { get; set; }
    }

    /// <summary>
    /// Payload of IReminder.AppointmentReminderUpdateEvent. The event's summary asks that every
    /// property be filled before it is raised.
    /// </summary>
    public class EventArgsAppointmentReminderUpdate : EventArgs
    {
        public bool Successful { get; set; } //indicates whether the plugin succeeded in updating the appt reminder item in the db
        public string AppointmentIds { get; set; } //contains the appts that are ready for db update
        public AppointmentReminderStatusPlugins AppointmentReminderStatus { get; set; }
        public string MessageURL { get; set; }
    }

    /// <summary>
    /// Payload of IReminder.GetReminderInformationEvent. ReportTableType says which kind of table
    /// XmlData belongs to.
    /// </summary>
    public class EventArgsReminderInformation : EventArgs
    {
        public string XmlData { get; set; }
        public ReportTableTypePlugins ReportTableType { get; set; }
        public int SubgroupId { get; set; }
        public Dictionary<int, string> SubgroupResponses { get; set; }
    }

    /// <summary>
    /// Payload of IReminderEditor.PhoneSystemSettings, raised once the prefix and area code are
    /// known.
    /// </summary>
    public class EventArgsE164Info : EventArgs
    {
        public string E164Prefix { get; set; }
        public string E164AreaCode { get; set; }
    }

    public class EventArgsOpenPatient : EventArgs
    {
        public int PatientId { get; set; } //The PatientNum of the patient to open
    }
}
