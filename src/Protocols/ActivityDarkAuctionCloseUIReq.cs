/*
 * Reports that the dark-auction UI for one activity was closed.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class ActivityDarkAuctionCloseUIReq : ProtoBody
    {
        [ProtoMember(1)]
        public int activityId;
    }
}
