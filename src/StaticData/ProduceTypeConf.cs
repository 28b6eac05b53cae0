/*
 * Read-only protobuf record giving an id its resource type, tag type and an integer OnOff value.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class ProduceTypeConf
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int ResType;
        [ProtoMember(3)]
        public readonly int TagType;
        [ProtoMember(4)]
        public readonly int OnOff;
    }
}
