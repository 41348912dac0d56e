/*
 * Ways a message is started: new, reply, reply to all, or forward.
 */
namespace Dorvolor.DataTypes.Enumerations
{
    public enum MessagingAction
    {
        New,
        Reply,
        ReplyToAll,
        Forward
    }
}
