using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaStageEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
