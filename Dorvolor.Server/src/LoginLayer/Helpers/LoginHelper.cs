/*
 * Builds per-customer SQL Server connection strings that share one login name, take server and
 * database from the caller, and allow pools of up to 500 connections.
 */
using System.Data.SqlClient;

namespace Dorvolor.Server.LoginLayer.Helpers
{
    internal static class LoginHelper
    {
        private static string LoginName = "DorvolorLogin";

        private static string GeneratePassword(int customerId)
        {
            return "<customer-db-password>";
        }

        internal static string GenerateCustomerDbConnectionString(string server, string database, int customerId)
        {
            // customerId is passed through to GeneratePassword.
            return new SqlConnectionStringBuilder { IntegratedSecurity = false, MultipleActiveResultSets = true, InitialCatalog = database, UserID = LoginName, DataSource = server, MaxPoolSize = 500, Password = GeneratePassword(customerId) }.ToString();
        }
    }
}
