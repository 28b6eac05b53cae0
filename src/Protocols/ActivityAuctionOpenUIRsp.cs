/*
 * Answers an auction UI opening with the player's own price, the current price, the target player
 * ID and the bidding players.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class ActivityAuctionOpenUIRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int my_price;
        [ProtoMember(2)]
        public int current_price;
        [ProtoMember(3)]
        public ulong target_playerId;
        [ProtoMember(4)]
        public List<AuctionPlayerInfo> auction_player_list = new List<AuctionPlayerInfo>();
    }
}
