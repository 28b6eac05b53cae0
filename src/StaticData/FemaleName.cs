/*
 * Config row whose single protobuf field is the Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class FemaleName
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
