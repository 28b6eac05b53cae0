/*
 * Returns how many times thew has been bought after a purchase.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class DramaBuyThewRsp : ProtoBody
    {
        [ProtoMember(1)]
        public int thewBuyTimes;
    }
}
