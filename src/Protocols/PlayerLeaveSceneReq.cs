using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Leaves the scene the player is in; the flag is the caller's, passed on as given.
    /// </summary>
    [ProtoContract]
    public class PlayerLeaveSceneReq : ProtoBody
    {
        [ProtoMember(1)]
        public bool flag;
    }
}
