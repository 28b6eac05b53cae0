using ProtoBuf;
using Protocols.Error;

namespace Protocols
{
    /// <summary>
    /// Answer to TeamOperationReq; on success the new teams follow in WaitRoomStateNtf.
    /// </summary>
    [ProtoContract]
    public class TeamOperationRsp : ProtoBody
    {
        [ProtoMember(1)]
        public ErrorID errorCode;
    }
}
