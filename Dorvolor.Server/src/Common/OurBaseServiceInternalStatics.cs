/*
 * Builds the login database's connection string on first use from deployment settings and keeps it
 * in a static field, so later reads skip the settings lookups.
 */
using System.Data.SqlClient;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.Common
{
    internal static class OurBaseServiceInternalStatics
    {
        /// <summary>
        /// Empty means not yet built; once set, the getter returns it unchanged.
        /// </summary>
        private static string _loginDbConnString = string.Empty;

        internal static string LoginDbConnectionString
        {
            get
            {
                if (!string.IsNullOrEmpty(_loginDbConnString)) return _loginDbConnString;

                // Uses SQL login credentials rather than Windows authentication, with multiple
                // active result sets allowed.
                _loginDbConnString = new SqlConnectionStringBuilder
                {
                    InitialCatalog = SettingsHelper.LoadSettingFromLocalXml("LoginDbName", "DorvolorLogin", LocalSettingsType.Deployment),
                    DataSource = SettingsHelper.LoadSettingFromLocalXml("LoginDataSource", "logindb.example,6666", LocalSettingsType.Deployment),
                    UserID = SettingsHelper.LoadSettingFromLocalXml("LoginUserName", "LoginUser", LocalSettingsType.Deployment),
                    IntegratedSecurity = false,
                    MultipleActiveResultSets = true,
                    Password = "<login-db-password>"
                }.ToString();

                return _loginDbConnString;
            }
        }
    }
}
