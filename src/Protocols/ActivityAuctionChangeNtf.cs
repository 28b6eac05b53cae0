/*
 * Pushes an auction's new current price and its player list. The list starts empty, so a message
 * without entries leaves it non-null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class ActivityAuctionChangeNtf : ProtoBody
    {
        [ProtoMember(1)]
        public int activityId;
        [ProtoMember(2)]
        public int current_price;
        [ProtoMember(3)]
        public List<AuctionPlayerInfo> auction_player_list = new List<AuctionPlayerInfo>();
    }
}
