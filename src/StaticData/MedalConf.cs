using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class MedalConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
