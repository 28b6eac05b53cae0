/*
 * Describes one claimed reward item: its ID, a count held in a 16-bit short, and a duration.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class ActivityClaimedItem
    {
        [ProtoMember(1)]
        public int itemId;
        [ProtoMember(2)]
        public short itemCount;
        [ProtoMember(3)]
        public int itemDuration;
    }
}
