using System;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A winner announcement: the entry and turn, the prize ("id,count,time") and the winner.
    /// </summary>
    [ProtoContract]
    public class IndianaAnnouncementItem
    {
        [ProtoMember(1)]
        public int entryId;
        [ProtoMember(2)]
        public string rewardItem;
        [ProtoMember(3)]
        public string rewardRoleName;
        [ProtoMember(4)]
        public ulong rewardRoleId;
        [ProtoMember(5)]
        public DateTime dtPhase;
        [ProtoMember(6)]
        public int turn;
    }
}
