/*
 * Requests the game line list with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerGetLineListReq : ProtoBody
    {
    }
}
