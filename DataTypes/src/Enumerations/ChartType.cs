/*
 * Chart styles coded 1 to 3; zero is not a named value.
 */
namespace Dorvolor.DataTypes.Enumerations {
    public enum ChartType {
        Line = 1,
        Area = 2,
        Bar = 3
    }
}
