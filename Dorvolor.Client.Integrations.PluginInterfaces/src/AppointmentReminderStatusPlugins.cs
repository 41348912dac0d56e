/*
 * Status codes that appointment reminder update events carry, each with an explicit fixed value.
 */
namespace Dorvolor.Client.Integrations.PluginInterfaces
{
	public enum AppointmentReminderStatusPlugins
	{
		Answered = 1,
		AnsweredMachine = 2,
		AnsweredHuman = 3,
		Busy = 4,
		NoAnswer = 5,
		Failed = 6,
		Sent = 7,
		ConfirmedAppt = 8,
		CancelAppt = 9,
		LeaveMessage = 10,
		None = 11
	}
}
