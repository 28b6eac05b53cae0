using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossSelectBossOpenUiReq: whether the player's boss is picked, and which.
    /// </summary>
    [ProtoContract]
    public class GuildBossSelectBossOpenUiRsp : ProtoBody
    {
        [ProtoMember(1)]
        public bool IsSelect;
        [ProtoMember(2)]
        public BossInfo Boss = new BossInfo();
    }
}
