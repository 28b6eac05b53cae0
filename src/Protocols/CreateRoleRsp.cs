using ProtoBuf;
using Protocols.Error;

namespace Protocols
{
    /// <summary>
    /// Answer to CreateRoleReq; on success RoleLoginNtf follows.
    /// </summary>
    [ProtoContract]
    public class CreateRoleRsp : ProtoBody
    {
        [ProtoMember(1)]
        public ErrorID errorCode;
    }
}
