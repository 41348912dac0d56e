/*
 * Serves patient sign-in: finding a patient by fingerprint or name, reading alerts, marking
 * arrival and listing offices. Each public method creates a fresh DorvolorPatientAccess and passes
 * its arguments straight through, so no state is kept between calls. The private ViewPoint methods
 * instead run SQL against Global.ConnectStr themselves. Their name search returns today's
 * unarrived appointments as XML that carries its own schema, and marking arrival stamps
 * apArrivalTime, which removes that appointment from later searches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Helpers;

namespace OurDataAccess.SignIn
{
    public static class Patient
    {
        public static String FindFingerPrint(byte[] biometricData)
        {
            return new DorvolorPatientAccess().GetOnDeckDataByFingerprint(biometricData);
        }
        public static String FindPatient(String searchData, Int32 officeId)
        {
            return new DorvolorPatientAccess().GetOnDeckDataByPatientNameSearch(searchData, officeId);
        }

        public static List<Alert> GetPatientAlerts(Int32 patientId)
        {
            return new DorvolorPatientAccess().GetPatientAlerts(patientId);
        }

        /// <summary>
        /// The sign-in result is not inspected; the string returned is just the appointmentId
        /// passed in, so 42 gives "42".
        /// </summary>
        public static String ValidatePatientAppointment(Int32 patientId, Int32 appointmentId)
        {
            DorvolorPatientAccess patientAccess = new DorvolorPatientAccess();
            patientAccess.SignInPatient(patientId, appointmentId);           
            return appointmentId.ToString();
        }

        private static String FindPatientViewPoint(string PatientName)
        {
            SqlConnection conn = new SqlConnection(Global.ConnectStr);
            SqlCommand cmd = new SqlCommand();

            // Matches only appointments with status 0, dated today by the server clock (convert
            // style 1 gives mm/dd/yy), and with no arrival time yet; the name may match either the
            // last or the first name.
            string SQL1 =
                 "SELECT paid, apid, paFullName, paBirthDate, paAddr1, paPhone, paNextDentalVisit, apDate, apTime, apDateTime " +
                        "FROM patient, appointment " +
                        "WHERE apPAid=paid and apStatus=0 and apDate = convert(varchar(8), getdate(),1) " +
                            "and (apArrivalTime is null) and (paLastName LIKE @PatientNameLast " +
                            "OR paFirstName LIKE @PatientNameFirst) " +
                        "ORDER BY paid";

            string finalXml = string.Empty;
            string patientName = "";
            string lastName = "";

            // A multi-word entry uses its first word as the first name and its last word as the
            // last name, so "Ann Marie Lee" searches Ann and Lee; a single word is tried against
            // both names.
            string[] tempPatientName = PatientName.Split(' ');
            if (tempPatientName.Count() > 1)
            {
                patientName = tempPatientName.First().Trim();
                lastName = tempPatientName.Last().Trim();
            }
            else
            {
                patientName = PatientName.Trim();
                lastName = PatientName.Trim();
            }

            // Only terms longer than one character become prefix patterns: "Le" turns into "Le%",
            // while "L" stays an exact match.
            if (patientName.Length > 1) { patientName = patientName + "%"; }
            if (lastName.Length > 1) { lastName = lastName + "%"; }

            cmd.Connection = conn;
            cmd.CommandText = SQL1;
            cmd.Parameters.Add("@PatientNameLast",
                SqlDbType.VarChar, 80).Value = lastName;
            cmd.Parameters.Add("@PatientNameFirst",
                SqlDbType.VarChar, 80).Value = patientName;
            cmd.CommandTimeout = Global.SqlTimeout;

            // The connection is left closed here; Fill opens it for the query and closes it again
            // afterwards.
            SqlDataAdapter adapter = new SqlDataAdapter(cmd);
            try
            {
                DataSet dst = new DataSet();
                adapter.Fill(dst, "Patients");
                StringWriter sw = new StringWriter();
                dst.WriteXml(sw, XmlWriteMode.WriteSchema);
                finalXml = sw.ToString();
            }
            catch (Exception)
            {
                throw;
            }
            return finalXml;
        }

        private static List<Alert> GetPatientAlertsViewPoint(long paid)
        {
            List<Alert> alerts = DataHelper.GetData<Alert>(
                Global.ConnectStr, 
                0,
                "aaPAid = " + paid);
            
            // Keeps alerts whose window covers the current time, where a missing start or end date
            // means open-ended, and then keeps only those flagged IsSignInStop.
            var tempData = alerts.Where(a => (!a.StartDate.HasValue || a.StartDate <= DateTime.Now)
                &&
                (a.EndDate.HasValue ? a.EndDate > DateTime.Now : true));
            tempData = tempData.Where(a => a.IsSignInStop);
            return tempData.ToList<Alert>();
        }

        private static String ValidatePatientAppointmentViewPoint(long apid)
        {
            SqlConnection conn = new SqlConnection(Global.ConnectStr);
            SqlCommand cmd = new SqlCommand();
            // Setting apArrivalTime is what drops this appointment out of FindPatientViewPoint,
            // which only returns rows where it is null.
            string sql1 = "update appointment set apArrivalTime = getdate() where apid = @APID";

            cmd.Connection = conn;
            cmd.CommandText = sql1;
            cmd.Parameters.Add("@APID", SqlDbType.Int).Value = apid;

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
            catch (Exception)
            {
                throw;
            }

            // Returns the id as text whether or not any row was updated.
            return apid.ToString();
        }

        public static List<GenericDbItem> GetOffices(int currentOfficeFilterId)
        {
            return new DorvolorPatientAccess().GetOffices(currentOfficeFilterId);
        }        
    }
}
