using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Asks for the prepare panel (GBossBox, Scount, Start and Idle phases).
    /// </summary>
    [ProtoContract]
    public class GuildBossPrepareOpenUiReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong RoleId;
    }
}
