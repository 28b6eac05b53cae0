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
    }
}
