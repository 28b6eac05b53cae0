/*
 * Requests the role's mail list; the body carries no fields.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class GetRoleMailListReq : ProtoBody
    {
    }
}
