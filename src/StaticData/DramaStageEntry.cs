/*
 * Stage config row with a camp id, an int stage type and a name.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaStageEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int CampId;
        [ProtoMember(3)]
        public readonly int StageType;
        [ProtoMember(4)]
        public readonly string Name;
    }
}
