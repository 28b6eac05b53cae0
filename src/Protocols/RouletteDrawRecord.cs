using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Who drew what, and when (createTime orders the records).
    /// </summary>
    [ProtoContract]
    public class RouletteDrawRecord
    {
        [ProtoMember(1)]
        public long createTime;
        [ProtoMember(2)]
        public string roleName;
        [ProtoMember(3)]
        public int itemId;
        [ProtoMember(4)]
        public int itemCount;
        [ProtoMember(5)]
        public int itemDuration;
    }
}
