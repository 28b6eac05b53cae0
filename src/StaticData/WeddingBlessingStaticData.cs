/*
 * Read-only protobuf record holding a BlessingValue for each id.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class WeddingBlessingStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int BlessingValue;
    }
}
