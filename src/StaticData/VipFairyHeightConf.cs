/*
 * Read-only protobuf record giving a FairyType an integer Weight under an id.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class VipFairyHeightConf
     {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int FairyType;
        [ProtoMember(3)]
        public readonly int Weight;
    }
}
