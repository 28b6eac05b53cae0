/*
 * Requests the attributes of the player with the given ID.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class GetPlayerAttrReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong playerId;
    }
}
