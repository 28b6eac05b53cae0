/*
 * Relation config row carrying only an Id under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class SocialCallRelationStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
