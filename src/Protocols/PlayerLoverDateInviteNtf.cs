using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A lover invites the player to the date.
    /// </summary>
    [ProtoContract]
    public class PlayerLoverDateInviteNtf : ProtoBody
    {
        [ProtoMember(1)]
        public LoverInfo lover;
    }
}
