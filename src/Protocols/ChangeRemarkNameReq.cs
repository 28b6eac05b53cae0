/*
 * Sets the remark name the client shows for another player, by ID.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class ChangeRemarkNameReq : ProtoBody
    {
        [ProtoMember(1)]
        public ulong playerId;
        [ProtoMember(2)]
        public string remarkName;
    }
}
