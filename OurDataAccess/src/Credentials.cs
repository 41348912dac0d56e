using System;
using System.Data.SqlClient;
using Dorvolor.DataTypes.DataClasses;

namespace OurDataAccess
{
    namespace EdgeReminders
    {
        public static class Credentials
        {
            /// <summary>
            /// Gets the Reminder Credentials for a specific database.
            /// This method is only used by the Server! This cannot use
            /// the globals so the needed parameters are passed in.
            /// </summary>
            /// <param name="connectionString"></param>
            public static PatientReminderCredential GetReminderCredentials(string connectionString)
            {
                try
                {
                    //Get the CustomerIdentifier, CustomerToken and DatabaseIdentifier from SystemInfo
                    var pRC = new PatientReminderCredential();
                    using (var db = new SqlConnection(connectionString))
                    {
                        var cmd = new SqlCommand("SELECT syCustomerIdentifier, syCustomerToken, syDatabaseIdentifier FROM SystemInfo", db);
                        db.Open();

                        using (var rdr = cmd.ExecuteReader())
                        {
                            if (rdr.Read())
                            {
                                pRC.CustomerIdentifier = (rdr["syCustomerIdentifier"] == System.DBNull.Value) ? string.Empty : rdr["syCustomerIdentifier"].ToString();
                                pRC.CustomerToken = (rdr["syCustomerToken"] == System.DBNull.Value) ? string.Empty : rdr["syCustomerToken"].ToString();
                                pRC.DatabaseIdentifier = (rdr["syDatabaseIdentifier"] == System.DBNull.Value) ? string.Empty : rdr["syDatabaseIdentifier"].ToString();
                            }
                        } // 'Disposes the SqlDataReader
                        db.Close();
                    }
                    return pRC;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
    }
}
