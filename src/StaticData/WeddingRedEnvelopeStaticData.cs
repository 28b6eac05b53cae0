/*
 * Read-only protobuf record with a title, a count and a currency type for each id.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class WeddingRedEnvelopeStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly string Title;
        [ProtoMember(3)]
        public readonly int Count;
        [ProtoMember(4)]
        public readonly int CurrencyType;
    }
}
