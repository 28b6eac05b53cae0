using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Leaves the player's team or joins team 1 or 2 in the dance wait room.
    /// </summary>
    [ProtoContract]
    public class TeamOperationReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong roleId;
        [ProtoMember(2)]
        public TeamOpCode opCode;
        [ProtoMember(3)]
        public TeamId teamId;
    }
}
