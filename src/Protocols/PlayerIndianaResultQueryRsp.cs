using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The players of an entry's turn by role id, and the winner (RewardRoleId 0: none yet) with
    /// the winning code.
    /// </summary>
    [ProtoContract]
    public class PlayerIndianaResultQueryRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int errorId;
        [ProtoMember(2)]
        public int entryId;
        [ProtoMember(3)]
        public int Turn;
        [ProtoMember(4)]
        public ulong RewardRoleId;
        [ProtoMember(5)]
        public string RewardCode;
        [ProtoMember(6)]
        public Dictionary<ulong, IndianaPlayer> playerList = new Dictionary<ulong, IndianaPlayer>();
    }
}
