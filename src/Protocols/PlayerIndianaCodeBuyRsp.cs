using ProtoBuf;
using Protocols.Error;

namespace Protocols
{
    /// <summary>
    /// Whether the codes were bought (Success) or why not.
    /// </summary>
    [ProtoContract]
    public class PlayerIndianaCodeBuyRsp : ProtoBody
    {
        [ProtoMember(1)]
        public ErrorID code;
    }
}
