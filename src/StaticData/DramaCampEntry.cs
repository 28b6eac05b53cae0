using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaCampEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
