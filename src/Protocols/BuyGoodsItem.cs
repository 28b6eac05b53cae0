/*
 * Pairs a goods ID with the count to buy in one purchase.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class BuyGoodsItem
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int count;
    }
}
