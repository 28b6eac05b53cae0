/*
 * Config row pairing an Id with a resource string, Res.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class SpecialItemResStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
        [ProtoMember(2)]
        public readonly string Res;
    }
}
