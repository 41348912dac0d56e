/*
 * Grouping choices 0 to 3; Date's explicit 3 matches its implicit position.
 */
namespace Dorvolor.DataTypes.Enumerations
{
    public enum ArrivalLogGroupOptions
    {
        None,
        Procedure,
        Assistant,
        Date = 3
    }
}
