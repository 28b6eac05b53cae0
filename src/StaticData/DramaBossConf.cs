using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaBossConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
