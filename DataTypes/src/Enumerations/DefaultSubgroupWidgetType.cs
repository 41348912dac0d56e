/*
 * Default subgroup widget kinds, each with an explicit number and a Description holding its
 * display name. The numbers have gaps and do not follow declaration order, so each value is fixed
 * by what is written beside it, not by its position. For example, TodaysAppointments is 205 while
 * the member after it, TomorrowsAppointments, is 181.
 */
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
    public enum DefaultSubgroupWidgetType {
        [Description("Today's Past Due")] TodaysPastDue = 167,
        [Description("Today's Uncharted Patients")] TodaysUnchartedPatients = 170,
        [Description("Needs Appointment")] NeedsAppointment = 172,
        [Description("Waiting On Decision")] WaitingOnDecision = 173,
        [Description("Nearby Birthdays")] NearbyBirthdays = 178,
        [Description("Today's Appointments")] TodaysAppointments = 205,
        [Description("Tomorrow's Appointments")] TomorrowsAppointments = 181,
        [Description("Today's Appointments Without Email")] TodaysAppointmentsWithoutEmail = 206,
        [Description("Appointments By Date")] AppointmentsByDate = 207,
        [Description("Yesterday's Uncharted Patients")] YesterdaysUnchartedPatients = 210,
        [Description("Tomorrow's Past Due")] TomorrowsPastDue = 211,
        /// <summary>
        /// The two recall members use 146 and 147, lower than every member above them, and the two
        /// Through variants continue at 213 and 214.
        /// </summary>
        [Description("Recalls This Month")] RecallsThisMonth = 146,
        [Description("Recalls Next Month")] RecallsNextMonth = 147,
        [Description("Recalls Through This Month")] RecallsThroughThisMonth = 213,
        [Description("Recalls Through Next Month")] RecallsThroughNextMonth = 214,
        /// <summary>
        /// The call list members run consecutively from 301 to 315, one number per member in
        /// listing order.
        /// </summary>
        [Description("Call List - Broken Appointments")] CallListBrokenAppointments = 301,
        [Description("Call List - Contract Delinquency Information Only")] CallListContractDelinquencyInformationOnly = 302,
        [Description("Call List - Completed AXS Requests")] CallListCompletedAxsRequests = 303,
        [Description("Call List - Upcoming AXS Requests")] CallListUpcomingAxsRequests = 304,
        [Description("Call List - Claim Types")] CallListClaimTypes = 305,
        [Description("Call List - Patient Callback Information")] CallListPatientCallbackInformation = 306,
        [Description("Call List - Patient Birthdays")] CallListPatientBirthdays = 307,
        [Description("Call List - Insurance Verification Report")] CallListInsuranceVerificationReport = 308,
        [Description("Call List - Past Insurance Verification Report")] CallListPastInsuranceVerificationReport = 309,
        [Description("Call List - Upcoming Patient Appointments")] CallListUpcomingPatientAppointments = 310,
        /// <summary>
        /// The member name keeps its underscore, while its display text reads "Call List - Homecare
        /// Text".
        /// </summary>
        [Description("Call List - Homecare Text")] CallListHomecare_Text = 311,
        [Description("Call List - Lost Patients")] CallListLostPatients = 312,
        [Description("Call List - Future Patients")] CallListFuturePatients = 313,
        [Description("Call List - Lapsed Patients")] CallListLapsedPatients = 314,
        [Description("Call List - Recall")] CallListRecall = 315
    }
}
