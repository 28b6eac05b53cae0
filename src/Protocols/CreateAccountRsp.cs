using ProtoBuf;
using Protocols.Error;

namespace Protocols
{
    /// <summary>
    /// Answer to CreateAccountReq, carrying the request back.
    /// </summary>
    [ProtoContract]
    public class CreateAccountRsp : ProtoBody
    {
        [ProtoMember(1)]
        public ErrorID errorCode;
        [ProtoMember(2)]
        public CreateAccountReq req;
    }
}
