/*
 * Search results; the friends list starts empty, not null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class SearchFriendRsp : ProtoBody
    {
        [ProtoMember(1)]
        public List<FriendInfo> friends = new List<FriendInfo>();
    }
}
