/*
 * Serializable security areas numbered 0 to 12 in declaration order. Some descriptions differ from
 * member names; PracticeAdministration shows as Employee Administration and GeneralAdministration
 * shows as Program Administration.
 */
using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
	[Serializable]
	public enum EdgeSecurityType {
		/// <summary>
		/// Scheduling, Imaging, Insurance and General have no Description attribute.
		/// </summary>
		Scheduling,

		[Description("Employee Administration")] PracticeAdministration,

		Imaging,

		[Description("Patient Financial")] PatientFinancial,

		[Description("Office Financial")] OfficeFinancial,

		Insurance,

		[Description("Patient Tracker")] PatientTracker,

		[Description("Time Clock")] TimeClock,

		[Description("Treatment")] Treatment,

		[Description("Patient Record")] PatientRecord,

		[Description("Program Administration")] GeneralAdministration,

		General,

		[Description("Patient Rewards")] PatientRewards
	}
}
