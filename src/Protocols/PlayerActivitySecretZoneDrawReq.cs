using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// drawType is the number of cards to open; a single card names its slot in cardIndex.
    /// </summary>
    [ProtoContract]
    public class PlayerActivitySecretZoneDrawReq : ProtoBody
    {
        [ProtoMember(1)]
        public int activityId;
        [ProtoMember(2)]
        public int drawType;
        [ProtoMember(3)]
        public int cardIndex;
    }
}
