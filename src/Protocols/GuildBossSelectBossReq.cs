using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Picks or rerolls the boss, its dance mode, or both.
    /// </summary>
    [ProtoContract]
    public class GuildBossSelectBossReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong RoleId;
        [ProtoMember(2)]
        public SelectBossActor Select;
    }
}
