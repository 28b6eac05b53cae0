/*
 * Config row holding an Id and a Name, under tags 1 and 2.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class SocialCallStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly string Name;
    }
}
