/*
 * Reads and writes operator timeclock data directly through SQL on Global.ConnectStr, with a new
 * connection and command per call. The read methods load one named table into a DataSet and return
 * it as XML with the schema embedded, so the table name given to Fill becomes the element name the
 * caller sees. SaveEmployeeClockIn and SaveEmployeeClockOut append rows to Timeclock, and
 * GetTimeclockInfo and GetEmployeeClockIN read back the newest row, whose tkAction tells which of
 * the two wrote last. The two list queries exclude four fixed operator names.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Data;

namespace OurDataAccess.Timeclock
{
    public static class Employee
    {
        /// <summary>
        /// Lists operators by name, leaving out inactive ones and four fixed account names; because
        /// the test is opInactive &lt;&gt; 1, a row with a NULL opInactive is left out too.
        /// </summary>
        public static string GetEmployees()
        {

            SqlConnection conn = new SqlConnection(Global.ConnectStr);
            SqlCommand cmd = new SqlCommand();

            string SQL1 =
                "SELECT opid, opName FROM Operator " +
                "WHERE opInactive <> 1 and opName <> 'O2ADMIN' and opName <> 'Admin' and opName <> 'O2Guest' " +
                 "and opName <> 'NOT LOGGED IN' " +
                "ORDER BY opName";

            string finalXml = string.Empty;

            cmd.Connection = conn;
            cmd.CommandText = SQL1;
            cmd.CommandTimeout = Global.SqlTimeout;

            // The connection is never opened here; Fill opens it for the query and closes it
            // afterwards.
            SqlDataAdapter adapter = new SqlDataAdapter(cmd);
            try
            {
                DataSet dst = new DataSet();
                adapter.Fill(dst, "EmployeeNames");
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

        /// <summary>
        /// Returns one row per active operator holding their latest Timeclock entry, found by
        /// joining each row to that operator's MAX(tkDate); operators with no Timeclock rows do not
        /// appear.
        /// </summary>
        public static string GetTimeclockInfo()
        {

            SqlConnection conn = new SqlConnection(Global.ConnectStr);
            SqlCommand cmd = new SqlCommand();

            // Unlike GetEmployees this filter is opInactive=0, so only rows holding exactly 0
            // count as active. If two rows for one operator share the newest tkDate, both are
            // returned.
            string SQL1 =
                    "SELECT opName, tkid, tkAction, tkMessage, tkDate, tkOrigDate " +
                                "FROM Timeclock a, " +
                                "(SELECT tkOPid, 'MaxTime'=MAX(tkDate) FROM Timeclock GROUP BY tkOPid) b " +
                                ", Operator c " +
                                "WHERE b.tkOPid=a.tkOPid and b.MaxTime=a.tkDate and c.opid=a.tkOPid " +
                                        "and c.opInactive=0 and c.opName <> 'O2ADMIN' " +
                                        "and c.opName <> 'Admin' and c.opName <> 'O2Guest' " +
                                        "and c.opName <> 'NOT LOGGED IN' ORDER BY opName ASC";

            string finalXml = string.Empty;

            cmd.Connection = conn;
            cmd.CommandText = SQL1;
            cmd.CommandTimeout = Global.SqlTimeout;

            SqlDataAdapter adapter = new SqlDataAdapter(cmd);
            try
            {
                DataSet dst = new DataSet();
                adapter.Fill(dst, "TimeclockStatus");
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

        /// <summary>
        /// Returns the Operator row for opid as XML in a table named EmployeePassword; an unknown
        /// opid yields the schema with no rows.
        /// </summary>
        public static string GetEmployeePassword(long opid)
        {

            SqlConnection conn = new SqlConnection(Global.ConnectStr);
            SqlCommand cmd = new SqlCommand();

            string SQL1 =
                    "SELECT opid, opPassword, opSEid " +
                                        "FROM Operator " +
                                        "WHERE opid=@opid";

            string finalXml = string.Empty;

            cmd.Connection = conn;
            cmd.CommandText = SQL1;
            cmd.Parameters.Add("@opid", SqlDbType.Int).Value = opid;
            cmd.CommandTimeout = Global.SqlTimeout;

            SqlDataAdapter adapter = new SqlDataAdapter(cmd);
            try
            {
                DataSet dst = new DataSet();
                adapter.Fill(dst, "EmployeePassword");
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

        /// <summary>
        /// Gives the newest Timeclock row for one operator, joined to the operator's name. With no
        /// Timeclock rows MaxTime is NULL, nothing equals it, and the table comes back empty.
        /// </summary>
        public static string GetEmployeeClockIN(long opid)
        {

            SqlConnection conn = new SqlConnection(Global.ConnectStr);
            SqlCommand cmd = new SqlCommand();

            // The single @opid parameter feeds all three places it appears in the text.
            string SQL1 =
                    "SELECT opName, tkid, tkOPid, tkAction, tkMessage, tkDate " +
                                        "FROM Timeclock a," +
                                            "(SELECT 'MaxTime'=MAX(tkDate) " +
                                                "FROM Timeclock " +
                                                "WHERE tkOPid=@opid) b, Operator c " +
                                        "WHERE opid=@opid AND tkOPid=@opid AND tkDate=MaxTime";

            string finalXml = string.Empty;

            cmd.Connection = conn;
            cmd.CommandText = SQL1;
            cmd.Parameters.Add("@opid", SqlDbType.Int).Value = opid;
            cmd.CommandTimeout = Global.SqlTimeout;

            SqlDataAdapter adapter = new SqlDataAdapter(cmd);
            try
            {
                DataSet dst = new DataSet();
                adapter.Fill(dst, "EmployeeClockIN");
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

        /// <summary>
        /// Appends a clock-in row: tkAction is written as the literal 1, and both tkDate and
        /// tkOrigDate take the server time from getdate() when the insert runs.
        /// </summary>
        public static void SaveEmployeeClockIn(long opid, long tkAction, string tkMessage, DateTime tkDate, DateTime tkOrigDate)
        {

            SqlConnection conn = new SqlConnection(Global.ConnectStr);
            SqlCommand cmd = new SqlCommand();

            string SQL1 =
                    "INSERT INTO Timeclock(tkOPid, tkAction, tkMessage, tkDate, tkOrigDate) " +
                                        "VALUES(@opid, 1, @tkMessage, getdate(), getdate())";

            cmd.Connection = conn;
            cmd.CommandText = SQL1;
            cmd.Parameters.Add("@OPID", SqlDbType.Int).Value = opid;
            cmd.Parameters.Add("@TKACTION", SqlDbType.Int).Value = tkAction;
            // A null message is stored as an empty string rather than NULL.
            cmd.Parameters.Add("@TKMESSAGE", SqlDbType.VarChar).Value = tkMessage ?? string.Empty;
            cmd.Parameters.Add("@TKDATE", SqlDbType.Date).Value = tkDate;
            cmd.Parameters.Add("@TKORIGDATE", SqlDbType.Date).Value = tkOrigDate;

            // The connection is opened explicitly here because ExecuteNonQuery, unlike Fill, needs
            // an open connection.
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
        }

        /// <summary>
        /// Same insert as SaveEmployeeClockIn except that tkAction is the literal 0, so the latest
        /// row's tkAction reads 1 after a clock-in and 0 after a clock-out.
        /// </summary>
        public static void SaveEmployeeClockOut(long opid, long tkAction, string tkMessage, DateTime tkDate, DateTime tkOrigDate)
        {

            SqlConnection conn = new SqlConnection(Global.ConnectStr);
            SqlCommand cmd = new SqlCommand();

            string SQL1 =
                    "INSERT INTO Timeclock(tkOPid, tkAction, tkMessage, tkDate, tkOrigDate) " +
                                        "VALUES(@opid, 0, @tkMessage, getdate(), getdate())";

            cmd.Connection = conn;
            cmd.CommandText = SQL1;
            cmd.Parameters.Add("@OPID", SqlDbType.Int).Value = opid;
            cmd.Parameters.Add("@TKACTION", SqlDbType.Int).Value = tkAction;
            cmd.Parameters.Add("@TKMESSAGE", SqlDbType.VarChar).Value = tkMessage ?? string.Empty;
            cmd.Parameters.Add("@TKDATE", SqlDbType.Date).Value = tkDate;
            cmd.Parameters.Add("@TKORIGDATE", SqlDbType.Date).Value = tkOrigDate;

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
        }
    }
}
