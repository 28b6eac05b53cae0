/*
 * Pushes the month card data to the client.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerActivityMonthCardStateNtf : ProtoBody
    {
        [ProtoMember(1)]
        public MonthCardData monthCard;
    }
}
