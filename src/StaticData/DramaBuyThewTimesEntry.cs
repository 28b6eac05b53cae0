using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaBuyThewTimesEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
