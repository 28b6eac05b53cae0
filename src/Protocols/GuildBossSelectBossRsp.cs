using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossSelectBossReq: the boss picked.
    /// </summary>
    [ProtoContract]
    public class GuildBossSelectBossRsp : ProtoBody
    {
        [ProtoMember(1)]
        public BossInfo Boss = new BossInfo();
    }
}
