/*
 * Declares a public class that has no members, fields or behavior.
 */
namespace Dorvolor.DataTypes
{
    public class DataDetail
    {
    }
}
