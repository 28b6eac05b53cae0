using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// One online-time target: its state, its prize quality and, once claimed, the common and the
    /// VIP prize.
    /// </summary>
    [ProtoContract]
    public class TotalOnlineGiftTarget
    {
        [ProtoMember(1)]
        public int targetId;
        [ProtoMember(2)]
        public ACTIVITY_TARGET_STATUS_TYPE status;
        [ProtoMember(3)]
        public int quality;
        [ProtoMember(4)]
        public List<ActivityClaimedItem> items = new List<ActivityClaimedItem>();
    }
}
