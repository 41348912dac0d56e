/*
 * Wraps a caught exception with client and SQL context. The main constructor builds the message
 * with GetMessage and keeps the caught exception as the inner exception. It also stores the token
 * and records the command text through ProcessSqlCommand.
 */
using System;
using System.Data.SqlClient;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes
{
    public class EdgeServerException : Exception
    {
        public ClientToken ClientToken { get; set; }
        public string SqlQuery { get; set; }

        public EdgeServerException() { }

        /// <summary>
        /// ex must not be null; its message is used, and ex itself is kept
        /// as the inner exception.
        /// </summary>
        public EdgeServerException(Exception ex, ClientToken token, SqlCommand command = null, string additionalMessage = null)
            : base(GetMessage(ex, token, additionalMessage), ex)
        {
            ClientToken = token;
            SqlQuery = ProcessSqlCommand(command);
        }

        /// <summary>
        /// A null command yields string.Empty; otherwise the text comes from the GetFormattedTSql
        /// extension method.
        /// </summary>
        public static string ProcessSqlCommand(SqlCommand command)
        {
            return command == null ? string.Empty : command.GetFormattedTSql();
        }

        private static bool IsIntegerDbType(System.Data.SqlDbType sqlDbType)
        {
            switch (sqlDbType)
            {
                case System.Data.SqlDbType.BigInt:
                case System.Data.SqlDbType.Bit:
                case System.Data.SqlDbType.Decimal:
                case System.Data.SqlDbType.Float:
                case System.Data.SqlDbType.Int:
                case System.Data.SqlDbType.Money:
                case System.Data.SqlDbType.Real:
                case System.Data.SqlDbType.SmallInt:
                case System.Data.SqlDbType.SmallMoney:
                case System.Data.SqlDbType.TinyInt:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Appends additionalMessage on a new line only when it has non-whitespace text. Then, when
        /// a token is present, it appends a line with the customer id, operator name and database
        /// id separated by tabs. Example: message "Timeout" with extra "retry" and no token gives
        /// "Timeout\nretry".
        /// </summary>
        private static string GetMessage(Exception ex, ClientToken token, string additionalMessage)
        {
            string msg = ex.Message;

            if (!string.IsNullOrWhiteSpace(additionalMessage))
            {
                msg += "\n" + additionalMessage;
            }
            if (token != null)
            {
                msg = string.Format("{0}\nCustomer ID: {1}\tOperator: {2}\tDatabase ID: {3}", 
                    msg, token.CustomerId, token.OperatorName, token.DatabaseId);
            }
            return msg;
        }
    }
}
