/*
 * Notice body naming the friend to remove by playerId.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class RemoveFriendNtf : ProtoBody
    {
        [ProtoMember(1)]
        public ulong playerId;
    }
}
