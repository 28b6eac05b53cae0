using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A date candidate, or the player's date lover; the views here only pass it on.
    /// </summary>
    [ProtoContract]
    public class LoverInfo
    {
    }
}
