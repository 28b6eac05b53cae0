/*
 * Protobuf-net contract pairing a role's ulong ID (tag 1) with its name (tag 2).
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public struct RoleInfo4ClientChosen
    {
        [ProtoMember(1)]
        public ulong roleID;
        [ProtoMember(2)]
        public string roleName;
    }
}
