using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossSelectPhaseConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
