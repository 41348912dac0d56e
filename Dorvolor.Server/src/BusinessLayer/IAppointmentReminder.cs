/*
 * Declares WCF operations for appointment reminders: a batch reminder status update, a reminder
 * information query, and creation of a custom reminder from text that returns an int.
 */
#region Imports

using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Enumerations;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    /// <summary>
    /// Interface that provices business layer methods for appointment functionality
    /// </summary>
    [ServiceContract]
    public interface IAppointmentReminder : IBaseBusinessLayerContract
    {
        #region Methods

        /// <summary>
        /// Unlike IAppointment.AppointmentReminderUpdate, the ids arrive as one string and a bool
        /// result is returned.
        /// </summary>
        [OperationContract]
        bool AppointmentReminderUpdate(string appointmentIds, AppointmentReminderStatus AppointmentReminderStatus, string messageUrl);

        [OperationContract]
        string GetReminderInformation(int sgid, Dictionary<int, string> subgroupResponses, ReportTableType reportTableType);

        [OperationContract]
        int CreateCustomReminder(string reminderText);

        #endregion
    }
}
