/*
 * Requests the player's stage info with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerStageInfoReq : ProtoBody
    {
    }
}
