/*
 * Hand effect config row; protobuf reads only its Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class HandEffectStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
