/*
 * Sends a friend application to a target player ID with a call value.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class ApplyAddFriendReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong targetPlayerId;
        [ProtoMember(2)]
        public int call;
    }
}
