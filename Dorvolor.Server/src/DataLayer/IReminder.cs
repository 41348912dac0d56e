/*
 * Declares the WCF contract for reminders. It creates a standalone reminder from text, loads
 * recall and appointment reminders, and saves appointment reminders.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Entities;
using Dorvolor.Server.BusinessLayer;
using System.ServiceModel;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IReminder : IBaseDataLayerContract, IBaseServiceContract
    {
		/// <summary>
		/// Creates a new Standalone Reminder with reminderText
		/// </summary>
		/// <param name="reminderText"></param>
		/// <param name="isRecallReminder"></param>
		/// <returns></returns>
		[OperationContract]
		int CreateStandAloneReminder(string reminderText, bool isRecallReminder);

		/// <summary>
		/// Both loaders take includeInactive. Only appointment reminders have a save in this
		/// contract.
		/// </summary>
		[OperationContract]
		List<RecallReminder> GetRecallReminders(bool includeInactive);

		[OperationContract]
		List<Reminder> GetAppointmentReminders(bool includeInactive);

		[OperationContract]
		void SaveAppointmentReminders(List<Reminder> reminders);
	}
}
