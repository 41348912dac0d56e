namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Explicit values, so the numbers stay fixed if members are reordered.
    /// </summary>
    public enum LocalSettingsType
    {
        Server = 0,
        ClientByMachine = 1,
        ClientByDatabase = 2,
        ClientByOperator = 3,
        ClientByDatabaseAndOperator = 4
    }
}
