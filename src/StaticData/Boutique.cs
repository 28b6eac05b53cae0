/*
 * Config row read by protobuf, with only an Id under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class Boutique
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
