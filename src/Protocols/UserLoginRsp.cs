using ProtoBuf;
using Protocols.Error;

namespace Protocols
{
    /// <summary>
    /// Answer to UserLoginReq. A roleID of 0 means the account has no role yet.
    /// </summary>
    [ProtoContract]
    public class UserLoginRsp : ProtoBody
    {
        [ProtoMember(1)]
        public ErrorID errorCode;
        [ProtoMember(2)]
        public ulong roleID;
    }
}
