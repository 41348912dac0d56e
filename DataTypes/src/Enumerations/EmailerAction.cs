/*
 * Emailer actions, where SendDirect is 0 and therefore the default, and Show is 1.
 */
namespace Dorvolor.DataTypes.Enumerations {
    public enum EmailerAction {
        SendDirect = 0,
        Show = 1,
    }
}
