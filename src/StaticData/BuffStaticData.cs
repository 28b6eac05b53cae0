using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class BuffStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int Index;
        [ProtoMember(3)]
        public readonly string Path;
        [ProtoMember(4)]
        public readonly string Icon;
    }
}
