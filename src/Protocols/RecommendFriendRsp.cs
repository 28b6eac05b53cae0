/*
 * Reply listing recommended friends; the list starts empty, not null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class RecommendFriendRsp : ProtoBody
    {
        [ProtoMember(1)]
        public List<FriendInfo> friends = new List<FriendInfo>();
    }
}
