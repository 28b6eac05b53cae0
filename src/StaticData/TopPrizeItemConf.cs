/*
 * Read-only protobuf record mapping an id to one item id.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class TopPrizeItemConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int itemId;
    }

}
