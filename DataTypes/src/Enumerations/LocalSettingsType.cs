/*
 * Where settings are kept: on the server, or on the client per machine, database, operator, or
 * database and operator, with values 0 to 4.
 */
namespace Dorvolor.DataTypes.Enumerations
{
    public enum LocalSettingsType
    {
        Server = 0,
        ClientByMachine = 1,
        ClientByDatabase = 2,
        ClientByOperator = 3,
        ClientByDatabaseAndOperator = 4,

        // The names SettingsHelper's callers use for the same settings files.
        Global = ClientByMachine,
        Machine = ClientByMachine,
        /// <summary>
        /// Several names share each value here. Enum.ToString on a shared value is not guaranteed
        /// to return any particular one of those names.
        /// </summary>
        CurrentUser = ClientByMachine,
        User = ClientByMachine,
        Database = ClientByDatabase,
        Operator = ClientByOperator,
        Operator_Database = ClientByDatabaseAndOperator,
        Deployment = Server,
        BootStrapper = Server
    }
}
