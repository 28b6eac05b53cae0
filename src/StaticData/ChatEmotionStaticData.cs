/*
 * Chat emotion config row holding only an Id under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class ChatEmotionStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
