using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Only awaited: its arrival ends the net wait.
    /// </summary>
    [ProtoContract]
    public class GetPlayerAttrRsp : ProtoBody
    {
    }
}
