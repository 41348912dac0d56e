/*
 * Declares the WCF contract for appointment reminders. It sets a reminder status on appointments
 * passed as one id string along with a message URL, and reads reminder data for a subgroup and its
 * responses as a string.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IAppointmentReminder : IBaseDataLayerContract
    {
        [OperationContract]
        bool AppointmentReminderUpdate(string appointmentIds, AppointmentReminderStatus AppointmentReminderStatus,
                                       string messageUrl);

        [OperationContract]
        string GetReminderInformation(int sgid, Dictionary<int, string> subgroupResponses, ReportTableType reportTableType);
    }
}
