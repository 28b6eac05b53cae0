using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class GuildBossFragmentExchangedConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
