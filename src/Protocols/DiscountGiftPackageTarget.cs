using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// One chest of the discount gift package: its target id, the items it holds and its state.
    /// </summary>
    [ProtoContract]
    public class DiscountGiftPackageTarget
    {
        [ProtoMember(1)]
        public int targetId;
        [ProtoMember(2)]
        public List<ActivityClaimedItem> items = new List<ActivityClaimedItem>();
        [ProtoMember(3)]
        public ACTIVITY_TARGET_STATUS_TYPE status;
    }
}
