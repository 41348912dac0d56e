/*
 * Mobile platforms. Android is 1, so iOS is implicitly 2, and 0 has no name.
 */
namespace Dorvolor.DataTypes.Enumerations
{
    public enum MobileOsType
    {
        Android = 1,
        iOS
    }
}
