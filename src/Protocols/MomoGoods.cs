using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A mall good: the item it sells and its prices.
    /// </summary>
    [ProtoContract]
    public class MomoGoods
    {
        [ProtoMember(1)]
        public int Id;
        [ProtoMember(2)]
        public int itemId;
        [ProtoMember(3)]
        public List<MomoGoodsPrice> listTimerOrCountData = new List<MomoGoodsPrice>();
    }
}
