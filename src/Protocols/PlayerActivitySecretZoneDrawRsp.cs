using System.Collections.Generic;
using ProtoBuf;

namespace Protocols
{
    /// <summary>
    /// The slots opened (cardList) and what each shows (cards, in the same order).
    /// </summary>
    [ProtoContract]
    public class PlayerActivitySecretZoneDrawRsp : ProtoBody
    {
        [ProtoMember(1)]
        public List<int> cardList = new List<int>();
        [ProtoMember(2)]
        public int drawType;
        [ProtoMember(3)]
        public List<SecretZoneCard> cards = new List<SecretZoneCard>();
    }
}
