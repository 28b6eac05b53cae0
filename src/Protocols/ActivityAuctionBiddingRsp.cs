/*
 * Returns the bidder's own price after an auction bid.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class ActivityAuctionBiddingRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int my_price;
    }
}
