/*
 * Element posting modes, with Recurring at 0 as the default value.
 */
namespace Dorvolor.DataTypes.Enumerations {
    public enum ElementPostingMode
    {
        Recurring = 0,
        OneTimeAliasConvenience = 1,
        WebPortalAlias = 2
    }
}
