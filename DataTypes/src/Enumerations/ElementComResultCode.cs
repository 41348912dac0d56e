/*
 * Result codes with Success at 0 and two failure kinds at 1 and 2.
 */
namespace Dorvolor.DataTypes.Enumerations {
    public enum ElementComResultCode {
        Success = 0,
        ElementFailure = 1,
        UnhandledException = 2
    }
}
