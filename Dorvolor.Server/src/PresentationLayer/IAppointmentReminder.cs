using System.ServiceModel;
using System.Collections.Generic;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.PresentationLayer {

	/// <summary>
	/// The IAppointmentReminder service contract
	/// </summary>
	[ServiceContract]
	public interface IAppointmentReminder : IBasePresentationLayerContract {

		/// <summary>
		/// Updates the appointments to the correct reminder status
		/// </summary>
		/// <param name="appointmentIds">the appointment ids delimited by commas.</param>
		/// <param name="AppointmentReminderStatus">the reminder status</param>
		/// <param name="messageUrl">the message url</param>
		/// <returns>if the update was successful</returns>
		[OperationContract]
		bool AppointmentReminderUpdate( string appointmentIds, AppointmentReminderStatus AppointmentReminderStatus, string messageUrl );

		/// <summary>
		/// Gets the reminder information from the system
		/// </summary>
		/// <param name="sgid">The sub group id from a previous call</param>
		/// <param name="subgroupResponses">The previous responses</param>
		/// <param name="reportTableType">The report table type to search on for advanced filtering</param>
		/// <returns>the reminder information as a byte array that ultimately provides the List&lt;ReminderInfo></returns>
		/// <remarks>
		/// The first time is ethe sgid and subgroup responses should be null, if that should be 0
		/// </remarks>
		[OperationContract]
		string GetReminderInformation( int sgid, Dictionary<int, string> subgroupResponses, ReportTableType reportTableType );
	}
}
