/*
 * Wire record for one reward entry: item id, count, duration and quality, under tags 1 to 4.
 */
using ProtoBuf;

namespace Protocols
{
    [ProtoContract]
    public class SecretZoneReward
    {
        [ProtoMember(1)]
        public int ItemId;
        [ProtoMember(2)]
        public int ItemCount;
        [ProtoMember(3)]
        public int ItemDuration;
        [ProtoMember(4)]
        public int quality;
    }
}
