/*
 * Answers a friend application from one player, agreeing or refusing it.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class AnswerApplyFriendReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong applyPlayerId;
        [ProtoMember(2)]
        public bool agree;
    }
}
