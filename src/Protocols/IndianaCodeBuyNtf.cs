using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A player bought codes of an entry.
    /// </summary>
    [ProtoContract]
    public class IndianaCodeBuyNtf : ProtoBody
    {
        [ProtoMember(1)]
        public int EntryId;
        [ProtoMember(2)]
        public string RoleName;
        [ProtoMember(3)]
        public int CodeNum;
    }
}
