/*
 * Grid rows are grouped either individually or by hour, and Individual is the default.
 */
namespace Dorvolor.DataTypes.Enumerations
{
    public enum GridRowGroupingType
    {
        Individual,
        Hour
    }
}
