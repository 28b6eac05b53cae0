/*
 * Config row with one protobuf field, its Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class ShoppingStreetConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
