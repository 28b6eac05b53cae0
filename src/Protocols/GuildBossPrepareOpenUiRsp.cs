using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to GuildBossPrepareOpenUiReq: whether the player has bet on a boss, the scout state
    /// (count and countdown) and whether the reward is claimed.
    /// </summary>
    [ProtoContract]
    public class GuildBossPrepareOpenUiRsp : ProtoBody
    {
        [ProtoMember(1)]
        public bool IsBet;
        [ProtoMember(2)]
        public ScoutInfo Scout = new ScoutInfo();
        [ProtoMember(3)]
        public bool IsGetReward;
    }
}
