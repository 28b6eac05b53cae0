using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The dance wait room: how many dancers it takes, who is in it, its team type (the index of
    /// its team type toggle) and each team's colour (0xRRGGBBAA, Team1 first).
    /// </summary>
    [ProtoContract]
    public class WaitRoomStateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public int dancerMaxCount;
        [ProtoMember(2)]
        public List<WaitRoomPlayer> players = new List<WaitRoomPlayer>();
        [ProtoMember(3)]
        public int teamType;
        [ProtoMember(4)]
        public List<uint> teamColors = new List<uint>();
    }
}
