/*
 * Requests the friend list with an empty body.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class GetFriendListReq : ProtoBody
    {
    }
}
