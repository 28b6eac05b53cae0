/*
 * Config row with a single field, the Id, under protobuf tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class IndianaProbalilityRevise
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
