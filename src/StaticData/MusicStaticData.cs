/*
 * Music config row holding only an Id under protobuf tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class MusicStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
