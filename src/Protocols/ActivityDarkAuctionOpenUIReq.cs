/*
 * Requests dark-auction data for one activity when its UI opens.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class ActivityDarkAuctionOpenUIReq : ProtoBody
    {
        [ProtoMember(1)]
        public int activityId;
    }
}
