/*
 * Holds one goods price as a single integer field.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class MomoGoodsPrice
    {
        [ProtoMember(1)]
        public int price;
    }
}
