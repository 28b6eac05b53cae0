using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A player as friend lists, searches and requests show him.
    /// </summary>
    [ProtoContract]
    public class FriendInfo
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
        public int vipLevel;
        [ProtoMember(6)]
        public bool isVIP;
        [ProtoMember(7)]
        public string headIcon;
        [ProtoMember(8)]
        public string puid;
    }
}
