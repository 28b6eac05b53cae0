/*
 * Read-only protobuf record with a count and a BlessingValueAdd for each id.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class XinDongLoudSpeakerStaticData
    {
        [ProtoMember(1)] public readonly int Id;
        [ProtoMember(2)] public readonly int Count;
        [ProtoMember(3)] public readonly int BlessingValueAdd;
    }
}
