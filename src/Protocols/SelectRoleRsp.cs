using ProtoBuf;
using Protocols.Error;

namespace Protocols
{
    /// <summary>
    /// Answer to SelectRoleReq; on success RoleLoginNtf follows.
    /// </summary>
    [ProtoContract]
    public class SelectRoleRsp : ProtoBody
    {
        [ProtoMember(1)]
        public ErrorID errorCode;
    }
}
