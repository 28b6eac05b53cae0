/*
 * Friend search request: a condition that picks the search field, and the value to match.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class SearchFriendReq : ProtoBody
    {
        [ProtoMember(1)]
        public ESearchFriendCondition condition;
        [ProtoMember(2)]
        public string value;
    }
}
