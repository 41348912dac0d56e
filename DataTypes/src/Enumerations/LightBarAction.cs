/*
 * Actions the light bar can take, with None as the zero default.
 */
namespace Dorvolor.DataTypes.Enumerations
{
    public enum LightBarAction
    {
        None,
        DrHere,
        DrAway,
        DrNeeded,
        DrNeededHighPriority,
        DrQueueAdjusted
    }
}
