/*
 * Asks for an activity's auction state when its UI opens.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class ActivityAuctionOpenUIReq : ProtoBody
    {
        [ProtoMember(1)]
        public int activityId;
    }
}
