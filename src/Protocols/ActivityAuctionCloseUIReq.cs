/*
 * Tells the server which activity's auction UI the client closed.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class ActivityAuctionCloseUIReq : ProtoBody
    {
        [ProtoMember(1)]
        public int activityId;
    }
}
