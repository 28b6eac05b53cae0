/*
 * Drop config row carrying only its Id, read under protobuf tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class BrushesDropConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
