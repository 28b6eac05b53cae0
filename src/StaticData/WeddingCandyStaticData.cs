/*
 * Read-only protobuf record with a count, an item id and a duration for each id.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class WeddingCandyStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int Count;
        [ProtoMember(3)]
        public readonly int Item;
        [ProtoMember(4)]
        public readonly int Duration;
    }
}
