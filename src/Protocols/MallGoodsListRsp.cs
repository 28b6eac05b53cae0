using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// Answer to MallGoodsListReq: the mall's goods.
    /// </summary>
    [ProtoContract]
    public class MallGoodsListRsp : ProtoBody
    {
        [ProtoMember(1)]
        public List<MomoGoods> goods = new List<MomoGoods>();
    }
}
