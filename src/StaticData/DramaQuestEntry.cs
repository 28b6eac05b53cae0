/*
 * Quest config row with one field, an Id, read under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class DramaQuestEntry
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
