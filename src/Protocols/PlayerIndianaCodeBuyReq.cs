using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Buys codeNum codes of a draw entry; answered by PlayerIndianaCodeBuyRsp, and a success by
    /// IndianaCodeBuyNtf.
    /// </summary>
    [ProtoContract]
    public class PlayerIndianaCodeBuyReq : ProtoBody
    {
        [ProtoMember(1)]
        public int entryId;
        [ProtoMember(2)]
        public int codeNum;
    }
}
