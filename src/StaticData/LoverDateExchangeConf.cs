using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class LoverDateExchangeConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
