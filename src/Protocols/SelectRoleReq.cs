/*
 * Role selection request carrying the chosen roleID and an os string.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class SelectRoleReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong roleID;
        [ProtoMember(2)]
        public string os;
    }
}
