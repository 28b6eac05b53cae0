/*
 * Pushes the VIP due time state to the client.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class PlayerVipDueTimeNtf : ProtoBody
    {
        [ProtoMember(1)]
        public EVipDueTimeState state;
    }
}
