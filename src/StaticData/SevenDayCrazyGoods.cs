/*
 * Goods config row whose single field is an Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class SevenDayCrazyGoods
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
