using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A player who joined a draw turn, with the number of codes bought.
    /// </summary>
    [ProtoContract]
    public class IndianaPlayer
    {
        [ProtoMember(1)]
        public ulong roleId;
        [ProtoMember(2)]
        public ESex Sex;
        [ProtoMember(3)]
        public string name;
        [ProtoMember(4)]
        public int level;
        [ProtoMember(5)]
        public int vipLevel;
        [ProtoMember(6)]
        public int codeNum;
    }
}
