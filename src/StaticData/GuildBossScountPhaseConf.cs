using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossScountPhaseConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
