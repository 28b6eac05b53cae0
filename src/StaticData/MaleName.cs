/*
 * Name config row with a single Id field, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class MaleName
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
