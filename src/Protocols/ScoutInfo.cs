using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The player's scout state; the views pass it on unread.
    /// </summary>
    [ProtoContract]
    public class ScoutInfo
    {
    }
}
