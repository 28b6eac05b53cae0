using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossStageConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
