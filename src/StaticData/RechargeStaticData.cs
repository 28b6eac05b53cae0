/*
 * Recharge config row holding only its Id, under tag 1.
 */
using ProtoBuf;

namespace StaticData
{
    [ProtoContract]
    public class RechargeStaticData
    {
        [ProtoMember(1)]
        public readonly int Id;
    }
}
