using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// A card of the secret zone; an open card shows its item.
    /// </summary>
    [ProtoContract]
    public class SecretZoneCard
    {
        [ProtoMember(1)]
        public bool isOpen;
        [ProtoMember(2)]
        public int itemId;
        [ProtoMember(3)]
        public int itemCount;
    }
}
