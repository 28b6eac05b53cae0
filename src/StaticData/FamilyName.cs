/*
 * Name config row; its only field is the Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class FamilyName
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
