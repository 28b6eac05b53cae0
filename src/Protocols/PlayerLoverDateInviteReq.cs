using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Invites a candidate to the date; answered by PlayerLoverDateStateNtf.
    /// </summary>
    [ProtoContract]
    public class PlayerLoverDateInviteReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong roleId;
    }
}
