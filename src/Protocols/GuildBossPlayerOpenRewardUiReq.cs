using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Asks for the fragment exchange record (GuildBossControl).
    /// </summary>
    [ProtoContract]
    public class GuildBossPlayerOpenRewardUiReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong RoleId;
    }
}
