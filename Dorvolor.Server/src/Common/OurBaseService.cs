using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.Common
{
    /// <summary>
    /// The mail server settings of the server's services, read from the deployment settings file
    /// (the same file as the login database's).
    /// </summary>
    public static class OurBaseService
    {
        public static string SmtpAddress
        {
            get { return Load("SmtpAddress", "localhost"); }
        }

        public static int SmtpPort
        {
            get { return int.Parse(Load("SmtpPort", "25")); }
        }

        public static bool SmtpEnableSsl
        {
            get { return bool.Parse(Load("SmtpEnableSsl", "false")); }
        }

        public static bool SmtpUseDefaultCredentials
        {
            get { return bool.Parse(Load("SmtpUseDefaultCredentials", "true")); }
        }

        public static string SmtpUsername
        {
            get { return Load("SmtpUsername", string.Empty); }
        }

        public static string SmtpPassword
        {
            get { return Load("SmtpPassword", string.Empty); }
        }

        public static string SmtpSenderEmailAddress
        {
            get { return Load("SmtpSenderEmailAddress", string.Empty); }
        }

        private static string Load(string name, string defaultValue)
        {
            return SettingsHelper.LoadSettingFromLocalXml(name, defaultValue, LocalSettingsType.Deployment);
        }
    }
}
