using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Sent by UI_CreateRole for an account with no role.
    /// </summary>
    [ProtoContract]
    public class CreateRoleReq : ProtoBody
    {
        [ProtoMember(1)]
        public string roleName;
        [ProtoMember(2)]
        public ESex sex;
    }
}
