/*
 * Requests the player's activity list with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerActivityGetListReq : ProtoBody
    {
    }
}
