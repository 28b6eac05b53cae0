using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// An item given to the player: id, count and time left.
    /// </summary>
    [ProtoContract]
    public class ItemAddInfo
    {
        [ProtoMember(1)]
        public int itemId;
        [ProtoMember(2)]
        public int count;
        [ProtoMember(3)]
        public int leftTime;
    }
}
