using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Dorvolor.DataTypes.ExtensionMethods {
    /// <summary>
    /// Provides additional extension methods for the SqlCommand class.
    /// </summary>
    /// <remarks>
    /// 	<para>Added: 09-29-2011</para>
    /// </remarks>
    public static class SqlCommandExtensionMethods {
        /// <summary>
        /// Returns the SQL and Parameters of the current SqlCommand as formatted T-SQL text that can be used in SQL Server Management Studio or SQL Server Data Tools for Visual Studio.
        /// </summary>
        /// <param name="command">A valid SqlCommand instance</param>
        /// <returns>A string containing the SQL Text of the SqlCommand.</returns>
        /// <remarks>
        /// 	<para>Added: 09-29-2011</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Text.StringBuilder.AppendLine(System.String)", Justification = "Trust me, I'll make sure everything is validated correctly; we're just building the SQL string.")]
        public static string GetFormattedTSql(this SqlCommand command) {
            // A null command gives an empty string, which suits logging paths that must not throw.
            if (command == null) {
                return string.Empty;
            }

            var sb = new StringBuilder();

            sb.AppendLine("--Parameters:");
            foreach (SqlParameter sp in command.Parameters) {
                // The declared type carries no size or precision, for example "DECLARE @name
                // NVarChar".
                sb.AppendLine(string.Format("DECLARE {0} {1}", sp.ParameterName, sp.SqlDbType));
                // Argument {2} wraps the value in quotes for every type not listed as numeric.
                // Quotes inside the value are not escaped, and a DBNull value prints as empty
                // text.
                sb.AppendLine(string.Format("SET {0} = {2}{1}{2}", sp.ParameterName, sp.Value, IsIntegerDbType(sp.SqlDbType) ? "" : "'"));
            }

            sb.AppendLine();
            sb.AppendLine("--SQL Query:");

            sb.AppendLine(command.CommandText);

            return sb.ToString();
        }

        /// <summary>
        /// Decimal, floating-point, money and bit types count as numeric here as well as true
        /// integers, so their values print unquoted.
        /// </summary>
        private static bool IsIntegerDbType(SqlDbType sqlDbType) {
            switch (sqlDbType) {
                case SqlDbType.BigInt:
                case SqlDbType.Bit:
                case SqlDbType.Decimal:
                case SqlDbType.Float:
                case SqlDbType.Int:
                case SqlDbType.Money:
                case SqlDbType.Real:
                case SqlDbType.SmallInt:
                case SqlDbType.SmallMoney:
                case SqlDbType.TinyInt:
                    return true;
                default:
                    return false;
            }
        }
    }
}
