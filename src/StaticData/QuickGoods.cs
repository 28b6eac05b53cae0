/*
 * Goods config row with just an Id field, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class QuickGoods
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
