/*
 * Carries one auction bid for an activity: a price, a max-price flag and a target role ID.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class ActivityAuctionBiddingReq : ProtoBody
    {
        [ProtoMember(1)]
        public int activityId;
        [ProtoMember(2)]
        public bool IsMaxPrice;
        [ProtoMember(3)]
        public int price;
        [ProtoMember(4)]
        public ulong TargetRoleId;
    }
}
