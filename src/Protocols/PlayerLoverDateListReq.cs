using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Asks for date candidates from the given page on; answered by PlayerLoverDateListRsp.
    /// </summary>
    [ProtoContract]
    public class PlayerLoverDateListReq : ProtoBody
    {
        [ProtoMember(1)]
        public int page;
    }
}
