using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class BuffStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
