/*
 * Kinds of database, numbered from 1, so the default value 0 matches none of them.
 */
namespace Dorvolor.DataTypes.Enumerations {
    public enum DatabaseType {
        Customer = 1,
        Training = 2,
        SalesDemo = 3,
        EdgeResident = 4
    }
}
