/*
 * Boss mode difficulty config row; protobuf reads only its Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class BossModeDifficultyConf
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
