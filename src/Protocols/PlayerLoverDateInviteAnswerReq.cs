using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Accepts or refuses the lover's date invitation; an accept is answered by PlayerLoverDateStateNtf.
    /// </summary>
    [ProtoContract]
    public class PlayerLoverDateInviteAnswerReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong roleId;
        [ProtoMember(2)]
        public bool accept;
    }
}
