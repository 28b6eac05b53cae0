/*
 * Drama config row; protobuf fills only its Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
