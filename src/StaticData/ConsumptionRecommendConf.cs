/*
 * Config row with a single protobuf field: its Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class ConsumptionRecommendConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
