/*
 * Requests the black list; the empty body carries no fields.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class GetBlackListReq : ProtoBody
    {
    }
}
