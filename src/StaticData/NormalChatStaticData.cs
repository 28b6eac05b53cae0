/*
 * Chat config row; its one protobuf field is the Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class NormalChatStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
