/*
 * Suit config row; protobuf fills just its Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class LoverDateSuitConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
