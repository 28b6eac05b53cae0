using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A player as the guild battle shows him.
    /// </summary>
    [ProtoContract]
    public class WarPlayerInfo
    {
        [ProtoMember(1)]
        public ulong id;
        [ProtoMember(2)]
        public string name;
        [ProtoMember(3)]
        public ESex sex;
        [ProtoMember(4)]
        public int level;
        [ProtoMember(5)]
        public bool isVIP;
        [ProtoMember(6)]
        public int vipLevel;
    }
}
