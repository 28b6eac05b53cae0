using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Asks for the boss selection panel (GBossBox, SelectBoss phase).
    /// </summary>
    [ProtoContract]
    public class GuildBossSelectBossOpenUiReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong RoleId;
    }
}
