using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A player in the dance wait room, with the team they are in.
    /// </summary>
    [ProtoContract]
    public class WaitRoomPlayer
    {
        [ProtoMember(1)]
        public ulong roleId;
        [ProtoMember(2)]
        public EDanceScenePlayerStatus status;
        [ProtoMember(3)]
        public TeamId teamId;

        public bool IsStatus(EDanceScenePlayerStatus s)
        {
            return status == s;
        }
    }
}
