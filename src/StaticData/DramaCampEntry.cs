/*
 * Camp config row linking an Id and a Name to its DramaId.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaCampEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly int DramaId;
        [ProtoMember(3)]
        public readonly string Name;
    }
}
