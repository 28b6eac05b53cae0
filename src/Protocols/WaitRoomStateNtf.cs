using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The dance wait room: how many dancers it takes and who is in it.
    /// </summary>
    [ProtoContract]
    public class WaitRoomStateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public int dancerMaxCount;
        [ProtoMember(2)]
        public List<WaitRoomPlayer> players = new List<WaitRoomPlayer>();
    }
}
