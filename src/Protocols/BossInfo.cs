using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The boss picked: its GuildBossBossRewardConf id and dance mode.
    /// </summary>
    [ProtoContract]
    public class BossInfo
    {
        [ProtoMember(1)]
        public int BossId;
        [ProtoMember(2)]
        public EDanceMode Mod;
        [ProtoMember(3)]
        public EDifficulty Difficulty;
    }
}
