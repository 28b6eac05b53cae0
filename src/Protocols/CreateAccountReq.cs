/*
 * Carries account creation data: account name, password and a 16-bit platform type number.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class CreateAccountReq : ProtoBody
    {
        [ProtoMember(1)]
        public string account;
        [ProtoMember(2)]
        public string password;
        [ProtoMember(3)]
        public ushort platformType;
    }
}
