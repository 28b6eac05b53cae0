/*
 * Request body for friend recommendations; it has no fields, so the message type alone is the
 * request.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class RecommendFriendReq : ProtoBody
    {
    }
}
