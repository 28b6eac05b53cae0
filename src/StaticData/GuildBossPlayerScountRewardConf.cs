/*
 * Reward config row whose only field is an Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossPlayerScountRewardConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
