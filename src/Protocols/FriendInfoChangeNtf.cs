/*
 * Pushes changed info for one friend to the client.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class FriendInfoChangeNtf : ProtoBody
    {
        [ProtoMember(1)]
        public FriendInfo friendInfo;
    }
}
