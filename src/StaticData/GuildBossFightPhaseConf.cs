using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossFightPhaseConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
