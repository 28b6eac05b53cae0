/*
 * Config row pairing an Id with a cost money type and a cost amount.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaBuyThewTimesEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int CostMoneyType;
        [ProtoMember(3)]
        public readonly int CostMoneyNum;
    }
}
