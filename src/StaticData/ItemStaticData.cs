using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class ItemStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly string Name;
        [ProtoMember(3)]
        public readonly string Desc;
        [ProtoMember(4)]
        public readonly string Tips;
    }
}
