/*
 * Reward config row with a name and two ints, Star and Egg, for each Id.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossBossRewardConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly string Name;
        [ProtoMember(3)]
        public readonly int Star;
        [ProtoMember(4)]
        public readonly int Egg;
    }
}
