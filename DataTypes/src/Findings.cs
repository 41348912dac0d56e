/*
 * Declares an internal class with no members.
 */
namespace Dorvolor.DataTypes
{
    class Findings
    {
    }
}
