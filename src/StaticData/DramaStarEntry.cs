/*
 * Star config row carrying only an Id under protobuf tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaStarEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
