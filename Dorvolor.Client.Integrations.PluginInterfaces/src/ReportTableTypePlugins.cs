/*
 * Kinds of report table that reminder information events tag their XML data with; the explicit
 * values are not contiguous.
 */
namespace Dorvolor.Client.Integrations.PluginInterfaces
{
	public enum ReportTableTypePlugins
	{
		Patient = 1,
		Appointment = 2,
		Insurance = 5,
		Contract = 7,
		OnlineForm = 12,
		ResponsibleParty = 17,
		Professional = 35,
		Family = 45,
		Operator = 47,
		Referral = 51,
		ContractProposalDetails = 55,
		PatientResParty = 56,
		Employer = 61,
		PatientProfessional = 63
	}
}
