/*
 * Serializable event log actions numbered 0 to 9 in declaration order, each with a Description
 * giving its readable text. Because the values are implicit, inserting a member shifts the number
 * of every member after it.
 */
using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
    [Serializable]
    public enum EventLogAction {
        [Description("Open Patient Folder")]         OpenPatientChart,
        [Description("View Ledger")]                 ViewLedger,
        [Description("View Treatment Chart")]        ViewTxChart,
        [Description("Changed Password")]            PasswordChange,
        [Description("Changed Security Group")]      SecurityChange,
        [Description("User logged in")]              Login,
        [Description("User logged off")]             Logoff,
        /// <summary>
        /// The member name is kept as written, while its display text reads "Invalid username or
        /// password".
        /// </summary>
        [Description("Invalid username or password")] InvalidLoginCrendetials,
        [Description("Security Credential Impersonation")] SecurityImpersonation,
        [Description("Accessed Report")]             RunReport
    }
}
