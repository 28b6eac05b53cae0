/*
 * Read-only protobuf record pairing an id with a SpecialFairyID and two text fields,
 * SpecialFairyAD and Desc.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class SpecialFairy
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int SpecialFairyID;
        [ProtoMember(3)]
        public readonly string SpecialFairyAD;
        [ProtoMember(4)]
        public readonly string Desc;
    }

}
