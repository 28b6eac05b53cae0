/*
 * Notifies the client of a newly added friend's info.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class AddFriendNtf : ProtoBody
    {
        [ProtoMember(1)]
        public FriendInfo friendInfo;
    }
}
