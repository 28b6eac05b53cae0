/*
 * Costume ornament config row tying an Id to a sex, an exhibition level and an exhibition group
 * type enum.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class CostumeOrnament
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly Protocols.ESex Sex;
        [ProtoMember(3)]
        public readonly EExhibitionLevel Level;
        [ProtoMember(4)]
        public readonly EExhibitonGroupType GroupType;
    }
}
