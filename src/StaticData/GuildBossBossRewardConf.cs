using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossBossRewardConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
