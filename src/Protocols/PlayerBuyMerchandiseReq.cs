/*
 * Buys several goods at once, with one BuyGoodsItem per goods ID and count.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerBuyMerchandiseReq : ProtoBody
    {
        [ProtoMember(1)]
        public List<BuyGoodsItem> items = new List<BuyGoodsItem>();
    }
}
